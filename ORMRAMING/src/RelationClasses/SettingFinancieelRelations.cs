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
	/// <summary>Implements the relations factory for the entity: SettingFinancieel. </summary>
	public class SettingFinancieelRelations
	{
		/// <summary>CTor</summary>
		public SettingFinancieelRelations()
		{
		}

		/// <summary>Gets all relations of the SettingFinancieelEntity as a list of IEntityRelation objects.</summary>
		public virtual List<IEntityRelation> GetAllRelations()
		{
			List<IEntityRelation> toReturn = new List<IEntityRelation>();
			toReturn.Add(this.InflatieEntityUsingSettingFinancieelId);
			toReturn.Add(this.KostenGroepEntityUsingKostenGroepId);
			return toReturn;
		}

		#region Class Property Declarations

		/// <summary>Returns a new IEntityRelation object, between SettingFinancieelEntity and InflatieEntity over the 1:n relation they have, using the relation between the fields:
		/// SettingFinancieel.SettingFinancieelId - Inflatie.SettingFinancieelId
		/// </summary>
		public virtual IEntityRelation InflatieEntityUsingSettingFinancieelId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "Inflatie", true);
				relation.AddEntityFieldPair(SettingFinancieelFields.SettingFinancieelId, InflatieFields.SettingFinancieelId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingFinancieelEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("InflatieEntity", false);
				return relation;
			}
		}

		/// <summary>Returns a new IEntityRelation object, between SettingFinancieelEntity and KostenGroepEntity over the m:1 relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - SettingFinancieel.KostenGroepId
		/// </summary>
		public virtual IEntityRelation KostenGroepEntityUsingKostenGroepId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "KostenGroep", false);
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, SettingFinancieelFields.KostenGroepId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingFinancieelEntity", false);
				return relation;
			}
		}

		#endregion
	}
}
