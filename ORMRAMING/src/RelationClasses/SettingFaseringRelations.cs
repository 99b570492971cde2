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
	/// <summary>Implements the relations factory for the entity: SettingFasering. </summary>
	public class SettingFaseringRelations
	{
		/// <summary>CTor</summary>
		public SettingFaseringRelations()
		{
		}

		/// <summary>Gets all relations of the SettingFaseringEntity as a list of IEntityRelation objects.</summary>
		public virtual List<IEntityRelation> GetAllRelations()
		{
			List<IEntityRelation> toReturn = new List<IEntityRelation>();
			toReturn.Add(this.FaseEntityUsingSettingFaseringId);
			toReturn.Add(this.KostenGroepEntityUsingKostenGroepId);
			return toReturn;
		}

		#region Class Property Declarations

		/// <summary>Returns a new IEntityRelation object, between SettingFaseringEntity and FaseEntity over the 1:n relation they have, using the relation between the fields:
		/// SettingFasering.SettingFaseringId - Fase.SettingFaseringId
		/// </summary>
		public virtual IEntityRelation FaseEntityUsingSettingFaseringId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "Fase", true);
				relation.AddEntityFieldPair(SettingFaseringFields.SettingFaseringId, FaseFields.SettingFaseringId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingFaseringEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("FaseEntity", false);
				return relation;
			}
		}

		/// <summary>Returns a new IEntityRelation object, between SettingFaseringEntity and KostenGroepEntity over the m:1 relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - SettingFasering.KostenGroepId
		/// </summary>
		public virtual IEntityRelation KostenGroepEntityUsingKostenGroepId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "KostenGroep", false);
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, SettingFaseringFields.KostenGroepId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingFaseringEntity", false);
				return relation;
			}
		}

		#endregion
	}
}
