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

namespace ORMRAMING.HelperClasses
{
	/// <summary>
	/// singleton implementation of the PersistenceInfoProvider for the datasource defined in this assembly.</summary>
	internal sealed class PersistenceInfoProviderSingleton
	{
		#region Class Member Declarations
		private static readonly IPersistenceInfoProvider _providerInstance;
		#endregion

		/// <summary> private CTor </summary>
		private PersistenceInfoProviderSingleton()
		{
		}

		static PersistenceInfoProviderSingleton()
		{
			_providerInstance = new PersistenceInfoProviderCore();
		}

		/// <summary>singleton implementation of the PersistenceInfoProvider for the datasource defined in this assembly.</summary>
		public static IPersistenceInfoProvider GetInstance()
		{
			return _providerInstance;
		}
	}
}
