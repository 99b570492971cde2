using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity KostenGroepEntity</summary>
	public class KostenGroepFields
	{
		/// <summary>Creates a new KostenGroepEntity.KostenGroepId field instance</summary>
		public static EntityField KostenGroepId
		{
			// This is the primary key that child groups, cost items and settings rows all point
			// to.
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.KostenGroepId);}
		}

		/// <summary>Creates a new KostenGroepEntity.KostenGroepType field instance</summary>
		public static EntityField KostenGroepType
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.KostenGroepType);}
		}

		/// <summary>Creates a new KostenGroepEntity.KostenGroepParentId field instance</summary>
		public static EntityField KostenGroepParentId
		{
			// This is the self-reference used by both parent/child relations in
			// KostenGroepRelations; a root group has no parent.
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.KostenGroepParentId);}
		}

		/// <summary>Creates a new KostenGroepEntity.Naam field instance</summary>
		public static EntityField Naam
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.Naam);}
		}

		/// <summary>Creates a new KostenGroepEntity.SortNr field instance</summary>
		public static EntityField SortNr
		{
			// SortNr holds the order of groups that share a parent.
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.SortNr);}
		}

		/// <summary>Creates a new KostenGroepEntity.Opmerking field instance</summary>
		public static EntityField Opmerking
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.Opmerking);}
		}

		/// <summary>Creates a new KostenGroepEntity.Saved field instance</summary>
		public static EntityField Saved
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.Saved);}
		}

		/// <summary>Creates a new KostenGroepEntity.Geopend field instance</summary>
		public static EntityField Geopend
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.Geopend);}
		}

		/// <summary>Creates a new KostenGroepEntity.PasswordHash field instance</summary>
		public static EntityField PasswordHash
		{
			// The field holds a hash; no plain password is kept in this entity.
			get { return (EntityField)EntityFieldFactory.Create(KostenGroepFieldIndex.PasswordHash);}
		}
		
	}
}
