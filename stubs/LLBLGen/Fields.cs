// Stand-in for the LLBLGen Pro runtime library: fields, field sets and the field/persistence info providers, written from the callers in this repo.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
	/// <summary>Static information of a field.</summary>
	[Serializable]
	public class FieldInfo : IFieldInfo
	{
		public FieldInfo(string name, string containingObjectName, Type dataType, bool isPrimaryKey, bool isForeignKey, bool isReadOnly, bool isNullable, int fieldIndex, int maxLength, int scale, int precision)
		{
			Name = name; ContainingObjectName = containingObjectName; DataType = dataType; IsPrimaryKey = isPrimaryKey; IsForeignKey = isForeignKey;
			IsReadOnly = isReadOnly; IsNullable = isNullable; FieldIndex = fieldIndex; MaxLength = maxLength; Scale = scale; Precision = precision;
		}
		public string Name { get; private set; }
		public string ContainingObjectName { get; private set; }
		public Type DataType { get; private set; }
		public bool IsPrimaryKey { get; private set; }
		public bool IsForeignKey { get; private set; }
		public bool IsReadOnly { get; private set; }
		public bool IsNullable { get; private set; }
		public int FieldIndex { get; private set; }
		public int MaxLength { get; private set; }
		public int Scale { get; private set; }
		public int Precision { get; private set; }
	}

	/// <summary>Mapping of a field onto a table column.</summary>
	[Serializable]
	public class FieldPersistenceInfo : IFieldPersistenceInfo
	{
		public FieldPersistenceInfo(string catalogName, string schemaName, string objectName, string columnName, bool isNullable, SqlDbType dbType, bool isIdentity, Type actualDotNetType)
		{
			SourceCatalogName = catalogName; SourceSchemaName = schemaName; SourceObjectName = objectName; SourceColumnName = columnName;
			SourceColumnIsNullable = isNullable; SourceColumnDbType = dbType; IsIdentity = isIdentity; ActualDotNetType = actualDotNetType;
		}
		public string SourceCatalogName { get; private set; }
		public string SourceSchemaName { get; private set; }
		public string SourceObjectName { get; private set; }
		public string SourceColumnName { get; private set; }
		public bool SourceColumnIsNullable { get; private set; }
		public SqlDbType SourceColumnDbType { get; private set; }
		public bool IsIdentity { get; private set; }
		public Type ActualDotNetType { get; private set; }
	}

	/// <summary>A field of an entity: its info, mapping, current and database value.</summary>
	[Serializable]
	public class EntityField : IEntityField
	{
		private readonly IFieldInfo _info;
		private IFieldPersistenceInfo _persistenceInfo;

		public EntityField(IFieldInfo fieldInfo, IFieldPersistenceInfo persistenceInfo)
		{
			_info = fieldInfo;
			_persistenceInfo = persistenceInfo;
		}

		public IFieldInfo FieldInfo { get { return _info; } }
		/// <summary>The column mapping; looked up in the registered persistence info when the factory gave none.</summary>
		public IFieldPersistenceInfo PersistenceInfo
		{
			get { return _persistenceInfo ?? (_persistenceInfo = PersistenceInfoProviderBase.Lookup(_info.ContainingObjectName, _info.FieldIndex)); }
		}
		public string Name { get { return _info.Name; } }
		public int FieldIndex { get { return _info.FieldIndex; } }
		public string ContainingObjectName { get { return _info.ContainingObjectName; } }
		public Type DataType { get { return _info.DataType; } }
		public bool IsPrimaryKey { get { return _info.IsPrimaryKey; } }
		public bool IsForeignKey { get { return _info.IsForeignKey; } }
		public bool IsNullable { get { return _info.IsNullable; } }
		public object CurrentValue { get; set; }
		public object DbValue { get; internal set; }
		public bool IsChanged { get; set; }
		/// <summary>True when the value read from the database (the original value) is null.</summary>
		public bool IsNull { get { return DbValue == null; } }
		public string ObjectAlias { get; set; }
		public IExpression ExpressionToApply { get; set; }
		public AggregateFunction AggregateFunctionToApply { get; set; }

		/// <summary>Writes the value without marking the field changed.</summary>
		public void ForcedCurrentValueWrite(object value)
		{
			CurrentValue = value;
		}

		/// <summary>Sets the value as read from the database: current and original value, not changed.</summary>
		internal void SetFetchedValue(object value)
		{
			CurrentValue = value;
			DbValue = value;
			IsChanged = false;
		}

		internal EntityField CloneField()
		{
			EntityField f = new EntityField(_info, _persistenceInfo);
			f.CurrentValue = CurrentValue; f.DbValue = DbValue; f.IsChanged = IsChanged; f.ObjectAlias = ObjectAlias;
			return f;
		}

		/// <summary>field == value: a compare-value predicate, or a null predicate for null.</summary>
		public static IPredicate operator ==(EntityField field, object value)
		{
			if(value == null || value == DBNull.Value) return new FieldCompareNullPredicate(field);
			return new FieldCompareValuePredicate(field, ComparisonOperator.Equal, value);
		}

		/// <summary>field != value.</summary>
		public static IPredicate operator !=(EntityField field, object value)
		{
			if(value == null || value == DBNull.Value) return new FieldCompareNullPredicate(field, true);
			return new FieldCompareValuePredicate(field, ComparisonOperator.NotEqual, value);
		}

		/// <summary>field | SortOperator: a sort clause.</summary>
		public static SortClause operator |(EntityField field, SortOperator op)
		{
			return new SortClause(field, op);
		}

		public override bool Equals(object obj) { return ReferenceEquals(this, obj); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	/// <summary>The field set of an entity, with its state.</summary>
	[Serializable]
	public class EntityFields : IEntityFields
	{
		private readonly IEntityField[] _fields;

		public EntityFields(int amountFields)
		{
			_fields = new IEntityField[amountFields];
		}

		public EntityFields(int amountFields, IInheritanceInfoProvider inheritanceInfoProvider, Dictionary<string, int> fieldNameToIndex) : this(amountFields)
		{
		}

		public EntityFields(IEntityField[] fields)
		{
			_fields = fields;
		}

		public IEntityField this[int index]
		{
			get { return _fields[index]; }
			set { _fields[index] = value; }
		}

		public int Count { get { return _fields.Length; } }
		public EntityState State { get; set; }

		private bool _isDirty;
		/// <summary>True when a field was changed since the last fetch or save (set, or a field marked changed).</summary>
		public bool IsDirty
		{
			get { return _isDirty || Array.Exists(_fields, f => f != null && f.IsChanged); }
			set { _isDirty = value; }
		}

		public List<IEntityField> PrimaryKeyFields
		{
			get { return new List<IEntityField>(Array.FindAll(_fields, f => f != null && f.IsPrimaryKey)); }
		}

		/// <summary>A copy of the fields with every value marked changed, in the New state.</summary>
		public object CloneAsDirty()
		{
			IEntityField[] copy = new IEntityField[_fields.Length];
			for(int i = 0; i < _fields.Length; i++)
			{
				EntityField f = ((EntityField)_fields[i]).CloneField();
				f.DbValue = null;
				f.IsChanged = true;
				copy[i] = f;
			}
			EntityFields toReturn = new EntityFields(copy);
			toReturn.IsDirty = true;
			toReturn.State = EntityState.New;
			return toReturn;
		}

		public IEntityFieldCore[] GetAsEntityFieldCoreArray()
		{
			return (IEntityFieldCore[])_fields.Clone();
		}

		public IEnumerator GetEnumerator()
		{
			return _fields.GetEnumerator();
		}
	}

	/// <summary>Base of the generated field info provider: field infos per element.</summary>
	public abstract class FieldInfoProviderBase : IFieldInfoProvider
	{
		private readonly Dictionary<string, SortedList<int, IFieldInfo>> _infos = new Dictionary<string, SortedList<int, IFieldInfo>>();

		protected FieldInfoProviderBase() { }

		protected void InitClass(int amountOfElements) { }

		protected void AddElementFieldInfo(string elementName, string elementFieldName, Type dataType, bool isPrimaryKey, bool isForeignKey, bool isReadOnly, bool isNullable, int fieldIndex, int maxLength, int scale, int precision)
		{
			SortedList<int, IFieldInfo> infos;
			if(!_infos.TryGetValue(elementName, out infos))
			{
				infos = new SortedList<int, IFieldInfo>();
				_infos.Add(elementName, infos);
			}
			infos[fieldIndex] = new FieldInfo(elementFieldName, elementName, dataType, isPrimaryKey, isForeignKey, isReadOnly, isNullable, fieldIndex, maxLength, scale, precision);
		}

		protected void ConstructElementFieldStructures(IInheritanceInfoProvider inheritanceInfoProvider) { }

		public IFieldInfo GetFieldInfo(string elementName, int fieldIndex)
		{
			return _infos[elementName][fieldIndex];
		}

		public IFieldInfo[] GetFieldInfos(string elementName)
		{
			SortedList<int, IFieldInfo> infos;
			if(!_infos.TryGetValue(elementName, out infos)) return null;
			IFieldInfo[] toReturn = new IFieldInfo[infos.Count];
			infos.Values.CopyTo(toReturn, 0);
			return toReturn;
		}

		public IEntityFields GetEntityFields(IInheritanceInfoProvider inheritanceInfoProvider, IFieldPersistenceInfo[] persistenceInfos, string elementName)
		{
			IFieldInfo[] infos = GetFieldInfos(elementName);
			if(infos == null) return null;
			IEntityField[] fields = new IEntityField[infos.Length];
			for(int i = 0; i < infos.Length; i++)
			{
				fields[i] = new EntityField(infos[i], (persistenceInfos != null && i < persistenceInfos.Length) ? persistenceInfos[i] : null);
			}
			EntityFields toReturn = new EntityFields(fields);
			toReturn.State = EntityState.New;
			return toReturn;
		}
	}

	/// <summary>Base of the generated persistence info provider: table and column per element and field.</summary>
	public abstract class PersistenceInfoProviderBase : IPersistenceInfoProvider
	{
		// every mapping that any provider registered, so a field made without its mapping still finds its column
		private static readonly Dictionary<string, IFieldPersistenceInfo[]> _registry = new Dictionary<string, IFieldPersistenceInfo[]>();
		private readonly Dictionary<string, IFieldPersistenceInfo[]> _mappings = new Dictionary<string, IFieldPersistenceInfo[]>();
		private readonly Dictionary<string, string[]> _tables = new Dictionary<string, string[]>();

		protected PersistenceInfoProviderBase() { }

		protected void InitClass(int amountOfElements) { }

		protected void AddElementMapping(string elementName, string catalogName, string schemaName, string tableName, int amountOfFields)
		{
			_tables[elementName] = new[] { catalogName, schemaName, tableName };
			_mappings[elementName] = new IFieldPersistenceInfo[amountOfFields];
			lock(_registry) { _registry[elementName] = _mappings[elementName]; }
		}

		protected void AddElementFieldMapping(string elementName, string elementFieldName, string sourceColumnName, bool isSourceColumnNullable, SqlDbType sourceColumnDbType, int sourceColumnMaxLength, int sourceColumnScale, int sourceColumnPrecision, bool isIdentity, string identityValueSequenceName, TypeConverter typeConverterToUse, Type actualDotNetType, int fieldIndex)
		{
			string[] table = _tables[elementName];
			_mappings[elementName][fieldIndex] = new FieldPersistenceInfo(table[0], table[1], table[2], sourceColumnName, isSourceColumnNullable, sourceColumnDbType, isIdentity, actualDotNetType);
		}

		public IFieldPersistenceInfo GetFieldPersistenceInfo(string elementName, int fieldIndex)
		{
			return _mappings[elementName][fieldIndex];
		}

		public IFieldPersistenceInfo[] GetAllFieldPersistenceInfos(string elementName)
		{
			IFieldPersistenceInfo[] infos;
			return _mappings.TryGetValue(elementName, out infos) ? (IFieldPersistenceInfo[])infos.Clone() : null;
		}

		internal static IFieldPersistenceInfo Lookup(string elementName, int fieldIndex)
		{
			IFieldPersistenceInfo[] infos;
			lock(_registry)
			{
				if(elementName == null || !_registry.TryGetValue(elementName, out infos) || fieldIndex >= infos.Length) return null;
			}
			return infos[fieldIndex];
		}
	}

	/// <summary>Base of the generated inheritance info provider (no hierarchies here).</summary>
	public abstract class InheritanceInfoProviderBase : IInheritanceInfoProvider
	{
		protected InheritanceInfoProviderBase() { }

		protected void BuildHierarchyInfoStore() { }

		public IInheritanceInfo GetInheritanceInfo(string entityName, bool forPkSide)
		{
			return null;
		}

		public virtual IEntityFieldCore[] GetEntityFields(string entityName)
		{
			return null;
		}
	}
}
