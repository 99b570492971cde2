using ORMKENTALLEN.EntityClasses;

namespace ORMKENTALLEN
{
    /// <summary>
    /// Een onderdeel van een kentallenlijst: een kental of een (sub)groep.
    /// </summary>
    public interface IKentalgroepChild
    {
        /// <summary>De groep waar dit onderdeel onder hangt (bij een lijst: null).</summary>
        KentalGroepEntity KentalGroep { get; }

        /// <summary>De kentallenlijst (project) boven dit onderdeel.</summary>
        KentalGroepEntity GetProject();
    }
}
