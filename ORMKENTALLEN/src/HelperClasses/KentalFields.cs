using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMKENTALLEN.FactoryClasses;

namespace ORMKENTALLEN.HelperClasses
{
	/// <summary>Field Creation Class for entity KentalEntity</summary>
	public class KentalFields
	{
		/// <summary>Creates a new KentalEntity.KentalGroepId field instance</summary>
		public static EntityField KentalGroepId
		{
			get { return (EntityField)EntityFieldFactory.Create(KentalFieldIndex.KentalGroepId);}
		}
	}
}
