///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using System;
using System.Data;
using System.Data.Common;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN;
using ORMKENTALLEN.FactoryClasses;
using ORMKENTALLEN.EntityClasses;
using ORMKENTALLEN.HelperClasses;

namespace ORMKENTALLEN.DaoClasses
{
	/// <summary>DAO class for the table Kental. It will perform database specific access operations for instances of the KentalEntity class.</summary>
	public class KentalDAO : DaoBase
	{
		/// <summary>CTor</summary>
		public KentalDAO() : base (ORMKENTALLEN.HelperClasses.InheritanceInfoProviderSingleton.GetInstance(), new SD.LLBLGen.Pro.DQE.SqlServer.DynamicQueryEngine(), InheritanceHierarchyType.None, "KentalEntity", new ORMKENTALLEN.FactoryClasses.KentalEntityFactory())
		{
		}

		/// <summary> Retrieves in the calling KentalCollection object all KentalEntity objects which are related via a relation of type 'm:1' with the passed in KentalGroepEntity object</summary>
		/// <param name="containingTransaction">If not null, the action specified will be performed within the context of the transaction passed in</param>
		/// <param name="collectionToFill">Collection to fill with the entity objects retrieved</param>
		/// <param name="maxNumberOfItemsToReturn">The maximum number of items to return with this retrieval query.</param>
		/// <param name="sortClauses">Sort clauses to specify the sort order of the fetched elements</param>
		/// <param name="entityFactoryToUse">The entity factory to use when creating entity objects.</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <param name="kentalGroepInstance">KentalGroepEntity instance to be used as a filter in the WHERE clause</param>
		/// <param name="pageNumber">The page number to retrieve.</param>
		/// <param name="pageSize">The page size of the page to retrieve.</param>
		/// <returns>true if succeeded, false otherwise.</returns>
		public bool GetMulti(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IEntityFactory entityFactoryToUse, IPredicateExpression filter, IEntity kentalGroepInstance, int pageNumber, int pageSize)
		{
			this.EntityFactoryToUse = entityFactoryToUse;
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMKENTALLEN.EntityType.KentalEntity);
			IPredicateExpression selectFilter = CreateFilterUsingForeignKeys(kentalGroepInstance, fieldsToReturn);
			if(filter!=null)
			{
				selectFilter.AddWithAnd(filter);
			}
			return this.PerformGetMultiAction(containingTransaction, collectionToFill, maxNumberOfItemsToReturn, sortClauses, selectFilter, null, null, null, pageNumber, pageSize);
		}

		/// <summary>Retrieves the KentalEntity rows matching the filter as a DataTable</summary>
		/// <param name="maxNumberOfItemsToReturn">The maximum number of items to return with this retrieval query.</param>
		/// <param name="sortClauses">Sort clauses to specify the sort order of the fetched elements</param>
		/// <param name="selectFilter">Predicate expression for use in the where clause</param>
		/// <param name="relations">Hierarchical structure to make joins to another table.</param>
		/// <param name="pageNumber">Page number to retrieve</param>
		/// <param name="pageSize">Page size of the result page</param>
		/// <returns>DataTable with the rows retrieved</returns>
		public virtual DataTable GetMultiAsDataTable(long maxNumberOfItemsToReturn, ISortExpression sortClauses, IPredicate selectFilter, IRelationCollection relations, int pageNumber, int pageSize)
		{
			return PerformGetMultiAsDataTableAction(maxNumberOfItemsToReturn, sortClauses, selectFilter, relations, pageNumber, pageSize);
		}

		/// <summary>Deletes entities from the persistent storage using a predicate</summary>
		/// <param name="containingTransaction">If not null, the action specified will be performed within the context of the transaction passed in</param>
		/// <param name="kentalGroepInstance">instance of KentalGroepEntity to use as a filter for the KentalEntity objects to delete</param>
		/// <returns>the number of rows affected or -1 if it was unsuccesful</returns>
		public int DeleteMulti(ITransaction containingTransaction, IEntity kentalGroepInstance)
		{
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMKENTALLEN.EntityType.KentalEntity);
			IPredicateExpression selectFilter = CreateFilterUsingForeignKeys(kentalGroepInstance, fieldsToReturn);
			return this.DeleteMulti(containingTransaction, selectFilter);
		}

		/// <summary>Updates entities in the persistent storage by using a general predicate as filter and an entity with the new values</summary>
		/// <param name="entityWithNewValues">Entity instance holding the new fieldvalues, which will be used to update rows in the persistent storage</param>
		/// <param name="containingTransaction">If not null, the action specified will be performed within the context of the transaction passed in.</param>
		/// <param name="kentalGroepInstance">instance of KentalGroepEntity to use as a filter for the KentalEntity objects to update</param>
		/// <returns>the number of rows affected or -1 if it was unsuccesful</returns>
		public int UpdateMulti(IEntity entityWithNewValues, ITransaction containingTransaction, IEntity kentalGroepInstance)
		{
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMKENTALLEN.EntityType.KentalEntity);
			IPredicateExpression selectFilter = CreateFilterUsingForeignKeys(kentalGroepInstance, fieldsToReturn);
			return this.UpdateMulti(entityWithNewValues, containingTransaction, selectFilter);
		}

		/// <summary>Determines the connection to use. If transactionToUse is null, a new connection is created, otherwise the connection of the transaction is used.</summary>
		/// <param name="transactionToUse">The transaction to use, if any.</param>
		/// <returns>the connection to use</returns>
		protected override IDbConnection DetermineConnectionToUse(ITransaction transactionToUse)
		{
			return DbUtils.DetermineConnectionToUse(transactionToUse);
		}

		/// <summary>Creates the filter to apply to the resultset, for related entity fetches for entity KentalEntity, using the foreign key KentalGroepId.</summary>
		/// <param name="kentalGroepInstance">The KentalGroepEntity instance to use for filtering</param>
		/// <param name="fieldsToReturn">List of fields to return.</param>
		/// <returns>IPredicateExpression instance which can be used to filter the resultset retrieved from the persistent storage.</returns>
		private IPredicateExpression CreateFilterUsingForeignKeys(IEntity kentalGroepInstance, IEntityFields fieldsToReturn)
		{
			IPredicateExpression filter = new PredicateExpression();
			if(kentalGroepInstance != null)
			{
				filter.Add(new FieldCompareValuePredicate(fieldsToReturn[(int)KentalFieldIndex.KentalGroepId], ComparisonOperator.Equal, ((KentalGroepEntity)kentalGroepInstance).KentalGroepId));
			}
			return filter;
		}
	}
}
