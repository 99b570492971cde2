/*
 * Converts aggregation formulas between three forms. The editing form names cost items in braces,
 * the stored form holds their ids in braces, and the filled-in form has numbers in their place.
 * GetRawFormulaFromText and ParseRawFormula move between names and ids, asking the host for each
 * cost item through the two events. DetermineDeelkostenposten and IsGekoppeld read the ids in a
 * stored formula to find which cost items it depends on. GetFormulaIngevuld replaces those ids
 * with amounts, and EvalFormula computes the resulting arithmetic text through a DataTable
 * expression column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ORMRAMING.EntityClasses;
using ORMRAMING.CollectionClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Text.RegularExpressions;
using RnBCommon;

namespace Tasks
{
    /// <summary>
    /// Holds no state besides its event subscriptions, so one instance can serve any number of
    /// formulas.
    /// </summary>
    public class AggrFormula
    {
        #region Constants
        /// <summary>
        /// Marker id for "every aggregatable cost item in this group".
        /// </summary>
        public const string ALLEKOSTENPOSTENINGROEP_GUID = "12121212-1212-1212-1212-121212121212";
        public const string ALLEKOSTENPOSTENINGROEP_NAAM = "ALLE KOSTENPOSTEN IN DEZE KOSTENGROEP";
        #endregion

        #region Events
        /// <summary>
        /// Must have a handler before GetRawFormulaFromText meets any name other than the all-items
        /// marker, because the event is invoked without a null check.
        /// </summary>
        public event KostenPostRequestedByNaamEventHandler KostenPostRequestedByNaam;
        /// <summary>
        /// ParseRawFormula invokes this for every id except the all-items marker, so it needs a
        /// handler as well.
        /// </summary>
        public event KostenPostRequestedByGuidEventHandler KostenPostRequestedByGuid;
        #endregion

        #region Public methods

        /// <summary>
        /// Scans the text for braced tokens and replaces each with the braced id of the cost item
        /// it names. The all-items name becomes the marker id, and an unknown name throws. Replace
        /// swaps every occurrence of a token in one pass, so a name used twice is handled on its
        /// first match.
        /// </summary>
        public string GetRawFormulaFromText(string humanText)
        {
            string rawFormula = humanText;
            Regex guidPattern = new Regex(Common.AGGREGATIEFORMULE_REGEX);

            KostenPostEntity kostenPost = null;

            foreach (Match match in guidPattern.Matches(rawFormula)) //haalt alle guid-patterns uit de formule-string
            {
                // Strips the first and last characters of the match, the braces, to leave the bare
                // name.
                string kostenpostNaam = match.Value.Substring(1, match.Value.Length - 2); //haalt de { } ervanaf
                if (kostenpostNaam == ALLEKOSTENPOSTENINGROEP_NAAM)
                {
                    rawFormula = rawFormula.Replace(match.Value, "{" + ALLEKOSTENPOSTENINGROEP_GUID + "}");
                }
                else
                {
                    kostenPost = this.KostenPostRequestedByNaam(kostenpostNaam);

                    if (kostenPost == null)
                    {
                        throw new RnBExceptionOverig("Geen kostenpost met naam '" + kostenpostNaam + "' gevonden in deze kostengroep");
                    }
                    else
                    {
                        rawFormula = rawFormula.Replace(match.Value, "{" + kostenPost.KostenPostId + "}");
                    }
                }
            }

            return rawFormula;
        }

        /// <summary>
        /// Returns true with the value, or false with a Dutch message and no exception thrown. An
        /// expression that evaluates to nothing counts as success with 0, and a syntax exception
        /// sets result to -1.
        /// </summary>
        public bool EvalFormula(string formulaIngevuld, out decimal result, out string error)
        {
            error = null;
            bool success = false;

            try
            {
                DataTable dt = new DataTable();
                DataColumn dc = new DataColumn();
                // Commas become decimal points and line breaks are dropped before evaluation, so
                // "1,5 *\n2" is computed as "1.5 *2".
                dc.Expression = formulaIngevuld.Replace(",", ".").Replace("\n", "").Replace("\r", "").Trim();
                dt.Columns.Add(dc);
                dt.Rows.Add(dt.NewRow());
                // A column expression that yields no value leaves DBNull in the cell, which is
                // reported as 0 rather than as an error.
                if (dt.Rows[0][0] == DBNull.Value)
                {
                    success = true;
                    result = 0;
                }
                else
                {
                    if (decimal.TryParse(dt.Rows[0][0].ToString(), out result))
                    {
                        success = true;
                    }
                    else
                    {
                        success = false;
                        error = "Fout in formule, na invullen van getalswaarden resulteert formule: 'resultaat = " + formulaIngevuld + "'. Resultaat kan niet worden geïnterpreteerd als numerieke waarde.";
                    }
                }
            }
            catch (Exception e)
            {
                success = false;
                result = -1;
                // Turns the DataTable exception text into a shorter Dutch message and cuts
                // everything from "at position" onwards.
                error = e.Message.Replace("Syntax error: ", "");
                error = error.Replace("Cannot interpret token", "Ongeldige invoer rondom");
                if (error.Contains("at position"))
                {
                    error = error.Remove(error.IndexOf("at position"));
                }

            }

            return success;
        }

        /// <summary>
        /// Rebuilds the period's DeelKostenposten from its stored formula. If the all-items marker
        /// appears anywhere, the result is every aggregatable item in the group and any other ids
        /// are ignored. Otherwise each id must belong to a standard item in the same group, or the
        /// method throws.
        /// </summary>
        public void DetermineDeelkostenposten(KostenPeriodeEntity aggrPostPeriode)
        {
            if (aggrPostPeriode.KostenPost.KostenpostType != (int)enmKostenpostType.aggregatiePost)
            {
                throw new RnBExceptionOverig("Vastellen van gerelateerde kostenposten van post '" + aggrPostPeriode.KostenPost.Naam + "' kan niet worden uitgevoerd, want die kostenpost is niet van het type 'aggregatiepost'");
            }

            // The collection is replaced rather than cleared, so earlier entries never survive a
            // second call.
            aggrPostPeriode.DeelKostenposten = new KostenPostCollection();

            if (aggrPostPeriode.AggregatieFormule.Contains(ALLEKOSTENPOSTENINGROEP_GUID)) //dan alle aggr-waardige kostenposten
            {
                foreach (KostenPostEntity deelKostenpost in aggrPostPeriode.KostenPost.KostenGroep.KostenPost.GetKostenpostenVoorAggregatie())
                {
                    aggrPostPeriode.DeelKostenposten.Add(deelKostenpost);
                }
            }
            else
            {
                Regex guidPattern = new Regex(Common.AGGREGATIEFORMULE_REGEX);

                foreach (Match match in guidPattern.Matches(aggrPostPeriode.AggregatieFormule)) //haalt alle guid-patterns uit de formule-string
                {
                    // new Guid throws a FormatException if a matched token is not a valid id.
                    Guid standaardPostGuid = new Guid(match.Value.Substring(1, match.Value.Length - 2));
                    KostenPostEntity refPost = aggrPostPeriode.KostenPost.KostenGroep.KostenPost.GetKostenPostById(standaardPostGuid);
                    if (refPost == null)
                    {
                        throw new RnBExceptionOverig("Geen kostenpost met id " + standaardPostGuid.ToString() + " gevonden in kostengroep " + aggrPostPeriode.KostenPost.KostenGroep.Naam);
                    }
                    if (refPost.KostenpostType != (int)enmKostenpostType.standaardPost)
                    {
                        throw new RnBExceptionOverig("Kostenpost '" + refPost.Naam + "' is niet van het goede kostenpost-type. Alleen standaard kostenposten mogen worden gebruikt in aggregatieposten.'");
                    }
                    aggrPostPeriode.DeelKostenposten.Add(refPost); //baseLijn uit deze standaardpost gebruiken
                }
            }
        }

        /// <summary>
        /// Reports whether any period of the aggregation item mentions the standard item's id in
        /// its formula. Both items are type-checked first, and a type mismatch throws.
        /// </summary>
        public static bool IsGekoppeld(KostenPostEntity aggrPost, KostenPostEntity standaardPost)
        {
            if (aggrPost.KostenpostType != (int)enmKostenpostType.aggregatiePost)
            {
                throw new RnBExceptionOverig("post '" + aggrPost.Naam + "' moet van type 'aggregatiepost' zijn");
            }

            if (standaardPost.KostenpostType != (int)enmKostenpostType.standaardPost)
            {
                throw new RnBExceptionOverig("post '" + standaardPost.Naam + "' moet van type 'standaardpost' zijn");
            }

            foreach (KostenPeriodeEntity aggrKostenPeriode in aggrPost.KostenPeriode)
            {
                // This is a plain substring test on the id's Guid.ToString() form, so it finds the
                // id with or without braces.
                if (aggrKostenPeriode.AggregatieFormule.Contains(standaardPost.KostenPostId.ToString())) //hoort bij die aggr-post
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the period's formula with amounts from the dictionary. Every aggregatable item in
        /// the group needs a key when the marker is used, otherwise the indexer throws
        /// KeyNotFoundException. Ids in the formula with no key stay as they are.
        /// </summary>
        public string GetFormulaIngevuld(KostenPeriodeEntity aggrPeriode, Dictionary<Guid, decimal> referencedBedragPerKostenpost)
        {
            string formulaIngevuld = aggrPeriode.AggregatieFormule;

            //Indien de formule het 'alle kostenposten in de groep'-deeltje (GDD) bevat: eerst die calc'en, vervangen
            if (formulaIngevuld.Contains(ALLEKOSTENPOSTENINGROEP_GUID))
            {
                string formulaVoorGDD = "";

                List<KostenPostEntity> deelPosten = aggrPeriode.KostenPost.KostenGroep.KostenPost.GetKostenpostenVoorAggregatie();
                if (deelPosten.Count > 0)
                {
                    foreach (KostenPostEntity deelpost in deelPosten)
                    {
                        formulaVoorGDD += "+" + referencedBedragPerKostenpost[deelpost.KostenPostId].ToString();
                    }

                    // With amounts 10 and 5 the loop builds "+10+5", and this turns it into "
                    // (10+5) ". The parentheses keep the sum together when the marker sits next to
                    // * or /.
                    formulaVoorGDD = "  (" + formulaVoorGDD.Substring(1) + ") ";
                }

                // When the group has no aggregatable items, the marker token is replaced by an
                // empty string.
                formulaIngevuld = formulaIngevuld.Replace("{" + ALLEKOSTENPOSTENINGROEP_GUID + "}", formulaVoorGDD);
            }

            foreach (Guid kostenPostId in referencedBedragPerKostenpost.Keys)
            {
                // Amounts are written with decimal.ToString under the current culture, and
                // EvalFormula later turns any comma into a point.
                formulaIngevuld = formulaIngevuld.Replace("{" + kostenPostId.ToString() + "}", referencedBedragPerKostenpost[kostenPostId].ToString());
            }
            return formulaIngevuld;
        }

        /// <summary>
        /// het ruwe aggrformula zelf zal bij het echte gebruik uit de database komen. dat kun je dus niet verkeerd maken zolang je de codes etc aan de databaseproc doorgeeft.
        /// </summary>
        public void ParseRawFormula(string rawFormula, out string displayText, out string testFormula)
        {
            // Produces a display text with ids replaced by names, keeping the braces so the text
            // is in the form GetRawFormulaFromText reads. It also produces a test formula with
            // random numbers in place of the tokens, so EvalFormula can check the syntax without
            // real amounts.
            Regex guidPattern = new Regex(Common.AGGREGATIEFORMULE_REGEX);
            KostenPostEntity kostenPost = null;

            displayText = rawFormula;
            testFormula = rawFormula;

            Random random = new Random();
            foreach (Match match in guidPattern.Matches(rawFormula)) //haalt alle guid-patterns uit de formule-string
            {
                Guid postGuid = new Guid(match.Value.Substring(1, match.Value.Length - 2));
                string guidStr = postGuid.ToString();

                //1: ALLE kostenposten in deze kostengroep
                if (guidStr == ALLEKOSTENPOSTENINGROEP_GUID)
                {
                    displayText = displayText.Replace(guidStr, ALLEKOSTENPOSTENINGROEP_NAAM);
                    // Appends the digit 2 to a draw of 0 to 49, so a draw of 17 puts 172 into the
                    // test formula.
                    testFormula = testFormula.Replace(match.Value, random.Next(50).ToString() + 2.ToString());
                }
                //2: Gewone Formule
                else
                {
                    kostenPost = KostenPostRequestedByGuid(postGuid);

                    if (kostenPost == null)
                    {
                        // An id that no handler resolves is shown as "#Verwijderd#" in the display
                        // text.
                        displayText = displayText.Replace(guidStr, "#Verwijderd#");
                        testFormula = testFormula.Replace(guidStr, "?");                        
                    }
                    else
                    {
                        displayText = displayText.Replace(kostenPost.KostenPostId.ToString(), kostenPost.Naam);
                        testFormula = testFormula.Replace(match.Value, random.Next(50).ToString() + 2.ToString());
                    }
                }
            }
        }

        #endregion
    }
}
