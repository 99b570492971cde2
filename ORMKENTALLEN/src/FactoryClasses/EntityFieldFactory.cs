///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.1
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
///////////////////////////////////////////////////////////////
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.HelperClasses;

namespace ORMKENTALLEN.FactoryClasses
{
	/// <summary>Factory class for IEntityField instances, used in IEntityFields instances.</summary>
	public static class EntityFieldFactory
	{
		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the KentalEntity.</summary>
		public static IEntityField Create(KentalFieldIndex fieldIndex)
		{
			return Create("KentalEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance for usage in the EntityFields object for the KentalGroepEntity.</summary>
		public static IEntityField Create(KentalGroepFieldIndex fieldIndex)
		{
			return Create("KentalGroepEntity", (int)fieldIndex);
		}

		/// <summary>Creates a new IEntityField instance, which represents the field with the index specified of the element specified.</summary>
		private static IEntityField Create(string elementName, int fieldIndex)
		{
			return new EntityField(FieldInfoProviderSingleton.GetInstance().GetFieldInfo(elementName, fieldIndex), PersistenceInfoProviderSingleton.GetInstance().GetFieldPersistenceInfo(elementName, fieldIndex));
		}
	}
}
