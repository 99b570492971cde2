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
	/// <summary>Implements the relations factory for the entity: Inflatie. </summary>
	public class InflatieRelations
	{
		/// <summary>CTor</summary>
		public InflatieRelations()
		{
		}

		/// <summary>Gets all relations of the InflatieEntity as a list of IEntityRelation objects.</summary>
		public virtual List<IEntityRelation> GetAllRelations()
		{
			List<IEntityRelation> toReturn = new List<IEntityRelation>();
			toReturn.Add(this.SettingFinancieelEntityUsingSettingFinancieelId);
			return toReturn;
		}

		#region Class Property Declarations

		/// <summary>Returns a new IEntityRelation object, between InflatieEntity and SettingFinancieelEntity over the m:1 relation they have, using the relation between the fields:
		/// SettingFinancieel.SettingFinancieelId - Inflatie.SettingFinancieelId
		/// </summary>
		public virtual IEntityRelation SettingFinancieelEntityUsingSettingFinancieelId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "SettingFinancieel", false);
				relation.AddEntityFieldPair(SettingFinancieelFields.SettingFinancieelId, InflatieFields.SettingFinancieelId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingFinancieelEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("InflatieEntity", false);
				return relation;
			}
		}

		#endregion
	}
}
