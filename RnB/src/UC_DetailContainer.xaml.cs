/*
 * Shows one entity at a time in a detail area with an edit toolbar. EntityToUI checks whether the
 * entity's project is locked, derives the toolbar state, fills the header label and icon, and
 * picks or reuses an editor that fits the entity type. It then hands the entity to that editor and
 * raises EntityLoaded. The IsDirty setter recomputes the same toolbar state when edits start or
 * end. Editor events and toolbar clicks are re-raised as this control's own events.
 * CanCommandExecute answers command queries from the toolbar state that all these paths share.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

using Tasks;
using ORMRAMING;
using ORMRAMING.EntityClasses;
using ORMKENTALLEN;
using ORMKENTALLEN.EntityClasses;

using RnBCommon;

using SD.LLBLGen.Pro.ORMSupportClasses;

using ORMCall = ORMRAMING;
using ORMKCall = ORMKENTALLEN;

using System.Windows.Threading;

namespace RnB
{
  /// <summary>
  /// Interaction logic for UC_DetailContainer.xaml
  /// </summary>
  public partial class UC_DetailContainer : UserControl, IDirty
  {
    /// <summary>
    /// Raised last in EntityToUI, with the shown entity (null when nothing is shown) as sender and
    /// null arguments.
    /// </summary>
    public event EventHandler EntityLoaded;
    /// <summary>
    /// The sender is the new IsDirty value, boxed as a bool.
    /// </summary>
    public event EventHandler DirtyChanged;
    public event EventHandler KostenperiodeSelected;
    /// <summary>
    /// Sender is the kental chosen in an editor; the basiskentallen window selects it in its list.
    /// </summary>
    public event EventHandler KentalSelected;
    /// <summary>
    /// This and the next three events re-raise editor or toolbar events, so a listener never has to
    /// subscribe to a specific editor.
    /// </summary>
    public event RnBApplyKentalRequested ApplyKentalRequested;
    public event RnBEditActieRequestedEventHandler EditActieRequested;
    public event EventHandler KostengroepTypeComplexRequested;
    public event EventHandler VergrendelingRequested;
    private bool m_isDirty;
    /// <summary>
    /// The editor currently placed in cctDetails, or null when nothing is shown; it is reused
    /// across loads while the entity type still fits it.
    /// </summary>
    private IDisplayDetail m_detailControl;
    private EntityBase m_displayEntity;
    /// <summary>
    /// True when the shown entity's project IsVergrendeld; it forces the readOnly toolbar state.
    /// </summary>
    private bool m_isUndirtyable;
    /// <summary>
    /// reading means a saved entity is shown; readingNoData means no entity is shown; writing means
    /// the entity is new or changed; readOnly means its project is locked.
    /// </summary>
    private enum enmEditToolBarState { reading, readingNoData, writing, readOnly }
    /// <summary>
    /// Starting as readingNoData lets the constructor's SetEditToolbar disable all four buttons.
    /// </summary>
    private enmEditToolBarState m_editToolbarState = enmEditToolBarState.readingNoData;
    public UC_DetailContainer()
    {
      // In the designer the method returns before InitializeComponent, so no child controls exist
      // there.
      if (DesignerProperties.GetIsInDesignMode(this)) return;

      this.InitializeComponent();
      SetEditToolbar();
    }
    /// <summary>
    /// With true, the stored entity is replaced by the one the editor builds from its fields. That
    /// needs a loaded editor, which exists only after EntityToUI received a non-null entity.
    /// </summary>
    public EntityBase GetDisplayEntity(bool getFromUI)
    {
      if (getFromUI)
      {
        m_displayEntity = m_detailControl.UItoEntity;
      }
      return m_displayEntity;
    }
    public void EntityToUI(EntityBase entity)
    {
      m_displayEntity = entity;

      // Reset on each load, so a lock from the previous entity does not carry over to an entity
      // with no project.
      m_isUndirtyable = false;
      // A kostenperiode reaches its project through its KostenPost, and other kinds reach it
      // through their interface. A non-null entity matching none of these throws before any UI
      // changes.
      if (m_displayEntity != null)
        if (m_displayEntity is KostenPeriodeEntity)
          m_isUndirtyable = ((KostenPeriodeEntity)m_displayEntity).KostenPost.GetProject().IsVergrendeld;
        else if (m_displayEntity is IKostengroepChild)
          m_isUndirtyable = ((IKostengroepChild)m_displayEntity).GetProject().IsVergrendeld;
        else if (m_displayEntity is IKentalgroepChild)
          m_isUndirtyable = ((IKentalgroepChild)m_displayEntity).GetProject().IsVergrendeld;
        else
          throw new NotImplementedException();

      // Checks run in priority order. For example, a new entity in a locked project becomes
      // readOnly, not writing, so Save stays disabled.
      if (m_isUndirtyable)
        m_editToolbarState = enmEditToolBarState.readOnly;
      else if (m_displayEntity == null)
        m_editToolbarState = enmEditToolBarState.readingNoData;
      else if (m_displayEntity.IsDirty || m_displayEntity.IsNew)
        m_editToolbarState = enmEditToolBarState.writing;
      else
        m_editToolbarState = enmEditToolBarState.reading;

      // The calculation warning is visible only when the result type is preCalculationError.
      if (m_displayEntity is INCWResult)
        imgNCWCalcResult.Visibility = ((INCWResult)m_displayEntity).NcwCalcResultTypeST == enmNCWcalcResultType.preCalculationError ? Visibility.Visible : Visibility.Collapsed;
      else
        imgNCWCalcResult.Visibility = Visibility.Collapsed;

      if (m_displayEntity == null)
      {
        lblEntityNaam.Content = "<geen item geselecteerd>";
        imgEntityType.Source = null;
      }
      else if (m_displayEntity is KostenPeriodeEntity)
      {
        // For a periode, the header shows the name and icon of its parent KostenPost.
        lblEntityNaam.Content = ((KostenPeriodeEntity)m_displayEntity).KostenPost.UserFriendlyTypeName;
        imgEntityType.Source = Tasks.EntityIcons.GetBitmapImage(((KostenPeriodeEntity)m_displayEntity).KostenPost);
      }
      else if (m_displayEntity is IKostengroepChild)
      {
        lblEntityNaam.Content = ((IKostengroepChild)m_displayEntity).UserFriendlyTypeName;
        imgEntityType.Source = Tasks.EntityIcons.GetBitmapImage(m_displayEntity);
      }
      else if (m_displayEntity is KentalGroepEntity)
      {
        lblEntityNaam.Content = ((KentalGroepEntity)m_displayEntity).UserFriendlyTypeName;
        imgEntityType.Source = Tasks.EntityIcons.GetBitmapImage(m_displayEntity);
      }
      else if (m_displayEntity is KentalEntity)
      {
        lblEntityNaam.Content = ((KentalEntity)m_displayEntity).UserFriendlyTypeName;
        imgEntityType.Source = Tasks.EntityIcons.GetBitmapImage(m_displayEntity);
      }
      else
        throw new NotImplementedException();


      imgIsUndirtyable.Visibility = m_isUndirtyable ? Visibility.Visible : Visibility.Collapsed;

      // The editor already in cctDetails is picked up so it can be reused. Its content is cast to
      // IDisplayDetail.
      m_detailControl = (this.cctDetails.Content == null) ? null : (IDisplayDetail)this.cctDetails.Content;
      if (m_displayEntity == null)
      {
        m_detailControl = null;
        cctDetails.Content = m_detailControl;
      }
      else if (m_displayEntity is KentalEntity)
      {
        // A new editor is built only when the current one is of another type. Its handlers are
        // wired once per instance, and a reused editor keeps its subscriptions.
        if (m_detailControl == null || !(m_detailControl is UC_DetailBasiskental))
        {
          m_detailControl = new UC_DetailBasiskental();
          ((UC_DetailBasiskental)m_detailControl).ApplyKentalRequested += new RnBApplyKentalRequested(UC_DetailContainer_ApplyKentalRequested);
          cctDetails.Content = m_detailControl;
        }
      }
      else if (m_displayEntity is KentalGroepEntity)
      {
        if (m_detailControl == null || !(m_detailControl is UC_DetailKentalGroep))
        {
          m_detailControl = new UC_DetailKentalGroep();
          this.cctDetails.Content = m_detailControl;
          ((UC_DetailKentalGroep)m_detailControl).VergrendelingRequested += new EventHandler(UC_DetailContainer_VergrendelingRequested);
        }
      }
      else if (m_displayEntity is KostenPostEntity)
      {
        // The NCW post has its own editor; standard and aggregation posts share the kostenpost
        // editor. For any other type the current editor is kept.
        switch ((enmKostenpostType)((KostenPostEntity)m_displayEntity).KostenpostType)
        {
          // An entity whose KostenpostType fits no case falls through and keeps whatever editor
          // was already shown.
          case enmKostenpostType.ncwPost:
            if (m_detailControl == null || !(m_detailControl is UC_DetailKostenpostNCW))
            {
              m_detailControl = new UC_DetailKostenpostNCW();
              this.cctDetails.Content = m_detailControl;
            }
            break;
          case enmKostenpostType.aggregatiePost:
          case enmKostenpostType.standaardPost:
            if (m_detailControl == null || !(m_detailControl is UC_DetailKostenpost))
            {
              m_detailControl = new UC_DetailKostenpost();
              ((UC_DetailKostenpost)m_detailControl).KostenperiodeSelectedByUI += new EventHandler(UC_DetailContainer_KostenperiodeSelectedByUI);
              this.cctDetails.Content = m_detailControl;
            }
            break;
        }
      }
      else if (m_displayEntity is KostenPeriodeEntity)
      {
        // A periode uses the same editor and the same selection handler as standard and
        // aggregation posts.
        if (m_detailControl == null || !(m_detailControl is UC_DetailKostenpost))
        {
          m_detailControl = new UC_DetailKostenpost();
          ((UC_DetailKostenpost)m_detailControl).KostenperiodeSelectedByUI += new EventHandler(UC_DetailContainer_KostenperiodeSelectedByUI);
          this.cctDetails.Content = m_detailControl;
        }
      }
      else if (m_displayEntity is KostenGroepEntity)
      {
        if (m_detailControl == null || !(m_detailControl is UC_DetailKostenGroep))
        {
          m_detailControl = new UC_DetailKostenGroep();
          this.cctDetails.Content = m_detailControl;
          ((UC_DetailKostenGroep)m_detailControl).KostengroepTypeComplexRequested += new EventHandler(UC_DetailContainer_KostengroepTypeComplexRequested);
          ((UC_DetailKostenGroep)m_detailControl).VergrendelingRequested += new EventHandler(UC_DetailContainer_VergrendelingRequested);
        }
      }
      else if (m_displayEntity is SettingAlgemeenEntity)
      {
        if (m_detailControl == null || !(m_detailControl is UC_DetailAlgemeen))
        {
          m_detailControl = new UC_DetailAlgemeen();
          this.cctDetails.Content = m_detailControl;
        }
      }
      else if (m_displayEntity is SettingFinancieelEntity)
      {
        if (m_detailControl == null || !(m_detailControl is UC_DetailInstellingenFinancieel))
        {
          m_detailControl = new UC_DetailInstellingenFinancieel();
          this.cctDetails.Content = m_detailControl;
        }
      }
      else if (m_displayEntity is SettingFaseringEntity)
      {
        if (m_detailControl == null || !(m_detailControl is UC_DetailInstellingenFasering))
        {
          m_detailControl = new UC_DetailInstellingenFasering();
          this.cctDetails.Content = m_detailControl;
        }
      }
      else if (m_displayEntity is FaseEntity)
      {
        // A FaseEntity and a SettingFaseringEntity share one editor.
        if (m_detailControl == null || !(m_detailControl is UC_DetailInstellingenFasering))
        {
          m_detailControl = new UC_DetailInstellingenFasering();
          this.cctDetails.Content = m_detailControl;
        }
      }
      else
        throw new NotImplementedException();

      // This runs only after the editor is chosen, because the setter updates the toolbar and the
      // kostengroep lock button of the current editor. The setter acts only when the value
      // changes, and in that case it sets the toolbar state again, keeping readOnly and
      // readingNoData.
      this.IsDirty = m_displayEntity != null && (m_displayEntity.IsDirty || m_displayEntity.IsNew);

      // The editor receives the entity only after IsDirty is set, and only when there is an
      // entity.
      if (m_displayEntity != null)
        m_detailControl.EntityToUI(m_displayEntity);

      // Passes the lock flag on to the child controls that implement IDirty.
      UIMain.SetIDirtyChildsUndirtyable(this, m_isUndirtyable);
      // Called again here, because the IsDirty setter refreshes the toolbar only when the value
      // changes.
      SetEditToolbar();

      if (this.EntityLoaded != null)
        this.EntityLoaded(m_displayEntity, null);
    }
    #region Properties
    /// <summary>
    /// Setting this keeps the toolbar state, the DirtyChanged event and the kostengroep lock button
    /// in step.
    /// </summary>
    public bool IsDirty
    {
      get
      {
        return m_isDirty;
      }
      set
      {
        // Assigning the current value again does nothing, so DirtyChanged fires only on real
        // changes.
        if (value != m_isDirty)
        {
          m_isDirty = value;

          // The same priority order as in EntityToUI, but it uses m_isDirty instead of the
          // entity's own IsDirty/IsNew flags.
          if (m_isUndirtyable)
            m_editToolbarState = enmEditToolBarState.readOnly;
          else if (m_displayEntity == null)
            m_editToolbarState = enmEditToolBarState.readingNoData;
          else if (m_isDirty)
            m_editToolbarState = enmEditToolBarState.writing;
          else
            m_editToolbarState = enmEditToolBarState.reading;

          // Listeners are notified before the toolbar is refreshed.
          this.DirtyChanged(this.IsDirty, null);
          SetEditToolbar();

          // The kostengroep lock button is enabled only while there are no unsaved edits.
          if (m_detailControl is UC_DetailKostenGroep)
            ((UC_DetailKostenGroep)m_detailControl).EnableVergrendelButton = !m_isDirty;
        }
      }
    }
    /// <summary>
    /// The editor in use, or null when no entity is shown.
    /// </summary>
    public IDisplayDetail DetailControl
    {
      get
      {
        return m_detailControl;
      }
    }
    #endregion //Properties
    #region Functions
    /// <summary>
    /// Save and Undo are enabled only in writing, and Delete and Copy only in reading, so readOnly
    /// and readingNoData disable all four. Apply-kental is the one editor action also allowed in
    /// readOnly.
    /// </summary>
    private void SetEditToolbar()
    {
      btnSave.IsEnabled = (m_editToolbarState == enmEditToolBarState.writing);
      btnUndo.IsEnabled = (m_editToolbarState == enmEditToolBarState.writing);
      btnDelete.IsEnabled = (m_editToolbarState == enmEditToolBarState.reading);
      btnCopy.IsEnabled = (m_editToolbarState == enmEditToolBarState.reading);

      if (m_detailControl is UC_DetailKostenpost)
        ((UC_DetailKostenpost)m_detailControl).IsLookupKentalEnabled = (m_editToolbarState == enmEditToolBarState.reading);
      else if (m_detailControl is UC_DetailBasiskental)
        ((UC_DetailBasiskental)m_detailControl).IsApplyKentalEnabled = (m_editToolbarState == enmEditToolBarState.reading || m_editToolbarState == enmEditToolBarState.readOnly);
      else if (m_detailControl is UC_DetailKostenGroep)
        ((UC_DetailKostenGroep)m_detailControl).EnableUpgradecomplexButton = (m_editToolbarState == enmEditToolBarState.reading);
    }
    #endregion //Functions
    #region Event Handlers
    /// <summary>
    /// This and the next three handlers pass the editor's sender or kental through unchanged.
    /// </summary>
    private void UC_DetailContainer_KostengroepTypeComplexRequested(object sender, EventArgs e)
    {
      this.KostengroepTypeComplexRequested(sender, e);
    }
    private void UC_DetailContainer_VergrendelingRequested(object sender, EventArgs e)
    {
      this.VergrendelingRequested(sender, e);
    }
    private void UC_DetailContainer_ApplyKentalRequested(KentalEntity kental)
    {
      this.ApplyKentalRequested(kental);
    }

    private void UC_DetailContainer_KostenperiodeSelectedByUI(object sender, EventArgs e)
    {
      this.KostenperiodeSelected(sender, e);
    }

    /// <summary>
    /// Maps the clicked button to an action. An exception thrown by a listener is shown in a "Fout"
    /// message box instead of propagating.
    /// </summary>
    private void EditToolbar_Click(object sender, RoutedEventArgs e)
    {
      try
      {
        if (sender == btnCopy)
          this.EditActieRequested(enmEditActie.copy);
        else if (sender == btnDelete)
          this.EditActieRequested(enmEditActie.delete);
        else if (sender == btnUndo)
          this.EditActieRequested(enmEditActie.undo);
        else if (sender == btnSave)
          this.EditActieRequested(enmEditActie.save);
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
    /// <summary>
    /// A locked entity blocks every command. For example, in writing Save and Undo return true
    /// while New, Copy and Delete return false. A command not listed here throws
    /// NotImplementedException.
    /// </summary>
    public bool CanCommandExecute(ICommand command)
    {
      if (m_editToolbarState == enmEditToolBarState.readOnly)
        return false;
      if (command == ApplicationCommands.Save)
        return m_editToolbarState == enmEditToolBarState.writing;
      // New is allowed with nothing shown or with a saved entity, but not while edits are pending.
      if (command == ApplicationCommands.New)
        return (m_editToolbarState == enmEditToolBarState.readingNoData || m_editToolbarState == enmEditToolBarState.reading);
      if (command == ApplicationCommands.Undo)
        return m_editToolbarState == enmEditToolBarState.writing;
      if (command == ApplicationCommands.Copy)
        return m_editToolbarState == enmEditToolBarState.reading;
      if (command == ApplicationCommands.Delete)
        return m_editToolbarState == enmEditToolBarState.reading;
      throw new NotImplementedException();
    }
    #endregion //Event Handlers
  }
}
