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

		/// <summary>Creates a new SettingFinancieelEntity.Rente field instance</summary>
		public static EntityField Rente
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFinancieelFieldIndex.Rente);}
		}

		/// <summary>Creates a new SettingFinancieelEntity.AanvangsjaarNcwcalc field instance</summary>
		public static EntityField AanvangsjaarNcwcalc
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFinancieelFieldIndex.AanvangsjaarNcwcalc);}
		}

		/// <summary>Creates a new SettingFinancieelEntity.KostenGroepId field instance</summary>
		public static EntityField KostenGroepId
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFinancieelFieldIndex.KostenGroepId);}
		}

		/// <summary>Creates a new SettingFinancieelEntity.Opmerking field instance</summary>
		public static EntityField Opmerking
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFinancieelFieldIndex.Opmerking);}
		}

		/// <summary>Creates a new SettingFinancieelEntity.JaarPrijspeil field instance</summary>
		public static EntityField JaarPrijspeil
		{
			get { return (EntityField)EntityFieldFactory.Create(SettingFinancieelFieldIndex.JaarPrijspeil);}
		}
		
	}
}
