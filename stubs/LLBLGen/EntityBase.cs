// Stand-in for the LLBLGen Pro runtime library: the entity base class (field values, state, save/delete/fetch, related-entity sync), written from the callers in this repo.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
	/// <summary>Base of all entities: keeps the fields and their state, saves (recursively), deletes and fetches through the
	/// generated DAO, and keeps foreign keys in step with the related entities.</summary>
	[Serializable]
	public abstract class EntityBase : IEntity, ISerializable, INotifyPropertyChanged
	{
		#region Class Member Declarations
		private IEntityFields _fields;
		private bool _isNew;
		private bool _markedForDeletion;
		private bool _isDeserializing;
		private ITransaction _transaction;
		private ITypeDefaultValue _typeDefaultValue;
		private List<RelatedEntitySync> _syncs;
		private object[] _snapshot;	// state before a save inside a transaction, restored on rollback
		#endregion

		/// <summary>A related entity this entity holds the foreign key to, with the handlers set up for it.</summary>
		private class RelatedEntitySync
		{
			public EntityBase Related;
			public string FieldName;
			public IEntityRelation Relation;
			public PropertyChangedEventHandler Handler;
			public PropertyChangedEventHandler PkChanged;
		}

		protected EntityBase() { }

		protected EntityBase(SerializationInfo info, StreamingContext context)
		{
			_isDeserializing = true;
			_fields = (IEntityFields)info.GetValue("_fields", typeof(IEntityFields));
			_isNew = info.GetBoolean("_isNew");
		}

		#region Events
		/// <summary>Raised after this entity was saved.</summary>
		public event EventHandler AfterSave;
		/// <summary>Raised when a field value changes (the field name is the property name).</summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Public state
		[Browsable(false)]
		public IEntityFields Fields
		{
			get { return _fields; }
			set { _fields = value; }
		}

		[Browsable(false)]
		public bool IsNew
		{
			get { return _isNew; }
			set { _isNew = value; }
		}

		[Browsable(false)]
		public bool IsDirty
		{
			get { return _fields != null && _fields.IsDirty; }
		}

		[Browsable(false)]
		public bool MarkedForDeletion { get { return _markedForDeletion; } }

		[Browsable(false)]
		public ITransaction Transaction { get { return _transaction; } }

		[Browsable(false)]
		public bool ParticipatesInTransaction { get { return _transaction != null; } }

		[Browsable(false)]
		public Context ActiveContext { get; set; }

		[Browsable(false)]
		public IValidator Validator { get; set; }

		[Browsable(false)]
		public virtual string LLBLGenProEntityName { get { return GetType().Name; } }

		[Browsable(false)]
		public virtual int LLBLGenProEntityTypeValue { get { return 0; } }

		[Browsable(false)]
		public virtual Dictionary<string, string> CustomPropertiesOfType { get { return new Dictionary<string, string>(); } }

		[Browsable(false)]
		public virtual Dictionary<string, Dictionary<string, string>> FieldsCustomPropertiesOfType { get { return new Dictionary<string, Dictionary<string, string>>(); } }

		protected virtual bool LLBLGenProIsSubType { get { return false; } }
		protected virtual InheritanceHierarchyType LLBLGenProIsInHierarchyOfType { get { return InheritanceHierarchyType.None; } }

		protected bool IsSerializing { get { return false; } }
		protected bool IsDeserializing { get { return _isDeserializing; } }
		protected bool InDesignMode { get { return false; } }
		#endregion

		#region Transactions
		void ITransactionalElement.Enlist(ITransaction transaction)
		{
			_transaction = transaction;
		}

		void ITransactionalElement.TransactionEnded(bool committed)
		{
			if(!committed && _snapshot != null)
			{
				_isNew = (bool)_snapshot[0];
				_fields.IsDirty = (bool)_snapshot[1];
				_fields.State = (EntityState)_snapshot[2];
				_markedForDeletion = (bool)_snapshot[3];
				for(int i = 0; i < _fields.Count; i++)
				{
					_fields[i].IsChanged = ((bool[])_snapshot[4])[i];
					((EntityField)_fields[i]).DbValue = ((object[])_snapshot[5])[i];
				}
			}
			_snapshot = null;
		}

		private void TakeSnapshot()
		{
			if(_transaction == null || _snapshot != null) return;
			bool[] changed = new bool[_fields.Count];
			object[] dbValues = new object[_fields.Count];
			for(int i = 0; i < _fields.Count; i++)
			{
				changed[i] = _fields[i].IsChanged;
				dbValues[i] = _fields[i].DbValue;
			}
			_snapshot = new object[] { _isNew, _fields.IsDirty, _fields.State, _markedForDeletion, changed, dbValues };
		}

		protected virtual ITransaction CreateTransaction(IsolationLevel levelOfIsolation, string name)
		{
			return null;
		}
		#endregion

		#region Field values
		/// <summary>The current value of the field; for a null value and returnDefaultIfNull the type's default value.</summary>
		protected object GetValue(int fieldIndex, bool returnDefaultIfNull)
		{
			IEntityField field = _fields[fieldIndex];
			object value = field.CurrentValue;
			if(value == null && returnDefaultIfNull)
			{
				Type type = Nullable.GetUnderlyingType(field.DataType) ?? field.DataType;
				if(_typeDefaultValue == null) _typeDefaultValue = CreateTypeDefaultValueProvider();
				if(_typeDefaultValue != null) value = _typeDefaultValue.DefaultValue(type);
				if(value == null) value = type == typeof(string) ? string.Empty : (type.IsValueType ? Activator.CreateInstance(type) : null);
			}
			return value;
		}

		/// <summary>Sets the field to the value when it differs: marks it changed and the entity dirty; a changed foreign key
		/// lets the entity drop the related entity it no longer points to (performDesyncForFKFields).</summary>
		protected bool SetValue(int fieldIndex, object value, bool performDesyncForFKFields)
		{
			IEntityField field = _fields[fieldIndex];
			if(Equals(field.CurrentValue, value)) return false;
			field.CurrentValue = value;
			field.IsChanged = true;
			_fields.IsDirty = true;
			if(performDesyncForFKFields && field.IsForeignKey)
			{
				PerformDesyncSetupFKFieldChange(fieldIndex);
			}
			PropertyChangedEventHandler handler = PropertyChanged;
			if(handler != null) handler(this, new PropertyChangedEventArgs(field.Name));
			return true;
		}

		protected bool CheckIfCurrentFieldValueIsNull(int fieldIndex)
		{
			return _fields[fieldIndex].CurrentValue == null;
		}

		protected virtual ITypeDefaultValue CreateTypeDefaultValueProvider()
		{
			return null;
		}

		/// <summary>Lazy loading of a related entity makes sense only when this entity's foreign key fields are all set.</summary>
		protected bool CheckIfLazyLoadingShouldOccur(IEntityRelation relation)
		{
			if(relation == null || relation.StartEntityIsPkSide) return true;
			for(int i = 0; i < relation.AmountFields; i++)
			{
				if(_fields[relation.GetFKEntityFieldCore(i).FieldIndex].CurrentValue == null) return false;
			}
			return true;
		}

		/// <summary>Marks the fields as just read or written: not changed, not dirty, Fetched.</summary>
		internal void MarkAsFetched()
		{
			for(int i = 0; i < _fields.Count; i++)
			{
				((EntityField)_fields[i]).SetFetchedValue(_fields[i].CurrentValue);
			}
			_fields.IsDirty = false;
			_fields.State = EntityState.Fetched;
			_isNew = false;
		}
		#endregion

		#region Save, Delete, Fetch
		public bool Save()
		{
			return Save(false);
		}

		/// <summary>Saves the entity; recursive: the related entities it depends on first, then this entity, then the entities in
		/// its member collections and the ones depending on it, in one transaction.</summary>
		public bool Save(bool recurse)
		{
			ITransaction own = null;
			if(recurse && !ParticipatesInTransaction)
			{
				own = CreateTransaction(IsolationLevel.ReadCommitted, "RecursiveSave");
				if(own != null) own.Add(this);
			}
			try
			{
				bool result = SaveGraph(new HashSet<EntityBase>(ReferenceComparer.Instance), recurse);
				if(own != null) own.Commit();
				return result;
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

		internal bool SaveGraph(HashSet<EntityBase> visited, bool recurse)
		{
			if(!visited.Add(this)) return true;
			if(recurse)
			{
				foreach(IEntity e in GetDependentRelatedEntities()) SaveRelated(e, visited);
			}
			SyncForeignKeys();
			bool result = true;
			if(IsDirty)
			{
				TakeSnapshot();
				if(_isNew)
				{
					result = InsertEntity();
					// A saved entity is read back (SelfServicing refetches it), so the column defaults the insert left out show.
					if(result) CreateDAOInstance().FetchExisting(this, _transaction, null, null, null);
				}
				else
				{
					result = UpdateEntity();
				}
				if(result)
				{
					MarkAsFetched();
					EventHandler handler = AfterSave;
					if(handler != null) handler(this, EventArgs.Empty);
				}
			}
			if(recurse)
			{
				foreach(IEntityCollection collection in GetMemberEntityCollections())
				{
					if(collection == null) continue;
					IEntity[] members = new IEntity[collection.Count];
					collection.CopyTo(members, 0);
					foreach(IEntity e in members) SaveRelated(e, visited);
				}
				foreach(IEntity e in GetDependingRelatedEntities()) SaveRelated(e, visited);
			}
			return result;
		}

		private void SaveRelated(IEntity entity, HashSet<EntityBase> visited)
		{
			EntityBase related = entity as EntityBase;
			if(related == null || visited.Contains(related)) return;
			if(ParticipatesInTransaction && !related.ParticipatesInTransaction) _transaction.Add(related);
			related.SaveGraph(visited, true);
		}

		/// <summary>Deletes the entity's row (a new entity has none).</summary>
		public bool Delete()
		{
			if(_isNew) return true;
			TakeSnapshot();
			bool result = CreateDAOInstance().DeleteExisting(_fields, _transaction);
			_markedForDeletion = true;
			return result;
		}

		/// <summary>Fetches the entity again by its primary key.</summary>
		public virtual bool Refetch()
		{
			CreateDAOInstance().FetchExisting(this, _transaction, null, ActiveContext, null);
			return _fields.State == EntityState.Fetched;
		}

		protected virtual bool InsertEntity()
		{
			return CreateDAOInstance().AddNew(_fields, _transaction);
		}

		protected virtual bool UpdateEntity()
		{
			return CreateDAOInstance().UpdateExisting(_fields, _transaction);
		}

		/// <summary>Overridden by the generated entities; not called by this stand-in.</summary>
		protected virtual bool UpdateEntity(IPredicate updateRestriction)
		{
			return CreateDAOInstance().UpdateExisting(_fields, _transaction, updateRestriction);
		}

		protected virtual IDao CreateDAOInstance()
		{
			return null;
		}

		protected virtual IEntityFactory CreateEntityFactory()
		{
			return null;
		}
		#endregion

		#region Related entities
		public virtual RelationCollection GetRelationsForFieldOfType(string fieldName) { return new RelationCollection(); }
		public virtual void SetRelatedEntityProperty(string propertyName, IEntity entity) { }
		public virtual void SetRelatedEntity(IEntity relatedEntity, string fieldName) { }
		public virtual void UnsetRelatedEntity(IEntity relatedEntity, string fieldName, bool signalRelatedEntityManyToOne) { }
		public void UnsetRelatedEntity(IEntity relatedEntity, string fieldName)
		{
			UnsetRelatedEntity(relatedEntity, fieldName, true);
		}
		/// <summary>Related entities to save after this entity.</summary>
		public virtual List<IEntity> GetDependingRelatedEntities() { return new List<IEntity>(); }
		/// <summary>Related entities (the m:1 side) to save before this entity.</summary>
		public virtual List<IEntity> GetDependentRelatedEntities() { return new List<IEntity>(); }
		public virtual List<IEntityCollection> GetMemberEntityCollections() { return new List<IEntityCollection>(); }
		public virtual List<IEntityRelation> GetAllRelations() { return new List<IEntityRelation>(); }
		public virtual Dictionary<string, object> GetRelatedData() { return new Dictionary<string, object>(); }

		protected virtual void PerformDesyncSetupFKFieldChange(int fieldIndex) { }

		/// <summary>Links the related entity (the PK side) to this entity: its primary key is copied into this entity's foreign key,
		/// now and whenever it changes or the related entity is saved.</summary>
		protected void PerformSetupSyncRelatedEntity(IEntity relatedEntity, PropertyChangedEventHandler handler, string fieldName, IEntityRelation relation, bool notifyRelated, ref bool alreadyFetchedFlag, string[] forwardedProperties)
		{
			EntityBase related = relatedEntity as EntityBase;
			if(related == null) return;
			RemoveSync(fieldName);
			RelatedEntitySync sync = new RelatedEntitySync { Related = related, FieldName = fieldName, Relation = relation, Handler = handler };
			sync.PkChanged = delegate(object sender, PropertyChangedEventArgs e)
			{
				for(int i = 0; i < relation.AmountFields; i++)
				{
					if(relation.GetPKEntityFieldCore(i).Name == e.PropertyName) { SyncForeignKey(sync); return; }
				}
			};
			if(handler != null) related.PropertyChanged += handler;
			related.PropertyChanged += sync.PkChanged;
			related.AfterSave += OnEntityAfterSave;
			if(_syncs == null) _syncs = new List<RelatedEntitySync>();
			_syncs.Add(sync);
			alreadyFetchedFlag = true;
			SyncForeignKey(sync);
		}

		/// <summary>Unlinks the related entity: optionally tells it (so it drops this entity from its collection) and resets the
		/// foreign key fields.</summary>
		protected void PerformDesetupSyncRelatedEntity(IEntity relatedEntity, PropertyChangedEventHandler handler, string fieldName, IEntityRelation relation, bool notifyRelated, bool signalRelatedEntity, string relatedEntityFieldName, bool resetFKFields, int[] fkFieldIndexes)
		{
			if(relatedEntity == null) return;
			RemoveSync(fieldName);
			if(signalRelatedEntity)
			{
				relatedEntity.UnsetRelatedEntity(this, relatedEntityFieldName, false);
			}
			if(resetFKFields && fkFieldIndexes != null)
			{
				foreach(int index in fkFieldIndexes) SetValue(index, null, false);
			}
		}

		/// <summary>Removes the related entity from the member collection, and optionally tells it to unlink this entity.</summary>
		protected void PerformRelatedEntityRemoval(IEntityCollection collection, IEntity relatedEntity, bool signalRelatedEntityManyToOne)
		{
			IContainedCollection contained = collection as IContainedCollection;
			if(contained == null || relatedEntity == null) return;
			contained.RemoveUntracked(relatedEntity);
			if(signalRelatedEntityManyToOne && contained.ContainingEntityFieldName != null)
			{
				relatedEntity.UnsetRelatedEntity(this, contained.ContainingEntityFieldName, false);
			}
		}

		protected void OnEntityAfterSave(object sender, EventArgs e)
		{
			if(_syncs == null) return;
			foreach(RelatedEntitySync sync in _syncs.ToArray())
			{
				if(sync.Related == sender) SyncForeignKey(sync);
			}
		}

		private void RemoveSync(string fieldName)
		{
			if(_syncs == null) return;
			foreach(RelatedEntitySync sync in _syncs.FindAll(s => s.FieldName == fieldName))
			{
				if(sync.Handler != null) sync.Related.PropertyChanged -= sync.Handler;
				sync.Related.PropertyChanged -= sync.PkChanged;
				sync.Related.AfterSave -= OnEntityAfterSave;
				_syncs.Remove(sync);
			}
		}

		private void SyncForeignKeys()
		{
			if(_syncs == null) return;
			foreach(RelatedEntitySync sync in _syncs.ToArray()) SyncForeignKey(sync);
		}

		/// <summary>Copies the related entity's primary key into this entity's foreign key (when this entity is the FK side and the key is set).</summary>
		private void SyncForeignKey(RelatedEntitySync sync)
		{
			IEntityRelation relation = sync.Relation;
			if(relation == null || relation.StartEntityIsPkSide || sync.Related.Fields == null) return;
			for(int i = 0; i < relation.AmountFields; i++)
			{
				if(sync.Related.Fields[relation.GetPKEntityFieldCore(i).FieldIndex].CurrentValue == null) return;
			}
			for(int i = 0; i < relation.AmountFields; i++)
			{
				SetValue(relation.GetFKEntityFieldCore(i).FieldIndex, sync.Related.Fields[relation.GetPKEntityFieldCore(i).FieldIndex].CurrentValue, false);
			}
		}
		#endregion

		#region Hooks and plumbing called by the generated code
		protected virtual IInheritanceInfoProvider GetInheritanceInfoProvider() { return null; }
		protected virtual void PostReadXmlFixups() { }
		protected virtual void AddInternalsToContext() { }
		protected virtual void OnInitializing() { }
		protected virtual void OnInitialized() { }
		protected virtual void OnInitClassMembersComplete() { }
		protected virtual void OnFetch() { }
		protected virtual void OnFetchComplete() { }
		protected void PerformDependencyInjection() { }

		/// <summary>Ends the deserialization started in the (info, context) constructor.</summary>
		protected void FixupDeserialization(IFieldInfoProvider fieldInfoProvider, IPersistenceInfoProvider persistenceInfoProvider)
		{
			_isDeserializing = false;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_fields", _fields);
			info.AddValue("_isNew", _isNew);
		}
		#endregion

		#region Equality
		/// <summary>Two saved entities of the same type are equal when their primary key values are; otherwise an entity equals only itself.</summary>
		public override bool Equals(object obj)
		{
			EntityBase other = obj as EntityBase;
			if(ReferenceEquals(this, other)) return true;
			if(other == null || other.GetType() != GetType() || _isNew || other._isNew || _fields == null || other._fields == null) return false;
			List<IEntityField> pk = _fields.PrimaryKeyFields;
			if(pk.Count == 0) return false;
			foreach(IEntityField f in pk)
			{
				if(f.CurrentValue == null || !f.CurrentValue.Equals(other._fields[f.FieldIndex].CurrentValue)) return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			if(_fields != null)
			{
				List<IEntityField> pk = _fields.PrimaryKeyFields;
				if(pk.Count == 1 && pk[0].CurrentValue != null) return pk[0].CurrentValue.GetHashCode();
			}
			return RuntimeHelpers.GetHashCode(this);
		}

		/// <summary>Compares entities by reference, for the sets of a recursive save.</summary>
		internal sealed class ReferenceComparer : IEqualityComparer<EntityBase>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(EntityBase x, EntityBase y) { return ReferenceEquals(x, y); }
			public int GetHashCode(EntityBase obj) { return RuntimeHelpers.GetHashCode(obj); }
		}
		#endregion
	}

	/// <summary>A collection that may be a member of an entity (set up by SetContainingEntityInfo).</summary>
	internal interface IContainedCollection
	{
		string ContainingEntityFieldName { get; }
		void RemoveUntracked(IEntity entity);
		void AddFetched(IEntity entity);
	}

	/// <summary>Thrown when a query fails; the database's exception is the InnerException.</summary>
	public class ORMQueryExecutionException : Exception
	{
		public ORMQueryExecutionException(string message, Exception innerException) : base(message, innerException) { }
	}
}
