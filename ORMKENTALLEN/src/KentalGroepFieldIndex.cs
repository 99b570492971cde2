using System;
namespace ORMKENTALLEN {
    /// <summary>Enum definition for the fields of the KentalGroep entity. The string value returned equals the database fieldname.</summary>
	public enum KentalGroepFieldIndex {
		/// <summary>KentalGroepId. </summary>
		KentalGroepId,
		/// <summary>Naam. </summary>
		Naam,
		/// <summary>IsProject. </summary>
		IsProject,
		/// <summary>KentalGroepParentId. </summary>
		KentalGroepParentId,
		/// <summary>SortNr. </summary>
		SortNr,
		/// <summary>Opmerking. </summary>
		Opmerking,
		/// <summary>Saved. </summary>
		Saved,
		/// <summary>JaarPrijspeil. </summary>
		JaarPrijspeil,
		/// <summary>Bron. </summary>
		Bron,
		/// <summary>PasswordHash. </summary>
		PasswordHash
	};
}
