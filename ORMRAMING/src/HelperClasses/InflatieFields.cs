using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity InflatieEntity</summary>
	public class InflatieFields
	{
		/// <summary>Creates a new InflatieEntity.InflatieId field instance</summary>
		public static EntityField InflatieId
		{
			// A new field instance is made on each access.
			get { return (EntityField)EntityFieldFactory.Create(InflatieFieldIndex.InflatieId);}
		}

		/// <summary>Creates a new InflatieEntity.SettingFinancieelId field instance</summary>
		public static EntityField SettingFinancieelId
		{
			// Inflation rates hang off a financial settings row through this foreign key.
			get { return (EntityField)EntityFieldFactory.Create(InflatieFieldIndex.SettingFinancieelId);}
		}

		/// <summary>Creates a new InflatieEntity.KalJaarVanaf field instance</summary>
		public static EntityField KalJaarVanaf
		{
			// Each rate applies starting from the calendar year stored here.
			get { return (EntityField)EntityFieldFactory.Create(InflatieFieldIndex.KalJaarVanaf);}
		}

		/// <summary>Creates a new InflatieEntity.InflatiePerc field instance</summary>
		public static EntityField InflatiePerc
		{
			get { return (EntityField)EntityFieldFactory.Create(InflatieFieldIndex.InflatiePerc);}
		}
		
	}
}
