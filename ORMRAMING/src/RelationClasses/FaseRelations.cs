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
	/// <summary>Implements the relations factory for the entity: Fase. </summary>
	public class FaseRelations
	{
		/// <summary>CTor</summary>
		public FaseRelations()
		{
		}

		/// <summary>Gets all relations of the FaseEntity as a list of IEntityRelation objects.</summary>
		public virtual List<IEntityRelation> GetAllRelations()
		{
			List<IEntityRelation> toReturn = new List<IEntityRelation>();
			toReturn.Add(this.KostenPeriodeEntityUsingFaseId);
			toReturn.Add(this.SettingFaseringEntityUsingSettingFaseringId);
			return toReturn;
		}

		#region Class Property Declarations

		/// <summary>Returns a new IEntityRelation object, between FaseEntity and KostenPeriodeEntity over the 1:n relation they have, using the relation between the fields:
		/// Fase.FaseId - KostenPeriode.FaseId
		/// </summary>
		public virtual IEntityRelation KostenPeriodeEntityUsingFaseId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "KostenPeriode", true);
				relation.AddEntityFieldPair(FaseFields.FaseId, KostenPeriodeFields.FaseId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("FaseEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenPeriodeEntity", false);
				return relation;
			}
		}

		/// <summary>Returns a new IEntityRelation object, between FaseEntity and SettingFaseringEntity over the m:1 relation they have, using the relation between the fields:
		/// SettingFasering.SettingFaseringId - Fase.SettingFaseringId
		/// </summary>
		public virtual IEntityRelation SettingFaseringEntityUsingSettingFaseringId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "SettingFasering", false);
				relation.AddEntityFieldPair(SettingFaseringFields.SettingFaseringId, FaseFields.SettingFaseringId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingFaseringEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("FaseEntity", false);
				return relation;
			}
		}

		#endregion
	}
}
