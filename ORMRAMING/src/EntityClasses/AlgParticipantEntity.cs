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
	/// <summary>Entity class which represents the entity 'AlgParticipant'.</summary>
	[Serializable]
	public class AlgParticipantEntity : CommonEntityBase
	{
		#region Class Member Declarations
		private SettingAlgemeenEntity _settingAlgemeen;
		private bool	_alreadyFetchedSettingAlgemeen;
		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMembers
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> CTor</summary>
		public AlgParticipantEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary>Performs the desync setup when a FK field has been changed. The entity referenced based on the FK field will be dereferenced and sync info will be removed.</summary>
		protected override void PerformDesyncSetupFKFieldChange(int fieldIndex)
		{
			switch((AlgParticipantFieldIndex)fieldIndex)
			{
				case AlgParticipantFieldIndex.SettingAlgemeenId:
					DesetupSyncSettingAlgemeen(true, false);
					_alreadyFetchedSettingAlgemeen = false;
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
				case "SettingAlgemeen":
					SetupSyncSettingAlgemeen(relatedEntity);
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
				case "SettingAlgemeen":
					DesetupSyncSettingAlgemeen(false, true);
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
			if(_settingAlgemeen!=null)
			{
				toReturn.Add(_settingAlgemeen);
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
			return Fetch(this.AlgParticipantId, null, null, null);
		}

		/// <summary>Gets a list of all the EntityRelation objects the type of this instance has.</summary>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new AlgParticipantRelations().GetAllRelations();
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
			AlgParticipantDAO dao = (AlgParticipantDAO)CreateDAOInstance();
			return dao.AddNew(base.Fields, base.Transaction);
		}

		/// <summary> Performs the update action of an existing Entity to the persistent storage.</summary>
		protected override bool UpdateEntity()
		{
			AlgParticipantDAO dao = (AlgParticipantDAO)CreateDAOInstance();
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
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.AlgParticipantEntity);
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
			_settingAlgemeen = null;
			_alreadyFetchedSettingAlgemeen = false;
			PerformDependencyInjection();
			OnInitClassMembersComplete();
		}

		/// <summary> Removes the sync logic for member _settingAlgemeen</summary>
		private void DesetupSyncSettingAlgemeen(bool signalRelatedEntity, bool resetFKFields)
		{
			this.PerformDesetupSyncRelatedEntity( _settingAlgemeen, new PropertyChangedEventHandler( OnSettingAlgemeenPropertyChanged ), "SettingAlgemeen", Relations.SettingAlgemeenEntityUsingSettingAlgemeenId, true, signalRelatedEntity, "AlgParticipant", resetFKFields, new int[] { (int)AlgParticipantFieldIndex.SettingAlgemeenId } );
			_settingAlgemeen = null;
		}

		/// <summary> setups the sync logic for member _settingAlgemeen</summary>
		private void SetupSyncSettingAlgemeen(IEntity relatedEntity)
		{
			if(_settingAlgemeen!=relatedEntity)
			{
				DesetupSyncSettingAlgemeen(true, true);
				_settingAlgemeen = (SettingAlgemeenEntity)relatedEntity;
				this.PerformSetupSyncRelatedEntity( _settingAlgemeen, new PropertyChangedEventHandler( OnSettingAlgemeenPropertyChanged ), "SettingAlgemeen", Relations.SettingAlgemeenEntityUsingSettingAlgemeenId, true, ref _alreadyFetchedSettingAlgemeen, new string[] {  } );
			}
		}

		/// <summary>Handles property change events of properties in a related entity.</summary>
		private void OnSettingAlgemeenPropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			switch( e.PropertyName )
			{
				default:
					break;
			}
		}

		/// <summary> Fetches the entity from the persistent storage. Fetch simply reads the entity into an EntityFields object. </summary>
		private bool Fetch(System.Guid algParticipantId, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				this.Fields[(int)AlgParticipantFieldIndex.AlgParticipantId].ForcedCurrentValueWrite(algParticipantId);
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
			return DAOFactory.CreateAlgParticipantDAO();
		}

		#region Class Property Declarations
		/// <summary> The relations object holding all relations of this entity with other entity classes.</summary>
		public static AlgParticipantRelations Relations
		{
			get	{ return new AlgParticipantRelations(); }
		}

		/// <summary> The AlgParticipantId property of the Entity AlgParticipant</summary>
		public virtual System.Guid AlgParticipantId
		{
			get { return (System.Guid)GetValue((int)AlgParticipantFieldIndex.AlgParticipantId, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.AlgParticipantId, value, true); }
		}

		/// <summary> The SettingAlgemeenId property of the Entity AlgParticipant</summary>
		public virtual System.Guid SettingAlgemeenId
		{
			get { return (System.Guid)GetValue((int)AlgParticipantFieldIndex.SettingAlgemeenId, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.SettingAlgemeenId, value, true); }
		}

		/// <summary> The Rol property of the Entity AlgParticipant</summary>
		public virtual System.String Rol
		{
			get { return (System.String)GetValue((int)AlgParticipantFieldIndex.Rol, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.Rol, value, true); }
		}

		/// <summary> The Naam property of the Entity AlgParticipant</summary>
		public virtual System.String Naam
		{
			get { return (System.String)GetValue((int)AlgParticipantFieldIndex.Naam, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.Naam, value, true); }
		}

		/// <summary> The Cp property of the Entity AlgParticipant</summary>
		public virtual System.String Cp
		{
			get { return (System.String)GetValue((int)AlgParticipantFieldIndex.Cp, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.Cp, value, true); }
		}

		/// <summary> The Tel property of the Entity AlgParticipant</summary>
		public virtual System.String Tel
		{
			get { return (System.String)GetValue((int)AlgParticipantFieldIndex.Tel, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.Tel, value, true); }
		}

		/// <summary> The Email property of the Entity AlgParticipant</summary>
		public virtual System.String Email
		{
			get { return (System.String)GetValue((int)AlgParticipantFieldIndex.Email, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.Email, value, true); }
		}

		/// <summary> The Adres property of the Entity AlgParticipant</summary>
		public virtual System.String Adres
		{
			get { return (System.String)GetValue((int)AlgParticipantFieldIndex.Adres, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.Adres, value, true); }
		}

		/// <summary> The Referentiecode property of the Entity AlgParticipant</summary>
		public virtual System.String Referentiecode
		{
			get { return (System.String)GetValue((int)AlgParticipantFieldIndex.Referentiecode, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.Referentiecode, value, true); }
		}

		/// <summary> The Dossiernr property of the Entity AlgParticipant</summary>
		public virtual System.String Dossiernr
		{
			get { return (System.String)GetValue((int)AlgParticipantFieldIndex.Dossiernr, true); }
			set	{ SetValue((int)AlgParticipantFieldIndex.Dossiernr, value, true); }
		}
		#endregion
	}
}
