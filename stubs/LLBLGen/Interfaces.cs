// Stand-in for the LLBLGen Pro runtime library (SD.LLBLGen.Pro.ORMSupportClasses): interfaces and enums, written from the callers in this repo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
	/// <summary>State of an entity's field set.</summary>
	public enum EntityState { New, Fetched }
	/// <summary>Inheritance type of an entity (only None is generated here).</summary>
	public enum InheritanceHierarchyType { None }
	/// <summary>Type of a relation between two entities.</summary>
	public enum RelationType { OneToMany, ManyToOne, ManyToMany }
	/// <summary>Join hint of a relation (None gives an inner join).</summary>
	public enum JoinHint { None }
	/// <summary>Comparison operator of a value predicate.</summary>
	public enum ComparisonOperator { Equal, NotEqual }
	/// <summary>Sort direction of a sort clause.</summary>
	public enum SortOperator { Ascending }
	/// <summary>Aggregate applied to a field in a scalar query.</summary>
	public enum AggregateFunction { None }
	/// <summary>SQL Server flavour the generated code targets.</summary>
	public enum SqlServerCompatibilityLevel { SqlServerCE35 }

	/// <summary>An object that can take part in a transaction.</summary>
	public interface ITransactionalElement
	{
		/// <summary>Called by the transaction when the element joins (tx) or leaves (null) it.</summary>
		void Enlist(ITransaction transaction);
		/// <summary>Called by the transaction after commit (true) or rollback (false).</summary>
		void TransactionEnded(bool committed);
	}

	/// <summary>A transaction on one open connection.</summary>
	public interface ITransaction : IDisposable
	{
		void Add(ITransactionalElement participant);
		void Remove(ITransactionalElement participant);
		void Commit();
		void Rollback();
		IDbConnection ConnectionToUse { get; }
		IDbTransaction PhysicalTransaction { get; }
	}

	/// <summary>Static information of a field (from the generated field info provider).</summary>
	public interface IFieldInfo
	{
		string Name { get; }
		Type DataType { get; }
		bool IsPrimaryKey { get; }
		bool IsForeignKey { get; }
		int FieldIndex { get; }
	}

	/// <summary>Mapping of a field onto its table column (from the generated persistence info provider).</summary>
	public interface IFieldPersistenceInfo
	{
		string SourceObjectName { get; }
		string SourceColumnName { get; }
	}

	/// <summary>Field infos per element (entity) name.</summary>
	public interface IFieldInfoProvider
	{
		IFieldInfo GetFieldInfo(string elementName, int fieldIndex);
		/// <summary>A new field set of the element, with the persistence infos given.</summary>
		IEntityFields GetEntityFields(IInheritanceInfoProvider inheritanceInfoProvider, IFieldPersistenceInfo[] persistenceInfos, string elementName);
	}

	/// <summary>Persistence infos per element (entity) name.</summary>
	public interface IPersistenceInfoProvider
	{
		IFieldPersistenceInfo GetFieldPersistenceInfo(string elementName, int fieldIndex);
		IFieldPersistenceInfo[] GetAllFieldPersistenceInfos(string elementName);
	}

	/// <summary>Inheritance info of an entity (no hierarchies here).</summary>
	public interface IInheritanceInfo { }

	/// <summary>Inheritance info per entity name.</summary>
	public interface IInheritanceInfoProvider
	{
		IInheritanceInfo GetInheritanceInfo(string entityName, bool forPkSide);
	}

	/// <summary>A field with its value and change state.</summary>
	public interface IEntityFieldCore
	{
		string Name { get; }
		int FieldIndex { get; }
		Type DataType { get; }
		bool IsPrimaryKey { get; }
		bool IsForeignKey { get; }
		object CurrentValue { get; set; }
		object DbValue { get; }
		bool IsChanged { get; set; }
		bool IsNull { get; }
		IFieldPersistenceInfo PersistenceInfo { get; }
		void ForcedCurrentValueWrite(object value);
	}

	/// <summary>A field of an entity.</summary>
	public interface IEntityField : IEntityFieldCore
	{
		IExpression ExpressionToApply { get; set; }
		AggregateFunction AggregateFunctionToApply { get; set; }
	}

	/// <summary>The field set of an entity.</summary>
	public interface IEntityFields
	{
		IEntityField this[int index] { get; }
		int Count { get; }
		EntityState State { get; set; }
		bool IsDirty { get; set; }
		List<IEntityField> PrimaryKeyFields { get; }
		object CloneAsDirty();
		IEntityFieldCore[] GetAsEntityFieldCoreArray();
	}

	/// <summary>An entity.</summary>
	public interface IEntity : ITransactionalElement
	{
		IEntityFields Fields { get; }
		void SetRelatedEntity(IEntity relatedEntity, string fieldName);
		void UnsetRelatedEntity(IEntity relatedEntity, string fieldName, bool signalRelatedEntityManyToOne);
	}

	/// <summary>A collection of entities.</summary>
	public interface IEntityCollection : IList, ITransactionalElement
	{
		new IEntity this[int index] { get; }
		bool Contains(IEntity entity);
		bool Remove(IEntity entity);
		IEntityCollection RemovedEntitiesTracker { get; set; }
		IEntityFactory EntityFactoryToUse { get; }
		int SaveMulti(bool recurse);
	}

	/// <summary>Creates entities of one type (implemented by the generated entity factories).</summary>
	public interface IEntityFactory
	{
		IEntity Create();
	}

	/// <summary>Data access object of one entity type.</summary>
	public interface IDao
	{
		void FetchExisting(IEntity entityToFetch, ITransaction containingTransaction, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields);
		bool AddNew(IEntityFields fields, ITransaction containingTransaction);
		bool UpdateExisting(IEntityFields fields, ITransaction containingTransaction);
		bool UpdateExisting(IEntityFields fields, ITransaction containingTransaction, IPredicate updateRestriction);
		bool DeleteExisting(IEntityFields fields, ITransaction containingTransaction);
		bool GetMulti(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IEntityFactory entityFactoryToUse, IPredicate selectFilter, IRelationCollection relations, int pageNumber, int pageSize);
	}

	/// <summary>A filter.</summary>
	public interface IPredicate { }

	/// <summary>Predicates joined with AND.</summary>
	public interface IPredicateExpression : IPredicate
	{
		IPredicateExpression Add(IPredicate predicateToAdd);
		IPredicateExpression AddWithAnd(IPredicate predicateToAdd);
	}

	/// <summary>One ORDER BY element.</summary>
	public interface ISortClause
	{
		IEntityFieldCore FieldToSortCore { get; }
	}

	/// <summary>An ORDER BY list.</summary>
	public interface ISortExpression
	{
		int Count { get; }
		ISortClause this[int index] { get; }
	}

	/// <summary>A relation between two entities, used as a join.</summary>
	public interface IEntityRelation
	{
		bool StartEntityIsPkSide { get; }
		int AmountFields { get; }
		IEntityFieldCore GetPKEntityFieldCore(int index);
		IEntityFieldCore GetFKEntityFieldCore(int index);
		void AddEntityFieldPair(IEntityFieldCore primaryKeyField, IEntityFieldCore foreignKeyField);
		IInheritanceInfo InheritanceInfoPkSideEntity { get; set; }
		IInheritanceInfo InheritanceInfoFkSideEntity { get; set; }
		string AliasStartEntity { get; }
		string AliasEndEntity { get; }
		void SetAliases(string aliasStartEntity, string aliasEndEntity);
	}

	/// <summary>A list of relations (joins).</summary>
	public interface IRelationCollection
	{
	}

	/// <summary>Prefetch path (only passed through; always null here).</summary>
	public interface IPrefetchPath { }
	/// <summary>Element of a prefetch path.</summary>
	public interface IPrefetchPathElement { }
	/// <summary>Entity validator (only passed through).</summary>
	public interface IValidator { }
	/// <summary>Gives the value a property getter returns for a null field.</summary>
	public interface ITypeDefaultValue
	{
		object DefaultValue(Type defaultValueType);
	}
	/// <summary>Expression applied to a field (only passed through).</summary>
	public interface IExpression { }
	/// <summary>GROUP BY list (only passed through).</summary>
	public interface IGroupByCollection { }
}
