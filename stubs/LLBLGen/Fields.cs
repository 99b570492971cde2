// Stand-in for the LLBLGen Pro runtime library: fields, field sets and the field/persistence info providers, written from the callers in this repo.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace SD.LLBLGen.Pro.ORMSupportClasses
{
	/// <summary>Static information of a field.</summary>
	[Serializable]
	internal class FieldInfo : IFieldInfo
	{
		public FieldInfo(string name, Type dataType, bool isPrimaryKey, bool isForeignKey, int fieldIndex)
		{
			Name = name; DataType = dataType; IsPrimaryKey = isPrimaryKey; IsForeignKey = isForeignKey; FieldIndex = fieldIndex;
		}
		public string Name { get; private set; }
		public Type DataType { get; private set; }
		public bool IsPrimaryKey { get; private set; }
		public bool IsForeignKey { get; private set; }
		public int FieldIndex { get; private set; }
	}

	/// <summary>Mapping of a field onto a table column.</summary>
	[Serializable]
	internal class FieldPersistenceInfo : IFieldPersistenceInfo
	{
		public FieldPersistenceInfo(string objectName, string columnName)
		{
			SourceObjectName = objectName; SourceColumnName = columnName;
		}
		public string SourceObjectName { get; private set; }
		public string SourceColumnName { get; private set; }
	}

	/// <summary>A field of an entity: its info, mapping, current and database value.</summary>
	[Serializable]
	public class EntityField : IEntityField
	{
		internal readonly IFieldInfo _info;

		public EntityField(IFieldInfo fieldInfo, IFieldPersistenceInfo persistenceInfo)
		{
			_info = fieldInfo;
			PersistenceInfo = persistenceInfo;
		}

		public IFieldPersistenceInfo PersistenceInfo { get; private set; }
		public string Name { get { return _info.Name; } }
		public int FieldIndex { get { return _info.FieldIndex; } }
		public Type DataType { get { return _info.DataType; } }
		public bool IsPrimaryKey { get { return _info.IsPrimaryKey; } }
		public bool IsForeignKey { get { return _info.IsForeignKey; } }
		public object CurrentValue { get; set; }
		public object DbValue { get; internal set; }
		public bool IsChanged { get; set; }
		/// <summary>True when the value read from the database (the original value) is null.</summary>
		public bool IsNull { get { return DbValue == null; } }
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

		/// <summary>field == value: a compare-value predicate (IS NULL for null).</summary>
		public static IPredicate operator ==(EntityField field, object value)
		{
			return new FieldCompareValuePredicate(field, ComparisonOperator.Equal, value);
		}

		/// <summary>field != value.</summary>
		public static IPredicate operator !=(EntityField field, object value)
		{
			return new FieldCompareValuePredicate(field, ComparisonOperator.NotEqual, value);
		}

		/// <summary>field | SortOperator: a sort clause.</summary>
		public static SortClause operator |(EntityField field, SortOperator op)
		{
			return new SortClause(field, op);
		}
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

		internal EntityFields(IEntityField[] fields)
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
				EntityField f = new EntityField(((EntityField)_fields[i])._info, _fields[i].PersistenceInfo);
				f.CurrentValue = _fields[i].CurrentValue;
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
			infos[fieldIndex] = new FieldInfo(elementFieldName, dataType, isPrimaryKey, isForeignKey, fieldIndex);
		}

		protected void ConstructElementFieldStructures(IInheritanceInfoProvider inheritanceInfoProvider) { }

		public IFieldInfo GetFieldInfo(string elementName, int fieldIndex)
		{
			return _infos[elementName][fieldIndex];
		}

		public IEntityFields GetEntityFields(IInheritanceInfoProvider inheritanceInfoProvider, IFieldPersistenceInfo[] persistenceInfos, string elementName)
		{
			IList<IFieldInfo> infos = _infos[elementName].Values;
			IEntityField[] fields = new IEntityField[infos.Count];
			for(int i = 0; i < infos.Count; i++)
			{
				fields[i] = new EntityField(infos[i], persistenceInfos[i]);
			}
			EntityFields toReturn = new EntityFields(fields);
			toReturn.State = EntityState.New;
			return toReturn;
		}
	}

	/// <summary>Base of the generated persistence info provider: table and column per element and field.</summary>
	public abstract class PersistenceInfoProviderBase : IPersistenceInfoProvider
	{
		private readonly Dictionary<string, IFieldPersistenceInfo[]> _mappings = new Dictionary<string, IFieldPersistenceInfo[]>();
		private readonly Dictionary<string, string> _tables = new Dictionary<string, string>();

		protected PersistenceInfoProviderBase() { }

		protected void InitClass(int amountOfElements) { }

		protected void AddElementMapping(string elementName, string catalogName, string schemaName, string tableName, int amountOfFields)
		{
			_tables[elementName] = tableName;
			_mappings[elementName] = new IFieldPersistenceInfo[amountOfFields];
		}

		protected void AddElementFieldMapping(string elementName, string elementFieldName, string sourceColumnName, bool isSourceColumnNullable, SqlDbType sourceColumnDbType, int sourceColumnMaxLength, int sourceColumnScale, int sourceColumnPrecision, bool isIdentity, string identityValueSequenceName, TypeConverter typeConverterToUse, Type actualDotNetType, int fieldIndex)
		{
			_mappings[elementName][fieldIndex] = new FieldPersistenceInfo(_tables[elementName], sourceColumnName);
		}

		public IFieldPersistenceInfo GetFieldPersistenceInfo(string elementName, int fieldIndex)
		{
			return _mappings[elementName][fieldIndex];
		}

		public IFieldPersistenceInfo[] GetAllFieldPersistenceInfos(string elementName)
		{
			return _mappings[elementName];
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

		/// <summary>Overridden by the generated provider; not called by this stand-in.</summary>
		public virtual IEntityFieldCore[] GetEntityFields(string entityName)
		{
			return null;
		}
	}
}
