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
using System.Data;
using System.Data.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING;
using ORMRAMING.FactoryClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;

namespace ORMRAMING.DaoClasses
{
	/// <summary>DAO class for the table SettingFinancieel. It will perform database specific access operations for instances of the SettingFinancieelEntity class.</summary>
	public class SettingFinancieelDAO : DaoBase
	{
		/// <summary>CTor</summary>
		public SettingFinancieelDAO() : base (ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance(), new SD.LLBLGen.Pro.DQE.SqlServer.DynamicQueryEngine(), InheritanceHierarchyType.None, "SettingFinancieelEntity", new ORMRAMING.FactoryClasses.SettingFinancieelEntityFactory())
		{
		}

		/// <summary> Retrieves in the calling SettingFinancieelCollection object all SettingFinancieelEntity objects which are related via a relation of type 'm:1' with the passed in entities</summary>
		public bool GetMulti(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IEntityFactory entityFactoryToUse, IPredicateExpression filter, IEntity kostenGroepInstance, int pageNumber, int pageSize)
		{
			this.EntityFactoryToUse = entityFactoryToUse;
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.SettingFinancieelEntity);
			IPredicateExpression selectFilter = CreateFilterUsingForeignKeys(kostenGroepInstance, fieldsToReturn);
			if(filter!=null)
			{
				selectFilter.AddWithAnd(filter);
			}
			return this.PerformGetMultiAction(containingTransaction, collectionToFill, maxNumberOfItemsToReturn, sortClauses, selectFilter, null, null, null, pageNumber, pageSize);
		}

		/// <summary>Determines the connection to use. If transactionToUse is null, a new connection is created, otherwise the connection of the transaction is used.</summary>
		protected override IDbConnection DetermineConnectionToUse(ITransaction transactionToUse)
		{
			return DbUtils.DetermineConnectionToUse(transactionToUse);
		}

		/// <summary>Creates the filter to apply to the resultset, using the foreign keys present in SettingFinancieelEntity to fetch the related entities.</summary>
		private IPredicateExpression CreateFilterUsingForeignKeys(IEntity kostenGroepInstance, IEntityFields fieldsToReturn)
		{
			IPredicateExpression filter = new PredicateExpression();
			if(kostenGroepInstance != null)
			{
				filter.Add(new FieldCompareValuePredicate(fieldsToReturn[(int)SettingFinancieelFieldIndex.KostenGroepId], ComparisonOperator.Equal, ((KostenGroepEntity)kostenGroepInstance).KostenGroepId));
			}
			return filter;
		}
	}
}
