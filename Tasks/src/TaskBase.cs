/*
 * Base for tasks that run a validate step and then an execute step, reporting start, end,
 * progress, messages and errors through one IUserInformer held in a static field. Subclasses
 * supply OnValidate, OnExecute and TaskDescription, and their Run methods call Validate then
 * Execute. When a callback is passed in, Execute starts a below-normal-priority thread, returns
 * false at once, and the result later reaches the callback. Without a callback, OnExecute runs
 * inline and its result is returned. The static UserInformer starts null, so it must be set before
 * any task reports.
 */
using System;
using RnBCommon;
using System.Threading;
using System.Windows.Threading;


namespace Tasks
{
	public abstract class TaskBase
	{
		private bool m_showUserInformer;
		private bool m_executeOnNewThread;
		private TaskThreadedRunCallbackDeleg m_callBackMethod;
		private Dispatcher m_callingThreadDispatcher;
		private bool m_ok;
		/// <summary>
		/// One informer serves every task instance and every worker thread.
		/// </summary>
		private static IUserInformer m_userInformer = null;
		protected abstract bool OnValidate(ref string errorTekst);
		protected abstract bool OnExecute();

		public TaskBase()
		{
			m_showUserInformer = true;
		}
		public TaskBase(bool showUserInformer)
		{
			m_showUserInformer = showUserInformer;
		}
		public TaskBase(bool showUserInformer, TaskThreadedRunCallbackDeleg callBackMethod, Dispatcher callingThreadDispatcher)
		{
			m_showUserInformer = showUserInformer;
			m_callBackMethod = callBackMethod;
			m_callingThreadDispatcher = callingThreadDispatcher;
			// A non-null callback is the only switch for threaded execution. The dispatcher is
			// only read back through CallingThreadDispatcher.
			m_executeOnNewThread = (m_callBackMethod != null);
		}

		protected bool Validate()
		{
			try
			{
				string errorTekst = string.Empty;
				// Stored in a field, so the inline path of Execute can later return OnExecute's
				// result through the same field.
				m_ok = OnValidate(ref errorTekst);
				// A failed validation opens and closes a task entry on the informer just to show
				// the error, for example "Validatie gefaald. " followed by errorTekst.
				if (!m_ok && m_showUserInformer)
				{
					m_userInformer.StartTask(TaskDescription);
					m_userInformer.SetExtraMessage("Validatie gefaald. " + errorTekst, (int)TaskMsgType.Error);
					m_userInformer.EndTask(TaskDescription);
				}

				return m_ok;
			}
			catch (ThreadAbortException)
			{
				// Thread aborts are rethrown rather than reported. Any other exception goes to
				// HandleException and counts as failure.
				throw;
			}
			catch (Exception ex)
			{
				m_userInformer.HandleException(ex);

				return false;
			}
		}

		protected bool Execute()
		{
			try
			{
				if (m_executeOnNewThread)
				{
					var thread = new Thread(new ThreadStart(ExecuteWorkerThreaded));
					thread.Priority = ThreadPriority.BelowNormal;
					thread.Name = this.TaskName;
					thread.Start();
					// A Run written as Validate() && Execute() therefore returns false for a
					// threaded task even when it succeeds; the real result comes only through the
					// callback.
					return false;
				}
				else
				{
					ExecuteWorkerNormal();
					return m_ok;
				}
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex)
			{
				m_userInformer.HandleException(ex);

				return false;
			}
		}

		private void ExecuteWorkerNormal()
		{
			if (m_showUserInformer)
			{
				m_userInformer.StartTask(TaskDescription);
			}

			// If OnExecute throws here, EndTask is skipped and Execute's catch reports the
			// exception.
			m_ok = OnExecute();

			if (m_showUserInformer)
			{
				m_userInformer.EndTask(TaskDescription);
			}
		}

		private void ExecuteWorkerThreaded()
		{

			try
			{
				if (m_showUserInformer)
				{
					m_userInformer.StartTask(TaskDescription);
				}

				m_ok = OnExecute();

				if (m_showUserInformer)
				{
					m_userInformer.EndTask(TaskDescription);
				}

				if (m_callBackMethod != null)
				{
					// Called on the worker thread, not through the dispatcher.
					m_callBackMethod(m_ok);
				}
			}
			catch (ThreadAbortException)
			{
				// ResetAbort cancels the abort, so the thread can still report and call back with
				// false instead of ending inside this catch.
				Thread.ResetAbort();
				m_userInformer.EnableCloseButton();
				ExtraMessage("De taak '" + TaskDescription + "' is afgebroken. ", (byte)TaskMsgType.Error);

				if (m_callBackMethod != null)
				{
					m_callBackMethod(false);
				}
			}
			catch (Exception ex)
			{
				// An ordinary exception is reported, and the caller still hears a result: false.
				m_userInformer.EnableCloseButton();
				m_userInformer.HandleException(ex);

				if (m_callBackMethod != null)
				{
					m_callBackMethod(false);
				}
			}
		}

		protected Dispatcher CallingThreadDispatcher
		{
			get
			{
				if (m_callingThreadDispatcher == null)
				{
					// CurrentDispatcher belongs to the thread that reads this property, which in
					// the threaded path is the worker, not the caller.
					return Dispatcher.CurrentDispatcher;
				}

				return m_callingThreadDispatcher;
			}
		}

		public bool ShowUserInformer
		{
			get
			{
				return m_showUserInformer;
			}
		}

		public abstract string TaskDescription
		{
			get;
		}

		public string TaskName
		{
			get { return this.GetType().Name; }
		}

		private short m_runMethodOverload = -1;
		protected short RunMethodOverload
		{
			get { return m_runMethodOverload; }
		}
		/// <summary>
		/// Only the first call takes effect, since -1 marks "unset"; for example, calls with 1 and
		/// then 2 leave 1.
		/// </summary>
		protected void SetRunMethodOverload(byte value)
		{
			if (m_runMethodOverload == -1)
			{
				m_runMethodOverload = value;
			}
		}
		protected void Progress(int progression)
		{
			if (m_showUserInformer)
			{
				m_userInformer.SetProgress(progression);
			}
		}

		protected void ExtraMessage(string message, byte soort)
		{
			if (m_showUserInformer)
			{
				m_userInformer.SetExtraMessage(message, soort);
			}
		}
		/// <summary>
		/// The arguments are formatted only when the informer is shown.
		/// </summary>
		protected void ExtraMessage(string message, byte soort, params object[] args)
		{
			if (m_showUserInformer)
			{
				ExtraMessage(string.Format(message, args), soort);
			}
		}
		/// <summary>
		/// Static, so it ignores any task's showUserInformer setting and always writes to the
		/// shared informer.
		/// </summary>
		protected static void ExtraMessageStatic(string message, byte soort)
		{
			m_userInformer.SetExtraMessage(message, soort);
		}

		public static IUserInformer UserInformer
		{
			get
			{
				return m_userInformer;
			}
			set
			{
				m_userInformer = value;
			}
		}
	}
}
