using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.FactoryClasses;

namespace ORMKENTALLEN.HelperClasses
{
	/// <summary>Field Creation Class for entity KentalGroepEntity</summary>
	public class KentalGroepFields
	{
		/// <summary>Creates a new KentalGroepEntity.KentalGroepId field instance</summary>
		public static EntityField KentalGroepId
		{
			get { return (EntityField)EntityFieldFactory.Create(KentalGroepFieldIndex.KentalGroepId);}
		}

		/// <summary>Creates a new KentalGroepEntity.IsProject field instance</summary>
		public static EntityField IsProject
		{
			get { return (EntityField)EntityFieldFactory.Create(KentalGroepFieldIndex.IsProject);}
		}

		/// <summary>Creates a new KentalGroepEntity.KentalGroepParentId field instance</summary>
		public static EntityField KentalGroepParentId
		{
			get { return (EntityField)EntityFieldFactory.Create(KentalGroepFieldIndex.KentalGroepParentId);}
		}

		/// <summary>Creates a new KentalGroepEntity.SortNr field instance</summary>
		public static EntityField SortNr
		{
			get { return (EntityField)EntityFieldFactory.Create(KentalGroepFieldIndex.SortNr);}
		}
	}
}
