using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.FactoryClasses;

namespace ORMKENTALLEN.HelperClasses
{
	/// <summary>Singleton implementation of the InheritanceInfoProvider. This class uses lazy initialization.</summary>
	public sealed class InheritanceInfoProviderSingleton
	{
		// the singleton instance
		private static readonly IInheritanceInfoProvider _providerInstance;

		/// <summary>Private CTor for singleton usage</summary>
		private InheritanceInfoProviderSingleton()
		{
		}

		/// <summary>Dedicated initializer to make sure threadsafe static initialization is really lazy.</summary>
		static InheritanceInfoProviderSingleton()
		{
			// The static constructor runs once per AppDomain under the runtime's
			// type-initialization lock, so every caller, including ResultsetFields and the
			// relation properties, shares this one provider instance.
			_providerInstance = new InheritanceInfoProviderCore();
		}

		/// <summary>Gets the singleton instance of the InheritanceInfoProviderCore</summary>
		/// <returns>Instance of the InheritanceInfoProvider.</returns>
		public static IInheritanceInfoProvider GetInstance()
		{ 
			// Never null after type initialization; a failure in the core constructor surfaces as
			// TypeInitializationException.
			return _providerInstance;
		}
	}
}
