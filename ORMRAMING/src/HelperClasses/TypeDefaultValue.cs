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

namespace ORMRAMING.HelperClasses
{
	/// <summary>Gives per .NET type the default value a property returns when its field is null.</summary>
	[Serializable]
	public class TypeDefaultValue : ITypeDefaultValue
	{
		/// <summary>Returns a default value for the type specified</summary>
		public object DefaultValue(Type defaultValueType)
		{
			return TypeDefaultValue.GetDefaultValue(defaultValueType);
		}

		/// <summary>Returns a default value for the type specified</summary>
		public static object GetDefaultValue(Type defaultValueType)
		{
			object valueToReturn = null;
			switch(Type.GetTypeCode(defaultValueType))
			{
				case TypeCode.String:
					valueToReturn = string.Empty;
					break;
				case TypeCode.Boolean:
					valueToReturn = false;
					break;
				case TypeCode.DateTime:
					valueToReturn = DateTime.MinValue;
					break;
				case TypeCode.Decimal:
					valueToReturn = 0.0M;
					break;
				case TypeCode.Int32:
					valueToReturn = (Int32)0;
					break;
				case TypeCode.Single:
					valueToReturn = 0.0f;
					break;
				case TypeCode.Object:
					if(defaultValueType == typeof(Guid))
					{
						valueToReturn = Guid.Empty;
					}
					break;
			}
			return valueToReturn;
		}
	}
}
