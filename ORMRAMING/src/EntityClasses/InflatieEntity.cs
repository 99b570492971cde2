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
	/// <summary>Entity class which represents the entity 'Inflatie'.</summary>
	[Serializable]
	public class InflatieEntity : CommonEntityBase
	{
		#region Class Member Declarations
		private SettingFinancieelEntity _settingFinancieel;
		private bool	_alreadyFetchedSettingFinancieel;
		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMembers
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> CTor</summary>
		public InflatieEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary>Performs the desync setup when a FK field has been changed. The entity referenced based on the FK field will be dereferenced and sync info will be removed.</summary>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			switch((InflatieFieldIndex)fieldIndex)
			{
				case InflatieFieldIndex.SettingFinancieelId:
					DesetupSyncSettingFinancieel(true, false);
					_alreadyFetchedSettingFinancieel = false;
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
				case "SettingFinancieel":
					SetupSyncSettingFinancieel(relatedEntity);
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
				case "SettingFinancieel":
					DesetupSyncSettingFinancieel(false, true);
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
			if(_settingFinancieel!=null)
			{
				toReturn.Add(_settingFinancieel);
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
			return Fetch(this.InflatieId, null, null, null);
		}

		/// <summary>Gets a list of all the EntityRelation objects the type of this instance has.</summary>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new InflatieRelations().GetAllRelations();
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
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> Performs the insert action of a new Entity to the persistent storage.</summary>
		protected override bool InsertEntity()
		{
			InflatieDAO dao = (InflatieDAO)CreateDAOInstance();
			return dao.AddNew(base.Fields, base.Transaction);
		}

		/// <summary> Performs the update action of an existing Entity to the persistent storage.</summary>
		protected override bool UpdateEntity()
		{
			InflatieDAO dao = (InflatieDAO)CreateDAOInstance();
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
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.InflatieEntity);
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
			_settingFinancieel = null;
			_alreadyFetchedSettingFinancieel = false;
			PerformDependencyInjection();
			OnInitClassMembersComplete();
		}

		/// <summary> Removes the sync logic for member _settingFinancieel</summary>
		private void DesetupSyncSettingFinancieel(bool signalRelatedEntity, bool resetFKFields)
		{
			this.PerformDesetupSyncRelatedEntity( _settingFinancieel, new PropertyChangedEventHandler( OnSettingFinancieelPropertyChanged ), "SettingFinancieel", Relations.SettingFinancieelEntityUsingSettingFinancieelId, true, signalRelatedEntity, "Inflatie", resetFKFields, new int[] { (int)InflatieFieldIndex.SettingFinancieelId } );
			_settingFinancieel = null;
		}

		/// <summary> setups the sync logic for member _settingFinancieel</summary>
		private void SetupSyncSettingFinancieel(IEntity relatedEntity)
		{
			if(_settingFinancieel!=relatedEntity)
			{
				DesetupSyncSettingFinancieel(true, true);
				_settingFinancieel = (SettingFinancieelEntity)relatedEntity;
				this.PerformSetupSyncRelatedEntity( _settingFinancieel, new PropertyChangedEventHandler( OnSettingFinancieelPropertyChanged ), "SettingFinancieel", Relations.SettingFinancieelEntityUsingSettingFinancieelId, true, ref _alreadyFetchedSettingFinancieel, new string[] {  } );
			}
		}

		/// <summary>Handles property change events of properties in a related entity.</summary>
		private void OnSettingFinancieelPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			switch( e.PropertyName )
			{
				default:
					break;
			}
		}

		/// <summary> Fetches the entity from the persistent storage. Fetch simply reads the entity into an EntityFields object. </summary>
		private bool Fetch(System.Guid inflatieId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				this.Fields[(int)InflatieFieldIndex.InflatieId].ForcedCurrentValueWrite(inflatieId);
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
			return DAOFactory.CreateInflatieDAO();
		}

		#region Class Property Declarations
		/// <summary> The relations object holding all relations of this entity with other entity classes.</summary>
		public static InflatieRelations Relations
		{
			get	{ return new InflatieRelations(); }
		}

		/// <summary> The InflatieId property of the Entity Inflatie</summary>
		public virtual System.Guid InflatieId
		{
			get { return (System.Guid)GetValue((int)InflatieFieldIndex.InflatieId, true); }
			set	{ SetValue((int)InflatieFieldIndex.InflatieId, value, true); }
		}

		/// <summary> The SettingFinancieelId property of the Entity Inflatie</summary>
		public virtual System.Guid SettingFinancieelId
		{
			get { return (System.Guid)GetValue((int)InflatieFieldIndex.SettingFinancieelId, true); }
			set	{ SetValue((int)InflatieFieldIndex.SettingFinancieelId, value, true); }
		}

		/// <summary> The KalJaarVanaf property of the Entity Inflatie</summary>
		public virtual System.Int32 KalJaarVanaf
		{
			get { return (System.Int32)GetValue((int)InflatieFieldIndex.KalJaarVanaf, true); }
			set	{ SetValue((int)InflatieFieldIndex.KalJaarVanaf, value, true); }
		}

		/// <summary> The InflatiePerc property of the Entity Inflatie</summary>
		public virtual System.Single InflatiePerc
		{
			get { return (System.Single)GetValue((int)InflatieFieldIndex.InflatiePerc, true); }
			set	{ SetValue((int)InflatieFieldIndex.InflatiePerc, value, true); }
		}
		#endregion
	}
}
