using System;
using ORMRAMING.EntityClasses;
using RnBCommon;
using Tasks;

namespace RnB
{
    /// <summary>
    /// Invoervak voor de formule van een aggregatiepost. De tekst toont kostenposten als {naam};
    /// opgeslagen wordt de ruwe formule met {id}. Het omzetten doet Tasks.AggrFormula, die de
    /// kostenposten via KostenPostRequestedByNaam/-Guid bij de eigenaar opvraagt.
    /// </summary>
    public class TextBoxAggr : TextBoxEx
    {
        private AggrFormula m_aggrFormula = new AggrFormula();

        #region Events
        /// <summary>
        /// De formuletekst is door de gebruiker gewijzigd.
        /// </summary>
        public event EventHandler IsDirtyfied;
        public event KostenPostRequestedByNaamEventHandler KostenPostRequestedByNaam;
        public event KostenPostRequestedByGuidEventHandler KostenPostRequestedByGuid;
        #endregion

        public TextBoxAggr()
        {
            m_aggrFormula.KostenPostRequestedByNaam += delegate(string naam) { return this.KostenPostRequestedByNaam(naam); };
            m_aggrFormula.KostenPostRequestedByGuid += delegate(Guid id) { return this.KostenPostRequestedByGuid(id); };
        }

        protected override void OnDirtyfied()
        {
            base.OnDirtyfied();
            if (this.IsDirtyfied != null)
                this.IsDirtyfied(this, EventArgs.Empty);
        }

        #region Formule
        /// <summary>
        /// De getoonde tekst als ruwe formule ({naam} wordt {id}); een onbekende naam geeft een fout.
        /// </summary>
        public string GetRawFormulaFromText()
        {
            return m_aggrFormula.GetRawFormulaFromText(this.Text);
        }

        /// <summary>
        /// Ruwe formule naar tekst voor het scherm en een testformule met getallen; leeg bij geen formule.
        /// </summary>
        public void ParseRawFormula(string rawFormula, out string displayText, out string testFormula)
        {
            m_aggrFormula.ParseRawFormula(rawFormula ?? "", out displayText, out testFormula);
        }

        /// <summary>
        /// Voegt {naam} van de kostenpost in op de cursorpositie en zet de cursor erachter.
        /// </summary>
        public void InsertAggregatiemember(KostenPostEntity kostenPost)
        {
            string member = Common.POSTSTARTBRACKET + kostenPost.Naam + Common.POSTENDBRACKET;
            int positie = this.CaretIndex;
            this.Text = this.Text.Insert(positie, member);
            this.CaretIndex = positie + member.Length;
            this.OnDirtyfied();
        }

        /// <summary>
        /// Staat de cursor binnen een {kostenpostnaam}?
        /// </summary>
        public bool CaretIsInsideKostenpostName()
        {
            int start, lengte;
            return this.FindMember(this.CaretIndex, out start, out lengte);
        }

        /// <summary>
        /// Verwijdert de {kostenpostnaam} waar de positie binnen valt.
        /// </summary>
        public void DeleteAggregatieMemberPost(int positie)
        {
            int start, lengte;
            if (this.FindMember(positie, out start, out lengte))
            {
                this.Text = this.Text.Remove(start, lengte);
                this.CaretIndex = start;
                this.OnDirtyfied();
            }
        }

        private bool FindMember(int positie, out int start, out int lengte)
        {
            string tekst = this.Text;
            start = (positie > 0) ? tekst.LastIndexOf(Common.POSTSTARTBRACKET, positie - 1, StringComparison.Ordinal) : -1;
            int eindeVoor = (positie > 0) ? tekst.LastIndexOf(Common.POSTENDBRACKET, positie - 1, StringComparison.Ordinal) : -1;
            int einde = tekst.IndexOf(Common.POSTENDBRACKET, positie, StringComparison.Ordinal);
            lengte = einde - start + 1;
            return start != -1 && eindeVoor < start && einde != -1;
        }
        #endregion
    }
}
