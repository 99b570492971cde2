using System;
namespace ORMKENTALLEN {
    /// <summary>Enum definition for the fields of the RnBsetting entity. The string value returned equals the database fieldname.</summary>
	public enum RnBsettingFieldIndex {
		/// <summary>Member for field(s) of entity RnBsetting. </summary>
		RnBkey,
		/// <summary>Member for field(s) of entity RnBsetting. </summary>
		RnBvalue,
		/// <summary>expresses the amount of fields in the enum. </summary>
		AmountOfFields
	};
}
