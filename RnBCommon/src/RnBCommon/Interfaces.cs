using System;

namespace RnBCommon
{
    public interface IGroupChild
    {
        String Naam { get; } // Kunnen kostenpost en objectgroep
        string UserFriendlyTypeName { get; } // evt. overschreden door
                                         // derivings zoals Raming, Post, ObjectGroep,
                                         // Initiele uitgave, Planningsrelatie...

    }

    public interface ISaved
    {
        DateTime Saved { get; set; }
    }

    public interface IUserInformer
    {
        /// <summary>
        /// The same TaskName string links the StartTask, SetExtraMessage and EndTask calls for one
        /// task.
        /// </summary>
        void StartTask(string TaskName);
        void SetExtraMessage(string TaskName, int errorCode);
        void EndTask(string TaskName);
        void HandleException(Exception ex);
        void EnableCloseButton();
        void SetProgress(int progress);
        /// <summary>
        /// Creert een nieuwe tabpagina in de hoofd-applicatie.
        /// </summary>
        void CreateNewTabInvocation(string tabHeaderText);
    }

    public interface INCWResult
    {
        /// <summary>
        /// Results come back through the ref parameters, so callers must assign them before the
        /// call, as C# requires for ref arguments.
        /// </summary>
        bool GetCashflowTotaal(double nazorgJaar, ref decimal jaarBedragPPinvoer, 
            ref decimal jaarBedragPPjaarVanUitgave, ref decimal jaarBedragPPjaarAanvangNazorg, 
            ref int aantalKeer);

        /// <summary>
        /// Returns whether the post has already been calculated or 
        /// whether there was an error in calculation.
        /// </summary>
        enmNCWcalcResultType NcwCalcResultTypeST { get; }

        decimal NcwcalcResult { get; }

        string NCWCalcResultText { get; }

        decimal? NcwCalcResultRel { get; }

        string NcwCalcResultRelText { get; }

        /// <summary>
        /// Nullable, so null means no run id is assigned.
        /// </summary>
        Guid? NcwRunId { get; set;  }
    }

    public interface IVergrendelbaar
    {
        string PasswordHash { get; set; }
        bool IsVergrendeld { get; }
        bool SessieOntgrendeld { get; set; }
    }

    /// <summary>
    /// Implementers pair this with ISortNrCollection.SortOnSortNr, which orders items by SortNr.
    /// </summary>
    public interface ISortNr { int SortNr { get; set; } }
    public interface ISortNrCollection { bool SortOnSortNr(); }

    public interface IRnBSetting
    {
        string RnBkey { get; set; }
        string RnBvalue { get; set; }
        bool Refetch();
    }
}
