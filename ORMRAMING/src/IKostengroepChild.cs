using ORMRAMING.EntityClasses;

namespace ORMRAMING
{
	/// <summary>
	/// Een onderdeel van een raming dat onder een kostengroep hangt (kostengroep, kostenpost, setting, fase):
	/// de boom, de detailschermen en TaskMuteerData behandelen ze gelijk.
	/// </summary>
	public interface IKostengroepChild : RnBCommon.IGroupChild
	{
		/// <summary>De kostengroep waar dit onderdeel onder hangt (bij een kostengroep: de bovenliggende).</summary>
		KostenGroepEntity KostenGroep { get; }

		/// <summary>Haalt het project (de raming) op waar dit onderdeel onder valt.</summary>
		KostenGroepEntity GetProject();
	}
}
