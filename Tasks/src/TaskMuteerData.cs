/*
 * Static helpers that change an in-memory graph of LLBLGen entities (cost groups, cost items,
 * their periods, phase and general/financial settings, and kental groups) and write it to the
 * database. The Add methods give each new child a fresh Guid and its parent's id, append it, and
 * after a normalize set its SortNr to the last index. Removals only take items out of their
 * collection and record them in that collection's RemovedEntitiesTracker. A later Save reads those
 * trackers, deletes the recorded rows, then saves the entity itself. Save runs type-specific
 * validation first and can trigger an NCW recalculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using ORMRAMING.EntityClasses;
using ORMRAMING.CollectionClasses;
using ORMSupportClasses = SD.LLBLGen.Pro.ORMSupportClasses;

namespace Tasks
{
    /// <summary>Class om gebruikersacties te verzorgen die betrekking hebben op het muteren van data in de database</summary>
    public class TaskMuteerData : TaskBase
    {
        private const int SORTBASE = 0;

        /// <summary>constructor</summary>
        public TaskMuteerData() : base(false) { }

        /// <summary>constructor</summary>
        /// <param name="callBackMethod">de callback na het uitvoeren</param>
        public TaskMuteerData(TaskThreadedRunCallbackDeleg callBackMethod) : base(false, callBackMethod, null) { }

        /// <returns>de beschrijving van de taak</returns>
        public override string TaskDescription { get { return "Muteren data"; } }

        public bool Run(ORMRAMING.EntityClasses.KostenPeriodeEntity kostenperiode)
        {
            return this.Execute();
        }

        protected override bool OnValidate(ref string errorTekst)
        {
            return false;
        }

        protected override bool OnExecute()
        {
            return false;
        }

        #region SortNr - muteren

        /// <summary>Zet een entity een sorteernr omhoog of omlaag</summary>
        /// <param name="collectie">de collectie van een entity die een sorteernr heeft</param>
        /// <param name="entity">de te verplaatsen entity</param>
        /// <param name="moveDown">verplaatsen richting het eind van de lijst</param>
        /// <param name="persist">moeten de sorteernrs worden opgeslagen in de database</param>
        /// <returns>of het sorteren succesvol is verlopen</returns>
        public static bool SortNrMoveUpDown<Tentity>(ORMSupportClasses.EntityCollectionBase<Tentity> collectie,
                                                    Tentity entity, bool moveDown, bool persist)
                                                    where Tentity : ORMSupportClasses.EntityBase, RnBCommon.ISortNr
        {
            ((RnBCommon.ISortNrCollection)collectie).SortOnSortNr();
            // The index is taken after sorting, so the neighbour at index ± 1 is also the
            // neighbour in SortNr order.
            int index = collectie.IndexOf(entity);
            int tmp = 0;

            // This check comes before the not-found check, so a one-item collection returns true
            // even when the entity is not in it.
            if (collectie.Count == 1) { return true; }
            if (index == -1) { throw new RnBCommon.RnBExceptionOverig("item niet gevonden in collectie"); }
            // Moving the last item down or the first item up does nothing and still counts as
            // success.
            if (moveDown && (index == collectie.Count - 1)) { return true; }
            if (!moveDown && (index == 0)) { return true; }

            // The neighbour is the next item when moving down and the previous item when moving
            // up.
            Tentity entityNext = collectie[index + (moveDown ? 1 : -1)];

            // The two items swap numbers rather than being renumbered. For example, with entity at
            // 3 and the item below at 4, moving down gives entity 4 and neighbour 3.
            tmp = entityNext.SortNr;
            entityNext.SortNr = entity.SortNr;
            entity.SortNr = tmp;

            bool ok = true;
            // Both items are saved with recalcNCW false. Because of &&, the moved entity is not
            // saved when saving its neighbour fails.
            if (persist)
            {
                string trashString;
                // A failed save returns false; the in-memory swap stays in place.
                ok = TaskMuteerData.Save(entityNext, false, out trashString) && TaskMuteerData.Save(entity, false, out trashString);
            }

            ((RnBCommon.ISortNrCollection)collectie).SortOnSortNr();

            // The collection was re-sorted after the swap, so list positions again follow the new
            // SortNr values.
            return ok;
        }

        /// <summary>verplaats een entity in een gegeven collectie naar de plek voor een andere entity</summary>
        /// <param name="collectie">de collectie van een entity die een sorteernr heeft</param>
        /// <param name="entityToMove">de te verplaatsen entity</param>
        /// <param name="insertBeforeEntity">de entity waarvoor geplaatst wordt; bij null aan het begin</param>
        /// <param name="persist">moeten de sorteernrs worden opgeslagen in de database</param>
        /// <returns>of het sorteren succesvol is verlopen</returns>
        public static bool SortNrMoveBefore<Tentity>(ORMSupportClasses.EntityCollectionBase<Tentity> collectie,
                                                    Tentity entityToMove, Tentity insertBeforeEntity, bool persist)
                                                    where Tentity : ORMSupportClasses.EntityBase, RnBCommon.ISortNr
        {
            // This index is the position in the list where the moved item will be inserted.
            int entityBeforeIndex = -1;

            // With no target, the collection is not sorted first, so index 0 is the front of the
            // current list order.
            if (insertBeforeEntity == null)
            {
                entityBeforeIndex = 0; // this item will be moved at the very beginning of the collection, before any other items
            }
            else
            {
                ((RnBCommon.ISortNrCollection)collectie).SortOnSortNr();
                // The target is looked up only after sorting, so its index reflects SortNr order.
                entityBeforeIndex = collectie.IndexOf(insertBeforeEntity);
                if (entityBeforeIndex == -1)
                { throw new RnBCommon.RnBExceptionOverig("Fout bij muteren sorteernr: te sorteren item niet gevonden"); }
            }

            // The item is removed before the target index is used; if it stood before the target,
            // the target has shifted one place up, so the item lands right after the target.
            collectie.Remove(entityToMove);
            // Worked example: with A B C D at 0..3, moving A before C finds C at 2. Removing A
            // leaves B C D, and inserting at 2 gives B C A D.
            collectie.Insert(entityBeforeIndex, entityToMove);
            
            // normalize sorting afterwards            
            for (int i = 0; i < collectie.Count; i++)
            {
                // Every item gets its list position as SortNr, so the numbers become 0..n-1
                // whatever their previous values and gaps were.
                Tentity entity = collectie[i];
                entity.SortNr = i;
            }

            ((RnBCommon.ISortNrCollection)collectie).SortOnSortNr();

            string error;

            // A failed save throws with the save error text instead of returning false.
            if (persist && !TaskMuteerData.Save(collectie, true, out error))
            { throw new RnBCommon.RnBExceptionOverig(error); }

            // This method only returns true; every failure comes out as an exception.
            return true;
        }

        /// <summary>normaliseer de sorteernrs bij een gegeven collectie</summary>
        /// <param name="collectie">de te normaliseren collectie</param>
        /// <param name="persist">moeten de sorteernrs worden opgeslagen in de database</param>
        /// <returns>of het normaliseren succesvol is verlopen</returns>
        public static bool SortNrNormalize(ORMSupportClasses.IEntityCollection collectie, bool persist)
        {
            ((RnBCommon.ISortNrCollection)collectie).SortOnSortNr();

            // After sorting, each item gets its position as SortNr. For example, 2, 5, 9 become 0,
            // 1, 2 with their relative order kept. The collection must implement
            // ISortNrCollection, or the cast above throws.
            for (int i = 0; i < collectie.Count; i++)
            {
                // A value is only written where it differs from the item's index.
                if (((RnBCommon.ISortNr)collectie[i]).SortNr != i) 
                { ((RnBCommon.ISortNr)collectie[i]).SortNr = i; }
            }

            string error;

            // As in SortNrMoveBefore, a failed save throws, so the method never returns false.
            if (persist && !TaskMuteerData.Save(collectie, true, out error))
            { throw new RnBCommon.RnBExceptionOverig(error); }

            return true;
        }
        #endregion

        #region  sub-entities toevoegen - SortNr verzorgen
        public static FaseEntity AddFase(SettingFaseringEntity parentSettingFasering, string naam)
        {
            // Normalizing first makes Count - 1 after the Add equal to one past the highest
            // existing number. With phases at 0, 1, 2, the new phase gets 3.
            SortNrNormalize(parentSettingFasering.Fase, false);

            FaseEntity nieuwEntity = new FaseEntity();
            nieuwEntity.FaseId = Guid.NewGuid();
            nieuwEntity.Naam = naam;
            // A duration of 0 fails the concrete-fasering check in ValidateSettingFasering until
            // the user sets a duration of at least 1 or the everlasting value.
            nieuwEntity.Duur = 0;
            nieuwEntity.SettingFaseringId = parentSettingFasering.SettingFaseringId;

            parentSettingFasering.Fase.Add(nieuwEntity);
            // SortNr is assigned after the Add, so Count already includes the new phase.
            nieuwEntity.SortNr = parentSettingFasering.Fase.Count - 1;

            return nieuwEntity;
        }

        /// <summary>
        /// General input items get no SortNr; the new item starts with the given key and an empty
        /// value.
        /// </summary>
        public static AlgInvoerItemEntity AddAlgInvoerItem(SettingAlgemeenEntity parentSettingAlgemeen, string naam)
        {
            AlgInvoerItemEntity nieuwEntity = new AlgInvoerItemEntity();
            nieuwEntity.AlgInvoerItemId = Guid.NewGuid();
            nieuwEntity.Sleutel = naam;
            nieuwEntity.Waarde = "";
            nieuwEntity.SettingAlgemeenId = parentSettingAlgemeen.SettingAlgemeenId;

            parentSettingAlgemeen.AlgInvoerItem.Add(nieuwEntity);

            return nieuwEntity;
        }

        /// <summary>
        /// Creates an inflation row linked to the financial setting by id. Rate and starting year
        /// are left for the caller to fill, as AddKostenGroep does.
        /// </summary>
        public static InflatieEntity AddInflatie(SettingFinancieelEntity parentSettingFinancieel)
        {
            InflatieEntity nieuwEntity = new InflatieEntity();
            nieuwEntity.InflatieId = Guid.NewGuid();
            nieuwEntity.SettingFinancieelId = parentSettingFinancieel.SettingFinancieelId;

            parentSettingFinancieel.Inflatie.Add(nieuwEntity);

            return nieuwEntity;
        }

        /// <summary>
        /// Creates a cost group, optionally under a parent. A project-type group also gets general,
        /// financial, inflation and phasing settings.
        /// </summary>
        public static KostenGroepEntity AddKostenGroep(KostenGroepEntity parentKostengroep, string naamNieuweGroep,
                                                       RnBCommon.enmKostenGroepType typeNieuweGroep,
                                                       int? jaarPrijsPeil)
        {
            KostenGroepEntity nieuweEntity = new KostenGroepEntity();
            nieuweEntity.KostenGroepId = Guid.NewGuid();
            nieuweEntity.Naam = naamNieuweGroep;
            nieuweEntity.KostenGroepType = (int)typeNieuweGroep;

            // IsProject is read only after KostenGroepType is set above, so this check sees the
            // requested type. A project under a parent throws.
            if (parentKostengroep != null && nieuweEntity.IsProject) { throw new NotImplementedException("Subprojecten zijn (nog) niet geïmplementeerd in deze versie."); }
            
            // Without a parent the group is a root: it gets no parent id and no SortNr.
            if (parentKostengroep != null)
            {
                // Normalizing before the Add makes Count - 1 the next free number, as in AddFase.
                SortNrNormalize(parentKostengroep.KostenGroepChildren, false);

                nieuweEntity.KostenGroepParentId = parentKostengroep.KostenGroepId;

                parentKostengroep.KostenGroepChildren.Add(nieuweEntity);

                nieuweEntity.SortNr = parentKostengroep.KostenGroepChildren.Count - 1;
            }

            // A project gets its settings through AddNew on its own collections, so each setting
            // is already attached to the group when its fields are set.
            if (nieuweEntity.IsProject)
            {
                SettingAlgemeenEntity settingAlgemeen = nieuweEntity.SettingAlgemeen.AddNew();
                settingAlgemeen.SettingAlgemeenId = Guid.NewGuid();

                SettingFinancieelEntity settingFinancieel = nieuweEntity.SettingFinancieel.AddNew();
                settingFinancieel.SettingFinancieelId = Guid.NewGuid();
                settingFinancieel.Rente = RnBCommon.Common.RENTEDEFAULT;
                // The NCW start year is ten years after the current calendar year, so a run in
                // year Y gives Y + 10.
                settingFinancieel.AanvangsjaarNcwcalc = DateTime.Today.AddYears(10).Year;
                settingFinancieel.JaarPrijspeil = jaarPrijsPeil.HasValue ? jaarPrijsPeil.Value : DateTime.Now.Year; // bij "niet bekend" wordt huidige kalenderjaar als prijspeil hersteld

                // AddInflatie links the row to the financial setting created just above, using
                // that setting's new id.
                InflatieEntity inflatie = AddInflatie(settingFinancieel);
                inflatie.KalJaarVanaf = RnBCommon.Common.INFLATIE_VERPLICHTJAAR; // zolang als we financiële aangelegenheden wensen terug te rekenen (alsdat al kan)
                inflatie.InflatiePerc = 2; // default

                // Because this group is a project, AddSettingFasering gives it a concrete phasing
                // option.
                AddSettingFasering(nieuweEntity);
            }
            else
            {
                // A price level is only allowed for projects. When a parent is given, the group
                // has already been added to that parent's children by the time this throws.
                if (jaarPrijsPeil.HasValue) { throw new Exception("Toekennen prijspeil bij reguliere kostengroep is niet mogelijk"); }
            }

            return nieuweEntity;
        }

        /// <summary>
        /// Attaches an existing group as the last child: it normalizes the siblings, sets the
        /// parent id, appends the group and gives it SortNr Count - 1.
        /// </summary>
        public static KostenGroepEntity AddKostenGroep(KostenGroepEntity parentKostengroep, KostenGroepEntity childKostengroep)
        {
            SortNrNormalize(parentKostengroep.KostenGroepChildren, false);

            childKostengroep.KostenGroepParentId = parentKostengroep.KostenGroepId;

            parentKostengroep.KostenGroepChildren.Add(childKostengroep);

            childKostengroep.SortNr = parentKostengroep.KostenGroepChildren.Count - 1;

            return childKostengroep;
        }

        /// <summary>
        /// Creates a cost item at the end of the group's items, with one default unphased period.
        /// </summary>
        public static KostenPostEntity AddKostenpost(KostenGroepEntity parentKostengroep, 
                                                     string naam, 
                                                     RnBCommon.enmKostenpostType kostenpostType)
        {
            SortNrNormalize(parentKostengroep.KostenPost, false);

            KostenPostEntity nieuweEntity = new KostenPostEntity();
            nieuweEntity.KostenPostId = Guid.NewGuid();
            nieuweEntity.KostenGroepId = parentKostengroep.KostenGroepId;
            nieuweEntity.Naam = naam;
            nieuweEntity.KostenpostType = (int)kostenpostType;

            parentKostengroep.KostenPost.Add(nieuweEntity);
            // Every cost item made here starts with exactly one unphased period.
            // KostenpostSetOngefaseerd and KostenpostSetGefaseerd later rework that period.
            AddKostenperiodeOngefaseerd(nieuweEntity);
            // SortNr is set after both Adds; Count counts cost items only, not periods.
            nieuweEntity.SortNr = parentKostengroep.KostenPost.Count - 1;

            return nieuweEntity;
        }

        /// <summary>
        /// Attaches an existing cost item at the end. Unlike the overload above, it adds no period.
        /// </summary>
        public static KostenPostEntity AddKostenpost(KostenGroepEntity parentKostengroep, KostenPostEntity kostenPost)
        {
            SortNrNormalize(parentKostengroep.KostenPost, false);

            kostenPost.KostenGroepId = parentKostengroep.KostenGroepId;

            parentKostengroep.KostenPost.Add(kostenPost);

            kostenPost.SortNr = parentKostengroep.KostenPost.Count - 1;

            return kostenPost;
        }

        /// <summary>
        /// Participants, like input items, get no SortNr; only the id and the setting link are set.
        /// </summary>
        public static AlgParticipantEntity AddAlgParticipant(SettingAlgemeenEntity parentSettingAlgemeen)
        {
            AlgParticipantEntity nieuweEntity = new AlgParticipantEntity();
            nieuweEntity.AlgParticipantId = Guid.NewGuid();
            nieuweEntity.SettingAlgemeenId = parentSettingAlgemeen.SettingAlgemeenId;

            parentSettingAlgemeen.AlgParticipant.Add(nieuweEntity);

            return nieuweEntity;
        }

        /// <summary>
        /// The defaults are a fixed amount, start and end year types set to nazorgjaar, and
        /// frequency type keerperjaar. No phase and no SortNr are set.
        /// </summary>
        public static KostenPeriodeEntity AddKostenperiodeOngefaseerd(KostenPostEntity parentKostenpost)
        {
            KostenPeriodeEntity nieuweEntity = new KostenPeriodeEntity();
            nieuweEntity.KostenPeriodeId = Guid.NewGuid();
            nieuweEntity.KostenPostId = parentKostenpost.KostenPostId;
            nieuweEntity.BedragType = (int)RnBCommon.enmBedragType.vastbedrag;
            nieuweEntity.StartjaarType = (int)RnBCommon.enmJaarType.nazorgjaar;
            nieuweEntity.EindJaarType = (int)RnBCommon.enmJaarType.nazorgjaar;
            nieuweEntity.FreqType = (int)RnBCommon.enmFreqType.keerperjaar;

            parentKostenpost.KostenPeriode.Add(nieuweEntity);

            return nieuweEntity;
        }

        /// <summary>
        /// Builds a default period and then ties it to the given phase.
        /// </summary>
        public static KostenPeriodeEntity AddKostenperiodeGefaseerd(KostenPostEntity parentKostenpost, FaseEntity faseToAdd)
        {
            KostenPeriodeEntity nieuweEntity = AddKostenperiodeOngefaseerd(parentKostenpost);

            nieuweEntity.FaseId = faseToAdd.FaseId;
            // The periods are re-sorted so list order follows SortNr after the Add.
            parentKostenpost.KostenPeriode.SortOnSortNr();
            
            return nieuweEntity;
        }

        /// <summary>
        /// The phasing option depends on the group: concrete for a project, virtual otherwise. The
        /// setting is attached through AddNew before the id is set.
        /// </summary>
        public static SettingFaseringEntity AddSettingFasering(KostenGroepEntity parentKostengroep)
        {
            SettingFaseringEntity nieuweEntity = parentKostengroep.SettingFasering.AddNew();
            nieuweEntity.SettingFaseringId = Guid.NewGuid();
            nieuweEntity.FaseringOptie = (int)(parentKostengroep.IsProject ? RnBCommon.enmFaseringsType.concreet : RnBCommon.enmFaseringsType.virtueel);
            return nieuweEntity;
        }

        #endregion

        #region kostenpost: zet op ongefaseerd of gefaseerd
        /// <summary>
        /// Turns a phased cost item back into an unphased one by keeping only its first period.
        /// </summary>
        public static KostenPeriodeEntity KostenpostSetOngefaseerd(KostenPostEntity kostenpost)
        {
            // Returns null without changes when the item is not phased.
            if (!kostenpost.IsGefaseerd) // men is ongefaseerd: dan vertelt deze functie niets! 
            { return null; }

            // A phased item can have zero periods, so one default period is added to give index 0
            // something to reuse.
            if (kostenpost.KostenPeriode.Count == 0) // altijd meten met twee maten: tijdens run-time kan de gebruiker de status (ongefaseerd = 0 kostenperiode, gefaseerd = n kostenperiode) mixen zonder er passend gevolg aan te geven, waardoor logica niet werkt wat verwacht wordt
            { AddKostenperiodeOngefaseerd(kostenpost); }

            // The first period is reused as the single unphased period: it runs from year 1 with
            // type nazorgjaar until eeuwigdurend, with no phase.
            KostenPeriodeEntity kostenperiodeOngefaseerd = kostenpost.KostenPeriode[0];
            kostenperiodeOngefaseerd.StartjaarType = (int)(RnBCommon.enmJaarType.nazorgjaar);
            kostenperiodeOngefaseerd.Startjaar = 1; // eerste projectjaar
            kostenperiodeOngefaseerd.EindJaarType = (int)(RnBCommon.enmJaarType.eeuwigdurend);
            kostenperiodeOngefaseerd.FaseId = null;

            kostenpost.IsGefaseerd = false;

            // i holds the original Count, so the loop runs Count - 1 times and always removes
            // index 1, which the previous removal has moved up. With 4 periods, three passes
            // remove the original items 1, 2 and 3. Each one goes into the removal tracker, so the
            // next Save deletes it.
            for (int i = kostenpost.KostenPeriode.Count, j = 1; j < i; j++)
            {
                RemoveItemFromCollection(kostenpost, kostenpost.KostenPeriode[1], false);
            }

            // After the loop only the reused period remains, so index 0 is the one set up above.
            return kostenpost.KostenPeriode[0];
        }

        /// <summary>
        /// Restores a period for the given phase from the cost item's removal tracker, undoing an
        /// earlier removal before it is saved.
        /// </summary>
        public static KostenPeriodeEntity PullPeriodeFromKostenperiodeRET(KostenPostEntity kostenPost, FaseEntity fase)
        {
            KostenPeriodeEntity recoveredKostenPeriode = null;

            foreach (KostenPeriodeEntity kostenPeriode in kostenPost.KostenPeriodeRemovedEntitiesTracker)
            {
                // Only the first period with a matching phase id is restored.
                if (kostenPeriode.FaseId == fase.FaseId)
                {
                    recoveredKostenPeriode = kostenPeriode;
                    kostenPost.KostenPeriode.Add(recoveredKostenPeriode);
                    kostenPost.KostenPeriodeRemovedEntitiesTracker.Remove(recoveredKostenPeriode);
                    kostenPost.KostenPeriode.SortOnSortNr();
                    // The loop ends right after the tracker is changed, so enumeration does not
                    // continue over the modified tracker. Null is returned when no period matches.
                    break;
                }
            }

            return recoveredKostenPeriode; // hoort nu al op juiste plek zitten
        }

        /// <summary>
        /// Moves every tracked removed period back into the cost item's periods and re-sorts them.
        /// It always returns true.
        /// </summary>
        public static bool PullALLPeriodeFromKostenperiodeRET(KostenPostEntity kostenPost)
        {
            while (kostenPost.KostenPeriodeRemovedEntitiesTracker.Count > 0)
            {
                // Taking index 0 each time until the tracker is empty moves the items over in
                // their tracker order.
                kostenPost.KostenPeriode.Add(kostenPost.KostenPeriodeRemovedEntitiesTracker[0]);
                kostenPost.KostenPeriodeRemovedEntitiesTracker.RemoveAt(0);
            }

            kostenPost.KostenPeriode.SortOnSortNr();
            return true;
        }

        /// <summary>
        /// Marks the item phased and removes index 0, the period that was unphased until now. Until
        /// periods with a phase are added, ValidateKostenpost rejects the item because it has no
        /// periods.
        /// </summary>
        public static bool KostenpostSetGefaseerd(KostenPostEntity kostenpost)
        {
            kostenpost.IsGefaseerd = true;

            if (kostenpost.KostenPeriode.Count != 0)
            { RemoveItemFromCollection(kostenpost, kostenpost.KostenPeriode[0], false); }
            
            return true;
        }

        #endregion kostenpost: set op ongefaseerd of gefaseerd

        #region save (ev. with related validaties)
        /// <summary>Valideren van een entity voor het opslaan</summary>
        /// <param name="entity">de op te valideren instantie</param>
        /// <returns>ja / nee</returns>
        public static bool ValidateSaveEntity(ORMSupportClasses.EntityBase entity, out string error)
        {
            // The error starts empty, and success is judged only by whether a validator has filled
            // it.
            error = "";
            // Only the first type that matches is validated; any other entity type passes. The
            // validators' bool results are not used, only the text they write to error.
            if (entity is ORMRAMING.EntityClasses.KostenPostEntity) { TaskMuteerData.ValidateKostenpost(entity, out error); } else
            if (entity is ORMRAMING.EntityClasses.KostenGroepEntity) { TaskMuteerData.ValidateKostenGroep(entity, out error); } else
            if (entity is ORMKENTALLEN.EntityClasses.KentalEntity) { TaskMuteerData.ValidateBasiskental(entity, out error); } else
            if (entity is ORMRAMING.EntityClasses.SettingFaseringEntity) { TaskMuteerData.ValidateSettingFasering(entity, out error); }
            
            return error == "";
        }

        #region validateer kental
        /// <summary>Valideren van een basiskental</summary>
        /// <param name="entity">de op te valideren instantie</param>
        /// <returns>ja / nee</returns>
        private static bool ValidateBasiskental(ORMSupportClasses.EntityBase entity, out string error)
        {
            // The checks form one else-chain, so at most one message is produced. The range blocks
            // run only when both the min and the max value are present.
            error = "";
            ORMKENTALLEN.EntityClasses.KentalEntity kental = (ORMKENTALLEN.EntityClasses.KentalEntity)entity;

            // The frequency, cost-per-time and end-year blocks are alternatives: only the first
            // whose min and max are both present is examined. For example, with both frequencies
            // filled in, cost units are not checked.
            if (kental.Naam == "") { error = "Invullen naam/omschrijving is verplicht"; } else
            if (kental.Omstandigheden == "") { error = "Invullen toepassingsgebied en randvoorwaarden is verplicht"; } else
            if (kental.HasFrequentieMin && kental.HasFrequentieMax)
            {
                // 'eenmalig' must be on both sides or on neither. Min eenmalig with max
                // keerperjaar fails, and so does the reverse.
                if (kental.FreqTypeMin == (int)RnBCommon.enmFreqType.eenmalig && kental.FreqTypeMax != (int)RnBCommon.enmFreqType.eenmalig ||
                    kental.FreqTypeMin != (int)RnBCommon.enmFreqType.eenmalig && kental.FreqTypeMax == (int)RnBCommon.enmFreqType.eenmalig)
                { error = "Als frequentie 'eenmalig' wordt gekozen, moet dit bij zowel min als max worden ingevuld."; }
                else
                if (kental.PeriodiciteitMin > kental.PeriodiciteitMax) 
                { error = "De minimale frequentie mag niet hoger zijn dan de maximale frequentie"; }
            }
            else
            if (kental.HasKostenPerKeerMin && kental.HasKostenPerKeerMax)
            {
                // Amount type and unit must match between min and max. A type mismatch is reported
                // before a unit mismatch.
                if (kental.BedragTypeMin != kental.BedragTypeMax) 
                { error = "De 'kosten per keer' dienen voor zowel de minimum als maximum-waarde van hetzelfde type te zijn."; }
                else
                if (kental.BedragEenheidMin != kental.BedragEenheidMax) { error = "De eenheid bij 'kosten per keer' dient voor de minimum als maximum-waarde gelijk te zijn."; }
            }
            else
            if (kental.HasEindjaarMin && kental.HasEindjaarMax)
            {
                if (kental.EindJaarTypeMin != kental.EindJaarTypeMax) { error = "Het 'eindjaar' dient voor de minimum als maximum-waarde van hetzelfde type te zijn."; }
            }
            return error == "";
        }
        #endregion

        #region validateer fasering
        /// <summary>Valideren van een faseringsinstelling</summary>
        /// <param name="entity">de op te valideren instantie</param>
        /// <returns>ja / nee</returns>
        private static bool ValidateSettingFasering(ORMSupportClasses.EntityBase entity, out string error)
        {
            // Only the concrete phasing type has checks. Messages for it are appended, so several
            // problems are reported together.
            error = "";
            ORMRAMING.EntityClasses.SettingFaseringEntity settingFasering = (ORMRAMING.EntityClasses.SettingFaseringEntity)entity;

            switch ((RnBCommon.enmFaseringsType)settingFasering.FaseringOptie)
            {
                case RnBCommon.enmFaseringsType.concreet:
                    #region maak zeker voor de eind-scheiding faseringstype...
                    int aantalEuwigdurend = 0;
                    foreach (FaseEntity fe in settingFasering.Fase)
                    {
                        // The everlasting marker value is counted rather than checked as a
                        // duration. Any other duration below 1, including the 0 from AddFase, adds
                        // a message naming the phase.
                        if (fe.Duur == RnBCommon.Common.EEUWIGDURENDE_FASE)
 { aantalEuwigdurend++; }
 else
 if (fe.Duur < 1)
 { error = error + "Fase '" + fe.Naam + "' heeft een ongeldige duur. De duur dient minimaal 1 jaar te zijn. "; }
                    }

                    // More than one everlasting phase is an error. With exactly one, it has to be
                    // the last phase in SortNr order.
                    if (aantalEuwigdurend > 1) 
 { error = error + "Er zijn meer dan 1 eeuwigdurende fases. Dit is niet toegestaan."; } else
                    if (aantalEuwigdurend == 1)
                    {
                        // The sort reorders the phase collection itself, so this validation also
                        // changes the list order.
                        settingFasering.Fase.SortOnSortNr();
                        if (settingFasering.Fase[settingFasering.Fase.Count - 1].Duur != RnBCommon.Common.EEUWIGDURENDE_FASE) { error = error + "De eeuwigdurende fase dient altijd de laatste fase te zijn. Pas dit aan d.m.v. de sorteerknoppen."; }
                    }
                    #endregion
                    break;

                // An unknown type fails with a fixed message. Virtual and unphased pass without
                // checks.
                case RnBCommon.enmFaseringsType.onbekend:
                    error = "onbekend faseringstype";
                    break;
                case RnBCommon.enmFaseringsType.virtueel:
                    break;
                case RnBCommon.enmFaseringsType.ongefaseerd:
                    break;
                // Any value outside the listed enum cases throws instead of returning false.
                default:
                    throw new NotImplementedException();
            }

            return error == "";
        }
        #endregion

        #region validateer kostengroep
        private static bool  ValidateKostenGroep(ORMSupportClasses.EntityBase entity, out string error)
        {
            error = "";
            // Only an empty string is rejected; a null name does not equal "" and passes.
            if (((ORMRAMING.EntityClasses.KostenGroepEntity)entity).Naam == "") { error = "Invullen naam/omschrijving is verplicht"; }

            return error == "";
        }
        #endregion

        #region validateer kostenpost
        /// <summary>Valideren van een Kostenpost</summary>
        /// <param name="entity">de op te valideren instantie</param>
        /// <returns>ja / nee</returns>
        private static bool ValidateKostenpost(ORMSupportClasses.EntityBase entity, out string error)
        {
            error = "";
            KostenPostEntity kostenpost = (KostenPostEntity)entity;
 
            // The phasing checks below assign error instead of appending to it. An empty name on a
            // phased item with no periods therefore reports only the phase message.
            if (kostenpost.Naam == "") { error = "Invullen naam/omschrijving is verplicht"; }

            if (kostenpost.IsGefaseerd)
            {
                // A phased item needs at least one period, and every period must carry a phase id.
                if (kostenpost.KostenPeriode.Count == 0)
                {
                    error = "Kostenpost '" + kostenpost.Naam + "' is gefaseerd maar er zijn geen fasen toegekend aan deze kostenpost. Selecteer ten minste 1 fase.";
                }
                else
                {
                    foreach (ORMRAMING.EntityClasses.KostenPeriodeEntity kp in kostenpost.KostenPeriode)
                    {
                        // Each period without a phase id overwrites the message, so the last such
                        // period is the one named.
                        if (!kp.FaseId.HasValue)
                        {
                            error = "Kostenpost '" + kostenpost.Naam + "' is gefaseerd maar er is een kostenperiode aangetroffen ('" + kp.Naam + "') waaraan geen fase-id is toegekend. Wijzig het faseringstype in \"Geen fasering\" en probeer opnieuw.";
                        }
                    }
                }
            }

            return error == "";
        }
        #endregion

        /// <summary>Valideren van een entity voor het verwijderen</summary>
        /// <param name="currentEntity">de entity die verwijderd gaat worden</param>
        /// <param name="error">eventuele foutmelding</param>
        /// <returns>of het verwijderen tot oplossable problemen kan leiden</returns>
        public static bool ValidateDeleteEntity(ORMSupportClasses.EntityBase currentEntity, out string error)
        {
            // Only phasing settings can be refused; every other entity type passes with an empty
            // error.
            error = "";

            if (currentEntity is ORMRAMING.EntityClasses.SettingFaseringEntity)
            {
                // A phasing setting that belongs to a project group cannot be deleted.
                if (((ORMRAMING.IKostengroepChild)currentEntity).KostenGroep.IsProject)
                {
                    error = "'" + currentEntity.ToString() + "' kan niet worden verwijderd want is gerelateerd aan het projectniveau.";
                    return false;
                }
                else
                if (((ORMRAMING.EntityClasses.SettingFaseringEntity)currentEntity).KostenGroep.BevatFaseAfhankelijkeKostenposten())
                {
                    // A non-project phasing setting is also kept when its group holds cost items
                    // that depend on phases.
                    error = "'" + currentEntity.ToString() + "' kan niet worden verwijderd want er zijn onderliggende items die er aan gerelateerd zijn.";
                    return false;
                }
            }

            return true;
        }

        #region save / save collection met initiele validaties en postsave-executies
        /// <summary>Save entire (filtered on dirty) collection, or specifieke entity - bij problemen: exceptie</summary>
        /// <param name="collection">collectie, gecast naar satisfierende interface</param>
        /// <param name="recurse">recursief</param>
        public static bool Save(ORMSupportClasses.IEntityCollection collection, bool recurse, out string error)
        {
            // Saves the collection with SaveMulti and turns any exception into false plus a
            // message. The specific native SQL Server CE error code checked below is given the
            // duplicate-value text.
            bool ret = false;
            error = "";
            try
            {
                collection.SaveMulti(recurse);
                ret = true;
            }
            catch (Exception ex)
            {
                // Only an inner SqlCeException with that native code gets the fixed text; any
                // other failure reports the exception message itself.
                if (ex.InnerException != null && ex.InnerException is System.Data.SqlServerCe.SqlCeException && ((System.Data.SqlServerCe.SqlCeException)ex.InnerException).NativeError == 25016)
                {
                        error = "U tracht een item op te slaan met een eigenschap die uniek is en reeds bestaat bij een andere item van dezelfde soort. Controleer of u een naam twee keer hebt gebruikt";
                }
                else
                { error = ex.Message; }
            }
            return ret;
        }

        /// <summary>
        /// Steps run in a fixed order: validate, delete the rows recorded in removal trackers,
        /// stamp Saved, optionally recalculate NCW, save a cost group's graph, then save the entity
        /// recursively.
        /// </summary>
        public static bool Save(ORMSupportClasses.EntityBase entity, bool recalcNCW, out string error)
        {
            bool ret = false;
            error = "";

            try
            {
                #region initiele validaties voor bepaalde sub-entity-types
                // A validation failure returns before anything is deleted or saved.
                if (!ValidateSaveEntity(entity, out error)) { return false; }

                // for speciale entities: als een sub-entity verwijderd was, nu verwijderen in de database
                if (entity is ORMRAMING.EntityClasses.KostenPostEntity)
                {
                    // Every tracked removed period is deleted from the database with delete
                    // validation on. Each call resets error.
                    foreach (ORMRAMING.EntityClasses.KostenPeriodeEntity kpe1 in ((ORMRAMING.EntityClasses.KostenPostEntity)entity).KostenPeriodeRemovedEntitiesTracker)
                    {
                        TaskMuteerData.DeleteFromDb(kpe1, out error, false);
                    }
                    ((ORMRAMING.EntityClasses.KostenPostEntity)entity).KostenPeriode.RemovedEntitiesTracker = null;
                } else  
                if (entity is ORMRAMING.EntityClasses.SettingFaseringEntity)
                {
                    SettingFaseringEntity settingFasering = (SettingFaseringEntity)entity;

                    // Removed phases are read from the tracker. ToList takes a copy, so
                    // fasenRemoved.Remove inside the loop does not disturb the enumeration.
                    FaseCollection fasenRemoved = (FaseCollection)settingFasering.Fase.RemovedEntitiesTracker;
                    if (fasenRemoved != null)
                    {
                        foreach (FaseEntity fe in fasenRemoved.ToList())
                        {
                            // A phase still in use is kept and reported; the save then returns false.
                            if (settingFasering.GetPeriodenRelated(fe.FaseId).Count > 0) { error = error + "Fase " + fe.ToString() + " kan niet worden verwijderd want wordt toegepast in een of meerdere kostenposten"; continue; }
                            // A separate variable keeps DeleteFromDb from overwriting the in-use
                            // messages collected in error.
                            string deleteError;
                            TaskMuteerData.DeleteFromDb(fe, out deleteError, false);
                            // A deleted phase leaves the tracker, so a next save does not delete it again.
                            fasenRemoved.Remove(fe);
                        }
                    }
                } else
                if (entity is ORMRAMING.EntityClasses.SettingAlgemeenEntity)
                {
                    // Removed input items and participants are deleted. Each DeleteFromDb call
                    // overwrites error, and validation is on.
                    AlgInvoerItemCollection itemsRemoved = (AlgInvoerItemCollection)(((SettingAlgemeenEntity)entity).AlgInvoerItem.RemovedEntitiesTracker);
                    if (itemsRemoved != null)
                    {
                        foreach (ORMRAMING.EntityClasses.AlgInvoerItemEntity aiie in itemsRemoved)
                        {
                            TaskMuteerData.DeleteFromDb(aiie, out error, false);
                        }
                    }

                    AlgParticipantCollection partsRemoved = (AlgParticipantCollection)(((SettingAlgemeenEntity)entity).AlgParticipant.RemovedEntitiesTracker);
                    if (partsRemoved != null)
                    {
                        foreach (ORMRAMING.EntityClasses.AlgParticipantEntity ape in partsRemoved)
                        {
                            TaskMuteerData.DeleteFromDb(ape, out error, false);
                        }
                    }
                    // As with the periods above: the deleted items are not deleted again on a next save.
                    ((SettingAlgemeenEntity)entity).AlgInvoerItem.RemovedEntitiesTracker = null;
                    ((SettingAlgemeenEntity)entity).AlgParticipant.RemovedEntitiesTracker = null;
                } else
                if (entity is ORMRAMING.EntityClasses.SettingFinancieelEntity)
                {
                    // Removed inflation rows are deleted in the same way, and the tracker is
                    // cleared afterwards.
                    InflatieCollection ifsRemoved = (InflatieCollection)(((SettingFinancieelEntity)entity).Inflatie.RemovedEntitiesTracker);
                    if (ifsRemoved != null)
                    {
                        foreach (ORMRAMING.EntityClasses.InflatieEntity ine in ifsRemoved)
                        {
                            TaskMuteerData.DeleteFromDb(ine, out error, false);
                        }
                    }
                    ((SettingFinancieelEntity)entity).Inflatie.RemovedEntitiesTracker = null;
                }

                // entity wordt gezien als edited als het gesaved gaat worden? dan gesaved:
                if (entity is RnBCommon.ISaved) { ((RnBCommon.ISaved)entity).Saved = DateTime.Now; }

                #endregion
                #region save and ev. recalc
                {
                    // Cost entities with an NCW result are recalculated silently. Financial and
                    // phasing settings recalculate their group's project with the user informer
                    // shown.
                    if (recalcNCW)
                    {
                        if (entity is RnBCommon.INCWResult)
                        {
                            CalcNCWResult((RnBCommon.INCWResult)entity, false);
                        }
                        else if (entity is ORMRAMING.EntityClasses.SettingFinancieelEntity)
                        {
                            var incw = ((ORMRAMING.EntityClasses.SettingFinancieelEntity)entity).KostenGroep.GetProject();
                            CalcNCWResult(incw, true);
                        } else
                            if (entity is ORMRAMING.EntityClasses.SettingFaseringEntity)
                        {
                            var incw = ((ORMRAMING.EntityClasses.SettingFaseringEntity)entity).KostenGroep.GetProject();
                            CalcNCWResult(incw, true);
                        }
                    }

                    #region vanaf kostengroep graph terugzetten tot fasedefs zodat db consistent blijft
                    // Before the recursive save, a cost group's own row, its phasing setting, its
                    // phases and all child groups are saved depth-first.
                    if (entity is ORMRAMING.EntityClasses.KostenGroepEntity) { TaskMuteerData.SaveGraphKostengroepNaarFase((KostenGroepEntity)entity); }
                    #endregion

                    // The entity is saved recursively even when in-use phase messages were
                    // collected above.
                    entity.Save(true);
                    // The result is true only with an empty error, so kept phases make Save return
                    // false after a save that did go through.
                    ret = String.IsNullOrEmpty(error);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The mapping matches the collection overload, with its own message text for the
                // duplicate case.
                if (ex.InnerException != null && ex.InnerException is System.Data.SqlServerCe.SqlCeException && ((System.Data.SqlServerCe.SqlCeException)ex.InnerException).NativeError == 25016)
                {
                    error = "U tracht een item op te slaan met een eigenschap die uniek moet zijn maar reeds bestaat bij een andere item van dezelfde soort. Controleer of u een naam of een ID twee keer hebt gebruikt";
                } else
                { error = ex.Message; }
            }
            return ret;
        }

        private static void SaveGraphKostengroepNaarFase(KostenGroepEntity kg)
        {
            string trash = new String('.', kg.GetAfstandTotAanProjectniveau());
            // Phasing is saved only when the group has exactly one phasing setting.
            bool hasFasering = kg.SettingFasering != null && kg.SettingFasering.Count == 1;

            // Each group is saved before its phasing setting and phases, and then each child group
            // is handled the same way, so a whole subtree is written top-down.
            kg.Save(false);

            if (hasFasering)
            {
                kg.SettingFasering[0].Save(false);
                if (kg.SettingFasering[0].Fase != null && kg.SettingFasering[0].Fase.Count > 0)
                {
                    foreach (FaseEntity fe in kg.SettingFasering[0].Fase)
                    {
                        fe.Save(false);
                    }
                }
            }

            foreach (KostenGroepEntity kgChild in kg.KostenGroepChildren)
            {
                SaveGraphKostengroepNaarFase(kgChild);
            }
        }
        /// <summary>
        /// The user informer version of the NCW task is built only on request. Only periods, cost
        /// items and cost groups are calculated; other INCWResult types do nothing here.
        /// </summary>
        private static void CalcNCWResult(RnBCommon.INCWResult entity, bool showUserInformer)
        {
            TaskBerekenenNCW taskberekenenNCW;
            if (showUserInformer) { taskberekenenNCW = new TaskBerekenenNCW(true, null, null); } else { taskberekenenNCW = new TaskBerekenenNCW(); }

            if (entity is ORMRAMING.EntityClasses.KostenPeriodeEntity)
            {
               taskberekenenNCW.Run((ORMRAMING.EntityClasses.KostenPeriodeEntity)entity);
            }
            else
           if (entity is ORMRAMING.EntityClasses.KostenPostEntity)
            {
               taskberekenenNCW.Run((ORMRAMING.EntityClasses.KostenPostEntity)entity);
            }
            else if (entity is ORMRAMING.EntityClasses.KostenGroepEntity)
            {
                taskberekenenNCW.Run((ORMRAMING.EntityClasses.KostenGroepEntity)entity, true, false);
            }
        }

        #endregion
        #endregion

        #region entity/collection-items verwijderen/removen

        /// <summary>Verwijdert een item uit de interne collectie</summary>
        /// <param name="parentCollectionsHolder">de entity die de collectie bevat</param>
        /// <param name="itemToRemove">de te verwijderen entity</param>
        /// <param name="saveResorted">moeten de genormaliseerde sorteernrs worden opgeslagen</param>
        /// <returns>ja / nee</returns>
        public static bool RemoveItemFromCollection(ORMSupportClasses.EntityBase parentCollectionsHolder, ORMSupportClasses.EntityBase itemToRemove, bool saveResorted)
        {
            // Looks through every member collection of the parent and removes the item from each
            // collection that holds its exact runtime type and contains it.
            List<ORMSupportClasses.IEntityCollection> memberCollections = parentCollectionsHolder.GetMemberEntityCollections();
            Type typeToRemove = itemToRemove.GetType();
            foreach (ORMSupportClasses.IEntityCollection collection in memberCollections)
            {
                // Empty collections are skipped, and the type test uses the first element's exact
                // type, so a collection of a different entity type is never touched.
                if (collection.Count > 0 && collection[0].GetType() == typeToRemove && collection.Contains((ORMSupportClasses.IEntity)itemToRemove))
                {// item zit in deze collectie
                    // A tracker of the same collection type is created when none exists, so the
                    // removal is recorded there. Save later reads that tracker to delete the row.
                    if (collection.RemovedEntitiesTracker == null) { collection.RemovedEntitiesTracker = (ORMSupportClasses.IEntityCollection)Activator.CreateInstance(collection.GetType()); } // altijd meten met twee maten: tijdens run-time kan de gebruiker de status: LLBLGenProEntityCollection = 0 en RemovedEntitiesTracker = null naar LLBLGenProEntityCollection = 0 en RemovedEntitiesTracker = not-null mixen zonder er passend gevolg aan te geven, waardoor logica niet werkt wat verwacht wordt

                    collection.Remove(itemToRemove);
                    // Sorted items are renumbered 0..n-1 after a removal, except periods, whose
                    // numbers are left as they are. saveResorted decides whether the renumbering
                    // is saved at once.
                    if ((itemToRemove is RnBCommon.ISortNr) && !(itemToRemove is KostenPeriodeEntity)) { SortNrNormalize(collection, saveResorted); }
                }
            }
            // The method returns true whether or not a matching collection was found.
            return true;
        }

        /// <summary>Verwijderd een item uit de database en uit de interne collectie</summary>
        /// <param name="parentCollectionsHolder">de entity die de collectie bevat</param>
        /// <param name="itemToRemove">de te verwijderen entity</param>
        /// <param name="deleteValidatieError">eventuele foutmelding</param>
        /// <returns>ja / nee</returns>
        public static bool DeleteAndRemoveItemFromCollection(ORMSupportClasses.EntityBase parentCollectionsHolder, ORMSupportClasses.EntityBase itemToRemove, out string deleteValidatieError)
        {
            // Delete validation runs here once, so DeleteFromDb is called with skipValidation
            // true.
            if (!ValidateDeleteEntity(itemToRemove, out deleteValidatieError)) { return false; }
            bool ret = TaskMuteerData.DeleteFromDb(itemToRemove, out deleteValidatieError, true);

            // The in-memory removal saves the renumbered siblings. With no parent only the
            // database delete happens.
            if (parentCollectionsHolder != null) { ret &= TaskMuteerData.RemoveItemFromCollection(parentCollectionsHolder, itemToRemove, true); }

            return ret;
        }

        /// <summary>Verwijder een entity inclusief alle SUB-entities (let op: de entity moet in dit geval - nog - niet gekoppeld zijn aan de actuele collectie)</summary>
        /// <param name="entity">de te verwijderen entity</param>
        public static bool DeleteFromDb(ORMSupportClasses.EntityBase entity, out string validationError, bool skipValidation)
        {
            // Deletes depend on the type: groups, phasing settings and phases remove their
            // dependents first. The method returns false only when its own validation fails; the
            // results of nested calls are ignored, and validationError holds the last nested
            // message.
            validationError = "";

            if (!skipValidation) { if (!ValidateDeleteEntity(entity, out validationError)) { return false; } }

            // A cost group deletes its phasing settings and its child groups recursively, then its
            // own row.
            if (entity is ORMRAMING.EntityClasses.KostenGroepEntity)
            {
                foreach (ORMRAMING.EntityClasses.SettingFaseringEntity kgSetting in ((KostenGroepEntity)entity).SettingFasering)
                {
                    TaskMuteerData.DeleteFromDb(kgSetting, out validationError, skipValidation);
                }
                foreach (ORMRAMING.EntityClasses.KostenGroepEntity groepChild in ((KostenGroepEntity)entity).KostenGroepChildren)
                {
                    TaskMuteerData.DeleteFromDb(groepChild, out validationError, skipValidation);
                }
                entity.Delete();
            }
            else if (entity is ORMRAMING.EntityClasses.SettingFaseringEntity)
            {
                // A phasing setting deletes each of its phases before itself.
                foreach (ORMRAMING.EntityClasses.FaseEntity fase in ((SettingFaseringEntity)entity).Fase)
                {
                    TaskMuteerData.DeleteFromDb(fase, out validationError, skipValidation);
                }
                entity.Delete();
            }else        
            if (entity is ORMRAMING.EntityClasses.FaseEntity)
            {
                // A phase first removes its related periods from the database and from their cost
                // items, with delete validation, and the renumbering is saved.
                KostenPeriodeCollection kpc = ((FaseEntity)entity).GetPeriodenRelated();
                if (kpc != null)
                {
                    foreach (ORMRAMING.EntityClasses.KostenPeriodeEntity kp in kpc)
                    {
                        TaskMuteerData.DeleteAndRemoveItemFromCollection(kp.KostenPost, kp, out validationError);
                    }
                }
                entity.Delete();
            } else
            if (entity is ORMKENTALLEN.EntityClasses.KentalGroepEntity)
            {
                ((ORMKENTALLEN.EntityClasses.KentalGroepEntity)entity).DeleteCascadingRecursive();
            }
            else
            {
                // Any other entity type is deleted directly, with no cascade from this method.
                entity.Delete();
            }
            return true;
        }
        #endregion
    
        #region kentallen
        #region groep / kental toevoegen
        /// <summary>
        /// Without a parent, the new group is a project root with the current year as price level
        /// and no SortNr. With a parent, it becomes the last child.
        /// </summary>
        public static ORMKENTALLEN.EntityClasses.KentalGroepEntity AddKentalGroep(ORMKENTALLEN.EntityClasses.KentalGroepEntity parentKentalgroep, string naamNieuweGroep)
        {
            ORMKENTALLEN.EntityClasses.KentalGroepEntity nieuweEntity = new ORMKENTALLEN.EntityClasses.KentalGroepEntity();
            nieuweEntity.KentalGroepId = Guid.NewGuid();
            nieuweEntity.Naam = naamNieuweGroep;

            if (parentKentalgroep == null)
            {
                nieuweEntity.IsProject = true;
                nieuweEntity.JaarPrijspeil = DateTime.Today.Year;
            } else
            {
                // Normalizing before the Add makes Count - 1 the next free number among the
                // siblings.
                SortNrNormalize(parentKentalgroep.KentalGroepChildren, false);

                nieuweEntity.IsProject = false;
                nieuweEntity.KentalGroepParentId = parentKentalgroep.KentalGroepId;

                parentKentalgroep.KentalGroepChildren.Add(nieuweEntity);

                nieuweEntity.SortNr = parentKentalgroep.KentalGroepChildren.Count - 1;
            }

            return nieuweEntity;
        }

        /// <summary>
        /// Creates a kental at the end of the group's list, with only id, group link and name set.
        /// </summary>
        public static ORMKENTALLEN.EntityClasses.KentalEntity AddKental(ORMKENTALLEN.EntityClasses.KentalGroepEntity parentKentalgroep, string naam)
        {
            SortNrNormalize(parentKentalgroep.Kental, false);

            ORMKENTALLEN.EntityClasses.KentalEntity nieuwEntity = new ORMKENTALLEN.EntityClasses.KentalEntity();
            nieuwEntity.KentalId = Guid.NewGuid();
            nieuwEntity.KentalGroepId = parentKentalgroep.KentalGroepId;
            nieuwEntity.Naam = naam;

            parentKentalgroep.Kental.Add(nieuwEntity);
            nieuwEntity.SortNr = parentKentalgroep.Kental.Count - 1;

            return nieuwEntity;
        }

        /// <summary>
        /// Attaches an existing kental at the end of the group's list and points it at that group.
        /// </summary>
        public static ORMKENTALLEN.EntityClasses.KentalEntity AddKental(ORMKENTALLEN.EntityClasses.KentalGroepEntity parentKentalgroep, ORMKENTALLEN.EntityClasses.KentalEntity kental)
        {
            SortNrNormalize(parentKentalgroep.Kental, false);

            kental.KentalGroepId = parentKentalgroep.KentalGroepId;

            parentKentalgroep.Kental.Add(kental);

            kental.SortNr = parentKentalgroep.Kental.Count - 1;

            return kental;
        }

        /// <summary>
        /// Attaches an existing group as the last child. Its project flag is left as it is.
        /// </summary>
        public static ORMKENTALLEN.EntityClasses.KentalGroepEntity AddKentalGroep(ORMKENTALLEN.EntityClasses.KentalGroepEntity parentKentalgroep, ORMKENTALLEN.EntityClasses.KentalGroepEntity childGroep)
        {
            SortNrNormalize(parentKentalgroep.KentalGroepChildren, false);

            childGroep.KentalGroepParentId = parentKentalgroep.KentalGroepId;

            parentKentalgroep.KentalGroepChildren.Add(childGroep);
            childGroep.SortNr = parentKentalgroep.KentalGroepChildren.Count - 1;

            return childGroep;
        }
        #endregion groep / kental toevoegen
        #region toepassing in raming
        /// <summary>
        /// Makes the group a complex project and saves it without NCW recalculation. The cost-group
        /// name check in ValidateSaveEntity still applies.
        /// </summary>
        public static bool RamingMaakComplex(ORMRAMING.EntityClasses.KostenGroepEntity raming)
        {
            raming.KostenGroepType = (int)RnBCommon.enmKostenGroepType.projectComplex;

            string error;
            return TaskMuteerData.Save(raming, false, out error);
        }

        /// <summary>Basiskental toepassen</summary>
        public static bool ApplyBasisKental(ORMRAMING.EntityClasses.KostenPostEntity kostenpost, ORMKENTALLEN.EntityClasses.KentalEntity kental, string sdfSource, double prijspeilCorrFactor)
        {
            // Applies the kental to every period of the item. The single-period overload only
            // returns true, so this also returns true.
            foreach (ORMRAMING.EntityClasses.KostenPeriodeEntity kostenPeriode in kostenpost.KostenPeriode)
            {
                if (!ApplyBasisKental(kostenPeriode, kental, sdfSource, prijspeilCorrFactor)) { return false; }
            }

            return true;
        }
        public static bool ApplyBasisKental(ORMRAMING.EntityClasses.KostenPeriodeEntity kostenPeriode, ORMKENTALLEN.EntityClasses.KentalEntity kental, string sdfSource, double prijspeilCorrFactor)
        {
            // Frequency is copied only when the kental has a min or a max; the period then takes
            // the mean type and value.
            if (kental.HasFrequentieMin || kental.HasFrequentieMax)
            {
                RnBCommon.enmFreqType freqType; int? freqValue;
                kental.GetMeanFreq(out freqType, out freqValue);
                kostenPeriode.FreqType = (int)freqType;
                kostenPeriode.FreqValue = freqValue;
            }

            if (kental.HasKostenPerKeerMin || kental.HasKostenPerKeerMax)
            {
                RnBCommon.enmBedragType type;
                decimal? bedrag; 
                float? aantal; 
                string eenheid;
                kental.GetMeanKostenPerKeer(out type, out bedrag, out aantal, out eenheid);
                kostenPeriode.BedragType = (int)type;
                kostenPeriode.BedragAantal = aantal;
                kostenPeriode.BedragEenheid = eenheid;
                // A factor of exactly 1 keeps the mean amount. Otherwise it is scaled, for example
                // 100 with factor 1.05 gives 105.00. A null amount stays null.
                if (prijspeilCorrFactor == 1D)
                {
                    kostenPeriode.BedragEuro = bedrag;
                }
                else
                {
                    kostenPeriode.BedragEuro = bedrag * (decimal)prijspeilCorrFactor;
                }
            }

            // Start and end years are applied only to periods without a phase; frequency and
            // amount are applied to all periods.
            if (kostenPeriode.FaseId == null) // op ongefaseerde kostenposten voor-eerst alleen gefaseerde startjaren toepassen, de rest volgt later update-only
            {
                if (kental.HasStartjaarMin || kental.HasStartjaarMax)
                {
                    RnBCommon.enmJaarType type;
                    int? jaar;
                    kental.GetMeanStartjaar(out type, out jaar);
                    kostenPeriode.StartjaarType = (int)type;
                    kostenPeriode.Startjaar = jaar;
                }

                if (kental.HasEindjaarMin || kental.HasEindjaarMax)
                {
                RnBCommon.enmJaarType type;
                int? jaar;
                kental.GetMeanEindjaar(out type, out jaar);
                kostenPeriode.EindJaarType = (int)type;
                kostenPeriode.Eindjaar = jaar;
                }
            }
            // Each application stamps the period with the time and the kental id, whether or not
            // any values were copied.
            kostenPeriode.KentalApplied = DateTime.Now;
            kostenPeriode.KentalId = kental.KentalId;
            // The info text joins source, path and name with '~'. Source S, path P and name N give
            // "S~P~N".
            kostenPeriode.KentalInfo = sdfSource + '~' + kental.GetPath() + '~' + kental.Naam; // voor laten zien waar de schepping vandaan komt, en voor ordenen

            return true;
        }

        #endregion
        #endregion
    }
}
