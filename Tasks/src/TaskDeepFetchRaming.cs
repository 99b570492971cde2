/*
 * Walks a cost estimate tree from a KostenGroepEntity and reports its contents as informer
 * messages: each cost group's name, its first phase setting with its phases, and the names of its
 * cost posts' cost periods. It runs through TaskBase, inline or on a worker thread when a callback
 * is given. Problems are reported as error messages, while OnExecute itself returns true.
 */
using System;
using ORMRAMING.EntityClasses;
using System.Windows.Threading;
using RnBCommon;


namespace Tasks
{
    public class TaskDeepFetchRaming : TaskBase
    {
        private KostenGroepEntity m_raming;
        public TaskDeepFetchRaming(bool showUserInformer, TaskThreadedRunCallbackDeleg callBackMethod, Dispatcher callingThreadDispatcher)
			: base(showUserInformer, callBackMethod, callingThreadDispatcher)
		{ }
		/// <summary>
		/// The raming is stored before Validate and Execute because OnExecute reads it from the
		/// field, possibly on another thread.
		/// </summary>
		public bool Run(KostenGroepEntity raming)
        {
            m_raming = raming;
            SetRunMethodOverload(1);
            return Validate() && Execute();
        }

        public override string TaskDescription
        {
            get
            {
                return "Inladen raming";
            }
        }

        protected override bool OnValidate(ref string errorTekst)
        {
            return true;
        }

        protected override bool OnExecute()
        {
            // A missing setting, or one with a count other than one, only produces an error
            // message; execution continues.
            if (m_raming.SettingAlgemeen == null || m_raming.SettingAlgemeen.Count != 1)
            {
                ExtraMessage("Fout bij ophalen setting algemeen", (byte)TaskMsgType.Error);
            }
            if (m_raming.SettingFinancieel == null || m_raming.SettingFinancieel.Count != 1)
            {
                ExtraMessage("Fout bij ophalen setting financieel", (byte)TaskMsgType.Error);
            }
            Traverse(m_raming);
            return true;
        }

        /// <summary>
        /// Recurses depth first into KostenGroepChildren. An exception stops the rest of that
        /// group's walk and is reported here, while the parent group continues with its next child.
        /// </summary>
        private void Traverse(KostenGroepEntity kg)
        {
            try
            {
                ExtraMessage("- Controle kostengroep " + kg.GetFullName().ToUpper() + " ...", (byte)TaskMsgType.Normal);
                if (kg.SettingFasering != null && kg.SettingFasering.Count != 0)
                {
                    // Only the first SettingFasering entry and its phases are listed.
                    ExtraMessage("     - " + kg.SettingFasering[0].ToString(), (byte)TaskMsgType.Normal);
                    foreach (FaseEntity fase in kg.SettingFasering[0].Fase)
                    {
                        ExtraMessage("         - " + fase.Naam, (byte)TaskMsgType.Normal);
                    }
                }
                foreach (KostenPostEntity kostenpost in kg.KostenPost)
                {
                    foreach (KostenPeriodeEntity kostenPeriode in kostenpost.KostenPeriode)
                    {
                        ExtraMessage("     - " + kostenPeriode.Naam, (byte)TaskMsgType.Normal);
                    }
                }
                foreach (KostenGroepEntity kostenGroep in kg.KostenGroepChildren)
                {
                    Traverse(kostenGroep);
                }
            }
            catch (Exception ex)
            {
                ExtraMessage(ex.Message, (byte)TaskMsgType.Error);

            }
        }
    }
}
