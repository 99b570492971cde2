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
	/// <summary>DAO class for the table AlgParticipant. It will perform database specific access operations for instances of the AlgParticipantEntity class.</summary>
	public class AlgParticipantDAO : DaoBase
	{
		/// <summary>CTor</summary>
		public AlgParticipantDAO() : base (ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance(), new SD.LLBLGen.Pro.DQE.SqlServer.DynamicQueryEngine(), InheritanceHierarchyType.None, "AlgParticipantEntity", new ORMRAMING.FactoryClasses.AlgParticipantEntityFactory())
		{
		}

		/// <summary> Retrieves in the calling AlgParticipantCollection object all AlgParticipantEntity objects which are related via a relation of type 'm:1' with the passed in entities</summary>
		public bool GetMulti(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IEntityFactory entityFactoryToUse, IPredicateExpression filter, IEntity settingAlgemeenInstance, int pageNumber, int pageSize)
		{
			this.EntityFactoryToUse = entityFactoryToUse;
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.AlgParticipantEntity);
			IPredicateExpression selectFilter = CreateFilterUsingForeignKeys(settingAlgemeenInstance, fieldsToReturn);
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

		/// <summary>Creates the filter to apply to the resultset, using the foreign keys present in AlgParticipantEntity to fetch the related entities.</summary>
		private IPredicateExpression CreateFilterUsingForeignKeys(IEntity settingAlgemeenInstance, IEntityFields fieldsToReturn)
		{
			IPredicateExpression filter = new PredicateExpression();
			if(settingAlgemeenInstance != null)
			{
				filter.Add(new FieldCompareValuePredicate(fieldsToReturn[(int)AlgParticipantFieldIndex.SettingAlgemeenId], ComparisonOperator.Equal, ((SettingAlgemeenEntity)settingAlgemeenInstance).SettingAlgemeenId));
			}
			return filter;
		}
	}
}
