using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity SettingAlgemeenEntity</summary>
	public class SettingAlgemeenFields
	{
		/// <summary>Creates a new SettingAlgemeenEntity.SettingAlgemeenId field instance</summary>
		public static EntityField SettingAlgemeenId
		{
			// This primary key is the one input items and participants point to.
			get { return (EntityField)EntityFieldFactory.Create(SettingAlgemeenFieldIndex.SettingAlgemeenId);}
		}

		/// <summary>Creates a new SettingAlgemeenEntity.KostenGroepId field instance</summary>
		public static EntityField KostenGroepId
		{
			// This is the foreign key used by SettingAlgemeenEntityUsingKostenGroepId in
			// KostenGroepRelations.
			get { return (EntityField)EntityFieldFactory.Create(SettingAlgemeenFieldIndex.KostenGroepId);}
		}

		/// <summary>Creates a new SettingAlgemeenEntity.LocatieNaam field instance</summary>
		public static EntityField LocatieNaam
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingAlgemeenFieldIndex.LocatieNaam);}
		}

		/// <summary>Creates a new SettingAlgemeenEntity.GlobisCode field instance</summary>
		public static EntityField GlobisCode
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingAlgemeenFieldIndex.GlobisCode);}
		}

		/// <summary>Creates a new SettingAlgemeenEntity.Opmerking field instance</summary>
		public static EntityField Opmerking
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingAlgemeenFieldIndex.Opmerking);}
		}
		
	}
}
