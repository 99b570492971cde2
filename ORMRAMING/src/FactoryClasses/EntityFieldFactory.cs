///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.5
// Code is generated on: 
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
// Templates version: 
//////////////////////////////////////////////////////////////
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.HelperClasses;

namespace ORMRAMING.FactoryClasses
{
	/// <summary>Factory class for IEntityField instances, used in IEntityFields instances.</summary>
	public static class EntityFieldFactory
	{
		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the AlgInvoerItemEntity.</summary>
		public static IEntityField Create(AlgInvoerItemFieldIndex fieldIndex)
		{
			return Create("AlgInvoerItemEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the AlgParticipantEntity.</summary>
		public static IEntityField Create(AlgParticipantFieldIndex fieldIndex)
		{
			return Create("AlgParticipantEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the FaseEntity.</summary>
		public static IEntityField Create(FaseFieldIndex fieldIndex)
		{
			return Create("FaseEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the InflatieEntity.</summary>
		public static IEntityField Create(InflatieFieldIndex fieldIndex)
		{
			return Create("InflatieEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the KostenGroepEntity.</summary>
		public static IEntityField Create(KostenGroepFieldIndex fieldIndex)
		{
			return Create("KostenGroepEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the KostenPeriodeEntity.</summary>
		public static IEntityField Create(KostenPeriodeFieldIndex fieldIndex)
		{
			return Create("KostenPeriodeEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the KostenPostEntity.</summary>
		public static IEntityField Create(KostenPostFieldIndex fieldIndex)
		{
			return Create("KostenPostEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the RnBsettingEntity.</summary>
		public static IEntityField Create(RnBsettingFieldIndex fieldIndex)
		{
			return Create("RnBsettingEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the SettingAlgemeenEntity.</summary>
		public static IEntityField Create(SettingAlgemeenFieldIndex fieldIndex)
		{
			return Create("SettingAlgemeenEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the SettingFaseringEntity.</summary>
		public static IEntityField Create(SettingFaseringFieldIndex fieldIndex)
		{
			return Create("SettingFaseringEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the SettingFinancieelEntity.</summary>
		public static IEntityField Create(SettingFinancieelFieldIndex fieldIndex)
		{
			return Create("SettingFinancieelEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance, which represents the field with the index specified of the element specified.</summary>
		private static IEntityField Create(string elementName, int fieldIndex)
		{
			return new EntityField(FieldInfoProviderSingleton.GetInstance().GetFieldInfo(elementName, fieldIndex), PersistenceInfoProviderSingleton.GetInstance().GetFieldPersistenceInfo(elementName, fieldIndex));
		}
	}
}
