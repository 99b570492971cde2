using System.Collections.Generic;
using ORMRAMING.HelperClasses;

namespace ORMRAMING.RelationClasses
{
	/// <summary>Implements the relations factory for the entity: KostenGroep. </summary>
	public class KostenGroepRelations
	{
		/// <summary>CTor</summary>
		public KostenGroepRelations()
		{
		}

		/// <summary>Gets all relations of the KostenGroepEntity as a list of IEntityRelation objects.</summary>
		/// <returns>a list of IEntityRelation objects</returns>
		public virtual List<SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation> GetAllRelations()
		{
			// The list is built fresh on every call, so callers may change it freely; the
			// self-referencing KostenGroep relation appears twice, once from the parent side and
			// once from the child side.
			return new List<SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation>()
				{
					this.KostenGroepEntityUsingKostenGroepParentId,
					this.KostenPostEntityUsingKostenGroepId,
					this.SettingAlgemeenEntityUsingKostenGroepId,
					this.SettingFaseringEntityUsingKostenGroepId,
					this.SettingFinancieelEntityUsingKostenGroepId,
					this.KostenGroepEntityUsingKostenGroepIdKostenGroepParentId
				};
		}
		
		/// <summary>Returns a new IEntityRelation object, between KostenGroepEntity and KostenGroepEntity over the 1:n relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - KostenGroep.KostenGroepParentId
		/// </summary>
		public virtual SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation KostenGroepEntityUsingKostenGroepParentId
		{
			// Each read builds a new relation object, so a caller can alter or alias it without
			// touching any other query that uses this property.
			get
			{
				// The "KostenGroepChildren" name is the navigator used on the parent side; the
				// true flag marks the start entity as the primary key side of the relation.
				SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation relation = new SD.LLBLGen.Pro.ORMSupportClasses.EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "KostenGroepChildren", true);
				// The field order is primary key first, then foreign key: a group's own id matches
				// the parent id of its children.
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, KostenGroepFields.KostenGroepParentId);
				// The same entity name sits on both sides because the relation points back at
				// KostenGroep itself; only the boolean tells the two sides apart.
				relation.InheritanceInfoPkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", false);
				return relation;
			}
		}
		
		/// <summary>Returns a new IEntityRelation object, between KostenGroepEntity and KostenPostEntity over the 1:n relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - KostenPost.KostenGroepId
		/// </summary>
		public virtual SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation KostenPostEntityUsingKostenGroepId
		{
			// As with the other relation properties, a new object is built on each read.
			get
			{
				// One cost group owns many cost items; the start entity KostenGroep holds the
				// primary key.
				SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation relation = new SD.LLBLGen.Pro.ORMSupportClasses.EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "KostenPost", true);
				// KostenPost rows point back to their group through their own KostenGroepId
				// column.
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, KostenPostFields.KostenGroepId);
				relation.InheritanceInfoPkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenPostEntity", false);
				return relation;
			}
		}
		
		/// <summary>Returns a new IEntityRelation object, between KostenGroepEntity and SettingAlgemeenEntity over the 1:n relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - SettingAlgemeen.KostenGroepId
		/// </summary>
		public virtual SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation SettingAlgemeenEntityUsingKostenGroepId
		{
			get
			{
				// One cost group can have many general settings rows, joined on the group id.
				SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation relation = new SD.LLBLGen.Pro.ORMSupportClasses.EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "SettingAlgemeen", true);
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, SettingAlgemeenFields.KostenGroepId);
				relation.InheritanceInfoPkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingAlgemeenEntity", false);
				return relation;
			}
		}
		
		/// <summary>Returns a new IEntityRelation object, between KostenGroepEntity and SettingFaseringEntity over the 1:n relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - SettingFasering.KostenGroepId
		/// </summary>
		public virtual SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation SettingFaseringEntityUsingKostenGroepId
		{
			get
			{
				// The phasing settings join to the group on KostenGroepId in the same one-to-many
				// way as the other setting tables.
				SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation relation = new SD.LLBLGen.Pro.ORMSupportClasses.EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "SettingFasering", true);
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, SettingFaseringFields.KostenGroepId);
				relation.InheritanceInfoPkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingFaseringEntity", false);
				return relation;
			}
		}
		
		/// <summary>Returns a new IEntityRelation object, between KostenGroepEntity and SettingFinancieelEntity over the 1:n relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - SettingFinancieel.KostenGroepId
		/// </summary>
		public virtual SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation SettingFinancieelEntityUsingKostenGroepId
		{
			get
			{
				// The financial settings join to the group on KostenGroepId, one group to many
				// rows.
				SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation relation = new SD.LLBLGen.Pro.ORMSupportClasses.EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.OneToMany, "SettingFinancieel", true);
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, SettingFinancieelFields.KostenGroepId);
				relation.InheritanceInfoPkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				relation.InheritanceInfoFkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("SettingFinancieelEntity", false);
				return relation;
			}
		}
		
		/// <summary>Returns a new IEntityRelation object, between KostenGroepEntity and KostenGroepEntity over the m:1 relation they have, using the relation between the fields:
		/// KostenGroep.KostenGroepId - KostenGroep.KostenGroepParentId
		/// </summary>
		public virtual SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation KostenGroepEntityUsingKostenGroepIdKostenGroepParentId
		{
			// This is the reverse of KostenGroepEntityUsingKostenGroepParentId: it walks from a
			// child group to its parent.
			get
			{
				// The false flag marks the start entity as the foreign key side, so the direction
				// is flipped compared with the one-to-many children relation.
				SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation relation = new SD.LLBLGen.Pro.ORMSupportClasses.EntityRelation(SD.LLBLGen.Pro.ORMSupportClasses.RelationType.ManyToOne, "KostenGroepParent", false);
				// The field pair keeps the primary key, foreign key order even though navigation
				// starts from the child.
				relation.AddEntityFieldPair(KostenGroepFields.KostenGroepId, KostenGroepFields.KostenGroepParentId);
				// The booleans are swapped relative to the children relation, to match this side
				// being the foreign key side.
				relation.InheritanceInfoPkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", false);
				relation.InheritanceInfoFkSideEntity = ORMRAMING.HelperClasses.InheritanceInfoProviderSingleton.GetInstance().GetInheritanceInfo("KostenGroepEntity", true);
				return relation;
			}
		}
		
		/// <summary>Returns the related entity for the relation entity with the specified subtype</summary>
		public virtual SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation GetSubTypeRelation(string subTypeEntityName)
		{
			// KostenGroep takes part in no inheritance hierarchy, so no subtype relation ever
			// exists, whatever name is passed in.
			return null;
		}
		
		/// <summary>Returns the IEntityRelation object which represents the super type relation</summary>
		public virtual SD.LLBLGen.Pro.ORMSupportClasses.IEntityRelation GetSuperTypeRelation()
		{
			// There is no supertype, so this always returns null.
			return null;
		}
	}
}
