using System;
namespace ORMKENTALLEN {
    /// <summary>Enum definition for all the entity types defined in this namespace. Used by the entityfields factory.</summary>
	public enum EntityType {
		/// <summary>Kental</summary>
		KentalEntity,
		/// <summary>KentalGroep</summary>
		KentalGroepEntity,
		/// <summary>RnBsetting</summary>
		RnBsettingEntity
	};
}
