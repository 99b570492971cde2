using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity KostenPeriodeEntity</summary>
	public class KostenPeriodeFields
	{
		/// <summary>Creates a new KostenPeriodeEntity.KostenPeriodeId field instance</summary>
		public static EntityField KostenPeriodeId
		{
			// A new field instance is made on each access, so predicates and sort clauses don't
			// share state.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.KostenPeriodeId);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.KostenPostId field instance</summary>
		public static EntityField KostenPostId
		{
			// Each period belongs to one cost item through this foreign key.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.KostenPostId);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.FaseId field instance</summary>
		public static EntityField FaseId
		{
			// Through this link a period can be tied to a phase of the phasing settings.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.FaseId);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.StartjaarType field instance</summary>
		public static EntityField StartjaarType
		{
			// Each year has a companion Type field that says how the year value is to be read; the
			// two should be set together.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.StartjaarType);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.Startjaar field instance</summary>
		public static EntityField Startjaar
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.Startjaar);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.EindJaarType field instance</summary>
		public static EntityField EindJaarType
		{
			// Eindjaar pairs with EindJaarType the same way Startjaar pairs with StartjaarType.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.EindJaarType);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.Eindjaar field instance</summary>
		public static EntityField Eindjaar
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.Eindjaar);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.FreqType field instance</summary>
		public static EntityField FreqType
		{
			// FreqType and FreqValue go together to describe how often the amount recurs.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.FreqType);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.FreqValue field instance</summary>
		public static EntityField FreqValue
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.FreqValue);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.BedragType field instance</summary>
		public static EntityField BedragType
		{
			// BedragType selects which of the amount fields that follow applies.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.BedragType);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.BedragEuro field instance</summary>
		public static EntityField BedragEuro
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.BedragEuro);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.BedragAantal field instance</summary>
		public static EntityField BedragAantal
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.BedragAantal);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.BedragEenheid field instance</summary>
		public static EntityField BedragEenheid
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.BedragEenheid);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.NcwcalcResult field instance</summary>
		public static EntityField NcwcalcResult
		{
			// NcwcalcResult pairs with NcwcalcResultType, which describes this stored result.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.NcwcalcResult);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.AggregatieFormule field instance</summary>
		public static EntityField AggregatieFormule
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.AggregatieFormule);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.Opmerking field instance</summary>
		public static EntityField Opmerking
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.Opmerking);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.Saved field instance</summary>
		public static EntityField Saved
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.Saved);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.KentalId field instance</summary>
		public static EntityField KentalId
		{
			// KentalId, KentalInfo and KentalApplied together describe one kental applied to the
			// period.
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.KentalId);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.KentalInfo field instance</summary>
		public static EntityField KentalInfo
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.KentalInfo);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.KentalApplied field instance</summary>
		public static EntityField KentalApplied
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.KentalApplied);}
		}

		/// <summary>Creates a new KostenPeriodeEntity.NcwcalcResultType field instance</summary>
		public static EntityField NcwcalcResultType
		{
			get { return (EntityField)EntityFieldFactory.Create(KostenPeriodeFieldIndex.NcwcalcResultType);}
		}
		
	}
}
