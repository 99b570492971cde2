// Stand-in for the LLBLGen Pro runtime library: the DAO base class that builds the SQL from the persistence info and runs it, written from the callers in this repo.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
	/// <summary>Base of the generated DAOs: SELECT / INSERT / UPDATE / DELETE of one entity type, with values as parameters, on the
	/// connection the generated DAO determines (the transaction's connection inside a transaction).</summary>
	public abstract class DaoBase : IDao
	{
		private readonly IEntityFactory _entityFactory;
		private readonly string _entityName;

		/// <summary>
		/// In this stub the inheritance info provider, query engine and inheritance type are
		/// ignored and the SQL is built below. LLBLGen Pro builds its queries through the given
		/// dynamic query engine.
		/// </summary>
		protected DaoBase(IInheritanceInfoProvider inheritanceInfoProviderToUse, DynamicQueryEngineBase dqeToUse, InheritanceHierarchyType typeOfInheritance, string entityName, IEntityFactory entityFactory)
		{
			_entityName = entityName;
			_entityFactory = entityFactory;
			EntityFactoryToUse = entityFactory;
		}

		public IEntityFactory EntityFactoryToUse { get; set; }

		/// <summary>The connection to run on; the generated DAO asks DbUtils.</summary>
		protected virtual IDbConnection DetermineConnectionToUse(ITransaction transactionToUse)
		{
			if(transactionToUse == null) throw new InvalidOperationException("No connection for " + _entityName);
			return transactionToUse.ConnectionToUse;
		}

		/// <summary>
		/// This stub gives null, whereas LLBLGen Pro creates a data adapter for the database in
		/// use.
		/// </summary>
		protected virtual DbDataAdapter CreateDataAdapter()
		{
			return null;
		}

		#region Entity actions
		/// <summary>Reads the row with the primary key in the entity's fields; found: the fields hold the row, State Fetched.</summary>
		public void FetchExisting(IEntity entityToFetch, ITransaction containingTransaction, IPrefetchPath prefetchPathToUse, Context contextToUse, ExcludeIncludeFieldsList excludedIncludedFields)
		{
			// In this stub the prefetch path, context and excluded/included fields list are
			// ignored and every field is read. LLBLGen Pro fetches the prefetched related
			// entities, uses the context and leaves out excluded fields.
			IEntityFields fields = entityToFetch.Fields;
			bool found = Run(containingTransaction, (cmd, qp) =>
				BuildSelect(fields, qp, PrimaryKeyFilter(fields), null, null, 0),
				cmd =>
				{
					using(IDataReader reader = cmd.ExecuteReader())
					{
						if(!reader.Read()) return false;
						ReadRow(reader, fields);
						return true;
					}
				});
			if(found)
			{
				((EntityBase)entityToFetch).MarkAsFetched();
			}
			else
			{
				fields.State = EntityState.New;
			}
		}

		/// <summary>INSERT of the changed fields.</summary>
		public bool AddNew(IEntityFields fields, ITransaction containingTransaction)
		{
			List<IEntityField> toInsert = new List<IEntityField>();
			for(int i = 0; i < fields.Count; i++)
			{
				if(fields[i].IsChanged) toInsert.Add(fields[i]);
			}
			return Run(containingTransaction, (cmd, qp) =>
			{
				string table = QueryParameters.Quote(QueryParameters.Table(fields[0]));
				if(toInsert.Count == 0) return "INSERT INTO " + table + " DEFAULT VALUES";
				List<string> columns = new List<string>();
				List<string> values = new List<string>();
				foreach(IEntityField f in toInsert)
				{
					columns.Add(QueryParameters.Column(f));
					values.Add(qp.Add(f.CurrentValue));
				}
				return "INSERT INTO " + table + " (" + string.Join(", ", columns.ToArray()) + ") VALUES (" + string.Join(", ", values.ToArray()) + ")";
			},
			cmd => cmd.ExecuteNonQuery() > 0);
		}

		public bool UpdateExisting(IEntityFields fields, ITransaction containingTransaction)
		{
			return UpdateExisting(fields, containingTransaction, null);
		}

		/// <summary>UPDATE of the changed fields of the row with the fields' primary key (and the restriction).</summary>
		public bool UpdateExisting(IEntityFields fields, ITransaction containingTransaction, IPredicate updateRestriction)
		{
			PredicateExpression filter = PrimaryKeyFilter(fields);
			filter.AddWithAnd(updateRestriction);
			return Update(fields, containingTransaction, filter, false) > 0;
		}

		/// <summary>DELETE of the row with the fields' primary key.</summary>
		public bool DeleteExisting(IEntityFields fields, ITransaction containingTransaction)
		{
			Delete(fields, containingTransaction, PrimaryKeyFilter(fields));
			return true;
		}
		#endregion

		#region Set actions
		public bool GetMulti(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IEntityFactory entityFactoryToUse, IPredicate selectFilter, IRelationCollection relations, int pageNumber, int pageSize)
		{
			EntityFactoryToUse = entityFactoryToUse;
			return PerformGetMultiAction(containingTransaction, collectionToFill, maxNumberOfItemsToReturn, sortClauses, selectFilter, relations, null, null, pageNumber, pageSize);
		}

		public bool GetMulti(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IEntityFactory entityFactoryToUse, IPredicate selectFilter, IRelationCollection relations, IPrefetchPath prefetchPathToUse)
		{
			EntityFactoryToUse = entityFactoryToUse;
			return PerformGetMultiAction(containingTransaction, collectionToFill, maxNumberOfItemsToReturn, sortClauses, selectFilter, relations, prefetchPathToUse, null, 0, 0);
		}

		/// <summary>SELECT of the entities matching the filter over the joins, sorted, at most max (0: all), one page when pageSize &gt; 0;
		/// each row becomes a fetched entity added to the collection.</summary>
		protected bool PerformGetMultiAction(ITransaction containingTransaction, IEntityCollection collectionToFill, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IPredicate selectFilter, IRelationCollection relations, IPrefetchPath prefetchPathToUse, ExcludeIncludeFieldsList excludedIncludedFields, int pageNumber, int pageSize)
		{
			// prefetchPathToUse and excludedIncludedFields are not used in this stub. LLBLGen Pro
			// also fetches the prefetch path's related entities and skips excluded fields.
			IEntityFactory factory = EntityFactoryToUse ?? collectionToFill.EntityFactoryToUse ?? _entityFactory;
			IEntityFields prototype = factory.Create().Fields;
			bool paging = pageSize > 0 && pageNumber > 0;
			List<IEntity> fetched = Run(containingTransaction, (cmd, qp) =>
				BuildSelect(prototype, qp, selectFilter, relations, sortClauses, paging ? 0 : maxNumberOfItemsToReturn),
				cmd =>
				{
					List<IEntity> rows = new List<IEntity>();
					using(IDataReader reader = cmd.ExecuteReader())
					{
						int skip = paging ? (pageNumber - 1) * pageSize : 0;
						while(reader.Read())
						{
							if(skip-- > 0) continue;
							if(paging && rows.Count >= pageSize) break;
							IEntity entity = factory.Create();
							ReadRow(reader, entity.Fields);
							((EntityBase)entity).MarkAsFetched();
							rows.Add(entity);
						}
					}
					return rows;
				});
			foreach(IEntity entity in fetched)
			{
				((IContainedCollection)collectionToFill).AddFetched(entity);
			}
			return true;
		}

		protected DataTable PerformGetMultiAsDataTableAction(long maxNumberOfItemsToReturn, ISortExpression sortClauses, IPredicate selectFilter, IRelationCollection relations, int pageNumber, int pageSize)
		{
			IEntityFields prototype = _entityFactory.Create().Fields;
			return Run(null, (cmd, qp) => BuildSelect(prototype, qp, selectFilter, relations, sortClauses, maxNumberOfItemsToReturn), cmd =>
			{
				DataTable table = new DataTable(_entityName);
				using(IDataReader reader = cmd.ExecuteReader()) table.Load(reader);
				return table;
			});
		}

		/// <summary>DELETE of every row matching the filter.</summary>
		public int DeleteMulti(ITransaction containingTransaction, IPredicate deleteFilter)
		{
			return Delete(_entityFactory.Create().Fields, containingTransaction, deleteFilter);
		}

		/// <summary>UPDATE of every row matching the filter with the changed fields of entityWithNewValues.</summary>
		public int UpdateMulti(IEntity entityWithNewValues, ITransaction containingTransaction, IPredicate updateFilter)
		{
			return Update(entityWithNewValues.Fields, containingTransaction, updateFilter, true);
		}

		/// <summary>The value of the first field in the first row matching the filter.</summary>
		public object GetScalar(IEntityFields fields, ITransaction containingTransaction, IPredicate filter, IRelationCollection relations, IGroupByCollection groupByClause)
		{
			return Run(containingTransaction, (cmd, qp) =>
			{
				// groupByClause is ignored in this stub, whereas LLBLGen Pro adds it to the query
				// as GROUP BY.
				string sql = "SELECT " + QueryParameters.Field(fields[0], null) + RelationCollection.ToFromClause(relations, QueryParameters.Table(fields[0]));
				string where = filter == null ? null : ((Predicate)filter).ToQueryText(qp);
				return string.IsNullOrEmpty(where) ? sql : sql + " WHERE " + where;
			}, cmd =>
			{
				object value = cmd.ExecuteScalar();
				return value is DBNull ? null : value;
			});
		}
		#endregion

		#region SQL
		private static PredicateExpression PrimaryKeyFilter(IEntityFields fields)
		{
			PredicateExpression filter = new PredicateExpression();
			foreach(IEntityField f in fields.PrimaryKeyFields)
			{
				filter.Add(new FieldCompareValuePredicate(f, ComparisonOperator.Equal, f.DbValue ?? f.CurrentValue));
			}
			return filter;
		}

		private static string BuildSelect(IEntityFields fields, QueryParameters qp, IPredicate filter, IRelationCollection relations, ISortExpression sortClauses, long maxNumberOfItemsToReturn)
		{
			StringBuilder sb = new StringBuilder("SELECT ");
			if(maxNumberOfItemsToReturn > 0) sb.Append("TOP (").Append(maxNumberOfItemsToReturn).Append(") ");
			for(int i = 0; i < fields.Count; i++)
			{
				if(i > 0) sb.Append(", ");
				sb.Append(QueryParameters.Quote(QueryParameters.Table(fields[i]))).Append(".").Append(QueryParameters.Column(fields[i]));
			}
			sb.Append(RelationCollection.ToFromClause(relations, QueryParameters.Table(fields[0])));
			string where = filter == null ? null : ((Predicate)filter).ToQueryText(qp);
			if(!string.IsNullOrEmpty(where)) sb.Append(" WHERE ").Append(where);
			if(sortClauses != null && sortClauses.Count > 0)
			{
				sb.Append(" ORDER BY ");
				for(int i = 0; i < sortClauses.Count; i++)
				{
					if(i > 0) sb.Append(", ");
					// In this stub every sort clause is written as ASC, whatever its sort
					// operator. LLBLGen Pro honours each clause's direction.
					sb.Append(QueryParameters.Field(sortClauses[i].FieldToSortCore, null)).Append(" ASC");
				}
			}
			return sb.ToString();
		}

		private int Update(IEntityFields fields, ITransaction containingTransaction, IPredicate filter, bool allowNoFilter)
		{
			List<IEntityField> changed = new List<IEntityField>();
			for(int i = 0; i < fields.Count; i++)
			{
				if(fields[i].IsChanged) changed.Add(fields[i]);
			}
			if(changed.Count == 0) return 1;
			return Run(containingTransaction, (cmd, qp) =>
			{
				StringBuilder sb = new StringBuilder("UPDATE ").Append(QueryParameters.Quote(QueryParameters.Table(fields[0]))).Append(" SET ");
				for(int i = 0; i < changed.Count; i++)
				{
					if(i > 0) sb.Append(", ");
					sb.Append(QueryParameters.Column(changed[i])).Append(" = ").Append(qp.Add(changed[i].CurrentValue));
				}
				string where = filter == null ? null : ((Predicate)filter).ToQueryText(qp);
				if(!string.IsNullOrEmpty(where)) sb.Append(" WHERE ").Append(where);
				else if(!allowNoFilter) throw new InvalidOperationException("An update of one entity needs its primary key");
				return sb.ToString();
			}, cmd => cmd.ExecuteNonQuery());
		}

		private int Delete(IEntityFields fields, ITransaction containingTransaction, IPredicate filter)
		{
			return Run(containingTransaction, (cmd, qp) =>
			{
				string sql = "DELETE FROM " + QueryParameters.Quote(QueryParameters.Table(fields[0]));
				string where = filter == null ? null : ((Predicate)filter).ToQueryText(qp);
				return string.IsNullOrEmpty(where) ? sql : sql + " WHERE " + where;
			}, cmd => cmd.ExecuteNonQuery());
		}

		/// <summary>Runs one command: on the transaction's connection inside it, else on a connection opened and closed here.
		/// A failing query throws ORMQueryExecutionException with the database's exception inside.</summary>
		private T Run<T>(ITransaction containingTransaction, Func<IDbCommand, QueryParameters, string> buildQuery, Func<IDbCommand, T> execute)
		{
			IDbConnection connection = DetermineConnectionToUse(containingTransaction);
			bool ownConnection = containingTransaction == null || !ReferenceEquals(connection, containingTransaction.ConnectionToUse);
			try
			{
				if(connection.State != ConnectionState.Open) connection.Open();
				using(IDbCommand command = connection.CreateCommand())
				{
					if(!ownConnection) command.Transaction = containingTransaction.PhysicalTransaction;
					command.CommandText = buildQuery(command, new QueryParameters(command));
					try
					{
						return execute(command);
					}
					catch(Exception ex)
					{
						throw new ORMQueryExecutionException("An exception was caught during the execution of a query: " + ex.Message + ". Check InnerException of this exception to examine the cause of this exception.", ex);
					}
				}
			}
			finally
			{
				if(ownConnection) connection.Dispose();
			}
		}

		private static void ReadRow(IDataReader reader, IEntityFields fields)
		{
			for(int i = 0; i < fields.Count; i++)
			{
				((EntityField)fields[i]).SetFetchedValue(ConvertValue(reader.GetValue(i), fields[i].DataType));
			}
		}

		/// <summary>The value read from the database as the field's .NET type.</summary>
		private static object ConvertValue(object value, Type type)
		{
			if(value == null || value is DBNull) return null;
			Type target = Nullable.GetUnderlyingType(type) ?? type;
			if(target.IsInstanceOfType(value)) return value;
			if(target == typeof(Guid)) return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
			if(target == typeof(DateTime) && value is string) return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
			return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
