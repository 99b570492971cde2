///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.5
// Code is generated on: 
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
// Templates version: 
//////////////////////////////////////////////////////////////
using System;
using System.Data;
using SD.LLBLGen.Pro.ORMSupportClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>
	/// Singleton implementation of the PersistenceInfoProvider which provides the PersistenceInfoObjects for Elements located in this
	/// assembly.
	/// </summary>
	internal class PersistenceInfoProviderCore : PersistenceInfoProviderBase
	{
		/// <summary>CTor</summary>
		internal PersistenceInfoProviderCore() : base()
		{
			// The mappings are filled in here in the constructor, so an instance is complete
			// before it can be asked for persistence info by element name and field index, as
			// EntityFieldFactory.Create does with the same strings and int casts of the FieldIndex
			// enums.
			Init();
		}

		/// <summary>Initializes this instance</summary>
		private void Init()
		{
			// The count 11 given to InitClass equals the eleven Init...Mappings calls below, and
			// InitClass runs ahead of them all; adding or removing an entity means changing this
			// number as well as the list of calls.
			this.InitClass(11);
			InitAlgInvoerItemEntityMappings();
			InitAlgParticipantEntityMappings();
			InitFaseEntityMappings();
			InitInflatieEntityMappings();
			InitKostenGroepEntityMappings();
			InitKostenPeriodeEntityMappings();
			InitKostenPostEntityMappings();
			InitRnBsettingEntityMappings();
			InitSettingAlgemeenEntityMappings();
			InitSettingFaseringEntityMappings();
			InitSettingFinancieelEntityMappings();
		}

		/// <summary>Inits AlgInvoerItemEntity's mappings</summary>
		private void InitAlgInvoerItemEntityMappings()
		{
			// AddElementMapping takes the entity name, the catalog "RnBRamingen", the schema
			// "dbo", the table name and the field count; here the 4 matches the field indexes 0 to
			// 3 below, and the entity name must match the string used in EntityFieldFactory and
			// AlgInvoerItemEntityFactory.
			this.AddElementMapping("AlgInvoerItemEntity", @"RnBRamingen", @"dbo", "AlgInvoerItem", 4);
			// After the column name the arguments are, in order: nullable flag, SqlDbType, maximum
			// length, scale, precision, identity flag, sequence name, type converter, .NET type
			// and field index. No column in this file has the identity flag set, so no key value
			// is read back as an identity.
			this.AddElementFieldMapping("AlgInvoerItemEntity", "AlgInvoerItemId", "AlgInvoerItem_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			// SettingAlgemeen_ID is the same column name as the key of the SettingAlgemeen mapping
			// further down, and here it is required.
			this.AddElementFieldMapping("AlgInvoerItemEntity", "SettingAlgemeenId", "SettingAlgemeen_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 1);
			this.AddElementFieldMapping("AlgInvoerItemEntity", "Sleutel", "Sleutel", false, SqlDbType.NVarChar, 100, 0, 0, false, "", null, typeof(System.String), 2);
			// 1073741823 is 2^30 − 1, the largest NText length, and it is the length given to
			// every NText column in this file.
			this.AddElementFieldMapping("AlgInvoerItemEntity", "Waarde", "Waarde", false, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 3);
		}

		/// <summary>Inits AlgParticipantEntity's mappings</summary>
		private void InitAlgParticipantEntityMappings()
		{
			// Ten fields, indexes 0 to 9: the first four are required and the other six are
			// nullable.
			this.AddElementMapping("AlgParticipantEntity", @"RnBRamingen", @"dbo", "AlgParticipant", 10);
			this.AddElementFieldMapping("AlgParticipantEntity", "AlgParticipantId", "AlgParticipant_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("AlgParticipantEntity", "SettingAlgemeenId", "SettingAlgemeen_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 1);
			this.AddElementFieldMapping("AlgParticipantEntity", "Rol", "Rol", false, SqlDbType.NVarChar, 100, 0, 0, false, "", null, typeof(System.String), 2);
			this.AddElementFieldMapping("AlgParticipantEntity", "Naam", "Naam", false, SqlDbType.NVarChar, 100, 0, 0, false, "", null, typeof(System.String), 3);
			this.AddElementFieldMapping("AlgParticipantEntity", "Cp", "Cp", true, SqlDbType.NVarChar, 100, 0, 0, false, "", null, typeof(System.String), 4);
			// Lengths differ per column: Tel allows 30 characters, Cp 100 and Email 150.
			this.AddElementFieldMapping("AlgParticipantEntity", "Tel", "Tel", true, SqlDbType.NVarChar, 30, 0, 0, false, "", null, typeof(System.String), 5);
			this.AddElementFieldMapping("AlgParticipantEntity", "Email", "Email", true, SqlDbType.NVarChar, 150, 0, 0, false, "", null, typeof(System.String), 6);
			this.AddElementFieldMapping("AlgParticipantEntity", "Adres", "Adres", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 7);
			this.AddElementFieldMapping("AlgParticipantEntity", "Referentiecode", "Referentiecode", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 8);
			this.AddElementFieldMapping("AlgParticipantEntity", "Dossiernr", "Dossiernr", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 9);
		}

		/// <summary>Inits FaseEntity's mappings</summary>
		private void InitFaseEntityMappings()
		{
			// Five fields; SettingFasering_ID has the same column name as the key of the
			// SettingFasering mapping.
			this.AddElementMapping("FaseEntity", @"RnBRamingen", @"dbo", "Fase", 5);
			this.AddElementFieldMapping("FaseEntity", "FaseId", "Fase_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("FaseEntity", "SettingFaseringId", "SettingFasering_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 1);
			this.AddElementFieldMapping("FaseEntity", "Naam", "Naam", false, SqlDbType.NVarChar, 100, 0, 0, false, "", null, typeof(System.String), 2);
			// For Int columns the precision is 10, the digit count of a 32-bit integer, and the
			// scale is 0; Duur and SortNr are both required.
			this.AddElementFieldMapping("FaseEntity", "Duur", "Duur", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 3);
			this.AddElementFieldMapping("FaseEntity", "SortNr", "SortNr", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 4);
		}

		/// <summary>Inits InflatieEntity's mappings</summary>
		private void InitInflatieEntityMappings()
		{
			// Four fields, indexes 0 to 3, with SettingFinancieel_ID named like the
			// SettingFinancieel key.
			this.AddElementMapping("InflatieEntity", @"RnBRamingen", @"dbo", "Inflatie", 4);
			this.AddElementFieldMapping("InflatieEntity", "InflatieId", "Inflatie_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("InflatieEntity", "SettingFinancieelId", "SettingFinancieel_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 1);
			this.AddElementFieldMapping("InflatieEntity", "KalJaarVanaf", "KalJaarVanaf", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 2);
			// A Real column has precision 24 and maps to System.Single, so a value such as 2.1 is
			// stored as the nearest single-precision float, not exactly.
			this.AddElementFieldMapping("InflatieEntity", "InflatiePerc", "InflatiePerc", false, SqlDbType.Real, 0, 0, 24, false, "", null, typeof(System.Single), 3);
		}

		/// <summary>Inits KostenGroepEntity's mappings</summary>
		private void InitKostenGroepEntityMappings()
		{
			// Nine fields, indexes 0 to 8.
			this.AddElementMapping("KostenGroepEntity", @"RnBRamingen", @"dbo", "KostenGroep", 9);
			this.AddElementFieldMapping("KostenGroepEntity", "KostenGroepId", "KostenGroep_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("KostenGroepEntity", "KostenGroepType", "KostenGroepType", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 1);
			// KostenGroepParentId is the only nullable Guid in this mapping, so a row can lack a
			// value here while KostenGroepId is always required.
			this.AddElementFieldMapping("KostenGroepEntity", "KostenGroepParentId", "KostenGroepParent_ID", true, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 2);
			this.AddElementFieldMapping("KostenGroepEntity", "Naam", "Naam", false, SqlDbType.NVarChar, 100, 0, 0, false, "", null, typeof(System.String), 3);
			this.AddElementFieldMapping("KostenGroepEntity", "SortNr", "SortNr", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 4);
			this.AddElementFieldMapping("KostenGroepEntity", "Opmerking", "Opmerking", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 5);
			// Saved is a required DateTime; Geopend at the next index is the nullable one.
			this.AddElementFieldMapping("KostenGroepEntity", "Saved", "Saved", false, SqlDbType.DateTime, 0, 0, 0, false, "", null, typeof(System.DateTime), 6);
			this.AddElementFieldMapping("KostenGroepEntity", "Geopend", "Geopend", true, SqlDbType.DateTime, 0, 0, 0, false, "", null, typeof(System.DateTime), 7);
			this.AddElementFieldMapping("KostenGroepEntity", "PasswordHash", "PasswordHash", true, SqlDbType.NVarChar, 50, 0, 0, false, "", null, typeof(System.String), 8);
		}

		/// <summary>Inits KostenPeriodeEntity's mappings</summary>
		private void InitKostenPeriodeEntityMappings()
		{
			// Twenty-one fields, indexes 0 to 20, the largest entity here; a new field would take
			// index 21 and this count would become 22.
			this.AddElementMapping("KostenPeriodeEntity", @"RnBRamingen", @"dbo", "KostenPeriode", 21);
			this.AddElementFieldMapping("KostenPeriodeEntity", "KostenPeriodeId", "KostenPeriode_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("KostenPeriodeEntity", "KostenPostId", "KostenPost_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 1);
			// FaseId is nullable while KostenPostId is required, so a row always has a
			// KostenPost_ID value but not always a Fase_ID value.
			this.AddElementFieldMapping("KostenPeriodeEntity", "FaseId", "Fase_ID", true, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 2);
			// Each ...Type column in this entity is required while the values next to it are
			// nullable: StartjaarType with Startjaar, EindJaarType with Eindjaar, FreqType with
			// FreqValue, and BedragType with BedragEuro, BedragAantal and BedragEenheid.
			this.AddElementFieldMapping("KostenPeriodeEntity", "StartjaarType", "StartjaarType", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 3);
			this.AddElementFieldMapping("KostenPeriodeEntity", "Startjaar", "Startjaar", true, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 4);
			this.AddElementFieldMapping("KostenPeriodeEntity", "EindJaarType", "EindJaarType", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 5);
			this.AddElementFieldMapping("KostenPeriodeEntity", "Eindjaar", "Eindjaar", true, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 6);
			this.AddElementFieldMapping("KostenPeriodeEntity", "FreqType", "FreqType", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 7);
			this.AddElementFieldMapping("KostenPeriodeEntity", "FreqValue", "FreqValue", true, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 8);
			this.AddElementFieldMapping("KostenPeriodeEntity", "BedragType", "BedragType", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 9);
			// Money has precision 19 and scale 4 and maps to System.Decimal, so an amount like
			// 1234.5678 keeps its four decimals exactly.
			this.AddElementFieldMapping("KostenPeriodeEntity", "BedragEuro", "BedragEuro", true, SqlDbType.Money, 0, 4, 19, false, "", null, typeof(System.Decimal), 10);
			this.AddElementFieldMapping("KostenPeriodeEntity", "BedragAantal", "BedragAantal", true, SqlDbType.Real, 0, 0, 24, false, "", null, typeof(System.Single), 11);
			this.AddElementFieldMapping("KostenPeriodeEntity", "BedragEenheid", "BedragEenheid", true, SqlDbType.NVarChar, 50, 0, 0, false, "", null, typeof(System.String), 12);
			// The field name NcwcalcResult and the column NCWcalcResult differ only in letter
			// case; code uses the field name and SQL uses the column name. Unlike BedragEuro, this
			// Money value is required.
			this.AddElementFieldMapping("KostenPeriodeEntity", "NcwcalcResult", "NCWcalcResult", false, SqlDbType.Money, 0, 4, 19, false, "", null, typeof(System.Decimal), 13);
			this.AddElementFieldMapping("KostenPeriodeEntity", "AggregatieFormule", "AggregatieFormule", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 14);
			this.AddElementFieldMapping("KostenPeriodeEntity", "Opmerking", "Opmerking", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 15);
			this.AddElementFieldMapping("KostenPeriodeEntity", "Saved", "Saved", false, SqlDbType.DateTime, 0, 0, 0, false, "", null, typeof(System.DateTime), 16);
			// Kental_ID is a nullable Guid; KentalInfo and KentalApplied after it are nullable as
			// well.
			this.AddElementFieldMapping("KostenPeriodeEntity", "KentalId", "Kental_ID", true, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 17);
			this.AddElementFieldMapping("KostenPeriodeEntity", "KentalInfo", "KentalInfo", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 18);
			this.AddElementFieldMapping("KostenPeriodeEntity", "KentalApplied", "KentalApplied", true, SqlDbType.DateTime, 0, 0, 0, false, "", null, typeof(System.DateTime), 19);
			// NcwcalcResultType sits at index 20, after the Kental fields, not next to
			// NcwcalcResult at 13; indexes follow this order, not a grouping by meaning.
			this.AddElementFieldMapping("KostenPeriodeEntity", "NcwcalcResultType", "NCWcalcResultType", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 20);
		}

		/// <summary>Inits KostenPostEntity's mappings</summary>
		private void InitKostenPostEntityMappings()
		{
			// Ten fields, indexes 0 to 9.
			this.AddElementMapping("KostenPostEntity", @"RnBRamingen", @"dbo", "KostenPost", 10);
			this.AddElementFieldMapping("KostenPostEntity", "KostenPostId", "KostenPost_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("KostenPostEntity", "KostenGroepId", "KostenGroep_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 1);
			this.AddElementFieldMapping("KostenPostEntity", "Naam", "Naam", false, SqlDbType.NVarChar, 100, 0, 0, false, "", null, typeof(System.String), 2);
			// Bit maps to System.Boolean, and IsGefaseerd is required.
			this.AddElementFieldMapping("KostenPostEntity", "IsGefaseerd", "IsGefaseerd", false, SqlDbType.Bit, 0, 0, 0, false, "", null, typeof(System.Boolean), 3);
			this.AddElementFieldMapping("KostenPostEntity", "SortNr", "SortNr", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 4);
			this.AddElementFieldMapping("KostenPostEntity", "Opmerking", "Opmerking", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 5);
			this.AddElementFieldMapping("KostenPostEntity", "KostenpostType", "KostenpostType", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 6);
			// Ncwinvoer maps to column NCWinvoer, again differing only in case, and is a nullable
			// Money value.
			this.AddElementFieldMapping("KostenPostEntity", "Ncwinvoer", "NCWinvoer", true, SqlDbType.Money, 0, 4, 19, false, "", null, typeof(System.Decimal), 7);
			// Samenloop is a required Real, held as System.Single.
			this.AddElementFieldMapping("KostenPostEntity", "Samenloop", "Samenloop", false, SqlDbType.Real, 0, 0, 24, false, "", null, typeof(System.Single), 8);
			this.AddElementFieldMapping("KostenPostEntity", "Saved", "Saved", false, SqlDbType.DateTime, 0, 0, 0, false, "", null, typeof(System.DateTime), 9);
		}

		/// <summary>Inits RnBsettingEntity's mappings</summary>
		private void InitRnBsettingEntityMappings()
		{
			// Two fields only and no Guid column: both are required NVarChar(50) values.
			this.AddElementMapping("RnBsettingEntity", @"RnBRamingen", @"dbo", "RnBSetting", 2);
			// Field RnBkey maps to column RnBKey and RnBvalue to RnBValue; the case differs
			// between field and column.
			this.AddElementFieldMapping("RnBsettingEntity", "RnBkey", "RnBKey", false, SqlDbType.NVarChar, 50, 0, 0, false, "", null, typeof(System.String), 0);
			this.AddElementFieldMapping("RnBsettingEntity", "RnBvalue", "RnBValue", false, SqlDbType.NVarChar, 50, 0, 0, false, "", null, typeof(System.String), 1);
		}

		/// <summary>Inits SettingAlgemeenEntity's mappings</summary>
		private void InitSettingAlgemeenEntityMappings()
		{
			// Five fields, indexes 0 to 4.
			this.AddElementMapping("SettingAlgemeenEntity", @"RnBRamingen", @"dbo", "SettingAlgemeen", 5);
			this.AddElementFieldMapping("SettingAlgemeenEntity", "SettingAlgemeenId", "SettingAlgemeen_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("SettingAlgemeenEntity", "KostenGroepId", "KostenGroep_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 1);
			// LocatieNaam allows 250 characters, the longest NVarChar length in this file.
			this.AddElementFieldMapping("SettingAlgemeenEntity", "LocatieNaam", "LocatieNaam", true, SqlDbType.NVarChar, 250, 0, 0, false, "", null, typeof(System.String), 2);
			this.AddElementFieldMapping("SettingAlgemeenEntity", "GlobisCode", "GlobisCode", true, SqlDbType.NVarChar, 100, 0, 0, false, "", null, typeof(System.String), 3);
			this.AddElementFieldMapping("SettingAlgemeenEntity", "Opmerking", "Opmerking", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 4);
		}

		/// <summary>Inits SettingFaseringEntity's mappings</summary>
		private void InitSettingFaseringEntityMappings()
		{
			// Four fields, indexes 0 to 3.
			this.AddElementMapping("SettingFaseringEntity", @"RnBRamingen", @"dbo", "SettingFasering", 4);
			this.AddElementFieldMapping("SettingFaseringEntity", "SettingFaseringId", "SettingFasering_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("SettingFaseringEntity", "KostenGroepId", "KostenGroep_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 1);
			// FaseringOptie is a required Int.
			this.AddElementFieldMapping("SettingFaseringEntity", "FaseringOptie", "FaseringOptie", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 2);
			this.AddElementFieldMapping("SettingFaseringEntity", "Opmerking", "Opmerking", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 3);
		}

		/// <summary>Inits SettingFinancieelEntity's mappings</summary>
		private void InitSettingFinancieelEntityMappings()
		{
			// Six fields, indexes 0 to 5.
			this.AddElementMapping("SettingFinancieelEntity", @"RnBRamingen", @"dbo", "SettingFinancieel", 6);
			this.AddElementFieldMapping("SettingFinancieelEntity", "SettingFinancieelId", "SettingFinancieel_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 0);
			this.AddElementFieldMapping("SettingFinancieelEntity", "Rente", "Rente", false, SqlDbType.Real, 0, 0, 24, false, "", null, typeof(System.Single), 1);
			// AanvangsjaarNcwcalc maps to column AanvangsjaarNCWcalc, differing in case.
			this.AddElementFieldMapping("SettingFinancieelEntity", "AanvangsjaarNcwcalc", "AanvangsjaarNCWcalc", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 2);
			// KostenGroepId is at index 3 here but at index 1 in SettingAlgemeen and
			// SettingFasering; each index must match that entity's own FieldIndex enum, not a
			// shared layout.
			this.AddElementFieldMapping("SettingFinancieelEntity", "KostenGroepId", "KostenGroep_ID", false, SqlDbType.UniqueIdentifier, 0, 0, 0, false, "", null, typeof(System.Guid), 3);
			this.AddElementFieldMapping("SettingFinancieelEntity", "Opmerking", "Opmerking", true, SqlDbType.NText, 1073741823, 0, 0, false, "", null, typeof(System.String), 4);
			// JaarPrijspeil comes last at index 5, after Opmerking, and is a required Int.
			this.AddElementFieldMapping("SettingFinancieelEntity", "JaarPrijspeil", "JaarPrijspeil", false, SqlDbType.Int, 0, 0, 10, false, "", null, typeof(System.Int32), 5);
		}
	}
}
