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
// __LLBLGENPRO_USER_CODE_REGION_END

namespace ORMRAMING.EntityClasses
{
	/// <summary>Entity class which represents the entity 'SettingFinancieel'.</summary>
	[Serializable]
	public class SettingFinancieelEntity : CommonEntityBase, IKostengroepChild
	{
		#region Class Member Declarations
		private ORMRAMING.CollectionClasses.InflatieCollection	_inflatie;
		private bool	_alwaysFetchInflatie, _alreadyFetchedInflatie;
		private KostenGroepEntity _kostenGroep;
		private bool	_alwaysFetchKostenGroep, _alreadyFetchedKostenGroep, _kostenGroepReturnsNewIfNotFound;
		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMembers
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> CTor</summary>
		public SettingFinancieelEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary>Performs the desync setup when a FK field has been changed. The entity referenced based on the FK field will be dereferenced and sync info will be removed.</summary>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			switch((SettingFinancieelFieldIndex)fieldIndex)
			{
				case SettingFinancieelFieldIndex.KostenGroepId:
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
				case "Inflatie":
					_inflatie.Add((InflatieEntity)relatedEntity);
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
				case "Inflatie":
					this.PerformRelatedEntityRemoval(_inflatie, relatedEntity, signalRelatedEntityManyToOne);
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
			toReturn.Add(_inflatie);
			return toReturn;
		}

		/// <summary> Refetches the Entity from the persistent storage. Refetch is used to re-load an Entity which is marked "Out-of-sync", due to a save action. Refetching an empty Entity has no effect. </summary>
		public override bool Refetch()
		{
			return Fetch(this.SettingFinancieelId, null, null, null);
		}

		/// <summary>Gets a list of all the EntityRelation objects the type of this instance has.</summary>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new SettingFinancieelRelations().GetAllRelations();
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
			get { return "Instellingen financieel"; }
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
			for (int i = 0; i < Inflatie.Count; i++)
			{
				Inflatie[i].MarkeerTreeAsNew();
			}
		}

		/// <summary>Maakt een nieuwe kopie van de instellingen met alles wat eronder hangt (nieuwe id's).</summary>
		public SettingFinancieelEntity GetClone()
		{
			SettingFinancieelEntity clone = new SettingFinancieelEntity();
			clone.Fields = (IEntityFields)Fields.CloneAsDirty();
			clone.IsNew = true;
			clone.SettingFinancieelId = Guid.NewGuid();
			foreach (InflatieEntity inflatie in Inflatie)
			{
				InflatieEntity inflatieClone = new InflatieEntity();
				inflatieClone.Fields = (IEntityFields)inflatie.Fields.CloneAsDirty();
				inflatieClone.IsNew = true;
				inflatieClone.InflatieId = Guid.NewGuid();
				inflatieClone.SettingFinancieelId = clone.SettingFinancieelId;
				clone.Inflatie.Add(inflatieClone);
			}
			return clone;
		}
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> Retrieves all related entities of type 'InflatieEntity' using a relation of type '1:n'.</summary>
		public ORMRAMING.CollectionClasses.InflatieCollection GetMultiInflatie(bool forceFetch)
		{
			return GetMultiInflatie(forceFetch, _inflatie.EntityFactoryToUse, null);
		}

		/// <summary> Retrieves all related entities of type 'InflatieEntity' using a relation of type '1:n'.</summary>
		public virtual ORMRAMING.CollectionClasses.InflatieCollection GetMultiInflatie(bool forceFetch, IEntityFactory entityFactoryToUse, IPredicateExpression filter)
		{
			if( ( !_alreadyFetchedInflatie || forceFetch || _alwaysFetchInflatie) && !this.IsSerializing && !this.IsDeserializing && !this.InDesignMode)
			{
				if(this.ParticipatesInTransaction && !_inflatie.ParticipatesInTransaction)
				{
					this.Transaction.Add(_inflatie);
				}
				_inflatie.SuppressClearInGetMulti=!forceFetch;
				if(entityFactoryToUse!=null)
				{
					_inflatie.EntityFactoryToUse = entityFactoryToUse;
				}
				_inflatie.GetMultiManyToOne(this, filter);
				_inflatie.SuppressClearInGetMulti=false;
				_alreadyFetchedInflatie = true;
			}
			return _inflatie;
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
			SettingFinancieelDAO dao = (SettingFinancieelDAO)CreateDAOInstance();
			return dao.AddNew(base.Fields, base.Transaction);
		}

		/// <summary> Performs the update action of an existing Entity to the persistent storage.</summary>
		protected override bool UpdateEntity()
		{
			SettingFinancieelDAO dao = (SettingFinancieelDAO)CreateDAOInstance();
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
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.SettingFinancieelEntity);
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
			_inflatie = new ORMRAMING.CollectionClasses.InflatieCollection();
			_inflatie.SetContainingEntityInfo(this, "SettingFinancieel");
			_alwaysFetchInflatie = false;
			_alreadyFetchedInflatie = false;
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
			this.PerformDesetupSyncRelatedEntity( _kostenGroep, new PropertyChangedEventHandler( OnKostenGroepPropertyChanged ), "KostenGroep", Relations.KostenGroepEntityUsingKostenGroepId, true, signalRelatedEntity, "SettingFinancieel", resetFKFields, new int[] { (int)SettingFinancieelFieldIndex.KostenGroepId } );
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
		private bool Fetch(System.Guid settingFinancieelId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				this.Fields[(int)SettingFinancieelFieldIndex.SettingFinancieelId].ForcedCurrentValueWrite(settingFinancieelId);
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
			return DAOFactory.CreateSettingFinancieelDAO();
		}

		#region Class Property Declarations
		/// <summary> The relations object holding all relations of this entity with other entity classes.</summary>
		public static SettingFinancieelRelations Relations
		{
			get	{ return new SettingFinancieelRelations(); }
		}

		/// <summary> The SettingFinancieelId property of the Entity SettingFinancieel</summary>
		public virtual System.Guid SettingFinancieelId
		{
			get { return (System.Guid)GetValue((int)SettingFinancieelFieldIndex.SettingFinancieelId, true); }
			set	{ SetValue((int)SettingFinancieelFieldIndex.SettingFinancieelId, value, true); }
		}

		/// <summary> The Rente property of the Entity SettingFinancieel</summary>
		public virtual System.Single Rente
		{
			get { return (System.Single)GetValue((int)SettingFinancieelFieldIndex.Rente, true); }
			set	{ SetValue((int)SettingFinancieelFieldIndex.Rente, value, true); }
		}

		/// <summary> The AanvangsjaarNcwcalc property of the Entity SettingFinancieel</summary>
		public virtual System.Int32 AanvangsjaarNcwcalc
		{
			get { return (System.Int32)GetValue((int)SettingFinancieelFieldIndex.AanvangsjaarNcwcalc, true); }
			set	{ SetValue((int)SettingFinancieelFieldIndex.AanvangsjaarNcwcalc, value, true); }
		}

		/// <summary> The KostenGroepId property of the Entity SettingFinancieel</summary>
		public virtual System.Guid KostenGroepId
		{
			get { return (System.Guid)GetValue((int)SettingFinancieelFieldIndex.KostenGroepId, true); }
			set	{ SetValue((int)SettingFinancieelFieldIndex.KostenGroepId, value, true); }
		}

		/// <summary> The Opmerking property of the Entity SettingFinancieel</summary>
		public virtual System.String Opmerking
		{
			get { return (System.String)GetValue((int)SettingFinancieelFieldIndex.Opmerking, true); }
			set	{ SetValue((int)SettingFinancieelFieldIndex.Opmerking, value, true); }
		}

		/// <summary> The JaarPrijspeil property of the Entity SettingFinancieel</summary>
		public virtual System.Int32 JaarPrijspeil
		{
			get { return (System.Int32)GetValue((int)SettingFinancieelFieldIndex.JaarPrijspeil, true); }
			set	{ SetValue((int)SettingFinancieelFieldIndex.JaarPrijspeil, value, true); }
		}

		/// <summary> Retrieves all related entities of type 'InflatieEntity' using a relation of type '1:n'.</summary>
		[Browsable(false)]
		public virtual ORMRAMING.CollectionClasses.InflatieCollection Inflatie
		{
			get	{ return GetMultiInflatie(false); }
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
							_kostenGroep.UnsetRelatedEntity(this, "SettingFinancieel");
						}
					}
					else
					{
						if(_kostenGroep!=value)
						{
							((IEntity)value).SetRelatedEntity(this, "SettingFinancieel");
						}
					}
				}
			}
		}
		#endregion
	}
}
