using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity FaseEntity</summary>
	public class FaseFields
	{
		/// <summary>Creates a new FaseEntity.FaseId field instance</summary>
		public static EntityField FaseId
		{
			// A new field instance is made on each access.
			get { return (EntityField)EntityFieldFactory.Create(FaseFieldIndex.FaseId);}
		}

		/// <summary>Creates a new FaseEntity.SettingFaseringId field instance</summary>
		public static EntityField SettingFaseringId
		{
			// Phases hang off a phasing settings row through this foreign key.
			get { return (EntityField)EntityFieldFactory.Create(FaseFieldIndex.SettingFaseringId);}
		}

		/// <summary>Creates a new FaseEntity.Naam field instance</summary>
		public static EntityField Naam
		{
			get { return (EntityField)EntityFieldFactory.Create(FaseFieldIndex.Naam);}
		}

		/// <summary>Creates a new FaseEntity.Duur field instance</summary>
		public static EntityField Duur
		{
			get { return (EntityField)EntityFieldFactory.Create(FaseFieldIndex.Duur);}
		}

		/// <summary>Creates a new FaseEntity.SortNr field instance</summary>
		public static EntityField SortNr
		{
			// SortNr holds the order of phases within one phasing setting.
			get { return (EntityField)EntityFieldFactory.Create(FaseFieldIndex.SortNr);}
		}
		
	}
}
