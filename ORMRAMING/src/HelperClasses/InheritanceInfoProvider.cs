///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.5
// Code is generated on: 
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
// Templates version: 
//////////////////////////////////////////////////////////////

using ORMRAMING.EntityClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.DaoClasses;

using SD.LLBLGen.Pro.ORMSupportClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Singleton implementation of the InheritanceInfoProvider. This class is thread-safe.</summary>
	public sealed class InheritanceInfoProviderSingleton
	{
		/// <summary>
		/// The single provider instance is shared by every DAO and by the field info provider, so
		/// inheritance metadata is built only once per application domain.
		/// </summary>
		private static readonly IInheritanceInfoProvider _providerInstance;
		
		#region Class Constructor
		/// <summary>Static CTor for setting up all meta data and singleton initialization.</summary>
		static InheritanceInfoProviderSingleton()
		{
			// create singleton instance		
			_providerInstance = new InheritanceInfoProviderCore();
		}
		
		/// <summary>
		/// The private constructor keeps callers from creating a second instance; GetInstance is
		/// the only way in.
		/// </summary>
		private InheritanceInfoProviderSingleton()
		{
			// private ctor
		}
		#endregion

		/// <summary>Gets the singleton instance of the InheritanceInfoProviderCore</summary>
		/// <returns>Instance of the InheritanceInfoProvider.</returns>
		public static IInheritanceInfoProvider GetInstance()
		{
			return _providerInstance;
		}
	}
	
	/// <summary>implementation of the IInheritanceInfoProvider interface</summary>
	internal class InheritanceInfoProviderCore : InheritanceInfoProviderBase
	{
		/// <summary>CTor</summary>
		internal InheritanceInfoProviderCore() : base()
		{
			// Hierarchy info must be in place before any caller asks for entity fields, so it is
			// built during construction.
			Init();
		}

		/// <summary>Method which initializes the InheritanceInfoProvider with meta data.</summary>
		private void Init()
		{
			BuildHierarchyInfoStore();
		}

		/// <summary>Method which returns the IEntityFields list for the EntityName specified</summary>
		/// <param name="entityName">Entityname to get the fields for. </param>
		/// <returns>IEntityFields list with the fields of the entity requested, empty list if there are no fields for the entity specified with entityName</returns>
		public override IEntityFieldCore[] GetEntityFields(string entityName)
		{
			// Every call builds a new field set from the factory, so callers can change the result
			// without touching shared metadata.
			return EntityFieldsFactory.CreateFields(entityName ); 
		}
	}
}
