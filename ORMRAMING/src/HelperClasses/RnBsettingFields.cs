using SD.LLBLGen.Pro.ORMSupportClasses;
using ORMRAMING.FactoryClasses;
using ORMRAMING.RelationClasses;

namespace ORMRAMING.HelperClasses
{
	/// <summary>Field Creation Class for entity RnBsettingEntity</summary>
	public class RnBsettingFields
	{
		/// <summary>Creates a new RnBsettingEntity.RnBkey field instance</summary>
		public static EntityField RnBkey
		{
			// RnBsetting holds no foreign keys; it is a plain key/value store.
			get { return (EntityField)EntityFieldFactory.Create(RnBsettingFieldIndex.RnBkey);}
		}

		/// <summary>Creates a new RnBsettingEntity.RnBvalue field instance</summary>
		public static EntityField RnBvalue
		{
			// A new field instance is made on each access, just like the key field.
			get { return (EntityField)EntityFieldFactory.Create(RnBsettingFieldIndex.RnBvalue);}
		}
		
	}
}
