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
	/// <summary>Implements the relations factory for the entity: KostenPeriode. </summary>
	public class KostenPeriodeRelations
	{
		/// <summary>CTor</summary>
		public KostenPeriodeRelations()
		{
		}

		/// <summary>Gets all relations of the KostenPeriodeEntity as a list of IEntityRelation objects.</summary>
		public virtual List<IEntityRelation> GetAllRelations()
		{
			List<IEntityRelation> toReturn = new List<IEntityRelation>();
			toReturn.Add(this.FaseEntityUsingFaseId);
			toReturn.Add(this.KostenPostEntityUsingKostenPostId);
			return toReturn;
		}

		#region Class Property Declarations

		/// <summary>Returns a new IEntityRelation object, between KostenPeriodeEntity and FaseEntity over the m:1 relation they have, using the relation between the fields:
		/// Fase.FaseId - KostenPeriode.FaseId
		/// </summary>
		public virtual IEntityRelation FaseEntityUsingFaseId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "Fase", false);
				relation.AddEntityFieldPair(FaseFields.FaseId, KostenPeriodeFields.FaseId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("FaseEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenPeriodeEntity", false);
				return relation;
			}
		}

		/// <summary>Returns a new IEntityRelation object, between KostenPeriodeEntity and KostenPostEntity over the m:1 relation they have, using the relation between the fields:
		/// KostenPost.KostenPostId - KostenPeriode.KostenPostId
		/// </summary>
		public virtual IEntityRelation KostenPostEntityUsingKostenPostId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "KostenPost", false);
				relation.AddEntityFieldPair(KostenPostFields.KostenPostId, KostenPeriodeFields.KostenPostId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenPostEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenPeriodeEntity", false);
				return relation;
			}
		}

		#endregion
	}
}
