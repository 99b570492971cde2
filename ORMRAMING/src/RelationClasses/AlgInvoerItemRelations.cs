///////////////////////////////////////////////////////////////
// This is generated code. 
//////////////////////////////////////////////////////////////
// Code is generated using LLBLGen Pro version: 3.5
// Code is generated on: 
// Code is generated using templates: SD.TemplateBindings.SharedTemplates
// Templates vendor: Solutions Design.
// Templates version: 
//////////////////////////////////////////////////////////////
using System.Collections.Generic;
using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.HelperClasses;

namespace ORMRAMING.RelationClasses
{
	/// <summary>Implements the relations factory for the entity: AlgInvoerItem. </summary>
	public class AlgInvoerItemRelations
	{
		/// <summary>CTor</summary>
		public AlgInvoerItemRelations()
		{
		}

		/// <summary>Gets all relations of the AlgInvoerItemEntity as a list of IEntityRelation objects.</summary>
		public virtual List<IEntityRelation> GetAllRelations()
		{
			List<IEntityRelation> toReturn = new List<IEntityRelation>();
			toReturn.Add(this.SettingAlgemeenEntityUsingSettingAlgemeenId);
			return toReturn;
		}

		#region Class Property Declarations

		/// <summary>Returns a new IEntityRelation object, between AlgInvoerItemEntity and SettingAlgemeenEntity over the m:1 relation they have, using the relation between the fields:
		/// SettingAlgemeen.SettingAlgemeenId - AlgInvoerItem.SettingAlgemeenId
		/// </summary>
		public virtual IEntityRelation SettingAlgemeenEntityUsingSettingAlgemeenId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "SettingAlgemeen", false);
				relation.AddEntityFieldPair(SettingAlgemeenFields.SettingAlgemeenId, AlgInvoerItemFields.SettingAlgemeenId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingAlgemeenEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("AlgInvoerItemEntity", false);
				return relation;
			}
		}

		#endregion
	}
}
