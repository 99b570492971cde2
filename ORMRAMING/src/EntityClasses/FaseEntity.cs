///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.5
// Code is generated on: 
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
// Templates version: 
//////////////////////////////////////////////////////////////
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Xml.Serialization;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.CollectionClasses;
using ORMRAMING.DaoClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.HelperClasses;
using ORMRAMING.RelationClasses;
// __LLBLGENPRO_USER_CODE_REGION_START AdditionalNamespaces
using RnBCommon;
// __LLBLGENPRO_USER_CODE_REGION_END

namespace ORMRAMING.EntityClasses
{
	/// <summary>Entity class which represents the entity 'Fase'.</summary>
	[Serializable]
	public class FaseEntity : CommonEntityBase, IKostengroepChild, RnBCommon.ISortNr
	{
		#region Class Member Declarations
		private SettingFaseringEntity _settingFasering;
		private bool	_alwaysFetchSettingFasering, _alreadyFetchedSettingFasering, _settingFaseringReturnsNewIfNotFound;
		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMembers
		public Nullable<Guid> IdBeforeCloningTmp;
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> CTor</summary>
		public FaseEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary> CTor</summary>
		public FaseEntity(System.Guid faseId)
		{
			InitClassFetch(faseId, null, null);
		}

		/// <summary>Performs the desync setup when a FK field has been changed. The entity referenced based on the FK field will be dereferenced and sync info will be removed.</summary>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			switch((FaseFieldIndex)fieldIndex)
			{
				case FaseFieldIndex.SettingFaseringId:
					DesetupSyncSettingFasering(true, false);
					_alreadyFetchedSettingFasering = false;
					break;
				default:
					base.PerformDesyncSetupFKFieldChange(fieldIndex);
					break;
			}
		}

		/// <summary> Sets the internal parameter related to the fieldname passed to the instance relatedEntity. </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntity(IEntity relatedEntity, string fieldName)
		{
			switch(fieldName)
			{
				case "SettingFasering":
					SetupSyncSettingFasering(relatedEntity);
					break;
				default:
					break;
			}
		}

		/// <summary> Unsets the internal parameter related to the fieldname passed to the instance relatedEntity. Reverses the actions taken by SetRelatedEntity() </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void UnsetRelatedEntity(IEntity relatedEntity, string fieldName, bool signalRelatedEntityManyToOne)
		{
			switch(fieldName)
			{
				case "SettingFasering":
					DesetupSyncSettingFasering(false, true);
					break;
				default:
					break;
			}
		}

		/// <summary> Gets a collection of related entities referenced by this entity which depend on this entity (this entity is the PK side of their FK fields). These entities will have to be persisted after this entity during a recursive save.</summary>
		public override List<IEntity> GetDependingRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			return toReturn;
		}

		/// <summary> Gets a collection of related entities referenced by this entity which this entity depends on (this entity is the FK side of their PK fields). These entities will have to be persisted before this entity during a recursive save.</summary>
		public override List<IEntity> GetDependentRelatedEntities()
		{
			List<IEntity> toReturn = new List<IEntity>();
			if(_settingFasering!=null)
			{
				toReturn.Add(_settingFasering);
			}
			return toReturn;
		}

		/// <summary> Gets a List of all entity collections stored as member variables in this entity. Only 1:n related collections are returned.</summary>
		public override List<IEntityCollection> GetMemberEntityCollections()
		{
			List<IEntityCollection> toReturn = new List<IEntityCollection>();
			return toReturn;
		}

		/// <summary> Refetches the Entity from the persistent storage. Refetch is used to re-load an Entity which is marked "Out-of-sync", due to a save action. Refetching an empty Entity has no effect. </summary>
		public override bool Refetch()
		{
			return Fetch(this.FaseId, null, null, null);
		}

		/// <summary>Gets a list of all the EntityRelation objects the type of this instance has.</summary>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new FaseRelations().GetAllRelations();
		}

		#region Custom Entity Code Parts
		// __LLBLGENPRO_USER_CODE_REGION_START CustomEntityCode

		/// <summary>Markeert deze entiteit en al haar velden als nieuw, zodat ze bij opslaan als nieuwe rij wordt ingevoegd.</summary>
		public void MarkeerTreeAsNew()
		{
			this.IsNew = true;
			for (int i = 0; i < Fields.Count; i++)
			{
				Fields[i].IsChanged = true;
			}
		}

		#region IKostengroepChild Members

		/// <summary>De kostengroep waarvan de faseringsinstelling deze fase bevat.</summary>
		public KostenGroepEntity KostenGroep
		{
			get { return SettingFasering.KostenGroep; }
		}

		/// <summary>De UserFriendlyTypeName van het huidige objecttype</summary>
		public string UserFriendlyTypeName
		{
			get { return "Fase"; }
		}

		/// <summary>Haalt het project op waar deze fase onder valt.</summary>
		public KostenGroepEntity GetProject()
		{
			return SettingFasering.GetProject();
		}

		#endregion

		public override string ToString()
		{
			return Naam;
		}

		/// <summary>Het nazorgjaar waarin de fase begint: de fases van de faseringsinstelling volgen elkaar op
		/// in volgorde van SortNr, vanaf nazorgjaar 1; bv. fases van 5 en 10 jaar beginnen in jaar 1 en 6.</summary>
		public int NazorgjaarStart
		{
			get
			{
				int start = 1;
				foreach (FaseEntity fase in SettingFasering.Fase)
				{
					if (fase.SortNr < SortNr)
					{
						start += fase.Duur;
					}
				}
				return start;
			}
		}

		/// <summary>Het laatste nazorgjaar van de fase; een eeuwigdurende fase loopt tot jaar 500 (Common.ONEINDIGwaarde).</summary>
		public int NazorgjaarEind
		{
			get
			{
				if (Duur == Common.EEUWIGDURENDE_FASE)
				{
					return Common.ONEINDIGwaarde;
				}
				return NazorgjaarStart + Duur - 1;
			}
		}

		/// <summary>Bepaalt de kostenperiodes die deze fase gebruiken.</summary>
		public KostenPeriodeCollection GetPeriodenRelated()
		{
			return SettingFasering.GetPeriodenRelated(FaseId);
		}
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> Retrieves the related entity of type 'SettingFaseringEntity', using a relation of type 'n:1'</summary>
		public virtual SettingFaseringEntity GetSingleSettingFasering(bool forceFetch)
		{
			if( ( !_alreadyFetchedSettingFasering || forceFetch || _alwaysFetchSettingFasering) && !this.IsSerializing && !this.IsDeserializing  && !this.InDesignMode)
			{
				bool performLazyLoading = this.CheckIfLazyLoadingShouldOccur(Relations.SettingFaseringEntityUsingSettingFaseringId);
				SettingFaseringEntity newEntity = new SettingFaseringEntity();
				if(this.ParticipatesInTransaction)
				{
					this.Transaction.Add(newEntity);
				}
				bool fetchResult = false;
				if(performLazyLoading)
				{
					fetchResult = newEntity.FetchUsingPK(this.SettingFaseringId);
				}
				if(fetchResult)
				{
					if(this.ActiveContext!=null)
					{
						newEntity = (SettingFaseringEntity)this.ActiveContext.Get(newEntity);
					}
					this.SettingFasering = newEntity;
				}
				else
				{
					if(_settingFaseringReturnsNewIfNotFound)
					{
						if(performLazyLoading || (!performLazyLoading && (_settingFasering == null)))
						{
							this.SettingFasering = newEntity;
						}
					}
					else
					{
						this.SettingFasering = null;
					}
				}
				_alreadyFetchedSettingFasering = fetchResult;
				if(this.ParticipatesInTransaction && !fetchResult)
				{
					this.Transaction.Remove(newEntity);
				}
			}
			return _settingFasering;
		}

		/// <summary> Performs the insert action of a new Entity to the persistent storage.</summary>
		protected override bool InsertEntity()
		{
			FaseDAO dao = (FaseDAO)CreateDAOInstance();
			return dao.AddNew(base.Fields, base.Transaction);
		}

		/// <summary> Performs the update action of an existing Entity to the persistent storage.</summary>
		protected override bool UpdateEntity()
		{
			FaseDAO dao = (FaseDAO)CreateDAOInstance();
			return dao.UpdateExisting(base.Fields, base.Transaction);
		}

		/// <summary> Initializes the class with empty data, as if it is a new Entity.</summary>
		protected virtual void InitClassEmpty(IValidator validatorToUse)
		{
			OnInitializing();
			this.Fields = CreateFields();
			this.IsNew = true;
			this.Validator = validatorToUse;
			InitClassMembers();
			OnInitialized();
		}

		/// <summary>Creates entity fields object for this entity. Used in constructor to setup this entity in a polymorphic scenario.</summary>
		protected virtual IEntityFields CreateFields()
		{
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.FaseEntity);
		}

		/// <summary>Creates a new transaction object</summary>
		protected override ITransaction CreateTransaction(IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);
		}

		/// <summary> Creates a new instance of the TypeDefaultValue class.</summary>
		protected override ITypeDefaultValue CreateTypeDefaultValueProvider()
		{
			return new TypeDefaultValue();
		}

		/// <summary> Initializes the the entity and fetches the data related to the entity in this entity.</summary>
		protected virtual void InitClassFetch(System.Guid faseId, IValidator validator, IPrefetchPath prefetchPathToUse)
		{
			OnInitializing();
			this.Validator = validator;
			InitClassMembers();
			this.Fields = CreateFields();
			bool wasSuccesful = Fetch(faseId, prefetchPathToUse, null, null);
			this.IsNew = !wasSuccesful;
			OnInitialized();
		}

		/// <summary> Initializes the class members</summary>
		private void InitClassMembers()
		{
			_settingFasering = null;
			_settingFaseringReturnsNewIfNotFound = true;
			_alwaysFetchSettingFasering = false;
			_alreadyFetchedSettingFasering = false;
			PerformDependencyInjection();
			OnInitClassMembersComplete();
		}

		/// <summary> Removes the sync logic for member _settingFasering</summary>
		private void DesetupSyncSettingFasering(bool signalRelatedEntity, bool resetFKFields)
		{
			this.PerformDesetupSyncRelatedEntity( _settingFasering, new PropertyChangedEventHandler( OnSettingFaseringPropertyChanged ), "SettingFasering", Relations.SettingFaseringEntityUsingSettingFaseringId, true, signalRelatedEntity, "Fase", resetFKFields, new int[] { (int)FaseFieldIndex.SettingFaseringId } );
			_settingFasering = null;
		}

		/// <summary> setups the sync logic for member _settingFasering</summary>
		private void SetupSyncSettingFasering(IEntity relatedEntity)
		{
			if(_settingFasering!=relatedEntity)
			{
				DesetupSyncSettingFasering(true, true);
				_settingFasering = (SettingFaseringEntity)relatedEntity;
				this.PerformSetupSyncRelatedEntity( _settingFasering, new PropertyChangedEventHandler( OnSettingFaseringPropertyChanged ), "SettingFasering", Relations.SettingFaseringEntityUsingSettingFaseringId, true, ref _alreadyFetchedSettingFasering, new string[] {  } );
			}
		}

		/// <summary>Handles property change events of properties in a related entity.</summary>
		private void OnSettingFaseringPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			switch( e.PropertyName )
			{
				default:
					break;
			}
		}

		/// <summary> Fetches the entity from the persistent storage. Fetch simply reads the entity into an EntityFields object. </summary>
		private bool Fetch(System.Guid faseId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				this.Fields[(int)FaseFieldIndex.FaseId].ForcedCurrentValueWrite(faseId);
				CreateDAOInstance().FetchExisting(this, this.Transaction, prefetchPathToUse, contextToUse, excludedIncludedFields);
				return (this.Fields.State == EntityState.Fetched);
			}
			finally
			{
				OnFetchComplete();
			}
		}

		/// <summary> Creates the DAO instance for this type</summary>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateFaseDAO();
		}

		#region Class Property Declarations
		/// <summary> The relations object holding all relations of this entity with other entity classes.</summary>
		public static FaseRelations Relations
		{
			get	{ return new FaseRelations(); }
		}

		/// <summary> The FaseId property of the Entity Fase</summary>
		public virtual System.Guid FaseId
		{
			get { return (System.Guid)GetValue((int)FaseFieldIndex.FaseId, true); }
			set	{ SetValue((int)FaseFieldIndex.FaseId, value, true); }
		}

		/// <summary> The SettingFaseringId property of the Entity Fase</summary>
		public virtual System.Guid SettingFaseringId
		{
			get { return (System.Guid)GetValue((int)FaseFieldIndex.SettingFaseringId, true); }
			set	{ SetValue((int)FaseFieldIndex.SettingFaseringId, value, true); }
		}

		/// <summary> The Naam property of the Entity Fase</summary>
		public virtual System.String Naam
		{
			get { return (System.String)GetValue((int)FaseFieldIndex.Naam, true); }
			set	{ SetValue((int)FaseFieldIndex.Naam, value, true); }
		}

		/// <summary> The Duur property of the Entity Fase</summary>
		public virtual System.Int32 Duur
		{
			get { return (System.Int32)GetValue((int)FaseFieldIndex.Duur, true); }
			set	{ SetValue((int)FaseFieldIndex.Duur, value, true); }
		}

		/// <summary> The SortNr property of the Entity Fase</summary>
		public virtual System.Int32 SortNr
		{
			get { return (System.Int32)GetValue((int)FaseFieldIndex.SortNr, true); }
			set	{ SetValue((int)FaseFieldIndex.SortNr, value, true); }
		}

		/// <summary> Gets / sets related entity of type 'SettingFaseringEntity'. This property is not visible in databound grids.</summary>
		[Browsable(false)]
		public virtual SettingFaseringEntity SettingFasering
		{
			get	{ return GetSingleSettingFasering(false); }
			set
			{
				if(this.IsDeserializing)
				{
					SetupSyncSettingFasering(value);
				}
				else
				{
					if(value==null)
					{
						if(_settingFasering != null)
						{
							_settingFasering.UnsetRelatedEntity(this, "Fase");
						}
					}
					else
					{
						if(_settingFasering!=value)
						{
							((IEntity)value).SetRelatedEntity(this, "Fase");
						}
					}
				}
			}
		}
		#endregion
	}
}
