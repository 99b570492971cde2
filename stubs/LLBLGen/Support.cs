// Stand-in for the LLBLGen Pro runtime library: transactions, query engine, factories and pass-through types, written from the callers in this repo.
using System;
using System.Collections.Generic;
using System.Data;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
	/// <summary>Base of the generated Transaction: one open connection with its physical transaction, and the elements taking part.</summary>
	public abstract class TransactionBase : ITransaction
	{
		private readonly List<ITransactionalElement> _participants = new List<ITransactionalElement>();
		private IDbConnection _connection;
		private IDbTransaction _physicalTransaction;

		protected TransactionBase(IsolationLevel transactionIsolationLevel, string name)
		{
			TransactionIsolationLevel = transactionIsolationLevel;
			Name = name;
			_connection = CreateConnection();
			if(_connection.State != ConnectionState.Open) _connection.Open();
			_physicalTransaction = CreatePhysicalTransaction();
		}

		/// <summary>Creates the connection (the generated Transaction asks DbUtils).</summary>
		protected abstract IDbConnection CreateConnection();

		/// <summary>Begins the physical transaction on ConnectionToUse.</summary>
		protected virtual IDbTransaction CreatePhysicalTransaction()
		{
			return _connection.BeginTransaction(TransactionIsolationLevel);
		}

		public IDbConnection ConnectionToUse { get { return _connection; } }
		public IDbTransaction PhysicalTransaction { get { return _physicalTransaction; } }
		public IsolationLevel TransactionIsolationLevel { get; private set; }
		public string Name { get; private set; }

		public void Add(ITransactionalElement participant)
		{
			if(participant == null || _participants.Exists(p => ReferenceEquals(p, participant))) return;
			_participants.Add(participant);
			participant.Enlist(this);
		}

		public void Remove(ITransactionalElement participant)
		{
			if(participant != null && _participants.RemoveAll(p => ReferenceEquals(p, participant)) > 0) participant.Enlist(null);
		}

		public void Commit() { End(true); }
		public void Rollback() { End(false); }

		private void End(bool commit)
		{
			if(_physicalTransaction == null) return;
			bool committed = false;
			try
			{
				if(commit)
				{
					_physicalTransaction.Commit();
					committed = true;
				}
				else
				{
					_physicalTransaction.Rollback();
				}
			}
			catch(Exception ex)
			{
				if(!commit) throw;
				// a commit the database refuses (e.g. a deferred foreign key check) is undone as a whole
				try { _physicalTransaction.Rollback(); } catch(Exception) { }
				throw new ORMQueryExecutionException("An exception was caught during the commit of the transaction: " + ex.Message, ex);
			}
			finally
			{
				_physicalTransaction.Dispose();
				_physicalTransaction = null;
				foreach(ITransactionalElement p in _participants.ToArray())
				{
					p.TransactionEnded(committed);
					p.Enlist(null);
				}
				_participants.Clear();
				_connection.Close();
			}
		}

		/// <summary>Rolls back when not committed and closes the connection.</summary>
		public void Dispose()
		{
			if(_physicalTransaction != null) Rollback();
			if(_connection != null) { _connection.Dispose(); _connection = null; }
		}
	}

	/// <summary>Base of the query engines.</summary>
	public abstract class DynamicQueryEngineBase
	{
	}

	/// <summary>Base of the generated entity factories: creates TEntity and its fields.</summary>
	[Serializable]
	public abstract class EntityFactoryBase<TEntity> : IEntityFactory where TEntity : EntityBase, new()
	{
		protected EntityFactoryBase(string entityName, Enum typeOfEntity)
		{
		}

		public IEntity Create()
		{
			return new TEntity();
		}
	}

	/// <summary>Context for uniquing (never created here: Get returns the entity given).</summary>
	public class Context
	{
		public IEntity Get(IEntity entity) { return entity; }
	}

	/// <summary>Fields to exclude from a fetch (only passed through).</summary>
	public class ExcludeIncludeFieldsList
	{
	}

	/// <summary>Element of a prefetch path (only built, never used for a fetch here).</summary>
	public class PrefetchPathElement : IPrefetchPathElement
	{
		public PrefetchPathElement(IEntityCollection retrievalCollection, IEntityRelation relation, int destinationEntityType, int toFetchEntityType, int maxAmountOfItemsToReturn, ISortExpression sorter, IPredicateExpression filter, IRelationCollection filterRelations, string propertyName, RelationType typeOfRelation)
		{
		}
	}
}

namespace SD.LLBLGen.Pro.DQE.SqlServer
{
	using SD.LLBLGen.Pro.ORMSupportClasses;

	/// <summary>The SQL Server query engine; the SQL itself is built by DaoBase.</summary>
	public class DynamicQueryEngine : DynamicQueryEngineBase
	{
		/// <summary>Set by the generated DbUtils.SetSqlServerCompatibilityLevel.</summary>
		public static SqlServerCompatibilityLevel CompatibilityLevel { get; set; }
	}
}
