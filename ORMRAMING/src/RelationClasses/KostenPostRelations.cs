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
	/// <summary>Implements the relations factory for the entity: KostenPost. </summary>
	public class KostenPostRelations
	{
		/// <summary>CTor</summary>
		public KostenPostRelations()
		{
		}

		/// <summary>Gets all relations of the KostenPostEntity as a list of IEntityRelation objects.</summary>
		public virtual List<IEntityRelation> GetAllRelations()
		{
			List<IEntityRelation> toReturn = new List<IEntityRelation>();
			toReturn.Add(this.KostenPeriodeEntityUsingKostenPostId);
			toReturn.Add(this.KostenGroepEntityUsingKostenGroepId);
			return toReturn;
		}

		#region Class Property Declarations

		/// <summary>Returns a new IEntityRelation object, between KostenPostEntity and KostenPeriodeEntity over the 1:n relation they have, using the relation between the fields:
		/// KostenPost.KostenPostId - KostenPeriode.KostenPostId
		/// </summary>
		public virtual IEntityRelation KostenPeriodeEntityUsingKostenPostId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "KostenPeriode", true);
				relation.AddEntityFieldPair(KostenPostFields.KostenPostId, KostenPeriodeFields.KostenPostId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenPostEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenPeriodeEntity", false);
				return relation;
			}
		}

		/// <summary>Returns a new IEntityRelation object, between KostenPostEntity and KostenGroepEntity over the m:1 relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - KostenPost.KostenGroepId
		/// </summary>
		public virtual IEntityRelation KostenGroepEntityUsingKostenGroepId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "KostenGroep", false);
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, KostenPostFields.KostenGroepId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenPostEntity", false);
				return relation;
			}
		}

		#endregion
	}
}
