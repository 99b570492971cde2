/*
 * Shows the top-level project kentallenlijsten of the linked kentallen database file in a ListView
 * and lets the user add, delete and open them. It also blocks relinking the file while any of them
 * are open in the application. EntityToUI keeps the collection of open lists it is given, and uses
 * it both to enable or disable the file-dialog button and to set each row's IsAlGeladen flag.
 * AddEntity and DeleteEntity change the ListView's ItemsSource collection directly, so it must be
 * the collection that EntityToUI assigned. The remaining overrides supply the base class with
 * labels, the database manager, the shared connection string and the default filename.
 */
using System.Windows;
using System.Windows.Controls;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.CollectionClasses;
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Collections.Generic;
using Tasks;
using ORMKENTALLEN.HelperClasses;

namespace RnB
{
    public class FilemanagerRnbK : FilemanagerRnbBASE
    {
        /// <summary>
        /// Lists currently open in the application. Only a non-null argument to EntityToUI replaces
        /// it, so later refreshes keep the last value. While it holds any entries, relinking is
        /// blocked.
        /// </summary>
        private KentalGroepCollection m_unloadableKentallenlijsten;

        protected override string ItemNaam { get { return "kentallenlijst"; } }
        protected override string ItemsNaam { get { return "Kentallenlijsten"; } }

        public FilemanagerRnbK()
        {

        }

        protected override void SetLabels()
        {
            base.SetLabels();
            this.lblEntitiesInLvs1.Text = "Kentallenlijsten in kentallenbestand";
            this.lblKoppelingTitel.Text = "Gekoppeld kentallenbestand";
            this.lblEntitiesInLvs2.Text = "Kentallenlijsten in uitwisselbestand";
        }

        protected override IDBManagerBase GetDBManager()
        {
            return new DBManagerKentallenFile();
        }

        /// <summary>
        /// Always returns true. The field must be updated first, because WisselenDatafileToegestaan
        /// reads it in the next step.
        /// </summary>
        public override bool EntityToUI(object exclude_Lijst, ListView lvw)
        {
            List<Guid> unloadable = new List<Guid>();

            // Null (exchange-file and import refreshes) keeps the open lists given by the caller.
            if (exclude_Lijst != null)
                m_unloadableKentallenlijsten = (KentalGroepCollection)exclude_Lijst;

            if (this.WisselenDatafileToegestaan)
            {
                this.lblBlokkadeInfo.Text = "";
                this.btnOpenFileDialog.IsEnabled = true;
            }
            else
            {
                this.lblBlokkadeInfo.Text = "Het wijzigen van de koppeling is niet mogelijk doordat er momenteel basiskentallenlijsten uit dit bestand geopend zijn in de applicatie.";
                this.btnOpenFileDialog.IsEnabled = false;
            }

            // Ids are collected because the query below returns new entity objects, so rows are
            // matched to open lists by KentalGroepId rather than by reference.
            if (m_unloadableKentallenlijsten != null)
            {
                foreach (KentalGroepEntity klst in m_unloadableKentallenlijsten)
                {
                    unloadable.Add(klst.KentalGroepId);
                }
            }

            {
                // Example: open lists {A}, query returns A and B; A is flagged as already loaded
                // and B is not.
                KentalGroepCollection kentallenlijsten = GetKentallenLijsten();

                foreach (KentalGroepEntity entity in kentallenlijsten)
                {
                    entity.IsAlGeladen = unloadable.Contains(entity.KentalGroepId);
                }

                // The collection itself becomes the ItemsSource; AddEntity and DeleteEntity later
                // cast it back and modify it.
                lvw.ItemsSource = kentallenlijsten;
            }
            return true;
        }

        /// <summary>
        /// Queries the database on every call for groups with IsProject true and no parent, that is
        /// top-level project lists.
        /// </summary>
        private KentalGroepCollection GetKentallenLijsten()
        {
            KentalGroepCollection kentallenlijsten = new KentalGroepCollection();
            IPredicateExpression filter = new PredicateExpression(KentalGroepFields.IsProject == true);
            filter.Add(new FieldCompareNullPredicate(KentalGroepFields.KentalGroepParentId));
            kentallenlijsten = new KentalGroepCollection();
            kentallenlijsten.GetMulti(filter);
            return kentallenlijsten;
        }

        protected override bool IsAlGeladen
        {
            get { return this.SelectedEntity.IsAlGeladen; }
        }

        protected override bool WisselenDatafileToegestaan
        {
            // Relinking is allowed when no collection was given or the given one is empty.
            get
            {
                // blokkeer wisselen indien er werd meegegeven unloadable Kentallenlijsten en deze niet leeg is
                return (m_unloadableKentallenlijsten == null || m_unloadableKentallenlijsten.Count == 0);
            }
        }

        public KentalGroepEntity SelectedEntity
        {
            // Returns the view's current item, which follows the ListView selection.
            get { return (KentalGroepEntity)this.lvwEntities.Items.CurrentItem; }
        }

        /// <summary>
        /// Re-queries the database and compares names with exact, case-sensitive string equality;
        /// with no lists it returns false.
        /// </summary>
        protected override bool EntityNaamBestaatAl(string naam)
        {
            foreach (KentalGroepEntity klst in GetKentallenLijsten())
            {
                if (klst.Naam == naam) return true;
            }
            return false;

        }

        protected override string ActualConnectionString
        {
            // Reads and writes a static value, so changing it affects every ORMKENTALLEN access in
            // the process.
            get { return ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString; }
            set { ORMKENTALLEN.HelperClasses.DbUtils.ActualConnectionString = value; }
        }

        public override Guid SelectedEntityId
        {
            // Takes the id from the current item of the view.
            get { return ((KentalGroepEntity)this.lvwEntities.Items.CurrentItem).KentalGroepId; }
        }

        protected override void AddEntity()
        {
            string taakNieuwNaam = @"Nieuwe basiskentallenlijst";
            KentalGroepEntity newentity = TaskMuteerData.AddKentalGroep(null, taakNieuwNaam);

            string foutmelding;
            // The new group is saved before it is shown; on failure it never reaches the list and
            // only the message appears.
            bool isOk = TaskMuteerData.Save(newentity, true, out foutmelding);

            if (isOk)
            {
                KentalGroepCollection huidigeItems = (KentalGroepCollection)lvwEntities.ItemsSource;
                huidigeItems.Add(newentity);
                // The appended row is the last one, so selecting Count - 1 makes it current before
                // OpenEntity runs.
                lvwEntities.SelectedIndex = huidigeItems.Count - 1;

                OpenEntity();
            }
            else
                MessageBox.Show(foutmelding, "Opslaan " + newentity.UserFriendlyTypeName + " mislukt.", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        protected override void DeleteEntity()
        {
            KentalGroepEntity entity = (KentalGroepEntity)this.lvwEntities.Items.CurrentItem;

            string foutmelding;
            if (TaskMuteerData.ValidateDeleteEntity(entity, out foutmelding))
            {
                // Deletion needs both validation and user confirmation. The row is removed from
                // the view only after the database delete has run.
                if (MessageBox.Show("'" + entity.ToString() + "' wordt volledig verwijderd. Dit kan niet worden ongedaan gemaakt.", "Verwijderen " + ItemNaam, MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
                {
                    KentalGroepCollection huidigeItems = (KentalGroepCollection)lvwEntities.ItemsSource;

                    // On a failed delete the row stays in the list and the error is shown.
                    if (TaskMuteerData.DeleteAndRemoveItemFromCollection(null, entity, out foutmelding))
                        huidigeItems.Remove(entity);
                    else
                        MessageBox.Show(foutmelding, "Verwijderen " + ItemNaam, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Marks the group's whole entity tree as new through MarkeerTreeAsNew; source must be a
        /// KentalGroepEntity or the cast throws.
        /// </summary>
        protected override void MarkEntityAsNew(SD.LLBLGen.Pro.ORMSupportClasses.EntityBase source)
        {
            ((KentalGroepEntity)source).MarkeerTreeAsNew();
        }

        protected override string DefaultFilename { get { return RnBCommon.Common.EMPTY_KENTALLEN_FILE; } }
    }
}
