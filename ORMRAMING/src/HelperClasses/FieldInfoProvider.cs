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
using System.Xml.Serialization;

using System.Reflection;

using ORMRAMING;
using ORMRAMING.FactoryClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;

using SD.LLBLGen.Pro.ORMSupportClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Singleton implementation of the FieldInfoProvider. This class is thread-safe.</summary>
	internal sealed class FieldInfoProviderSingleton
	{
		/// <summary>
		/// Assigned once in the static constructor and never replaced, so every caller of
		/// GetInstance shares one FieldInfoProviderCore and the metadata it holds.
		/// </summary>
		private static readonly IFieldInfoProvider _providerInstance;
		
		#region Class Constructor
		/// <summary>Static CTor for setting up all meta data and singleton initialization.</summary>
		static FieldInfoProviderSingleton()
		{
			// create singleton instance
			_providerInstance = new FieldInfoProviderCore();
		}
		
		/// <summary>
		/// Private, so no instance of this wrapper can be made; callers only reach the provider
		/// through the static GetInstance.
		/// </summary>
		private FieldInfoProviderSingleton()
		{
			// private ctor
		}
		#endregion

		/// <summary>Gets the singleton instance of the FieldInfoProviderCore</summary>
		/// <returns>Instance of the FieldInfoProvider.</returns>
		public static IFieldInfoProvider GetInstance()
		{
			// The runtime runs the static constructor before this field is first read, so the
			// provider returned here is already fully built, and every call returns the same
			// object.
			return _providerInstance;
		}
	}
	
	/// <summary>implementation of the IFieldInfoProvider interface</summary>
	internal class FieldInfoProviderCore : FieldInfoProviderBase
	{
		/// <summary>CTor</summary>
		internal FieldInfoProviderCore() : base()
		{
			// Running Init inside the constructor means all field metadata is registered before
			// construction finishes, so the singleton never hands out a half-filled provider.
			Init();
		}

		/// <summary>Method which initializes the FieldInfoProvider with meta data.</summary>
		private void Init()
		{
			// Sizes the provider for eleven entities, the same count as the Init calls that
			// follow; adding or removing an entity means changing this number together with that
			// list.
			this.InitClass(11);
			// Each of these calls only adds one entity's field metadata; the structures built from
			// that metadata come later, in the final step.
			InitAlgInvoerItemEntityInfos();
			InitAlgParticipantEntityInfos();
			InitFaseEntityInfos();
			InitInflatieEntityInfos();
			InitKostenGroepEntityInfos();
			InitKostenPeriodeEntityInfos();
			// Registers the KostenPost fields whose indexes KostenPostDAO relies on when it builds
			// its KostenGroep filter.
			InitKostenPostEntityInfos();
			InitRnBsettingEntityInfos();
			InitSettingAlgemeenEntityInfos();
			InitSettingFaseringEntityInfos();
			InitSettingFinancieelEntityInfos();

			// Must stay after every AddElementFieldInfo call, because it builds the per-entity
			// field structures from what has been registered. It also reads the inheritance
			// provider singleton, which creates that singleton if it has not been created yet.
			ConstructElementFieldStructures(InheritanceInfoProviderSingleton.GetInstance());
		}

		/// <summary>Inits AlgInvoerItemEntity's FieldInfo objects</summary>
		private void InitAlgInvoerItemEntityInfos()
		{
			// Arguments in order: entity name, field name, CLR type, then the primary-key,
			// foreign-key, read-only and nullable flags, the field's enum index, max length, scale
			// and precision. The read-only flag is false on every call in this file. A Guid key
			// like this one gets no length or precision.
			this.AddElementFieldInfo("AlgInvoerItemEntity", "AlgInvoerItemId", typeof(System.Guid), true, false, false, false, (int)AlgInvoerItemFieldIndex.AlgInvoerItemId, 0, 0, 0);
			// The foreign-key flag is true and the nullable flag false, so every item must carry a
			// SettingAlgemeenId.
			this.AddElementFieldInfo("AlgInvoerItemEntity", "SettingAlgemeenId", typeof(System.Guid), false, true, false, false, (int)AlgInvoerItemFieldIndex.SettingAlgemeenId, 0, 0, 0);
			this.AddElementFieldInfo("AlgInvoerItemEntity", "Sleutel", typeof(System.String), false, false, false, false, (int)AlgInvoerItemFieldIndex.Sleutel, 100, 0, 0);
			// The length 1073741823 recurs throughout this file for the longer text fields such as
			// Waarde, Adres and Opmerking. Short text fields use 100, 50 or similar values
			// instead.
			this.AddElementFieldInfo("AlgInvoerItemEntity", "Waarde", typeof(System.String), false, false, false, false, (int)AlgInvoerItemFieldIndex.Waarde, 1073741823, 0, 0);
		}
				
		/// <summary>Inits AlgParticipantEntity's FieldInfo objects</summary>
		private void InitAlgParticipantEntityInfos()
		{
			this.AddElementFieldInfo("AlgParticipantEntity", "AlgParticipantId", typeof(System.Guid), true, false, false, false, (int)AlgParticipantFieldIndex.AlgParticipantId, 0, 0, 0);
			this.AddElementFieldInfo("AlgParticipantEntity", "SettingAlgemeenId", typeof(System.Guid), false, true, false, false, (int)AlgParticipantFieldIndex.SettingAlgemeenId, 0, 0, 0);
			this.AddElementFieldInfo("AlgParticipantEntity", "Rol", typeof(System.String), false, false, false, false, (int)AlgParticipantFieldIndex.Rol, 100, 0, 0);
			this.AddElementFieldInfo("AlgParticipantEntity", "Naam", typeof(System.String), false, false, false, false, (int)AlgParticipantFieldIndex.Naam, 100, 0, 0);
			// From Cp onward the nullable flag is true, so these fields can be left empty, while
			// Rol and Naam above must have a value.
			this.AddElementFieldInfo("AlgParticipantEntity", "Cp", typeof(System.String), false, false, false, true, (int)AlgParticipantFieldIndex.Cp, 100, 0, 0);
			this.AddElementFieldInfo("AlgParticipantEntity", "Tel", typeof(System.String), false, false, false, true, (int)AlgParticipantFieldIndex.Tel, 30, 0, 0);
			this.AddElementFieldInfo("AlgParticipantEntity", "Email", typeof(System.String), false, false, false, true, (int)AlgParticipantFieldIndex.Email, 150, 0, 0);
			this.AddElementFieldInfo("AlgParticipantEntity", "Adres", typeof(System.String), false, false, false, true, (int)AlgParticipantFieldIndex.Adres, 1073741823, 0, 0);
			this.AddElementFieldInfo("AlgParticipantEntity", "Referentiecode", typeof(System.String), false, false, false, true, (int)AlgParticipantFieldIndex.Referentiecode, 1073741823, 0, 0);
			this.AddElementFieldInfo("AlgParticipantEntity", "Dossiernr", typeof(System.String), false, false, false, true, (int)AlgParticipantFieldIndex.Dossiernr, 1073741823, 0, 0);
		}
				
		/// <summary>Inits FaseEntity's FieldInfo objects</summary>
		private void InitFaseEntityInfos()
		{
			this.AddElementFieldInfo("FaseEntity", "FaseId", typeof(System.Guid), true, false, false, false, (int)FaseFieldIndex.FaseId, 0, 0, 0);
			// Required foreign key that links each Fase row to a SettingFasering row.
			this.AddElementFieldInfo("FaseEntity", "SettingFaseringId", typeof(System.Guid), false, true, false, false, (int)FaseFieldIndex.SettingFaseringId, 0, 0, 0);
			this.AddElementFieldInfo("FaseEntity", "Naam", typeof(System.String), false, false, false, false, (int)FaseFieldIndex.Naam, 100, 0, 0);
			// Int32 fields get precision 10 with no length or scale, and that holds for every
			// Int32 field in this file.
			this.AddElementFieldInfo("FaseEntity", "Duur", typeof(System.Int32), false, false, false, false, (int)FaseFieldIndex.Duur, 0, 0, 10);
			this.AddElementFieldInfo("FaseEntity", "SortNr", typeof(System.Int32), false, false, false, false, (int)FaseFieldIndex.SortNr, 0, 0, 10);
		}
				
		/// <summary>Inits InflatieEntity's FieldInfo objects</summary>
		private void InitInflatieEntityInfos()
		{
			this.AddElementFieldInfo("InflatieEntity", "InflatieId", typeof(System.Guid), true, false, false, false, (int)InflatieFieldIndex.InflatieId, 0, 0, 0);
			this.AddElementFieldInfo("InflatieEntity", "SettingFinancieelId", typeof(System.Guid), false, true, false, false, (int)InflatieFieldIndex.SettingFinancieelId, 0, 0, 0);
			this.AddElementFieldInfo("InflatieEntity", "KalJaarVanaf", typeof(System.Int32), false, false, false, false, (int)InflatieFieldIndex.KalJaarVanaf, 0, 0, 10);
			// Single fields use precision 24 with scale 0; Samenloop and Rente below follow the
			// same pattern.
			this.AddElementFieldInfo("InflatieEntity", "InflatiePerc", typeof(System.Single), false, false, false, false, (int)InflatieFieldIndex.InflatiePerc, 0, 0, 24);
		}
				
		/// <summary>Inits KostenGroepEntity's FieldInfo objects</summary>
		private void InitKostenGroepEntityInfos()
		{
			this.AddElementFieldInfo("KostenGroepEntity", "KostenGroepId", typeof(System.Guid), true, false, false, false, (int)KostenGroepFieldIndex.KostenGroepId, 0, 0, 0);
			this.AddElementFieldInfo("KostenGroepEntity", "KostenGroepType", typeof(System.Int32), false, false, false, false, (int)KostenGroepFieldIndex.KostenGroepType, 0, 0, 10);
			// Typed as Nullable<Guid> and flagged as both foreign key and nullable, so unlike most
			// key references in this file it may hold no value.
			this.AddElementFieldInfo("KostenGroepEntity", "KostenGroepParentId", typeof(System.Nullable<System.Guid>), false, true, false, true, (int)KostenGroepFieldIndex.KostenGroepParentId, 0, 0, 0);
			this.AddElementFieldInfo("KostenGroepEntity", "Naam", typeof(System.String), false, false, false, false, (int)KostenGroepFieldIndex.Naam, 100, 0, 0);
			this.AddElementFieldInfo("KostenGroepEntity", "SortNr", typeof(System.Int32), false, false, false, false, (int)KostenGroepFieldIndex.SortNr, 0, 0, 10);
			this.AddElementFieldInfo("KostenGroepEntity", "Opmerking", typeof(System.String), false, false, false, true, (int)KostenGroepFieldIndex.Opmerking, 1073741823, 0, 0);
			// Saved is a non-nullable DateTime, while Geopend below is Nullable<DateTime> with the
			// nullable flag set. On each field here the CLR type and the nullable flag agree.
			this.AddElementFieldInfo("KostenGroepEntity", "Saved", typeof(System.DateTime), false, false, false, false, (int)KostenGroepFieldIndex.Saved, 0, 0, 0);
			this.AddElementFieldInfo("KostenGroepEntity", "Geopend", typeof(System.Nullable<System.DateTime>), false, false, false, true, (int)KostenGroepFieldIndex.Geopend, 0, 0, 0);
			this.AddElementFieldInfo("KostenGroepEntity", "PasswordHash", typeof(System.String), false, false, false, true, (int)KostenGroepFieldIndex.PasswordHash, 50, 0, 0);
		}
				
		/// <summary>Inits KostenPeriodeEntity's FieldInfo objects</summary>
		private void InitKostenPeriodeEntityInfos()
		{
			this.AddElementFieldInfo("KostenPeriodeEntity", "KostenPeriodeId", typeof(System.Guid), true, false, false, false, (int)KostenPeriodeFieldIndex.KostenPeriodeId, 0, 0, 0);
			// KostenPostDAO joins KostenPost to KostenPeriode through the relation
			// KostenPeriodeEntityUsingKostenPostId, which rests on this required foreign key.
			this.AddElementFieldInfo("KostenPeriodeEntity", "KostenPostId", typeof(System.Guid), false, true, false, false, (int)KostenPeriodeFieldIndex.KostenPostId, 0, 0, 0);
			// Nullable foreign key. The two Fase-based fetches in KostenPostDAO go from
			// KostenPeriode to FaseEntity through the relation FaseEntityUsingFaseId.
			this.AddElementFieldInfo("KostenPeriodeEntity", "FaseId", typeof(System.Nullable<System.Guid>), false, true, false, true, (int)KostenPeriodeFieldIndex.FaseId, 0, 0, 0);
			this.AddElementFieldInfo("KostenPeriodeEntity", "StartjaarType", typeof(System.Int32), false, false, false, false, (int)KostenPeriodeFieldIndex.StartjaarType, 0, 0, 10);
			this.AddElementFieldInfo("KostenPeriodeEntity", "Startjaar", typeof(System.Nullable<System.Int32>), false, false, false, true, (int)KostenPeriodeFieldIndex.Startjaar, 0, 0, 10);
			this.AddElementFieldInfo("KostenPeriodeEntity", "EindJaarType", typeof(System.Int32), false, false, false, false, (int)KostenPeriodeFieldIndex.EindJaarType, 0, 0, 10);
			this.AddElementFieldInfo("KostenPeriodeEntity", "Eindjaar", typeof(System.Nullable<System.Int32>), false, false, false, true, (int)KostenPeriodeFieldIndex.Eindjaar, 0, 0, 10);
			this.AddElementFieldInfo("KostenPeriodeEntity", "FreqType", typeof(System.Int32), false, false, false, false, (int)KostenPeriodeFieldIndex.FreqType, 0, 0, 10);
			this.AddElementFieldInfo("KostenPeriodeEntity", "FreqValue", typeof(System.Nullable<System.Int32>), false, false, false, true, (int)KostenPeriodeFieldIndex.FreqValue, 0, 0, 10);
			this.AddElementFieldInfo("KostenPeriodeEntity", "BedragType", typeof(System.Int32), false, false, false, false, (int)KostenPeriodeFieldIndex.BedragType, 0, 0, 10);
			// Decimal amounts use scale 4 and precision 19. BedragEuro may be empty, while
			// NcwcalcResult below has the same scale and precision but must always have a value.
			this.AddElementFieldInfo("KostenPeriodeEntity", "BedragEuro", typeof(System.Nullable<System.Decimal>), false, false, false, true, (int)KostenPeriodeFieldIndex.BedragEuro, 0, 4, 19);
			this.AddElementFieldInfo("KostenPeriodeEntity", "BedragAantal", typeof(System.Nullable<System.Single>), false, false, false, true, (int)KostenPeriodeFieldIndex.BedragAantal, 0, 0, 24);
			this.AddElementFieldInfo("KostenPeriodeEntity", "BedragEenheid", typeof(System.String), false, false, false, true, (int)KostenPeriodeFieldIndex.BedragEenheid, 50, 0, 0);
			this.AddElementFieldInfo("KostenPeriodeEntity", "NcwcalcResult", typeof(System.Decimal), false, false, false, false, (int)KostenPeriodeFieldIndex.NcwcalcResult, 0, 4, 19);
			this.AddElementFieldInfo("KostenPeriodeEntity", "AggregatieFormule", typeof(System.String), false, false, false, true, (int)KostenPeriodeFieldIndex.AggregatieFormule, 1073741823, 0, 0);
			this.AddElementFieldInfo("KostenPeriodeEntity", "Opmerking", typeof(System.String), false, false, false, true, (int)KostenPeriodeFieldIndex.Opmerking, 1073741823, 0, 0);
			this.AddElementFieldInfo("KostenPeriodeEntity", "Saved", typeof(System.DateTime), false, false, false, false, (int)KostenPeriodeFieldIndex.Saved, 0, 0, 0);
			// KentalId is a Nullable<Guid> but is not flagged as a foreign key, so no relation in
			// this metadata rests on it.
			this.AddElementFieldInfo("KostenPeriodeEntity", "KentalId", typeof(System.Nullable<System.Guid>), false, false, false, true, (int)KostenPeriodeFieldIndex.KentalId, 0, 0, 0);
			this.AddElementFieldInfo("KostenPeriodeEntity", "KentalInfo", typeof(System.String), false, false, false, true, (int)KostenPeriodeFieldIndex.KentalInfo, 1073741823, 0, 0);
			this.AddElementFieldInfo("KostenPeriodeEntity", "KentalApplied", typeof(System.Nullable<System.DateTime>), false, false, false, true, (int)KostenPeriodeFieldIndex.KentalApplied, 0, 0, 0);
			this.AddElementFieldInfo("KostenPeriodeEntity", "NcwcalcResultType", typeof(System.Int32), false, false, false, false, (int)KostenPeriodeFieldIndex.NcwcalcResultType, 0, 0, 10);
		}
				
		/// <summary>Inits KostenPostEntity's FieldInfo objects</summary>
		private void InitKostenPostEntityInfos()
		{
			// Primary key of KostenPost. The DAO overloads of GetMulti, DeleteMulti and
			// UpdateMulti pick rows by KostenGroepId below rather than by this key.
			this.AddElementFieldInfo("KostenPostEntity", "KostenPostId", typeof(System.Guid), true, false, false, false, (int)KostenPostFieldIndex.KostenPostId, 0, 0, 0);
			// KostenPostDAO.CreateFilterUsingForeignKeys indexes its field list with
			// (int)KostenPostFieldIndex.KostenGroepId, the same index passed here. It compares
			// that field to the given KostenGroep's id for fetch, delete and update; with a null
			// group it adds no condition.
			this.AddElementFieldInfo("KostenPostEntity", "KostenGroepId", typeof(System.Guid), false, true, false, false, (int)KostenPostFieldIndex.KostenGroepId, 0, 0, 0);
			this.AddElementFieldInfo("KostenPostEntity", "Naam", typeof(System.String), false, false, false, false, (int)KostenPostFieldIndex.Naam, 100, 0, 0);
			// Boolean fields carry no length, scale or precision.
			this.AddElementFieldInfo("KostenPostEntity", "IsGefaseerd", typeof(System.Boolean), false, false, false, false, (int)KostenPostFieldIndex.IsGefaseerd, 0, 0, 0);
			this.AddElementFieldInfo("KostenPostEntity", "SortNr", typeof(System.Int32), false, false, false, false, (int)KostenPostFieldIndex.SortNr, 0, 0, 10);
			this.AddElementFieldInfo("KostenPostEntity", "Opmerking", typeof(System.String), false, false, false, true, (int)KostenPostFieldIndex.Opmerking, 1073741823, 0, 0);
			this.AddElementFieldInfo("KostenPostEntity", "KostenpostType", typeof(System.Int32), false, false, false, false, (int)KostenPostFieldIndex.KostenpostType, 0, 0, 10);
			// Ncwinvoer is a nullable decimal with scale 4 and precision 19, matching BedragEuro
			// on KostenPeriode.
			this.AddElementFieldInfo("KostenPostEntity", "Ncwinvoer", typeof(System.Nullable<System.Decimal>), false, false, false, true, (int)KostenPostFieldIndex.Ncwinvoer, 0, 4, 19);
			// Samenloop is a required Single, so unlike Ncwinvoer above it can never be left
			// empty.
			this.AddElementFieldInfo("KostenPostEntity", "Samenloop", typeof(System.Single), false, false, false, false, (int)KostenPostFieldIndex.Samenloop, 0, 0, 24);
			this.AddElementFieldInfo("KostenPostEntity", "Saved", typeof(System.DateTime), false, false, false, false, (int)KostenPostFieldIndex.Saved, 0, 0, 0);
		}
				
		/// <summary>Inits RnBsettingEntity's FieldInfo objects</summary>
		private void InitRnBsettingEntityInfos()
		{
			// The only primary key in this file that is a string rather than a Guid, limited to 50
			// characters.
			this.AddElementFieldInfo("RnBsettingEntity", "RnBkey", typeof(System.String), true, false, false, false, (int)RnBsettingFieldIndex.RnBkey, 50, 0, 0);
			this.AddElementFieldInfo("RnBsettingEntity", "RnBvalue", typeof(System.String), false, false, false, false, (int)RnBsettingFieldIndex.RnBvalue, 50, 0, 0);
		}
				
		/// <summary>Inits SettingAlgemeenEntity's FieldInfo objects</summary>
		private void InitSettingAlgemeenEntityInfos()
		{
			this.AddElementFieldInfo("SettingAlgemeenEntity", "SettingAlgemeenId", typeof(System.Guid), true, false, false, false, (int)SettingAlgemeenFieldIndex.SettingAlgemeenId, 0, 0, 0);
			// SettingAlgemeen, SettingFasering and SettingFinancieel each carry a required
			// KostenGroepId foreign key.
			this.AddElementFieldInfo("SettingAlgemeenEntity", "KostenGroepId", typeof(System.Guid), false, true, false, false, (int)SettingAlgemeenFieldIndex.KostenGroepId, 0, 0, 0);
			this.AddElementFieldInfo("SettingAlgemeenEntity", "LocatieNaam", typeof(System.String), false, false, false, true, (int)SettingAlgemeenFieldIndex.LocatieNaam, 250, 0, 0);
			this.AddElementFieldInfo("SettingAlgemeenEntity", "GlobisCode", typeof(System.String), false, false, false, true, (int)SettingAlgemeenFieldIndex.GlobisCode, 100, 0, 0);
			this.AddElementFieldInfo("SettingAlgemeenEntity", "Opmerking", typeof(System.String), false, false, false, true, (int)SettingAlgemeenFieldIndex.Opmerking, 1073741823, 0, 0);
		}
				
		/// <summary>Inits SettingFaseringEntity's FieldInfo objects</summary>
		private void InitSettingFaseringEntityInfos()
		{
			this.AddElementFieldInfo("SettingFaseringEntity", "SettingFaseringId", typeof(System.Guid), true, false, false, false, (int)SettingFaseringFieldIndex.SettingFaseringId, 0, 0, 0);
			this.AddElementFieldInfo("SettingFaseringEntity", "KostenGroepId", typeof(System.Guid), false, true, false, false, (int)SettingFaseringFieldIndex.KostenGroepId, 0, 0, 0);
			// FaseringOptie is a required Int32 with the usual precision 10.
			this.AddElementFieldInfo("SettingFaseringEntity", "FaseringOptie", typeof(System.Int32), false, false, false, false, (int)SettingFaseringFieldIndex.FaseringOptie, 0, 0, 10);
			this.AddElementFieldInfo("SettingFaseringEntity", "Opmerking", typeof(System.String), false, false, false, true, (int)SettingFaseringFieldIndex.Opmerking, 1073741823, 0, 0);
		}
				
		/// <summary>Inits SettingFinancieelEntity's FieldInfo objects</summary>
		private void InitSettingFinancieelEntityInfos()
		{
			this.AddElementFieldInfo("SettingFinancieelEntity", "SettingFinancieelId", typeof(System.Guid), true, false, false, false, (int)SettingFinancieelFieldIndex.SettingFinancieelId, 0, 0, 0);
			// Rente is a required Single with precision 24, like InflatiePerc.
			this.AddElementFieldInfo("SettingFinancieelEntity", "Rente", typeof(System.Single), false, false, false, false, (int)SettingFinancieelFieldIndex.Rente, 0, 0, 24);
			this.AddElementFieldInfo("SettingFinancieelEntity", "AanvangsjaarNcwcalc", typeof(System.Int32), false, false, false, false, (int)SettingFinancieelFieldIndex.AanvangsjaarNcwcalc, 0, 0, 10);
			// Registered third here, after Rente and AanvangsjaarNcwcalc. Each field passes its
			// own enum index rather than relying on its position in this list.
			this.AddElementFieldInfo("SettingFinancieelEntity", "KostenGroepId", typeof(System.Guid), false, true, false, false, (int)SettingFinancieelFieldIndex.KostenGroepId, 0, 0, 0);
			this.AddElementFieldInfo("SettingFinancieelEntity", "Opmerking", typeof(System.String), false, false, false, true, (int)SettingFinancieelFieldIndex.Opmerking, 1073741823, 0, 0);
			// JaarPrijspeil, a required Int32 with precision 10, is the last field of the last of
			// the eleven entities counted by InitClass.
			this.AddElementFieldInfo("SettingFinancieelEntity", "JaarPrijspeil", typeof(System.Int32), false, false, false, false, (int)SettingFinancieelFieldIndex.JaarPrijspeil, 0, 0, 10);
		}
	}
}
