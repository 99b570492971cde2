using System;
namespace ORMKENTALLEN {
    /// <summary>Enum definition for the fields of the Kental entity. The string value returned equals the database fieldname.</summary>
	public enum KentalFieldIndex {
		/// <summary>KentalId. </summary>
		KentalId,
		/// <summary>KentalGroepId. </summary>
		KentalGroepId,
		/// <summary>StartjaarTypeMin. </summary>
		StartjaarTypeMin,
		/// <summary>StartjaarMin. </summary>
		StartjaarMin,
		/// <summary>EindJaarTypeMin. </summary>
		EindJaarTypeMin,
		/// <summary>EindjaarMin. </summary>
		EindjaarMin,
		/// <summary>FreqTypeMin. </summary>
		FreqTypeMin,
		/// <summary>FreqValueMin. </summary>
		FreqValueMin,
		/// <summary>BedragTypeMin. </summary>
		BedragTypeMin,
		/// <summary>BedragEuroMin. </summary>
		BedragEuroMin,
		/// <summary>BedragEenheidMin. </summary>
		BedragEenheidMin,
		/// <summary>BedragAantalMin. </summary>
		BedragAantalMin,
		/// <summary>StartjaarTypeMax. </summary>
		StartjaarTypeMax,
		/// <summary>StartjaarMax. </summary>
		StartjaarMax,
		/// <summary>EindJaarTypeMax. </summary>
		EindJaarTypeMax,
		/// <summary>EindjaarMax. </summary>
		EindjaarMax,
		/// <summary>FreqTypeMax. </summary>
		FreqTypeMax,
		/// <summary>FreqValueMax. </summary>
		FreqValueMax,
		/// <summary>BedragTypeMax. </summary>
		BedragTypeMax,
		/// <summary>BedragEuroMax. </summary>
		BedragEuroMax,
		/// <summary>BedragEenheidMax. </summary>
		BedragEenheidMax,
		/// <summary>BedragAantalMax. </summary>
		BedragAantalMax,
		/// <summary>Naam. </summary>
		Naam,
		/// <summary>Opmerking. </summary>
		Opmerking,
		/// <summary>SortNr. </summary>
		SortNr,
		/// <summary>HasFrequentieMin. </summary>
		HasFrequentieMin,
		/// <summary>HasFrequentieMax. </summary>
		HasFrequentieMax,
		/// <summary>HasKostenPerKeerMin. </summary>
		HasKostenPerKeerMin,
		/// <summary>HasKostenPerKeerMax. </summary>
		HasKostenPerKeerMax,
		/// <summary>HasStartjaarMin. </summary>
		HasStartjaarMin,
		/// <summary>HasStartjaarMax. </summary>
		HasStartjaarMax,
		/// <summary>HasEindjaarMin. </summary>
		HasEindjaarMin,
		/// <summary>HasEindjaarMax. </summary>
		HasEindjaarMax,
		/// <summary>Saved. </summary>
		Saved,
		/// <summary>Omstandigheden. </summary>
		Omstandigheden,
		/// <summary>Bron. </summary>
		Bron
	};
}
