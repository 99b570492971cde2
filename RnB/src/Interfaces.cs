using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.EntityClasses;
using ORMRAMING;
using RnBCommon;

namespace RnB
{
    #region Interfaces

    /// <summary>
    /// Control dat (een van) zijn kinderen dirty kan laten worden, zie UIMain.SetParentDirty.
    /// </summary>
    public interface IDirty
    {
        bool IsDirty { get; set; }
    }

    /// <summary>
    /// Invoercontrol dat bij vergrendeling niet meer dirty gemaakt kan worden.
    /// </summary>
    public interface IDirtyControl
    {
        bool IsUndirtyable { get; set; }
    }

    /// <summary>
    /// Checkbox of radiobutton waarvan de waarde gezet kan worden zonder events en dirty-melding.
    /// </summary>
    public interface ICheckedEx
    {
        bool? IsCheckedEx { get; set; }
    }

    /// <summary>
    /// Detailscherm in UC_DetailContainer: toont een entity en schrijft de invoer terug.
    /// </summary>
    public interface IDisplayDetail
    {
        void EntityToUI(EntityBase entity);
        EntityBase UItoEntity { get; }
    }

    /// <summary>
    /// De publieke kant van DBManagerBase, zoals de bestandsbeheerschermen die gebruiken.
    /// </summary>
    public interface IDBManagerBase
    {
        bool ConnectToDb(out string error);
        bool ConnectToDb(string dbFile, out string error, bool saveSetting);
        string CurrentAppSettingsLocation { get; }
        bool CurrentAppSettingsLocationExists { get; }
    }

    #endregion

    #region Delegates

    public delegate void RnBEntityEventHandler(EntityBase entity);
    public delegate void RnBMutatieRequestedEventHandler1(string mutation, EntityBase groep, EntityBase currentEntity);
    public delegate void RnBEditActieRequestedEventHandler(enmEditActie editActie);
    /// <summary>
    /// Kental op een item in de kostenboom losgelaten (doel, kental).
    /// </summary>
    public delegate void RnBApplyKentalRequested1(EntityBase targetEntity, KentalEntity kental);
    /// <summary>
    /// Kostenpost of -groep in de boom versleept (doel, versleepte item).
    /// </summary>
    public delegate void RnBMoveSortRequested(IKostengroepChild targetEntity, IKostengroepChild postOfGroepToMove);

    #endregion

    /// <summary>
    /// Het interne klembord voor kopiëren, knippen en plakken in de bomen.
    /// </summary>
    public static class RnbEntityClipboard
    {
        public static EntityBase EntityOnClipboard { get; set; }

        /// <summary>
        /// True: kopiëren, false: knippen (verplaatsen).
        /// </summary>
        public static bool Copy { get; set; }

        public static bool HasData
        {
            get { return EntityOnClipboard != null; }
        }

        public static string EntityDescription
        {
            get
            {
                if (EntityOnClipboard is IGroupChild)
                    return ((IGroupChild)EntityOnClipboard).UserFriendlyTypeName + " " + ((IGroupChild)EntityOnClipboard).Naam;
                return EntityOnClipboard == null ? "" : EntityOnClipboard.ToString();
            }
        }
    }
}
