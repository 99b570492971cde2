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
	/// <summary>Implements the relations factory for the entity: SettingAlgemeen. </summary>
	public class SettingAlgemeenRelations
	{
		/// <summary>CTor</summary>
		public SettingAlgemeenRelations()
		{
		}

		/// <summary>Gets all relations of the SettingAlgemeenEntity as a list of IEntityRelation objects.</summary>
		public virtual List<IEntityRelation> GetAllRelations()
		{
			List<IEntityRelation> toReturn = new List<IEntityRelation>();
			toReturn.Add(this.AlgInvoerItemEntityUsingSettingAlgemeenId);
			toReturn.Add(this.AlgParticipantEntityUsingSettingAlgemeenId);
			toReturn.Add(this.KostenGroepEntityUsingKostenGroepId);
			return toReturn;
		}

		#region Class Property Declarations

		/// <summary>Returns a new IEntityRelation object, between SettingAlgemeenEntity and AlgInvoerItemEntity over the 1:n relation they have, using the relation between the fields:
		/// SettingAlgemeen.SettingAlgemeenId - AlgInvoerItem.SettingAlgemeenId
		/// </summary>
		public virtual IEntityRelation AlgInvoerItemEntityUsingSettingAlgemeenId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "AlgInvoerItem", true);
				relation.AddEntityFieldPair(SettingAlgemeenFields.SettingAlgemeenId, AlgInvoerItemFields.SettingAlgemeenId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingAlgemeenEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("AlgInvoerItemEntity", false);
				return relation;
			}
		}

		/// <summary>Returns a new IEntityRelation object, between SettingAlgemeenEntity and AlgParticipantEntity over the 1:n relation they have, using the relation between the fields:
		/// SettingAlgemeen.SettingAlgemeenId - AlgParticipant.SettingAlgemeenId
		/// </summary>
		public virtual IEntityRelation AlgParticipantEntityUsingSettingAlgemeenId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "AlgParticipant", true);
				relation.AddEntityFieldPair(SettingAlgemeenFields.SettingAlgemeenId, AlgParticipantFields.SettingAlgemeenId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingAlgemeenEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("AlgParticipantEntity", false);
				return relation;
			}
		}

		/// <summary>Returns a new IEntityRelation object, between SettingAlgemeenEntity and KostenGroepEntity over the m:1 relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - SettingAlgemeen.KostenGroepId
		/// </summary>
		public virtual IEntityRelation KostenGroepEntityUsingKostenGroepId
		{
			get
			{
				IEntityRelation relation = new EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "KostenGroep", false);
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, SettingAlgemeenFields.KostenGroepId);
				relation.InheritanceInfoPkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingAlgemeenEntity", false);
				return relation;
			}
		}

		#endregion
	}
}
