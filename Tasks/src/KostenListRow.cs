/*
 * Holds one row of a cost list: pre-formatted texts and numeric NCW results, tied to the entity
 * the row describes. Most members are plain get/set properties over private fields. Three members
 * derive their value: Img asks EntityIcons for an icon of Entity on each read, FindByRefPredicate
 * matches rows by their Entity, and GevAnaToenameNCWEuroABS gives the magnitude of the stored
 * increase. Callers set all values from outside; the class formats no text itself.
 */
using System;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Windows.Threading;


namespace Tasks
{
    public class KostenListRow
    {
        private EntityBase m_entity;
        /// <summary>
        /// Only a flag: nothing in this class treats total rows differently, so Img still needs a
        /// supported Entity on a total row.
        /// </summary>
        private bool m_isTotaalRij;
        private string m_naam;
        private string m_periodeText;
        private string m_prijsPerKeerText;
        private string m_frequentieText;
        private decimal? m_ncwCalcResult;
        private string m_ncwCalcResultText;
        private string m_ncwCalcResultRelText;
        /// <summary>
        /// Kept apart from the nullable result, so a row can carry a number that is flagged not
        /// valid.
        /// </summary>
        private bool m_ncwCalcResultIsValid;
        private string m_samenloopText;

        /// <summary>
        /// The GevAna fields mirror the plain NCW fields above for a second scenario.
        /// </summary>
        private string m_GevAnascenario;
        private decimal? m_GevAnancwCalcResult;
        private string m_GevAnancwCalcResultText;
        private string m_GevAnancwCalcResultRelText;

        private decimal m_gevAnaToenameNCWEuro;
        /// <summary>
        /// A float, unlike the decimal euro amount it sits beside.
        /// </summary>
        private float m_gevAnaToenameNCWproc;


        public EntityBase Entity
        {
            get { return m_entity; }
            set { m_entity = value; }
        }
        /// <summary>
        /// The returned predicate suits List&lt;T&gt;.Find and similar calls. It compares the two
        /// Entity values with ==, so the row texts play no part, and two rows with a null Entity
        /// match each other.
        /// </summary>
        public static Predicate<KostenListRow> FindByRefPredicate(KostenListRow r1)
        {
            return (r2 => r1.Entity == r2.Entity);
        }
        public bool IsTotaalRij
        {
            get { return m_isTotaalRij; }
            set { m_isTotaalRij = value; }
        }

        /// <summary>
        /// Builds a new image from Entity on every read; throws if Entity is null or of a type
        /// EntityIcons has no icon for.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapImage Img
        {
            get
            {
                return EntityIcons.GetBitmapImage(m_entity);
            }
        }

        public string Naam
        {
            get { return m_naam; }
            set { m_naam = value; }
        }
        public string PeriodeText
        {
            get { return m_periodeText; }
            set { m_periodeText = value; }
        }

        public string PrijsPerKeerText
        {
            get { return m_prijsPerKeerText; }
            set { m_prijsPerKeerText = value; }
        }
        public string FrequentieText
        {
            get { return m_frequentieText; }
            set { m_frequentieText = value; }
        }
        public decimal? NCWcalcResult
        {
            get { return m_ncwCalcResult; }
            set { m_ncwCalcResult = value; }
        }
        public string NCWcalcResultText
        {
            get { return m_ncwCalcResultText; }
            set { m_ncwCalcResultText = value; }
        }
        public string NCWcalcResultRelText
        {
            get { return m_ncwCalcResultRelText; }
            set { m_ncwCalcResultRelText = value; }
        }
        public bool NCWCalcResultIsValid
        {
            get { return m_ncwCalcResultIsValid; }
            set { m_ncwCalcResultIsValid = value; }
        }
        public string SamenloopText
        {
            get { return m_samenloopText; }
            set { m_samenloopText = value; }
        }
        public string GevAnaScenario
        {
            get { return m_GevAnascenario; }
            set { m_GevAnascenario = value; }
        }
        public decimal? GevAnaNCWcalcResult
        {
            get { return m_GevAnancwCalcResult; }
            set { m_GevAnancwCalcResult = value; }
        }
        public string GevAnaNCWcalcResultText
        {
            get { return m_GevAnancwCalcResultText; }
            set { m_GevAnancwCalcResultText = value; }
        }
        public string GevAnaNCWcalcResultRelText
        {
            get { return m_GevAnancwCalcResultRelText; }
            set { m_GevAnancwCalcResultRelText = value; }
        }
        public decimal GevAnaToenameNCWEuro
        {
            get { return m_gevAnaToenameNCWEuro; }
            set { m_gevAnaToenameNCWEuro = value; }
        }
        public float GevAnaToenameNCWproc
        {
            get { return m_gevAnaToenameNCWproc; }
            set { m_gevAnaToenameNCWproc = value; }
        }
        /// <summary>
        /// Has no setter, so it follows GevAnaToenameNCWEuro; for example, -1250.50 reads back as
        /// 1250.50.
        /// </summary>
        public decimal GevAnaToenameNCWEuroABS
        {
            get { return Math.Abs(m_gevAnaToenameNCWEuro); }
        }
    }
}
