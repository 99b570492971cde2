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

		/// <summary>Creates a new SettingFaseringEntity.FaseringOptie field instance</summary>
		public static EntityField FaseringOptie
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFaseringFieldIndex.FaseringOptie);}
		}

		/// <summary>Creates a new SettingFaseringEntity.Opmerking field instance</summary>
		public static EntityField Opmerking
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFaseringFieldIndex.Opmerking);}
		}
		
	}
}
