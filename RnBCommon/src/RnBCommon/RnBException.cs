namespace RnBCommon
{
    /// <summary>
    /// Applicatiespecifieke Exception die de basisklasse is voor Exceptions
    /// in alle subarchitectuurlagen.
    /// </summary>
    public abstract class RnBException : System.Exception
    {
        /// <summary>
        /// super simpele constructor die enkel de exception toelaat te printen bij opkomst
        /// van de exceptie.
        /// </summary>
        public RnBException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Applicatiespecifieke Exception die opkomt als er iets binnen het financiele
    /// rekenprocedes fout gaat.
    /// </summary>
    public class RnBExceptionFinancieel : RnBException
    {
        /// <summary>
        /// super simpele constructor die enkel de exception toelaat te printen bij opkomst
        /// van de exceptie.
        /// </summary>
        public RnBExceptionFinancieel(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Applicatiespecifieke Exception voor overige fouten.
    /// </summary>
    public class RnBExceptionOverig : RnBException
    {
        /// <summary>
        /// simpele constructor
        /// </summary>
        public RnBExceptionOverig(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Applicatiespecifieke Exception die opkomt als er iets binnen het aggregatie
    /// van de aggregatieformules fout gaat.
    /// </summary>
    public class RnBExceptionAggrFormule : RnBException
    {
        /// <summary>
        /// simpele constructor
        /// </summary>
        public RnBExceptionAggrFormule(string message)
            : base(message)
        {
        }
    }
}
