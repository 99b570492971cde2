using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity SettingFaseringEntity</summary>
	public class SettingFaseringFields
	{
		/// <summary>Creates a new SettingFaseringEntity.SettingFaseringId field instance</summary>
		public static EntityField SettingFaseringId
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFaseringFieldIndex.SettingFaseringId);}
		}

		/// <summary>Creates a new SettingFaseringEntity.KostenGroepId field instance</summary>
		public static EntityField KostenGroepId
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFaseringFieldIndex.KostenGroepId);}
		}
		
	}
}
