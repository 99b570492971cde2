using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity AlgInvoerItemEntity</summary>
	public class AlgInvoerItemFields
	{
		/// <summary>Creates a new AlgInvoerItemEntity.AlgInvoerItemId field instance</summary>
		public static EntityField AlgInvoerItemId
		{
			// Each read returns a new field instance from the factory, so setting a value or alias
			// on it does not change any other query.
			get { return (EntityField)EntityFieldFactory.Create(AlgInvoerItemFieldIndex.AlgInvoerItemId);}
		}

		/// <summary>Creates a new AlgInvoerItemEntity.SettingAlgemeenId field instance</summary>
		public static EntityField SettingAlgemeenId
		{
			// This is the foreign key to the general settings row that owns this input item.
			get { return (EntityField)EntityFieldFactory.Create(AlgInvoerItemFieldIndex.SettingAlgemeenId);}
		}

		/// <summary>Creates a new AlgInvoerItemEntity.Sleutel field instance</summary>
		public static EntityField Sleutel
		{
			// Sleutel and Waarde together form a key/value pair hanging off a general settings
			// row.
			get { return (EntityField)EntityFieldFactory.Create(AlgInvoerItemFieldIndex.Sleutel);}
		}

		/// <summary>Creates a new AlgInvoerItemEntity.Waarde field instance</summary>
		public static EntityField Waarde
		{
			get { return (EntityField)EntityFieldFactory.Create(AlgInvoerItemFieldIndex.Waarde);}
		}
		
	}
}
