// Stand-in for the LLBLGen Pro runtime library: the entity collection base class, written from the callers in this repo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
	/// <summary>Base of the generated collections: a list of entities that fetches (GetMulti), saves (SaveMulti), sorts in memory,
	/// tracks removed entities and, as a member of an entity, links every entity added to that entity.</summary>
	[Serializable]
	public abstract class EntityCollectionBase<TEntity> : IEntityCollection, IEnumerable<TEntity>, IContainedCollection, ISerializable, INotifyCollectionChanged
		where TEntity : EntityBase, IEntity
	{
		private readonly List<TEntity> _items = new List<TEntity>();
		private IEntity _containingEntity;
		private string _containingEntityFieldName;
		private ITransaction _transaction;
		private readonly SynchronizationContext _context = SynchronizationContext.Current;

		protected EntityCollectionBase(IEntityFactory entityFactoryToUse)
		{
			EntityFactoryToUse = entityFactoryToUse;
		}

		protected EntityCollectionBase(SerializationInfo info, StreamingContext context)
		{
			EntityFactoryToUse = (IEntityFactory)info.GetValue("_entityFactory", typeof(IEntityFactory));
			_items.AddRange((TEntity[])info.GetValue("_items", typeof(TEntity[])));
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_entityFactory", EntityFactoryToUse);
			info.AddValue("_items", _items.ToArray());
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>Tells bound lists the collection changed; from another thread through the creating thread's context (the UI's).</summary>
		private void OnChanged()
		{
			NotifyCollectionChangedEventHandler handler = CollectionChanged;
			if(handler == null) return;
			NotifyCollectionChangedEventArgs args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
			if(_context != null && SynchronizationContext.Current != _context) _context.Send(delegate { handler(this, args); }, null);
			else handler(this, args);
		}

		#region Properties
		public IEntityFactory EntityFactoryToUse { get; set; }
		public long MaxNumberOfItemsToReturn { get; set; }
		public ISortExpression SortClauses { get; set; }
		public bool SuppressClearInGetMulti { get; set; }
		public Context ActiveContext { get; set; }
		/// <summary>When set, every entity removed with Remove/RemoveAt is added to it.</summary>
		public IEntityCollection RemovedEntitiesTracker { get; set; }
		public ITransaction Transaction { get { return _transaction; } }
		public bool ParticipatesInTransaction { get { return _transaction != null; } }
		public int Count { get { return _items.Count; } }
		public TEntity this[int index] { get { return _items[index]; } }
		#endregion

		#region Transactions
		void ITransactionalElement.Enlist(ITransaction transaction) { _transaction = transaction; }
		void ITransactionalElement.TransactionEnded(bool committed) { }

		protected virtual ITransaction CreateTransaction(IsolationLevel levelOfIsolation, string name)
		{
			return null;
		}

		protected virtual IDao CreateDAOInstance()
		{
			return null;
		}
		#endregion

		#region List operations
		/// <summary>Makes this collection the member collection fieldNameInContainingEntity... of containingEntity: entities added are
		/// linked to it (their related-entity field of that name).</summary>
		public void SetContainingEntityInfo(IEntity containingEntity, string fieldNameInContainingEntity)
		{
			_containingEntity = containingEntity;
			_containingEntityFieldName = fieldNameInContainingEntity;
		}

		string IContainedCollection.ContainingEntityFieldName { get { return _containingEntityFieldName; } }

		public int Add(TEntity entity)
		{
			int index = IndexOfReference(entity);
			if(index >= 0) return index;
			_items.Add(entity);
			LinkToContainingEntity(entity);
			OnChanged();
			return _items.Count - 1;
		}

		public void AddRange(IEnumerable<TEntity> entities)
		{
			if(entities == null) return;
			foreach(TEntity e in entities.ToList()) Add(e);
		}

		/// <summary>Adds a new entity made by the factory, linked to the containing entity.</summary>
		public TEntity AddNew()
		{
			TEntity entity = (TEntity)EntityFactoryToUse.Create();
			Add(entity);
			return entity;
		}

		public void Insert(int index, TEntity entity)
		{
			if(IndexOfReference(entity) >= 0) return;
			_items.Insert(index, entity);
			LinkToContainingEntity(entity);
			OnChanged();
		}

		public bool Remove(TEntity entity)
		{
			int index = _items.IndexOf(entity);
			if(index < 0) return false;
			RemoveAt(index);
			return true;
		}

		public void RemoveAt(int index)
		{
			TEntity entity = _items[index];
			_items.RemoveAt(index);
			if(RemovedEntitiesTracker != null) RemovedEntitiesTracker.Add(entity);
			OnChanged();
		}

		public int IndexOf(TEntity entity) { return _items.IndexOf(entity); }

		/// <summary>Empties the collection (the entities are not tracked as removed).</summary>
		public void Clear()
		{
			_items.Clear();
			OnChanged();
		}

		/// <summary>Sorts in memory on the value of the field with that index (stable; nulls first).</summary>
		public void Sort(int fieldIndex, ListSortDirection direction)
		{
			IEnumerable<TEntity> sorted = direction == ListSortDirection.Ascending
				? _items.OrderBy(e => e.Fields[fieldIndex].CurrentValue, Comparer<object>.Default)
				: _items.OrderByDescending(e => e.Fields[fieldIndex].CurrentValue, Comparer<object>.Default);
			List<TEntity> result = sorted.ToList();
			_items.Clear();
			_items.AddRange(result);
			OnChanged();
		}

		/// <summary>Sorts in memory on the value of the property with that name (stable; the comparer, or the default compare).</summary>
		public void Sort(string propertyName, ListSortDirection direction, IComparer comparerToUse)
		{
			IComparer<object> comparer = comparerToUse == null ? (IComparer<object>)Comparer<object>.Default : Comparer<object>.Create(comparerToUse.Compare);
			Func<TEntity, object> key = e => e.GetType().GetProperty(propertyName).GetValue(e, null);
			List<TEntity> result = (direction == ListSortDirection.Ascending ? _items.OrderBy(key, comparer) : _items.OrderByDescending(key, comparer)).ToList();
			_items.Clear();
			_items.AddRange(result);
			OnChanged();
		}

		public IEnumerator<TEntity> GetEnumerator() { return _items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }

		private int IndexOfReference(TEntity entity)
		{
			if(entity == null) throw new ArgumentNullException("entity");
			return _items.FindIndex(e => ReferenceEquals(e, entity));
		}

		/// <summary>Links an added entity to the containing entity; RemovedEntitiesTracker is left as it is (callers take an entity
		/// added back out of it themselves).</summary>
		private void LinkToContainingEntity(TEntity entity)
		{
			if(_containingEntity != null && _containingEntityFieldName != null)
			{
				entity.SetRelatedEntity(_containingEntity, _containingEntityFieldName);
			}
		}

		void IContainedCollection.RemoveUntracked(IEntity entity)
		{
			int index = _items.FindIndex(e => ReferenceEquals(e, entity));
			if(index < 0) return;
			_items.RemoveAt(index);
			OnChanged();
		}

		/// <summary>Adds a fetched entity, unless one with the same primary key is already in the collection.</summary>
		void IContainedCollection.AddFetched(IEntity entity)
		{
			List<IEntityField> pk = entity.Fields.PrimaryKeyFields;
			if(pk.Count > 0 && _items.Exists(e => pk.TrueForAll(f => Equals(e.Fields[f.FieldIndex].CurrentValue, f.CurrentValue)))) return;
			Add((TEntity)entity);
		}
		#endregion

		#region Fetch and save
		public bool GetMulti(IPredicate selectFilter)
		{
			return GetMulti(selectFilter, MaxNumberOfItemsToReturn, SortClauses, null, 0, 0);
		}

		public bool GetMulti(IPredicate selectFilter, IRelationCollection relations)
		{
			return GetMulti(selectFilter, MaxNumberOfItemsToReturn, SortClauses, relations, 0, 0);
		}

		public bool GetMulti(IPredicate selectFilter, long maxNumberOfItemsToReturn, ISortExpression sortClauses)
		{
			return GetMulti(selectFilter, maxNumberOfItemsToReturn, sortClauses, null, 0, 0);
		}

		/// <summary>Fills the collection with the entities matching the filter (over the joins of relations), sorted, at most max
		/// (0: all), optionally one page; the collection is emptied first unless SuppressClearInGetMulti.</summary>
		public bool GetMulti(IPredicate selectFilter, long maxNumberOfItemsToReturn, ISortExpression sortClauses, IRelationCollection relations, int pageNumber, int pageSize)
		{
			if(!SuppressClearInGetMulti) Clear();
			return CreateDAOInstance().GetMulti(_transaction, this, maxNumberOfItemsToReturn, sortClauses, EntityFactoryToUse, selectFilter, relations, pageNumber, pageSize);
		}

		/// <summary>Saves every entity in the collection (recursive: with their related entities), in one transaction; returns how many
		/// entities were written.</summary>
		public int SaveMulti(bool recurse)
		{
			ITransaction own = null;
			if(!ParticipatesInTransaction)
			{
				own = CreateTransaction(IsolationLevel.ReadCommitted, "SaveMulti");
				if(own != null) own.Add(this);
			}
			try
			{
				HashSet<EntityBase> visited = new HashSet<EntityBase>(EntityBase.ReferenceComparer.Instance);
				int saved = 0;
				foreach(TEntity e in _items.ToArray())
				{
					if(_transaction != null) _transaction.Add(e);
					bool dirty = e.IsDirty;
					if(e.SaveGraph(visited, recurse) && dirty) saved++;
				}
				if(own != null) own.Commit();
				return saved;
			}
			catch
			{
				if(own != null) own.Rollback();
				throw;
			}
			finally
			{
				if(own != null) own.Dispose();
			}
		}
		#endregion

		#region IEntityCollection / IList
		IEntity IEntityCollection.this[int index] { get { return _items[index]; } }
		bool IEntityCollection.Contains(IEntity entity) { return entity is TEntity && _items.Contains((TEntity)entity); }
		bool IEntityCollection.Remove(IEntity entity) { return entity is TEntity && Remove((TEntity)entity); }
		object IList.this[int index] { get { return _items[index]; } set { _items[index] = (TEntity)value; OnChanged(); } }
		int IList.Add(object value) { return Add((TEntity)value); }
		bool IList.Contains(object value) { return value is TEntity && _items.Contains((TEntity)value); }
		int IList.IndexOf(object value) { return value is TEntity ? IndexOf((TEntity)value) : -1; }
		void IList.Insert(int index, object value) { Insert(index, (TEntity)value); }
		void IList.Remove(object value) { if(value is TEntity) Remove((TEntity)value); }
		bool IList.IsReadOnly { get { return false; } }
		bool IList.IsFixedSize { get { return false; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)_items).CopyTo(array, index); }
		object ICollection.SyncRoot { get { return ((ICollection)_items).SyncRoot; } }
		bool ICollection.IsSynchronized { get { return false; } }
		#endregion
	}
}
