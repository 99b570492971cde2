/*
 * Moves a project estimate to a new price-level year. When asked to, it first multiplies the
 * entered amount of every standard cost period by a correction factor, walking the group tree
 * recursively. It then stores the year on the first financial setting and runs TaskBerekenenNCW to
 * recalculate and save. Progress and skipped periods are reported through ExtraMessage, and any
 * conversion error blocks the recalculation.
 */
using System;
using System.Windows.Threading;
using ORMRAMING.CollectionClasses;
using ORMRAMING.EntityClasses;
using RnBCommon;

namespace Tasks {
    public class TaskWijzigenPrijspeilInvoer : TaskBase {
        /// <summary>
        /// Multiplier for existing amounts: a factor of 1.05 turns 200 into 210.
        /// </summary>
        private double m_correctieFactor;
        private KostenGroepEntity m_project;
        private int m_nieuwPrijspeilJaar;
        private bool m_recurse;
        private bool m_corrigeerBestaandePrijzen;
        /// <summary>
        /// Reset at the start of each run and cleared by any failed amount conversion, which stops
        /// the NCW recalculation and save.
        /// </summary>
        private bool m_ok;

        public override string TaskDescription {
            get { return "Berekenen prijspeilcorrectie"; }
        }

        /// <summary>
        /// Only a project passes this check; a subgroup is rejected with a message.
        /// </summary>
        protected override bool OnValidate(ref string errorTekst) {
            bool validated = true;

            if (!m_project.IsProject) {
                validated = false;
                errorTekst = m_project + " is geen raming, maar een (sub)kostengroep";
            }
            return validated;
        }

        public TaskWijzigenPrijspeilInvoer() : base(false) {
        }

        public TaskWijzigenPrijspeilInvoer(bool showUserInformer, TaskThreadedRunCallbackDeleg callBackMethod, Dispatcher callingThreadDispatcher) : base(showUserInformer, callBackMethod, callingThreadDispatcher) {
        }

        /// <summary>
        /// Stores the parameters in fields before validating and executing, because OnValidate and
        /// OnExecute read them from there. Execute runs only if Validate succeeds.
        /// </summary>
        public bool Run(KostenGroepEntity kostenGroep, int nieuwPrijspeilJaar, double correctieFactor, bool corrigeerBestaandePrijzen) {
            SetRunMethodOverload(1);
            m_correctieFactor = correctieFactor;
            m_nieuwPrijspeilJaar = nieuwPrijspeilJaar;
            m_project = kostenGroep;
            m_corrigeerBestaandePrijzen = corrigeerBestaandePrijzen;
            return (Validate() && Execute());
        }

        protected override bool OnExecute() {
            m_ok = true;
            if (m_corrigeerBestaandePrijzen) {
                RefreshKostenpostenInGroep(m_project);
            }

            ExtraMessage("Opslaan nieuwe prijspeil " + m_nieuwPrijspeilJaar, (byte)TaskMsgType.Normal);
            // The new year is set on the entity even when an earlier conversion failed; only the
            // recalculation and save are skipped then.
            m_project.SettingFinancieel[0].JaarPrijspeil = m_nieuwPrijspeilJaar;

            if (m_ok) {
                m_ok = RecalcNCWandSave();
            }
            return m_ok;
        }

        private bool RecalcNCWandSave() {
            TaskBerekenenNCW task = new TaskBerekenenNCW(true, null, null);
            // Passes the whole project to TaskBerekenenNCW and returns its result.
            return task.Run(m_project, true, true);
        }

        private void RefreshKostenpostenInGroep(KostenGroepEntity kg) {
            ExtraMessage("- " + kg.ToString().ToUpper(), (byte)TaskMsgType.Normal);

            foreach (KostenPostEntity post in kg.KostenPost) {
                foreach (KostenPeriodeEntity k in post.KostenPeriode) {
                    RefreshKostenperiode(k);
                }

            }
            // Child groups are processed after the group's own cost items, depth-first.
            foreach (KostenGroepEntity childKg in kg.KostenGroepChildren) {
                RefreshKostenpostenInGroep(childKg);
            }
        }

        private void RefreshKostenperiode(KostenPeriodeEntity kostenPeriode) {
            // Periods of NCW and aggregation items are not scaled; a warning asks the user to
            // check them manually.
            if (kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.ncwPost) {
                ExtraMessage("    > " + kostenPeriode + ": is van type " + kostenPeriode.KostenPost.UserFriendlyTypeName + ": geen automatische prijspeilcorrectie doorgevoerd. Pas de invoer zonodig zelf aan.", (byte)TaskMsgType.Warning);
                return;
            }

            if (kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.aggregatiePost) {
                ExtraMessage("    > " + kostenPeriode + ": is van type " + kostenPeriode.KostenPost.UserFriendlyTypeName + ": controleer zelf of uw formule prijspeil-afhankelijke constanten bevat.", (byte)TaskMsgType.Warning);
                return;
            }

            if (kostenPeriode.KostenPost.KostenpostType == (int)enmKostenpostType.standaardPost) {
                if (!kostenPeriode.ValideerInvoer()) {
                    ExtraMessage("    > " + kostenPeriode + ": fouten in ingevoerde gegevens, wordt overgeslagen.", (byte)TaskMsgType.Warning);
                    return;
                }

                string oudeBedrag;
                if (kostenPeriode.BedragEuro == null) {
                    ExtraMessage("    > " + kostenPeriode + ": geen bedrag ingevuld. Er is geen automatische prijspeilcorrectie doorgevoerd.", (byte)TaskMsgType.Warning);
                    return;
                }
                else {
                    try {
                        oudeBedrag = kostenPeriode.PrijsPerKeerText;
                        // The double-to-decimal cast throws an OverflowException for NaN or
                        // out-of-range factors, and the catch turns that into an error message and
                        // clears m_ok.
                        kostenPeriode.BedragEuro = (decimal)m_correctieFactor * kostenPeriode.BedragEuro.Value;
                        ExtraMessage("'{0}': oud bedrag: {1}, nieuw bedrag: {2}", (byte)TaskMsgType.Normal, kostenPeriode.Naam, oudeBedrag, kostenPeriode.PrijsPerKeerText);
                    }
                    catch (Exception e) {
                        m_ok = false;
                        ExtraMessage("Fout bij berekenen prijspeilcorrectie '" + kostenPeriode + "': " + e.Message, (byte)TaskMsgType.Error);
                    }
                }
            }
            else {
                // This exception is outside any catch, so an unknown item type ends the whole run.
                throw new NotImplementedException("Onbekend kostenposttype");
            }
        }
    }
}
