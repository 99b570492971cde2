/*
 * Lists the estimates stored in the linked estimates file, marks the ones already open in the
 * application, and lets the user add and delete them, while the base class supplies the shared
 * file-manager screen. EntityToUI keeps the caller's list of open estimates in
 * m_unloadableRamingen, which WisselenDatafileToegestaan reads to block switching to another file,
 * then queries GetRamingen, flags each row and binds the result to the list view. AddEntity and
 * DeleteEntity save or delete through TaskMuteerData first and only then change that bound
 * collection. The connection string is held in the static DbUtils, so every user of DbUtils shares
 * it.
 */
namespace RnB
{
  using System;
  using System.Collections.Generic;
  using System.Windows;
  using System.Windows.Controls;
  using ORMRAMING.CollectionClasses;
  using ORMRAMING.EntityClasses;
  using ORMRAMING.HelperClasses;
  using RnBCommon;
  using SD.LLBLGen.Pro.ORMSupportClasses;
  using Tasks;

  public class FilemanagerRnbR : FilemanagerRnbBASE
  {
    /// <summary>
    /// Open estimates from the last non-null call to EntityToUI; while it holds any, the file link
    /// cannot be changed.
    /// </summary>
    private KostenGroepCollection m_unloadableRamingen;

    /// <summary>
    /// Singular item word used in dialog titles such as the delete confirmation.
    /// </summary>
    protected override string ItemNaam
    {
      get
      {
        return "raming";
      }
    }

    protected override string ItemsNaam
    {
      get
      {
        return "Ramingen";
      }
    }

    public FilemanagerRnbR()
      : base()
    {
    }

    /// <summary>
    /// The base labels are set first, so these three texts replace whatever the base assigned to
    /// the same labels.
    /// </summary>
    protected override void SetLabels()
    {
      base.SetLabels();
      lblEntitiesInLvs1.Text = "Ramingen in ramingenbestand";
      lblKoppelingTitel.Text = "Gekoppeld ramingenbestand";
      lblEntitiesInLvs2.Text = "Ramingen in uitwisselbestand";
    }

    protected override IDBManagerBase GetDBManager()
    {
      return new DBManagerRamingenFile();
    }

    /// <summary>
    /// exclude_Lijst must be a KostenGroepCollection or null, since any other type fails the cast;
    /// the method always returns true.
    /// </summary>
    public override Boolean EntityToUI(object exclude_Lijst, ListView lvw)
    {
      List<Guid> excludeIds = new List<Guid>();

      // Holds the estimates that are already open in the application. Null counts as none open.
      // WisselenDatafileToegestaan reads this field, so it must be set before the check below.
      // Null (exchange-file and import refreshes) keeps the open estimates given by the caller.
      if (exclude_Lijst != null)
        m_unloadableRamingen = (KostenGroepCollection)exclude_Lijst;

      if (WisselenDatafileToegestaan)
      {
        this.lblBlokkadeInfo.Text = "";
        this.btnOpenFileDialog.IsEnabled = true;
      }
      else
      {
        this.lblBlokkadeInfo.Text = "Het wijzigen van de koppeling is niet mogelijk doordat er momenteel ramingen uit dit bestand geopend zijn in de applicatie.";
        this.btnOpenFileDialog.IsEnabled = false;
      }

      // Ids are collected because GetRamingen loads new entity instances, so rows are matched by
      // KostenGroepId rather than by reference.
      if (m_unloadableRamingen != null)
      {
        foreach (KostenGroepEntity raming in m_unloadableRamingen)
        {
          excludeIds.Add(raming.KostenGroepId);
        }
      }

      KostenGroepCollection ramingen = this.GetRamingen();

      foreach (KostenGroepEntity raming in ramingen)
      {
        // Example: with id A open and rows A and B in the file, A gets IsAlGeladen true and B
        // false; the flag is set again on every call.
        raming.IsAlGeladen = excludeIds.Contains(raming.KostenGroepId);
      }

      lvw.ItemsSource = ramingen;
      return true;
    }

    /// <summary>
    /// Runs a new query on every call, so callers always see the file's current contents; passing 0
    /// to GetMulti returns all matching rows, sorted by name.
    /// </summary>
    private KostenGroepCollection GetRamingen()
    {
      KostenGroepCollection ramingen = new KostenGroepCollection();
      IPredicateExpression filter = new PredicateExpression();
      // The range check includes both ends, so every project type (projectEenvoudig up to
      // projectComplex) is listed.
      filter.Add(new FieldCompareRangePredicate(KostenGroepFields.KostenGroepType, (int)RnBCommon.enmKostenGroepType.projectEenvoudig, (int)RnBCommon.enmKostenGroepType.projectComplex));
      // A null parent limits the list to top-level estimates, so child cost groups are never
      // listed.
      filter.Add(new FieldCompareNullPredicate(KostenGroepFields.KostenGroepParentId));
      ISortExpression sorter = new SortExpression
  (new SortClause(KostenGroepFields.Naam, SortOperator.Ascending));
      ramingen = new KostenGroepCollection();
      ramingen.GetMulti(filter, 0, sorter);
      return ramingen;
    }

    protected override Boolean IsAlGeladen
    {
      get
      {
        return this.SelectedEntity.IsAlGeladen;
      }
    }

    protected override Boolean WisselenDatafileToegestaan
    {
      get
      {
        // Example: null or an empty collection allows switching; one open estimate blocks it.
        return (m_unloadableRamingen == null || m_unloadableRamingen.Count == 0);
      }
    }

    /// <summary>
    /// Uses the list view's current item, which must be set before this property or
    /// SelectedEntityId is read.
    /// </summary>
    public KostenGroepEntity SelectedEntity
    {
      get
      {
        return (KostenGroepEntity)(this.lvwEntities.Items.CurrentItem);
      }
    }

    /// <summary>
    /// Loads the file again and compares names exactly and case-sensitively, so "Raming" and
    /// "raming" count as different names.
    /// </summary>
    protected override Boolean EntityNaamBestaatAl(String naam)
    {
      foreach (KostenGroepEntity raming in GetRamingen())
      {
        if (raming.Naam == naam)
        {
          return true;
        }
      }
      return false;
    }

    protected override String ActualConnectionString
    {
      get
      {
        return DbUtils.ActualConnectionString;
      }
      set
      {
        DbUtils.ActualConnectionString = value;
      }
    }

    public override Guid SelectedEntityId
    {
      get
      {
        return ((KostenGroepEntity)lvwEntities.Items.CurrentItem).KostenGroepId;
      }
    }

    /// <summary>
    /// Only an OK result from the modal dialog creates an estimate; the null parent makes it
    /// top-level, so it matches the GetRamingen filter.
    /// </summary>
    protected override void AddEntity()
    {
      winAddNewRaming win = new winAddNewRaming();
      win.Owner = Application.Current.MainWindow;
      win.ShowDialog();

      if (win.MessageBoxResult == MessageBoxResult.OK)
      {
        KostenGroepEntity newRaming = TaskMuteerData.AddKostenGroep(null, win.NaamProject, win.KostengroepType, win.JaarPrijspeil);

        String errorMsg;

        Boolean newRamingToegevoegd = TaskMuteerData.Save(newRaming, true, out errorMsg);

        if (newRamingToegevoegd)
        {
          KostenGroepCollection entities = (KostenGroepCollection)this.lvwEntities.ItemsSource;

          // The new row is appended at the end, not in name order, until the list is loaded again.
          entities.Add(newRaming);

          // The new row is selected before OpenEntity, which acts on the current selection.
          this.lvwEntities.SelectedIndex = entities.Count - 1;
          this.OpenEntity();
        }
        else
        {
          MessageBox.Show(errorMsg, "Opslaan " + newRaming.UserFriendlyTypeName + " mislukt.",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
      }
    }

    protected override void DeleteEntity()
    {
      KostenGroepEntity raming = (KostenGroepEntity)this.lvwEntities.Items.CurrentItem;
      String errorMsg = "";

      // The user is asked to confirm only when validation passes.
      Boolean ValidDelete = TaskMuteerData.ValidateDeleteEntity(raming, out errorMsg);

      if (ValidDelete)
      {
        MessageBoxResult confirmDelete = MessageBox.Show(
          "'" + raming.ToString()
          + "' wordt volledig verwijderd."
          + " Dit kan niet worden ongedaan gemaakt.",
          "Verwijderen " + this.ItemNaam,
          MessageBoxButton.OKCancel,
          MessageBoxImage.Asterisk);

        if (confirmDelete == MessageBoxResult.OK)
        {
          KostenGroepCollection entities = (KostenGroepCollection)this.lvwEntities.ItemsSource;
          // The row leaves the bound list only after the entity is deleted from the file.
          if (TaskMuteerData.DeleteAndRemoveItemFromCollection(null, raming, out errorMsg))
            entities.Remove(raming);
          else
            MessageBox.Show(errorMsg, "Verwijderen " + this.ItemNaam, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
      }
    }

    /// <summary>
    /// source must be a KostenGroepEntity; the whole tree under it is marked as new.
    /// </summary>
    protected override void MarkEntityAsNew(EntityBase source)
    {
      ((KostenGroepEntity)source).MarkeerTreeAsNew();
    }

    protected override String DefaultFilename
    {
      get
      {
        return Common.EMPTY_RAMINGEN_FILE;
      }
    }
  }
}
