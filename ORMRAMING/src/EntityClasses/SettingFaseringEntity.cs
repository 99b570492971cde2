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
	/// <summary>Entity class which represents the entity 'SettingFasering'.</summary>
	[Serializable]
	public class SettingFaseringEntity : CommonEntityBase, IKostengroepChild
	{
		#region Class Member Declarations
		private ORMRAMING.CollectionClasses.FaseCollection	_fase;
		private bool	_alwaysFetchFase, _alreadyFetchedFase;
		private KostenGroepEntity _kostenGroep;
		private bool	_alwaysFetchKostenGroep, _alreadyFetchedKostenGroep, _kostenGroepReturnsNewIfNotFound;
		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMembers
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> CTor</summary>
		public SettingFaseringEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary>Performs the desync setup when a FK field has been changed. The entity referenced based on the FK field will be dereferenced and sync info will be removed.</summary>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			switch((SettingFaseringFieldIndex)fieldIndex)
			{
				case SettingFaseringFieldIndex.KostenGroepId:
					DesetupSyncKostenGroep(true, false);
					_alreadyFetchedKostenGroep = false;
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
				case "KostenGroep":
					SetupSyncKostenGroep(relatedEntity);
					break;
				case "Fase":
					_fase.Add((FaseEntity)relatedEntity);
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
				case "KostenGroep":
					DesetupSyncKostenGroep(false, true);
					break;
				case "Fase":
					this.PerformRelatedEntityRemoval(_fase, relatedEntity, signalRelatedEntityManyToOne);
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
			if(_kostenGroep!=null)
			{
				toReturn.Add(_kostenGroep);
			}
			return toReturn;
		}

		/// <summary> Gets a List of all entity collections stored as member variables in this entity. Only 1:n related collections are returned.</summary>
		public override List<IEntityCollection> GetMemberEntityCollections()
		{
			List<IEntityCollection> toReturn = new List<IEntityCollection>();
			toReturn.Add(_fase);
			return toReturn;
		}

		/// <summary> Fetches the contents of this entity from the persistent storage using the primary key.</summary>
		public bool FetchUsingPK(System.Guid settingFaseringId)
		{
			return Fetch(settingFaseringId, null, null, null);
		}

		/// <summary> Refetches the Entity from the persistent storage. Refetch is used to re-load an Entity which is marked "Out-of-sync", due to a save action. Refetching an empty Entity has no effect. </summary>
		public override bool Refetch()
		{
			return Fetch(this.SettingFaseringId, null, null, null);
		}

		/// <summary>Gets a list of all the EntityRelation objects the type of this instance has.</summary>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new SettingFaseringRelations().GetAllRelations();
		}

		#region Custom Entity Code Parts
		// __LLBLGENPRO_USER_CODE_REGION_START CustomEntityCode

		#region IKostengroepChild Members

		/// <summary>De naam waaronder de instellingen in de boom staan.</summary>
		public string Naam
		{
			get { return UserFriendlyTypeName; }
		}

		/// <summary>De UserFriendlyTypeName van het huidige objecttype</summary>
		public string UserFriendlyTypeName
		{
			get { return "Instellingen fasering"; }
		}

		/// <summary>Haalt het project op waar de kostengroep van deze instellingen onder valt.</summary>
		public KostenGroepEntity GetProject()
		{
			return KostenGroep.GetProject();
		}

		#endregion

		public override string ToString()
		{
			return UserFriendlyTypeName + " van '" + KostenGroep.GetFullName() + "'";
		}

		/// <summary>Markeert de instellingen en alles wat eronder hangt als nieuw.</summary>
		public void MarkeerTreeAsNew()
		{
			this.IsNew = true;
			for (int i = 0; i < Fields.Count; i++)
			{
				Fields[i].IsChanged = true;
			}
			for (int i = 0; i < Fase.Count; i++)
			{
				Fase[i].MarkeerTreeAsNew();
			}
		}

		/// <summary>Maakt een nieuwe kopie van de instellingen met alles wat eronder hangt (nieuwe id's).</summary>
		public SettingFaseringEntity GetClone()
		{
			SettingFaseringEntity clone = new SettingFaseringEntity();
			clone.Fields = (IEntityFields)Fields.CloneAsDirty();
			clone.IsNew = true;
			clone.SettingFaseringId = Guid.NewGuid();
			// Elke fase wordt mee gekopieerd; IdBeforeCloningTmp onthoudt de oude id, zodat
			// KostenPostEntity.GetClone de kostenperiodes aan de gekopieerde fases kan koppelen.
			foreach (FaseEntity fase in Fase)
			{
				FaseEntity faseClone = new FaseEntity();
				faseClone.Fields = (IEntityFields)fase.Fields.CloneAsDirty();
				faseClone.IsNew = true;
				faseClone.IdBeforeCloningTmp = fase.FaseId;
				faseClone.FaseId = Guid.NewGuid();
				faseClone.SettingFaseringId = clone.SettingFaseringId;
				clone.Fase.Add(faseClone);
			}
			return clone;
		}

		/// <summary>Het jaartype waarin de fases zijn uitgedrukt: de fases volgen elkaar op vanaf nazorgjaar 1
		/// (zie FaseEntity.NazorgjaarStart), dus altijd nazorgjaren.</summary>
		public int StartjaarType
		{
			get { return (int)enmJaarType.nazorgjaar; }
		}

		/// <summary>Bepaalt de kostenperiodes in de kostengroep (en haar subgroepen) die de opgegeven fase gebruiken.</summary>
		public KostenPeriodeCollection GetPeriodenRelated(Guid faseId)
		{
			return KostenGroep.GetAllKostenperiodes(faseId);
		}
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> Retrieves all related entities of type 'FaseEntity' using a relation of type '1:n'.</summary>
		public ORMRAMING.CollectionClasses.FaseCollection GetMultiFase(bool forceFetch)
		{
			return GetMultiFase(forceFetch, _fase.EntityFactoryToUse, null);
		}

		/// <summary> Retrieves all related entities of type 'FaseEntity' using a relation of type '1:n'.</summary>
		public virtual ORMRAMING.CollectionClasses.FaseCollection GetMultiFase(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if( ( !_alreadyFetchedFase || forceFetch || _alwaysFetchFase) && !this.IsSerializing && !this.IsDeserializing && !this.InDesignMode)
			{
				if(this.ParticipatesInTransaction && !_fase.ParticipatesInTransaction)
				{
					this.Transaction.Add(_fase);
				}
				_fase.SuppressClearInGetMulti=!forceFetch;
				if(entityFactoryToUse!=null)
				{
					_fase.EntityFactoryToUse = entityFactoryToUse;
				}
				_fase.GetMultiManyToOne(this, filter);
				_fase.SuppressClearInGetMulti=false;
				_alreadyFetchedFase = true;
			}
			return _fase;
		}

		/// <summary> Retrieves the related entity of type 'KostenGroepEntity', using a relation of type 'n:1'</summary>
		public virtual KostenGroepEntity GetSingleKostenGroep(bool forceFetch)
		{
			if( ( !_alreadyFetchedKostenGroep || forceFetch || _alwaysFetchKostenGroep) && !this.IsSerializing && !this.IsDeserializing  && !this.InDesignMode)
			{
				bool performLazyLoading = this.CheckIfLazyLoadingShouldOccur(Relations.KostenGroepEntityUsingKostenGroepId);
				KostenGroepEntity newEntity = new KostenGroepEntity();
				if(this.ParticipatesInTransaction)
				{
					this.Transaction.Add(newEntity);
				}
				bool fetchResult = false;
				if(performLazyLoading)
				{
					fetchResult = newEntity.FetchUsingPK(this.KostenGroepId);
				}
				if(fetchResult)
				{
					if(this.ActiveContext!=null)
					{
						newEntity = (KostenGroepEntity)this.ActiveContext.Get(newEntity);
					}
					this.KostenGroep = newEntity;
				}
				else
				{
					if(_kostenGroepReturnsNewIfNotFound)
					{
						if(performLazyLoading || (!performLazyLoading && (_kostenGroep == null)))
						{
							this.KostenGroep = newEntity;
						}
					}
					else
					{
						this.KostenGroep = null;
					}
				}
				_alreadyFetchedKostenGroep = fetchResult;
				if(this.ParticipatesInTransaction && !fetchResult)
				{
					this.Transaction.Remove(newEntity);
				}
			}
			return _kostenGroep;
		}

		/// <summary> Performs the insert action of a new Entity to the persistent storage.</summary>
		protected override bool InsertEntity()
		{
			SettingFaseringDAO dao = (SettingFaseringDAO)CreateDAOInstance();
			return dao.AddNew(base.Fields, base.Transaction);
		}

		/// <summary> Performs the update action of an existing Entity to the persistent storage.</summary>
		protected override bool UpdateEntity()
		{
			SettingFaseringDAO dao = (SettingFaseringDAO)CreateDAOInstance();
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
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.SettingFaseringEntity);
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

		/// <summary> Initializes the class members</summary>
		private void InitClassMembers()
		{
			_fase = new ORMRAMING.CollectionClasses.FaseCollection();
			_fase.SetContainingEntityInfo(this, "SettingFasering");
			_alwaysFetchFase = false;
			_alreadyFetchedFase = false;
			_kostenGroep = null;
			_kostenGroepReturnsNewIfNotFound = true;
			_alwaysFetchKostenGroep = false;
			_alreadyFetchedKostenGroep = false;
			PerformDependencyInjection();
			OnInitClassMembersComplete();
		}

		/// <summary> Removes the sync logic for member _kostenGroep</summary>
		private void DesetupSyncKostenGroep(bool signalRelatedEntity, bool resetFKFields)
		{
			this.PerformDesetupSyncRelatedEntity( _kostenGroep, new PropertyChangedEventHandler( OnKostenGroepPropertyChanged ), "KostenGroep", Relations.KostenGroepEntityUsingKostenGroepId, true, signalRelatedEntity, "SettingFasering", resetFKFields, new int[] { (int)SettingFaseringFieldIndex.KostenGroepId } );
			_kostenGroep = null;
		}

		/// <summary> setups the sync logic for member _kostenGroep</summary>
		private void SetupSyncKostenGroep(IEntity relatedEntity)
		{
			if(_kostenGroep!=relatedEntity)
			{
				DesetupSyncKostenGroep(true, true);
				_kostenGroep = (KostenGroepEntity)relatedEntity;
				this.PerformSetupSyncRelatedEntity( _kostenGroep, new PropertyChangedEventHandler( OnKostenGroepPropertyChanged ), "KostenGroep", Relations.KostenGroepEntityUsingKostenGroepId, true, ref _alreadyFetchedKostenGroep, new string[] {  } );
			}
		}

		/// <summary>Handles property change events of properties in a related entity.</summary>
		private void OnKostenGroepPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			switch( e.PropertyName )
			{
				default:
					break;
			}
		}

		/// <summary> Fetches the entity from the persistent storage. Fetch simply reads the entity into an EntityFields object. </summary>
		private bool Fetch(System.Guid settingFaseringId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				this.Fields[(int)SettingFaseringFieldIndex.SettingFaseringId].ForcedCurrentValueWrite(settingFaseringId);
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
			return DAOFactory.CreateSettingFaseringDAO();
		}

		#region Class Property Declarations
		/// <summary> The relations object holding all relations of this entity with other entity classes.</summary>
		public static SettingFaseringRelations Relations
		{
			get	{ return new SettingFaseringRelations(); }
		}

		/// <summary> The SettingFaseringId property of the Entity SettingFasering</summary>
		public virtual System.Guid SettingFaseringId
		{
			get { return (System.Guid)GetValue((int)SettingFaseringFieldIndex.SettingFaseringId, true); }
			set	{ SetValue((int)SettingFaseringFieldIndex.SettingFaseringId, value, true); }
		}

		/// <summary> The KostenGroepId property of the Entity SettingFasering</summary>
		public virtual System.Guid KostenGroepId
		{
			get { return (System.Guid)GetValue((int)SettingFaseringFieldIndex.KostenGroepId, true); }
			set	{ SetValue((int)SettingFaseringFieldIndex.KostenGroepId, value, true); }
		}

		/// <summary> The FaseringOptie property of the Entity SettingFasering</summary>
		public virtual System.Int32 FaseringOptie
		{
			get { return (System.Int32)GetValue((int)SettingFaseringFieldIndex.FaseringOptie, true); }
			set	{ SetValue((int)SettingFaseringFieldIndex.FaseringOptie, value, true); }
		}

		/// <summary> The Opmerking property of the Entity SettingFasering</summary>
		public virtual System.String Opmerking
		{
			get { return (System.String)GetValue((int)SettingFaseringFieldIndex.Opmerking, true); }
			set	{ SetValue((int)SettingFaseringFieldIndex.Opmerking, value, true); }
		}

		/// <summary> Retrieves all related entities of type 'FaseEntity' using a relation of type '1:n'.</summary>
		[Browsable(false)]
		public virtual ORMRAMING.CollectionClasses.FaseCollection Fase
		{
			get	{ return GetMultiFase(false); }
		}

		/// <summary> Gets / sets related entity of type 'KostenGroepEntity'. This property is not visible in databound grids.</summary>
		[Browsable(false)]
		public virtual KostenGroepEntity KostenGroep
		{
			get	{ return GetSingleKostenGroep(false); }
			set
			{
				if(this.IsDeserializing)
				{
					SetupSyncKostenGroep(value);
				}
				else
				{
					if(value==null)
					{
						if(_kostenGroep != null)
						{
							_kostenGroep.UnsetRelatedEntity(this, "SettingFasering");
						}
					}
					else
					{
						if(_kostenGroep!=value)
						{
							((IEntity)value).SetRelatedEntity(this, "SettingFasering");
						}
					}
				}
			}
		}
		#endregion
	}
}
