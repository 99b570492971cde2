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
	/// <summary>Entity class which represents the entity 'RnBsetting'.</summary>
	[Serializable]
	public class RnBsettingEntity : CommonEntityBase, RnBCommon.IRnBSetting
	{
		#region Class Member Declarations
		// __LLBLGENPRO_USER_CODE_REGION_START PrivateMembers
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> CTor</summary>
		public RnBsettingEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary> CTor</summary>
		public RnBsettingEntity(System.String rnBkey)
		{
			InitClassFetch(rnBkey, null, null);
		}

		/// <summary> Sets the internal parameter related to the fieldname passed to the instance relatedEntity. </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetRelatedEntity(IEntity relatedEntity, string fieldName)
		{
			switch(fieldName)
			{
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
			return Fetch(this.RnBkey, null, null, null);
		}

		/// <summary>Gets a list of all the EntityRelation objects the type of this instance has.</summary>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new RnBsettingRelations().GetAllRelations();
		}

		#region Custom Entity Code Parts
		// __LLBLGENPRO_USER_CODE_REGION_START CustomEntityCode
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		/// <summary> Performs the insert action of a new Entity to the persistent storage.</summary>
		protected override bool InsertEntity()
		{
			RnBsettingDAO dao = (RnBsettingDAO)CreateDAOInstance();
			return dao.AddNew(base.Fields, base.Transaction);
		}

		/// <summary> Performs the update action of an existing Entity to the persistent storage.</summary>
		protected override bool UpdateEntity()
		{
			RnBsettingDAO dao = (RnBsettingDAO)CreateDAOInstance();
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
			return EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.RnBsettingEntity);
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
		protected virtual void InitClassFetch(System.String rnBkey, IValidator validator, IPrefetchPath prefetchPathToUse)
		{
			OnInitializing();
			this.Validator = validator;
			InitClassMembers();
			this.Fields = CreateFields();
			bool wasSuccesful = Fetch(rnBkey, prefetchPathToUse, null, null);
			this.IsNew = !wasSuccesful;
			OnInitialized();
		}

		/// <summary> Initializes the class members</summary>
		private void InitClassMembers()
		{
			PerformDependencyInjection();
			OnInitClassMembersComplete();
		}

		/// <summary> Fetches the entity from the persistent storage. Fetch simply reads the entity into an EntityFields object. </summary>
		private bool Fetch(System.String rnBkey, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				this.Fields[(int)RnBsettingFieldIndex.RnBkey].ForcedCurrentValueWrite(rnBkey);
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
			return DAOFactory.CreateRnBsettingDAO();
		}

		#region Class Property Declarations
		/// <summary> The RnBkey property of the Entity RnBsetting</summary>
		public virtual System.String RnBkey
		{
			get { return (System.String)GetValue((int)RnBsettingFieldIndex.RnBkey, true); }
			set	{ SetValue((int)RnBsettingFieldIndex.RnBkey, value, true); }
		}

		/// <summary> The RnBvalue property of the Entity RnBsetting</summary>
		public virtual System.String RnBvalue
		{
			get { return (System.String)GetValue((int)RnBsettingFieldIndex.RnBvalue, true); }
			set	{ SetValue((int)RnBsettingFieldIndex.RnBvalue, value, true); }
		}
		#endregion
	}
}
