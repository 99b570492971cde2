///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.FactoryClasses;
using ORMKENTALLEN.HelperClasses;

using RnBCommon;

namespace ORMKENTALLEN.EntityClasses
{
	/// <summary>Entity class which represents the entity 'RnBsetting'.<br/><br/></summary>
	[Serializable]
	public class RnBsettingEntity : CommonEntityBase, ISerializable, IRnBSetting
	{
		/// <summary> Default constructor. </summary>
		public RnBsettingEntity()
		{
			InitClassEmpty(null);
		}

		/// <summary> Constructor which takes the field 'RnBsetting.RnBkey'.</summary>
		/// <param name="rnBkey">PK value for RnBsetting which data should be fetched into this RnBsetting object</param>
		public RnBsettingEntity(System.String rnBkey)
		{
			InitClassFetch(rnBkey, null, null);
		}

		/// <summary>Refetches this entity instance from the persistent storage.</summary>
		/// <returns>true if succeeded, false otherwise</returns>
		public override bool Refetch()
		{
			return Fetch(this.RnBkey, null, null, null);
		}

		/// <summary>Gets all relations of the RnBsettingEntity: none.</summary>
		public override List<IEntityRelation> GetAllRelations()
		{
			return new List<IEntityRelation>();
		}

		/// <summary>Inserts the current entity into the persistent storage using its current set values.</summary>
		protected override bool InsertEntity()
		{
			DaoClasses.RnBsettingDAO dao = (DaoClasses.RnBsettingDAO)this.CreateDAOInstance();
			return dao.AddNew(this.Fields, this.Transaction);
		}

		/// <summary> Updates this entity in the persistent storage.</summary>
		protected override bool UpdateEntity()
		{
			DaoClasses.RnBsettingDAO dao = (DaoClasses.RnBsettingDAO)this.CreateDAOInstance();
			return dao.UpdateExisting(this.Fields, this.Transaction);
		}

		/// <summary> Initializes the class members</summary>
		protected virtual void InitClassEmpty(IValidator validatorToUse)
		{
			OnInitializing();
			this.Fields = CreateFields();
			this.IsNew = true;
			this.Validator = validatorToUse;
			base.PerformDependencyInjection();
			OnInitialized();
		}

		/// <summary> Creates the entity fields object for this entity.</summary>
		protected virtual IEntityFields CreateFields()
		{
			return EntityFieldsFactory.CreateEntityFieldsObject(EntityType.RnBsettingEntity);
		}

		/// <summary> Creates new transaction object using the isolation level specified.</summary>
		protected override ITransaction CreateTransaction(System.Data.IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);
		}

		/// <summary>Creates a new instance of the TypeDefaultValue type</summary>
		protected override ITypeDefaultValue CreateTypeDefaultValueProvider()
		{
			return new TypeDefaultValue();
		}

		/// <summary> Initializes the class with the data of the row pointed to by the PrimaryKey fields passed in.</summary>
		protected virtual void InitClassFetch(System.String rnBkey, IValidator validator, IPrefetchPath prefetchPathToUse)
		{
			OnInitializing();
			this.Validator = validator;
			base.PerformDependencyInjection();
			this.Fields = CreateFields();
			bool wasSuccesful = Fetch(rnBkey, prefetchPathToUse, null, null);
			this.IsNew = !wasSuccesful;
			OnInitialized();
		}

		/// <summary> Retrieves the entity using a persistent storage lookup.</summary>
		/// <returns>True if the entity was found in the persistent storage, false otherwise.</returns>
		private bool Fetch(System.String rnBkey, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			try
			{
				OnFetch();
				IDao dao = this.CreateDAOInstance();
				Fields[(int)RnBsettingFieldIndex.RnBkey].ForcedCurrentValueWrite(rnBkey);
				dao.FetchExisting(this, this.Transaction, prefetchPathToUse, contextToUse, excludedIncludedFields);
				return (this.Fields.State == EntityState.Fetched);
			}
			finally
			{
				OnFetchComplete();
			}
		}

		/// <summary> Creates a new DAO instance so code which is in the base class can still use the proper DAO object.</summary>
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
