namespace RnBCommon
{
    /// <summary>
    /// Struct met twee eventuele deltawaarden + 1 factor-waarde.
    /// </summary>
    public struct GevAnaInfo
    {
        /// <summary>
        /// Each field is nullable, so null means no value was given, as opposed to zero.
        /// </summary>
        public float? deltaInfl;
        public float? deltaRente;
        public float? factorFreq;
    }

    /// <summary>
    /// Eventhandler die informatie over een aggregatiepost doorgeeft.
    /// </summary>
    public delegate void RnBAggrpostInfoEventHandler(int vanafJaar, string formulaTekst, decimal jaarbedrag, bool isError);
}
