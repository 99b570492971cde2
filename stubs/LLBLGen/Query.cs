// Stand-in for the LLBLGen Pro runtime library: predicates, sort clauses and relations, written from the callers in this repo.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
	/// <summary>Collects the parameters of one command and names tables and columns.</summary>
	internal class QueryParameters
	{
		private readonly IDbCommand _command;
		public QueryParameters(IDbCommand command) { _command = command; }

		/// <summary>Adds the value as a parameter and returns its name.</summary>
		public string Add(object value)
		{
			IDbDataParameter p = _command.CreateParameter();
			p.ParameterName = "@p" + (_command.Parameters.Count + 1);
			p.Value = ToDbValue(value);
			_command.Parameters.Add(p);
			return p.ParameterName;
		}

		internal static object ToDbValue(object value)
		{
			if(value == null) return DBNull.Value;
			if(value is Enum) return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
			return value;
		}

		internal static string Quote(string name) { return "[" + name + "]"; }

		internal static string Table(IEntityFieldCore field)
		{
			return field.PersistenceInfo.SourceObjectName;
		}

		internal static string Column(IEntityFieldCore field)
		{
			return Quote(field.PersistenceInfo.SourceColumnName);
		}

		/// <summary>[alias].[column], or [table].[column] without alias.</summary>
		internal static string Field(IEntityFieldCore field, string alias)
		{
			return Quote(string.IsNullOrEmpty(alias) ? Table(field) : alias) + "." + Column(field);
		}
	}

	/// <summary>Base of the predicates: each writes its own SQL.</summary>
	[Serializable]
	public abstract class Predicate : IPredicate
	{
		/// <summary>SQL of the predicate with its values as parameters; null when it adds no condition.</summary>
		internal abstract string ToQueryText(QueryParameters parameters);
	}

	/// <summary>field (=|&lt;&gt;) value; without a value the field's current value is compared.</summary>
	[Serializable]
	public class FieldCompareValuePredicate : Predicate
	{
		private readonly IEntityFieldCore _field;
		private readonly ComparisonOperator _operator;
		private readonly object _value;
		private readonly string _objectAlias;

		public FieldCompareValuePredicate(IEntityFieldCore field, ComparisonOperator comparisonOperator) : this(field, comparisonOperator, field.CurrentValue, null) { }
		public FieldCompareValuePredicate(IEntityFieldCore field, ComparisonOperator comparisonOperator, object value) : this(field, comparisonOperator, value, null) { }
		public FieldCompareValuePredicate(IEntityFieldCore field, ComparisonOperator comparisonOperator, object value, string objectAlias)
		{
			_field = field; _operator = comparisonOperator; _value = value; _objectAlias = objectAlias;
		}

		internal override string ToQueryText(QueryParameters parameters)
		{
			string field = QueryParameters.Field(_field, _objectAlias);
			bool equal = _operator == ComparisonOperator.Equal;
			if(_value == null || _value == DBNull.Value) return field + (equal ? " IS NULL" : " IS NOT NULL");
			return field + (equal ? " = " : " <> ") + parameters.Add(_value);
		}
	}

	/// <summary>field IS NULL.</summary>
	[Serializable]
	public class FieldCompareNullPredicate : Predicate
	{
		private readonly IEntityFieldCore _field;

		public FieldCompareNullPredicate(IEntityFieldCore field) { _field = field; }

		internal override string ToQueryText(QueryParameters parameters)
		{
			return QueryParameters.Field(_field, null) + " IS NULL";
		}
	}

	/// <summary>field IN (values).</summary>
	[Serializable]
	public class FieldCompareRangePredicate : Predicate
	{
		private readonly IEntityFieldCore _field;
		private readonly object[] _values;

		public FieldCompareRangePredicate(IEntityFieldCore field, params object[] values)
		{
			_field = field;
			_values = values;
		}

		internal override string ToQueryText(QueryParameters parameters)
		{
			return QueryParameters.Field(_field, null) + " IN (" + string.Join(", ", Array.ConvertAll(_values, parameters.Add)) + ")";
		}
	}

	/// <summary>Predicates joined with AND.</summary>
	[Serializable]
	public class PredicateExpression : Predicate, IPredicateExpression
	{
		private readonly List<IPredicate> _predicates = new List<IPredicate>();

		public PredicateExpression() { }
		public PredicateExpression(IPredicate predicate) { Add(predicate); }

		public IPredicateExpression Add(IPredicate predicateToAdd) { return AddWithAnd(predicateToAdd); }
		public IPredicateExpression AddWithAnd(IPredicate predicateToAdd)
		{
			if(predicateToAdd != null) _predicates.Add(predicateToAdd);
			return this;
		}

		internal override string ToQueryText(QueryParameters parameters)
		{
			StringBuilder sb = new StringBuilder();
			foreach(IPredicate p in _predicates)
			{
				string text = ((Predicate)p).ToQueryText(parameters);
				if(string.IsNullOrEmpty(text)) continue;
				if(sb.Length > 0) sb.Append(" AND ");
				sb.Append("(").Append(text).Append(")");
			}
			return sb.Length == 0 ? null : sb.ToString();
		}
	}

	/// <summary>One ORDER BY element (ascending).</summary>
	[Serializable]
	public class SortClause : ISortClause
	{
		/// <summary>
		/// The sort operator is not kept here, whereas LLBLGen's SortClause keeps it and uses it
		/// for the direction of the ORDER BY element.
		/// </summary>
		public SortClause(IEntityFieldCore fieldToSort, SortOperator operatorToUse)
		{
			FieldToSortCore = fieldToSort;
		}
		public IEntityFieldCore FieldToSortCore { get; private set; }
	}

	/// <summary>An ORDER BY list.</summary>
	[Serializable]
	public class SortExpression : ISortExpression
	{
		private readonly List<ISortClause> _clauses = new List<ISortClause>();
		public SortExpression(ISortClause clause) { _clauses.Add(clause); }
		public int Count { get { return _clauses.Count; } }
		public ISortClause this[int index] { get { return _clauses[index]; } }
	}

	/// <summary>A relation between two entities: field pairs PK side - FK side.</summary>
	[Serializable]
	public class EntityRelation : IEntityRelation
	{
		private readonly List<IEntityFieldCore> _pkFields = new List<IEntityFieldCore>();
		private readonly List<IEntityFieldCore> _fkFields = new List<IEntityFieldCore>();

		/// <summary>
		/// The relation type and the mapped field name are dropped here; LLBLGen's EntityRelation
		/// keeps both, as TypeOfRelation and MappedFieldName.
		/// </summary>
		public EntityRelation(RelationType typeOfRelation, string mappedFieldName, bool startEntityIsPkSide)
		{
			StartEntityIsPkSide = startEntityIsPkSide;
		}

		public bool StartEntityIsPkSide { get; private set; }
		public int AmountFields { get { return _pkFields.Count; } }
		public IEntityFieldCore GetPKEntityFieldCore(int index) { return _pkFields[index]; }
		public IEntityFieldCore GetFKEntityFieldCore(int index) { return _fkFields[index]; }
		public void AddEntityFieldPair(IEntityFieldCore primaryKeyField, IEntityFieldCore foreignKeyField)
		{
			_pkFields.Add(primaryKeyField);
			_fkFields.Add(foreignKeyField);
		}
		public IInheritanceInfo InheritanceInfoPkSideEntity { get; set; }
		public IInheritanceInfo InheritanceInfoFkSideEntity { get; set; }
		public string AliasStartEntity { get; private set; }
		public string AliasEndEntity { get; private set; }
		public void SetAliases(string aliasStartEntity, string aliasEndEntity)
		{
			AliasStartEntity = aliasStartEntity; AliasEndEntity = aliasEndEntity;
		}
	}

	/// <summary>A list of relations, each with the aliases of its start and end entity; used as the joins of a fetch.</summary>
	[Serializable]
	public class RelationCollection : IRelationCollection
	{
		private readonly List<IEntityRelation> _relations = new List<IEntityRelation>();
		private readonly List<string[]> _aliases = new List<string[]>();

		public RelationCollection() { }
		public IEntityRelation this[int index] { get { return _relations[index]; } }
		public int Add(IEntityRelation relationToAdd) { return Add(relationToAdd, relationToAdd.AliasStartEntity, relationToAdd.AliasEndEntity, JoinHint.None); }
		public int Add(IEntityRelation relationToAdd, string aliasRelationEndEntity) { return Add(relationToAdd, relationToAdd.AliasStartEntity, aliasRelationEndEntity, JoinHint.None); }
		/// <summary>
		/// The join hint is not kept, and ToFromClause writes an INNER JOIN for every relation,
		/// while LLBLGen takes the join type from the hint.
		/// </summary>
		public int Add(IEntityRelation relationToAdd, string aliasRelationStartEntity, string aliasRelationEndEntity, JoinHint hint)
		{
			_relations.Add(relationToAdd);
			_aliases.Add(new[] { aliasRelationStartEntity ?? string.Empty, aliasRelationEndEntity ?? string.Empty });
			return _relations.Count - 1;
		}

		/// <summary>FROM clause: the start entity of the first relation, then each relation joined on the side not yet present.</summary>
		internal static string ToFromClause(IRelationCollection relations, string targetTable)
		{
			RelationCollection rc = (RelationCollection)relations;
			if(rc == null || rc._relations.Count == 0) return " FROM " + QueryParameters.Quote(targetTable);
			StringBuilder sb = new StringBuilder(" FROM ");
			HashSet<string> present = new HashSet<string>();
			for(int i = 0; i < rc._relations.Count; i++)
			{
				IEntityRelation r = rc._relations[i];
				string startAlias = rc._aliases[i][0];
				string endAlias = rc._aliases[i][1];
				IEntityFieldCore startField = r.StartEntityIsPkSide ? r.GetPKEntityFieldCore(0) : r.GetFKEntityFieldCore(0);
				IEntityFieldCore endField = r.StartEntityIsPkSide ? r.GetFKEntityFieldCore(0) : r.GetPKEntityFieldCore(0);
				string startKey = QueryParameters.Table(startField) + "|" + startAlias;
				string endKey = QueryParameters.Table(endField) + "|" + endAlias;
				string pkAlias = r.StartEntityIsPkSide ? startAlias : endAlias;
				string fkAlias = r.StartEntityIsPkSide ? endAlias : startAlias;
				if(i == 0)
				{
					sb.Append(TableReference(startField, startAlias));
					present.Add(startKey);
				}
				bool joinEnd = !present.Contains(endKey);
				if(!joinEnd && present.Contains(startKey)) continue;
				sb.Append(" INNER JOIN ").Append(joinEnd ? TableReference(endField, endAlias) : TableReference(startField, startAlias)).Append(" ON ");
				for(int j = 0; j < r.AmountFields; j++)
				{
					if(j > 0) sb.Append(" AND ");
					sb.Append(QueryParameters.Field(r.GetPKEntityFieldCore(j), pkAlias)).Append(" = ").Append(QueryParameters.Field(r.GetFKEntityFieldCore(j), fkAlias));
				}
				present.Add(joinEnd ? endKey : startKey);
			}
			return sb.ToString();
		}

		private static string TableReference(IEntityFieldCore field, string alias)
		{
			string table = QueryParameters.Quote(QueryParameters.Table(field));
			return string.IsNullOrEmpty(alias) ? table : table + " AS " + QueryParameters.Quote(alias);
		}
	}
}
