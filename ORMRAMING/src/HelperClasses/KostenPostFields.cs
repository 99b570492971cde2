using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity KostenPostEntity</summary>
	public class KostenPostFields
	{
		/// <summary>Creates a new KostenPostEntity.KostenPostId field instance</summary>
		public static EntityField KostenPostId
		{
			// A new field instance is made on each access.
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.KostenPostId);}
		}

		/// <summary>Creates a new KostenPostEntity.KostenGroepId field instance</summary>
		public static EntityField KostenGroepId
		{
			// This foreign key to KostenGroep is the field used by
			// KostenPostEntityUsingKostenGroepId.
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.KostenGroepId);}
		}

		/// <summary>Creates a new KostenPostEntity.Naam field instance</summary>
		public static EntityField Naam
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.Naam);}
		}

		/// <summary>Creates a new KostenPostEntity.IsGefaseerd field instance</summary>
		public static EntityField IsGefaseerd
		{
			// A flag saying whether the cost item is split over phases.
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.IsGefaseerd);}
		}

		/// <summary>Creates a new KostenPostEntity.SortNr field instance</summary>
		public static EntityField SortNr
		{
			// SortNr holds the order of items within one group.
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.SortNr);}
		}

		/// <summary>Creates a new KostenPostEntity.Opmerking field instance</summary>
		public static EntityField Opmerking
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.Opmerking);}
		}

		/// <summary>Creates a new KostenPostEntity.KostenpostType field instance</summary>
		public static EntityField KostenpostType
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.KostenpostType);}
		}

		/// <summary>Creates a new KostenPostEntity.Ncwinvoer field instance</summary>
		public static EntityField Ncwinvoer
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.Ncwinvoer);}
		}

		/// <summary>Creates a new KostenPostEntity.Samenloop field instance</summary>
		public static EntityField Samenloop
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.Samenloop);}
		}

		/// <summary>Creates a new KostenPostEntity.Saved field instance</summary>
		public static EntityField Saved
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPostFieldIndex.Saved);}
		}
		
	}
}
