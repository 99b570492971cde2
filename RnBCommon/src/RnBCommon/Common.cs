using System;
using ORM;

namespace RnBCommon
{
    public class Common
    {
        #region Consts

        /// <summary>
        /// String die omhoog in de tekststructuur komt te staan als een begin-accolade gevonden wordt bij het parseren van de tekst.
        /// </summary>
        public const string POSTSTARTBRACKET = "{";

        /// <summary>
        /// String die omhoog in de tekststructuur komt te staan als een eind-accolade gevonden wordt bij het parseren van de tekst.
        /// </summary>
        public const string POSTENDBRACKET = "}";

        /// <summary>
        /// URL naar de beginpagina van de website van RnB.
        /// </summary>
        public const string APPWEBSITEENTRYURL = "http://www.rnb-site.example/RnB/index.asp";

        /// <summary>
        /// Lege default raming om te tonen bij de opstart van de app...
        /// </summary>
        public const string EMPTY_RAMINGEN_FILE = "File_Ramingen_Empty.rnbR";

        /// <summary>
        /// Lege default kentallen om te tonen bij de opstart van de app...
        /// </summary>
        public const string EMPTY_KENTALLEN_FILE = "File_Kentallen_Empty.rnbK";

        /// <summary>
        /// IPO2008v1_Ramingen.rnbR
        /// </summary>
        public const string DEFAULT_RAMINGEN_FILE = "File_Ramingen_Default.rnbR";

        /// <summary>
        /// IPO2008v1_Kentallen.rnbK
        /// </summary>
        public const string DEFAULT_KENTALLEN_FILE = "File_Kentallen_Default.rnbK";

        /// <summary>
        /// Herkenbare waarde in de database die aangeeft dat er sprake is van Oneindig.
        /// ('Constante' geworden omdat deze met hetzelfde nummer in de database wordt opgeslagen.)
        /// </summary>
        public const int ONEINDIGwaarde = 500;

        /// <summary>
        /// Symbool om 'oneindig' aan te geven.
        /// </summary>
        public const string ONEINDIGsymbool = "∞";

        /// <summary>
        /// Waarde die een half jaar verwoordt (0.5f).
        /// </summary>
        public const float constHALFJAAR = 0.5f;

        /// <summary>
        /// Geeft aan dat een NCW post of group niet kon worden berekend.
        /// </summary>
        public const string NCWFOUT = "Fout bij berekening";

        /// <summary>
        ///     Indien de invoerwaarde nog niet is verplicht (en gekopieerd wordt vanuit 
        ///     de minimale waarde van het kental type) worden ineens alle jaren vóór 1980
        ///     gevuld met de infl default waarde.
        /// </summary>
        public const int INFLATIE_VERPLICHTJAAR = 1980;
        /// <summary>
        ///     Default waarde om in de nominaal-correctie formule uit te rekenen. (0.02f --> 2%)
        /// </summary>
        public const float INFLATIEDEFAULT = 0.02f;
        /// <summary>
        ///     Default waarde om in de nominaal-correctie formule uit te rekenen. (0.05f --> 5%)
        /// </summary>
        public const float RENTEDEFAULT = 0.05f;

        /// <summary>
        /// Identificatiestring van een van de kentallenlijst met een eenduidige string.
        /// </summary>
        public const string BASISKENTALLENLIJST_IPO2008_v1 = "7443f050-b8fc-4158-9921-3aed6a09b9de";

        /// <summary>
        /// Helptekst die aanduidt dat een geldbedrag exclusief BTW is.
        /// </summary>
        public const string EX_BTW = "ex. BTW";

        /// <summary>
        /// Instructies waarmee de parser-regels accolades, die alleen op diepste nestingsniveau 
        /// voorkomen, er uit haalt, zodat ze gecategoriseerf kunnen worden als dat wat ze zijn:
        /// start- of eind-accolaced.
        /// </summary>
        public const string AGGREGATIEFORMULE_REGEX = @"{[^{}]*}";

        public const char SEPARATOR = '~';

        /// <summary>
        /// Deze inwaarde geeft aan dat de fase eeuwigdurend is.
        /// </summary>
        public const int EEUWIGDURENDE_FASE = -1;

        #endregion

        /// <summary>
        /// Geeft een lokaal-gerelateerde omschrijving weer voor de 
        /// bijbehorende enmFreqType-waarde.
        /// </summary>
        public static string GetFrequencyText(enmFreqType freqType, int? freqValue)
        {
            switch (freqType)
            {
                case enmFreqType.eenmalig:
                    return "eenmalig";
                case enmFreqType.jaarperkeer:
                    if (!freqValue.HasValue) return "...";
                    return string.Format("iedere {0} jr", freqValue.HasValue ? freqValue.ToString() : "...");
                case enmFreqType.keerperjaar:
                    if (!freqValue.HasValue) return "...";
                    return string.Format("{0} keer/jr", freqValue.HasValue ? freqValue.ToString() : "...");
                case enmFreqType.onbekend:
                default:
                    return "...";
            }
        }

        /// <summary>
        /// Geeft een lokaal-gerelateerde omschrijving weer voor de 
        /// bijbehorende enmBedragType-waarde.
        /// </summary>
        public static string GetPrijsPerKeerText(enmBedragType bedragType, decimal? bedragEuro, float? bedragAantal, string eenheidNaam)
        {
            if (!bedragEuro.HasValue) return "...";

            switch (bedragType)
            {
                case enmBedragType.alsPerc:
                    return string.Format("{0} * € {1:#,##0.00}", bedragAantal, bedragEuro);
                case enmBedragType.pereenheid:
                    return string.Format("€ {0:#,##0.00} per {1}", bedragEuro, eenheidNaam)
                        + (bedragAantal.HasValue ? string.Format(" * {0}", bedragAantal) : "");
                case enmBedragType.vastbedrag:
                    return string.Format("€ {0:#,##0.00}", bedragEuro);
                case enmBedragType.onbekend:
                default:
                    return "...";
            }
        }

        /// <summary>
        /// Geeft een lokaal-gerelateerde omschrijving weer voor de 
        /// bijbehorende enmJaarType-waarde.
        /// </summary>
        public static string GetJaarText(enmJaarType jaarType, int? jaar)
        {
            switch (jaarType)
            {
                case enmJaarType.eeuwigdurend:
                    return "eeuwigdurend";
                case enmJaarType.kalenderjaar:
                    if (!jaar.HasValue) return "...";
                    return string.Format("{0}", jaar);
                case enmJaarType.nazorgjaar:
                    if (!jaar.HasValue) return "...";
                    return string.Format("nazorgjaar {0}", jaar);
                case enmJaarType.onbekend:
                default:
                    return "...";
            }
        }


        /// <summary>
        /// Bepaalt aan de hand van een lijst met kostengroepen en een lijst met kostenposten wat het 'aggregatieve' resultaat
        /// is wat dat bij het NCW-berekenen is opgeleverd.
        /// </summary>
        /// <returns>Het NCW-berekenresultaat.</returns>
        public static enmNCWcalcResultType GetNCWCalcResultType(SD.LLBLGen.Pro.ORMSupportClasses.IEntityCollection kostenGroepen,
            SD.LLBLGen.Pro.ORMSupportClasses.IEntityCollection kostenPosten)
        {
            bool hasNogNietBerekend = false;
            bool hasPreCalculationError = false;
            bool hasCalculationError = false;
            bool hasCalculationSucces = true; // <- let op

            if (kostenGroepen != null)
            {
                foreach (INCWResult incwObject in kostenGroepen)
                {
                    GetNcwCalcstatussen(ref hasNogNietBerekend, ref hasPreCalculationError, ref hasCalculationError, 
                        ref hasCalculationSucces, incwObject);
                }
            }

            foreach (INCWResult incwObject in kostenPosten)
            {
                GetNcwCalcstatussen(ref hasNogNietBerekend, ref hasPreCalculationError, ref hasCalculationError, 
                    ref hasCalculationSucces, incwObject);
            }

            if (hasNogNietBerekend) return enmNCWcalcResultType.nognietberekend;
            if (hasPreCalculationError) return enmNCWcalcResultType.preCalculationError;
            if (hasCalculationError) return enmNCWcalcResultType.calculationError;
            if (hasCalculationSucces) return enmNCWcalcResultType.calculatieSuccesvol;

            throw new NotImplementedException();
        }

        private static void GetNcwCalcstatussen(ref bool hasNogNietBerekend, ref bool hasPreCalculationError, ref bool hasCalculationError,
            ref bool hasCalculationSucces, INCWResult incwObject)
        {
            switch (incwObject.NcwCalcResultTypeST)
            {
                case enmNCWcalcResultType.nognietberekend:
                    hasNogNietBerekend = true;
                    break;
                case enmNCWcalcResultType.preCalculationError:
                    hasPreCalculationError = true;
                    break;
                case enmNCWcalcResultType.calculationError:
                    hasCalculationError = true;
                    break;
                case enmNCWcalcResultType.calculatieSuccesvol:
                    hasCalculationSucces = true;
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Samenstellen van een geldige filenaam voor Windows.
        /// </summary>
        public static string GetLegalFilename(string fileName)
        {
            char[] invalidChars = new char[] { '<', '>', '?', '[', ']', ':', '|', '*', '/', '\\', '"' };  // ':' <- weinig op gelet !!
            for (int teller = 0; teller < invalidChars.Length; teller++)
            {
                fileName = fileName.Replace(invalidChars[teller], '_');
            }
            return fileName;
        }

        /// <summary>
        /// Geeft aan of het huidige proces in 64-bit mode draait !!<br />
        /// <a href="http://stackoverflow.com/questions/336633/how-to-detect-that-a-net-program-is-running-as-64-bit">http://stackoverflow.com/questions/336633/how-to-detect-that-a-net-program-is-running-as-64-bit</a>
        /// </summary>
        public static bool ProcessIs64Bit { get { return IntPtr.Size == 8; } }

        /// <summary>
        /// Berekent een MD5-hash (Base64) op de ingegeven string.
        /// </summary>
        public static string GetMD5string(string inputvalue)
        {
            // Initialize a MD5 hash object
            byte[] hash;
            using (System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider())
            {
                // Compute the hash of the given string
                hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(inputvalue));
            }

            // Return the hash as a string
            return System.Convert.ToBase64String(hash);
        }
    }
}
