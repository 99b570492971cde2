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
	/// <summary>DAO class for the table KostenPost. It will perform database specific access operations for instances of the KostenPostEntity class.</summary>
	public class KostenPostDAO : DaoBase
	{
		/// <summary>CTor</summary>
		public KostenPostDAO() : base (ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance(), new SD.LLBLGen.Pro.DQE.SqlServer.DynamicQueryEngine(), InheritanceHierarchyType.None, "KostenPostEntity", new ORMRAMING.FactoryClasses.KostenPostEntityFactory())
		{
		}

		/// <summary> CTor which takes instances to create instances of this DAO which will use the passed instances instead of a DynamicQueryEngine instance.</summary>
		/// <param name="inheritanceInfoProviderToUse">The inheritance info provider to use.</param>
		/// <param name="dqeToUse">The DQE to use.</param>
		/// <param name="typeOfInheritance">The type of inheritance represented by the inheritance info provider.</param>
		/// <param name="entityName">Name of the entity.</param>
		/// <param name="entityFactory">The entity factory to use if inflating entity instances. Otherwise inflation of entity instances will use reflection.</param>
		internal KostenPostDAO( IInheritanceInfoProvider inheritanceInfoProviderToUse, DynamicQueryEngineBase dqeToUse, InheritanceHierarchyType typeOfInheritance, string entityName, IEntityFactory entityFactory) : base (inheritanceInfoProviderToUse, dqeToUse, typeOfInheritance, entityName, entityFactory)
		{
		}
		
		/// <summary> Retrieves in the calling KostenPostCollection object all KostenPostEntity objects which are related via a relation of type 'm:1' with the passed in KostenGroepEntity object</summary>
		/// <param name="containingTransaction">If not null, the action specified will be performed within the context of the transaction passed in</param>
		/// <param name="collectionToFill">Collection to fill with the entity objects retrieved</param>
		/// <param name="maxNumberOfItemsToReturn">The maximum number of items to return with this retrieval query.</param>
		/// <param name="sortClauses">Sort clauses to specify the sort order of the fetched elements</param>
		/// <param name="entityFactoryToUse">The entity factory to use when creating entity objects and/or construction entity collection objects. If null, the default entity factory is used.</param>
		/// <param name="kostenGroepInstance">KostenGroepEntity instance to be used as a filter in the WHERE clause</param>
		/// <param name="filter">Extra filter to limit the resultset.</param>
		/// <param name="pageNumber">The page number to retrieve.</param>
		/// <param name="pageSize">The page size of the page to retrieve.</param>
		/// <returns>true if succeeded, false otherwise.</returns>
		public bool GetMulti(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IEntityFactory entityFactoryToUse, IPredicateExpression filter, IEntity kostenGroepInstance, int pageNumber, int pageSize)
		{
			// set the entity factory to use
			EntityFactoryToUse = entityFactoryToUse;
			// A fresh field set is needed because the foreign key filter reads the KostenGroepId
			// field from it.
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.KostenPostEntity);
			// With a null group instance the filter stays empty, so every cost item matches unless
			// an extra filter is passed.
			IPredicateExpression selectFilter = CreateFilterUsingForeignKeys(kostenGroepInstance, fieldsToReturn);
			if(filter!=null)
			{
				// The extra filter is combined with AND, so it can only narrow the cost group
				// match and never widen it.
				selectFilter.AddWithAnd(filter);
			}
			// No relations or prefetch path are passed, so only the KostenPost table is queried.
			return PerformGetMultiAction(containingTransaction, collectionToFill, maxNumberOfItemsToReturn, sortClauses, selectFilter, null, null, null, pageNumber, pageSize);
		}

		/// <summary>Retrieves in the calling KostenPostCollection object all KostenPostEntity objects</summary>
		/// <param name="maxNumberOfItemsToReturn">The maximum number of items to return with this retrieval query.</param>
		/// <param name="sortClauses">Sort clauses to specify the sort order of the fetched elements</param>
		/// <param name="selectFilter">Predicate expression for use in the where clause</param>
		/// <param name="relations">Hierarchical structure to make joins to another table.</param>
		/// <param name="pageNumber">Page number to retrieve</param>
		/// <param name="pageSize">Page size of the result page</param>
		/// <returns>DataTable with the rows retrieved</returns>
		public virtual DataTable GetMultiAsDataTable(long maxNumberOfItemsToReturn, ISortExpression sortClauses, IPredicate selectFilter, IRelationCollection relations, int pageNumber, int pageSize)
		{
			// Paging and relations go straight through to the base class; no foreign key filter is
			// added here.
			return PerformGetMultiAsDataTableAction(maxNumberOfItemsToReturn, sortClauses, selectFilter, relations, pageNumber, pageSize);
		}

		/// <summary> Retrieves in the calling KostenPostCollection object all KostenPostEntity objects which are related via a path to FaseEntity</summary>
		/// <param name="containingTransaction">If not null, the action specified will be performed within the context of the transaction passed in</param>
		/// <param name="collectionToFill">Collection to fill with the entity objects retrieved</param>
		/// <param name="maxNumberOfItemsToReturn">The maximum number of items to return with this retrieval query.</param>
		/// <param name="sortClauses">Sort clauses to specify the sort order of the fetched elements</param>
		/// <param name="entityFactoryToUse">The entity factory to use when creating entity objects and/or construction entity collection objects. If null, the default entity factory is used.</param>
		/// <param name="faseInstance">FaseEntity instance to be used as a filter in the WHERE clause</param>
		/// <param name="pageNumber">The page number to retrieve.</param>
		/// <param name="pageSize">The page size of the page to retrieve.</param>
		/// <remarks>THIS METHOD IGNORES THE PAGING SETTINGS, AND WILL ALWAYS RETRIEVE ALL DISTINCT ENTITIES.</remarks>
		/// <returns>true if succeeded, false otherwise.</returns>
		public bool GetMultiUsingFaseCollectionViaKostenPeriode(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses,IEntityFactory entityFactoryToUse, IEntity faseInstance, int pageNumber, int pageSize)
		{
			// This field set is not used further; the filter is built on the phase's own field
			// instead.
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.KostenPostEntity);
			RelationCollection relations = new RelationCollection();
			// The alias "KostenPeriode_" must match the alias in the next relation, so the second
			// join is made from the same period rows.
			relations.Add(KostenPostEntity.Relations.KostenPeriodeEntityUsingKostenPostId, "KostenPeriode_");
			relations.Add(KostenPeriodeEntity.Relations.FaseEntityUsingFaseId, "KostenPeriode_", string.Empty, JoinHint.None);

			IPredicateExpression selectFilter = new PredicateExpression();
			// Filters on the first field of the phase instance, compared against that field's
			// current value; a null faseInstance throws here.
			selectFilter.Add(new FieldCompareValuePredicate(faseInstance.Fields[0], ComparisonOperator.Equal));
			// Paging is handed to the base class, which returns distinct cost items, since one
			// item can reach the same phase through several periods.
			return base.GetMulti(containingTransaction, collectionToFill, maxNumberOfItemsToReturn, sortClauses, entityFactoryToUse, selectFilter, relations, pageNumber, pageSize);
		}
		
		/// <summary> Retrieves in the calling KostenPostCollection object all KostenPostEntity objects which are related via a path to FaseEntity</summary>
		/// <param name="containingTransaction">If not null, the action specified will be performed within the context of the transaction passed in</param>
		/// <param name="collectionToFill">Collection to fill with the entity objects retrieved</param>
		/// <param name="maxNumberOfItemsToReturn">The maximum number of items to return with this retrieval query.</param>
		/// <param name="sortClauses">Sort clauses to specify the sort order of the fetched elements</param>
		/// <param name="entityFactoryToUse">The entity factory to use when creating entity objects and/or construction entity collection objects. If null, the default entity factory is used.</param>
		/// <param name="faseInstance">FaseEntity instance to be used as a filter in the WHERE clause</param>
		/// <param name="prefetchPathToUse">The path of elements to prefetch</param>
		/// <remarks>THIS METHOD IGNORES THE PAGING SETTINGS, AND WILL ALWAYS RETRIEVE ALL DISTINCT ENTITIES.</remarks>
		/// <returns>true if succeeded, false otherwise.</returns>
		public bool GetMultiUsingFaseCollectionViaKostenPeriode(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IEntityFactory entityFactoryToUse, IEntity faseInstance, IPrefetchPath prefetchPathToUse)
		{
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.KostenPostEntity);
			RelationCollection relations = new RelationCollection();
			// The join chain and aliases are the same as in the paging overload; keep the two in
			// step.
			relations.Add(KostenPostEntity.Relations.KostenPeriodeEntityUsingKostenPostId, "KostenPeriode_");
			relations.Add(KostenPeriodeEntity.Relations.FaseEntityUsingFaseId, "KostenPeriode_", string.Empty, JoinHint.None);

			IPredicateExpression selectFilter = new PredicateExpression();
			selectFilter.Add(new FieldCompareValuePredicate(faseInstance.Fields[0], ComparisonOperator.Equal));
			// This overload loads the paths in prefetchPathToUse along with the cost items.
			return base.GetMulti(containingTransaction, collectionToFill, maxNumberOfItemsToReturn, sortClauses, entityFactoryToUse, selectFilter, relations, prefetchPathToUse);
		}
		
		/// <summary>Deletes entities from the persistent storage using a predicate</summary>
		/// <param name="containingTransaction">If not null, the action specified will be performed within the context of the transaction passed in</param>
		/// <param name="kostenGroepInstance">instance of KostenGroepEntity to use as a filter for the KostenPostEntity objects to delete</param>
		/// <returns>the number of rows affected or -1 if it was unsuccesful</returns>
		public int DeleteMulti(ITransaction containingTransaction, IEntity kostenGroepInstance)
		{
			// The field set gives the KostenGroepId field on which the delete filter compares.
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.KostenPostEntity);
			// With a null group instance the filter is empty, so every KostenPost row is deleted.
			IPredicateExpression selectFilter = CreateFilterUsingForeignKeys(kostenGroepInstance, fieldsToReturn);
			// Resolves to the predicate overload in the base class, because the filter argument is
			// an IPredicateExpression and not an IEntity.
			return DeleteMulti(containingTransaction, selectFilter);
		}
		
		/// <summary>Updates entities in the persistent storage by using a general predicate as filter and an entity with the new values</summary>
		/// <param name="entityWithNewValues">Entity instance holding the new fieldvalues, which will be used to update rows in the persistent storage</param>
		/// <param name="containingTransaction">If not null, the action specified will be performed within the context of the transaction passed in.</param>
		/// <param name="kostenGroepInstance">instance of KostenGroepEntity to use as a filter for the KostenPostEntity objects to update</param>
		/// <returns>the number of rows affected or -1 if it was unsuccesful</returns>
		public int UpdateMulti(IEntity entityWithNewValues, ITransaction containingTransaction, IEntity kostenGroepInstance)
		{
			IEntityFields fieldsToReturn = EntityFieldsFactory.CreateEntityFieldsObject(ORMRAMING.EntityType.KostenPostEntity);
			// As with the delete, a null group instance leaves the filter empty, so the new values
			// are written to every cost item.
			IPredicateExpression selectFilter = CreateFilterUsingForeignKeys(kostenGroepInstance, fieldsToReturn);
			return UpdateMulti(entityWithNewValues, containingTransaction, selectFilter);
		}
		

		/// <summary>Determines the connection to use. If transactionToUse doesn't specify a connection, the connection to use is determined based on the type of transaction, or the type of transaction can't be determined, an instance is constructed based on the connection string from config</summary>
		/// <param name="transactionToUse">The transaction to use, if any.</param>
		/// <returns>the connection to use, opened.</returns>
		protected override IDbConnection DetermineConnectionToUse(ITransaction transactionToUse)
		{
			// Connection choice is left to DbUtils, so an open transaction's connection is reused
			// and all work runs within that transaction.
			return DbUtils.DetermineConnectionToUse(transactionToUse);
		}
		
		/// <summary>Creates a new data-adapter object and returns it</summary>
		/// <returns>New IDbDataAdapter object</returns>
		protected override DbDataAdapter CreateDataAdapter()
		{
			return DbUtils.CreateDataAdapter();
		}
		
		/// <summary>Creates the filter to apply to the resultset. It adds all predicates currently found to the filter, so they will be appended to the where clause. The created filter is meant to be used for related entity fetches for entity KostenPostEntity, using foreign keys present in it to fetch the related entity/entities.</summary>
		/// <param name="kostenGroepInstance">The KostenGroepEntity instance to use for filtering</param>
		/// <param name="fieldsToReturn">List of fields to return. This list will be updated with additional fields if needed.</param>
		/// <returns>IPredicateExpression instance which can be used to filter the resultset retrieved from the persistent storage.</returns>
		private IPredicateExpression CreateFilterUsingForeignKeys(IEntity kostenGroepInstance, IEntityFields fieldsToReturn)
		{
			// An empty predicate expression adds no WHERE condition, so callers passing null get
			// no filtering.
			IPredicateExpression filter = new PredicateExpression();
			if(kostenGroepInstance != null)
			{
				// The cast demands a KostenGroepEntity; any other entity type throws
				// InvalidCastException.
				filter.Add(new FieldCompareValuePredicate(fieldsToReturn[(int)KostenPostFieldIndex.KostenGroepId], ComparisonOperator.Equal, ((KostenGroepEntity)kostenGroepInstance).KostenGroepId));
			}
			// The predicate is built only from the group key read at this point, so later changes
			// to the instance do not alter the filter.
			return filter;
		}
	}
}
