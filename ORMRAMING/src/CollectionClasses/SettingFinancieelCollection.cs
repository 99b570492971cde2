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
using System.Data;
using System.Linq;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.DaoClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.HelperClasses;

namespace ORMRAMING.CollectionClasses
{
	/// <summary>Collection class for storing and retrieving <see cref="SettingFinancieelEntity"/> objects.</summary>
	[Serializable]
	// __LLBLGENPRO_USER_CODE_REGION_START AdditionalInterfaces
	public class SettingFinancieelCollection : EntityCollectionBase<SettingFinancieelEntity>
	// __LLBLGENPRO_USER_CODE_REGION_END
	{
		/// <summary>CTor</summary>
		public SettingFinancieelCollection() : base(new SettingFinancieelEntityFactory())
		{
		}

		/// <summary>CTor</summary>
		public SettingFinancieelCollection(IEntityFactory entityFactoryToUse) : base(entityFactoryToUse)
		{
		}

		/// <summary>Retrieves in this SettingFinancieelCollection object all SettingFinancieelEntity objects which have data in common with the specified related Entities.</summary>
		public bool GetMultiManyToOne(IEntity kostenGroepInstance, IPredicateExpression filter)
		{
			return GetMultiManyToOne(kostenGroepInstance, this.MaxNumberOfItemsToReturn, this.SortClauses, filter, 0, 0);
		}

		/// <summary>Retrieves in this SettingFinancieelCollection object all SettingFinancieelEntity objects which have data in common with the specified related Entities.</summary>
		public virtual bool GetMultiManyToOne(IEntity kostenGroepInstance, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IPredicateExpression filter, int pageNumber, int pageSize)
		{
			bool validParameters = false;
			validParameters |= (kostenGroepInstance != null);
			if(!validParameters)
			{
				return GetMulti(filter, maxNumberOfItemsToReturn, sortClauses, null, pageNumber, pageSize);
			}
			if(!this.SuppressClearInGetMulti)
			{
				this.Clear();
			}
			return DAOFactory.CreateSettingFinancieelDAO().GetMulti(this.Transaction, this, maxNumberOfItemsToReturn, sortClauses, this.EntityFactoryToUse, filter, kostenGroepInstance, pageNumber, pageSize);
		}

		#region Custom EntityCollection code
		// __LLBLGENPRO_USER_CODE_REGION_START CustomEntityCollectionCode
		// __LLBLGENPRO_USER_CODE_REGION_END
		#endregion

		#region Included Code

		/// <summary>Creates a new DAO instance so code which is in the base class can still use the proper DAO object.</summary>
		protected override IDao CreateDAOInstance()
		{
			return DAOFactory.CreateSettingFinancieelDAO();
		}

		/// <summary>Creates a new transaction object</summary>
		protected override ITransaction CreateTransaction(IsolationLevel levelOfIsolation, string name)
		{
			return new Transaction(levelOfIsolation, name);
		}
		#endregion
	}
}
