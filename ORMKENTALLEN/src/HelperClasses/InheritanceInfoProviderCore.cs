using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.FactoryClasses;

namespace ORMKENTALLEN.HelperClasses
{
	/// <summary>
	/// InheritanceInfoProvider singleton implementation.
	/// </summary>
	internal class InheritanceInfoProviderCore : InheritanceInfoProviderBase
	{
		#region Class Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="InheritanceInfoProviderCore"/> class.
		/// </summary>
		internal InheritanceInfoProviderCore()
		{
			// Hierarchy info is built before the instance is published, so lookups such as
			// GetInheritanceInfo see a complete store.
			Init();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Method which initializes the hierarchy information provider with info.
		/// </summary>
		private void Init()
		{
			this.BuildHierarchyInfoStore();
		}
		#endregion

		#region Overriden methods
		/// <inheritdoc/>
		public override IEntityFieldCore[] GetEntityFields(string entityName) 
		{
			// Field sets come from the generated factory, matching the registered entity names.
			return EntityFieldsFactory.CreateFields(entityName);
		}
		#endregion
	}
}
