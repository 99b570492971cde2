using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity SettingFinancieelEntity</summary>
	public class SettingFinancieelFields
	{
		/// <summary>Creates a new SettingFinancieelEntity.SettingFinancieelId field instance</summary>
		public static EntityField SettingFinancieelId
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFinancieelFieldIndex.SettingFinancieelId);}
		}

		/// <summary>Creates a new SettingFinancieelEntity.KostenGroepId field instance</summary>
		public static EntityField KostenGroepId
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFinancieelFieldIndex.KostenGroepId);}
		}
		
	}
}
