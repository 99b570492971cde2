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
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.EntityClasses;
using ORMRAMING.HelperClasses;

namespace ORMRAMING.FactoryClasses
{
	/// <summary>Factory to create new, empty AlgInvoerItemEntity objects.</summary>
	[Serializable]
	public class AlgInvoerItemEntityFactory : EntityFactoryBase<AlgInvoerItemEntity>
	{
		/// <summary>CTor</summary>
		public AlgInvoerItemEntityFactory() : base("AlgInvoerItemEntity", ORMRAMING.EntityType.AlgInvoerItemEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty AlgParticipantEntity objects.</summary>
	[Serializable]
	public class AlgParticipantEntityFactory : EntityFactoryBase<AlgParticipantEntity>
	{
		/// <summary>CTor</summary>
		public AlgParticipantEntityFactory() : base("AlgParticipantEntity", ORMRAMING.EntityType.AlgParticipantEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty FaseEntity objects.</summary>
	[Serializable]
	public class FaseEntityFactory : EntityFactoryBase<FaseEntity>
	{
		/// <summary>CTor</summary>
		public FaseEntityFactory() : base("FaseEntity", ORMRAMING.EntityType.FaseEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty InflatieEntity objects.</summary>
	[Serializable]
	public class InflatieEntityFactory : EntityFactoryBase<InflatieEntity>
	{
		/// <summary>CTor</summary>
		public InflatieEntityFactory() : base("InflatieEntity", ORMRAMING.EntityType.InflatieEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty KostenGroepEntity objects.</summary>
	[Serializable]
	public class KostenGroepEntityFactory : EntityFactoryBase<KostenGroepEntity>
	{
		/// <summary>CTor</summary>
		public KostenGroepEntityFactory() : base("KostenGroepEntity", ORMRAMING.EntityType.KostenGroepEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty KostenPeriodeEntity objects.</summary>
	[Serializable]
	public class KostenPeriodeEntityFactory : EntityFactoryBase<KostenPeriodeEntity>
	{
		/// <summary>CTor</summary>
		public KostenPeriodeEntityFactory() : base("KostenPeriodeEntity", ORMRAMING.EntityType.KostenPeriodeEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty KostenPostEntity objects.</summary>
	[Serializable]
	public class KostenPostEntityFactory : EntityFactoryBase<KostenPostEntity>
	{
		/// <summary>CTor</summary>
		public KostenPostEntityFactory() : base("KostenPostEntity", ORMRAMING.EntityType.KostenPostEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty RnBsettingEntity objects.</summary>
	[Serializable]
	public class RnBsettingEntityFactory : EntityFactoryBase<RnBsettingEntity>
	{
		/// <summary>CTor</summary>
		public RnBsettingEntityFactory() : base("RnBsettingEntity", ORMRAMING.EntityType.RnBsettingEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty SettingAlgemeenEntity objects.</summary>
	[Serializable]
	public class SettingAlgemeenEntityFactory : EntityFactoryBase<SettingAlgemeenEntity>
	{
		/// <summary>CTor</summary>
		public SettingAlgemeenEntityFactory() : base("SettingAlgemeenEntity", ORMRAMING.EntityType.SettingAlgemeenEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty SettingFaseringEntity objects.</summary>
	[Serializable]
	public class SettingFaseringEntityFactory : EntityFactoryBase<SettingFaseringEntity>
	{
		/// <summary>CTor</summary>
		public SettingFaseringEntityFactory() : base("SettingFaseringEntity", ORMRAMING.EntityType.SettingFaseringEntity)
		{
		}
	}

	/// <summary>Factory to create new, empty SettingFinancieelEntity objects.</summary>
	[Serializable]
	public class SettingFinancieelEntityFactory : EntityFactoryBase<SettingFinancieelEntity>
	{
		/// <summary>CTor</summary>
		public SettingFinancieelEntityFactory() : base("SettingFinancieelEntity", ORMRAMING.EntityType.SettingFinancieelEntity)
		{
		}
	}
}
