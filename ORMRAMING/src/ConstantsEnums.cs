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

namespace ORMRAMING
{
	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: AlgInvoerItem.</summary>
	public enum AlgInvoerItemFieldIndex
	{
		AlgInvoerItemId, SettingAlgemeenId, Sleutel, Waarde
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: AlgParticipant.</summary>
	public enum AlgParticipantFieldIndex
	{
		AlgParticipantId, SettingAlgemeenId, Rol, Naam, Cp, Tel, Email, Adres, Referentiecode, Dossiernr
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: Fase.</summary>
	public enum FaseFieldIndex
	{
		FaseId, SettingFaseringId, Naam, Duur, SortNr
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: Inflatie.</summary>
	public enum InflatieFieldIndex
	{
		InflatieId, SettingFinancieelId, KalJaarVanaf, InflatiePerc
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: KostenGroep.</summary>
	public enum KostenGroepFieldIndex
	{
		KostenGroepId, KostenGroepType, KostenGroepParentId, Naam, SortNr, Opmerking, Saved, Geopend, PasswordHash
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: KostenPeriode.</summary>
	public enum KostenPeriodeFieldIndex
	{
		KostenPeriodeId, KostenPostId, FaseId, StartjaarType, Startjaar, EindJaarType, Eindjaar, FreqType, FreqValue, BedragType,
		BedragEuro, BedragAantal, BedragEenheid, NcwcalcResult, AggregatieFormule, Opmerking, Saved, KentalId, KentalInfo, KentalApplied,
		NcwcalcResultType
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: KostenPost.</summary>
	public enum KostenPostFieldIndex
	{
		KostenPostId, KostenGroepId, Naam, IsGefaseerd, SortNr, Opmerking, KostenpostType, Ncwinvoer, Samenloop, Saved
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: SettingAlgemeen.</summary>
	public enum SettingAlgemeenFieldIndex
	{
		SettingAlgemeenId, KostenGroepId, LocatieNaam, GlobisCode, Opmerking
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: SettingFasering.</summary>
	public enum SettingFaseringFieldIndex
	{
		SettingFaseringId, KostenGroepId, FaseringOptie, Opmerking
	}

	/// <summary>Index enum to fast-access EntityFields in the IEntityFields collection for the entity: SettingFinancieel.</summary>
	public enum SettingFinancieelFieldIndex
	{
		SettingFinancieelId, Rente, AanvangsjaarNcwcalc, KostenGroepId, Opmerking, JaarPrijspeil
	}

	/// <summary>Enum definition for all the entity types defined in this namespace. Used by the entityfields factory.</summary>
	public enum EntityType
	{
		AlgInvoerItemEntity, AlgParticipantEntity, FaseEntity, InflatieEntity, KostenGroepEntity, KostenPeriodeEntity,
		KostenPostEntity, RnBsettingEntity, SettingAlgemeenEntity, SettingFaseringEntity, SettingFinancieelEntity
	}
}
