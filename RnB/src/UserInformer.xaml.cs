/*
 * Shows task progress in a window that has one tab per calling thread, each with a log, a progress
 * bar and a close button. A thread's first StartTask creates its tab; nested StartTask/EndTask
 * pairs push and pop task names on a per-thread stack whose depth sets the log indent, so EndTask
 * must name the innermost open task. Calls from any thread are passed to the UI thread through
 * Dispatcher.Invoke with the stored delegates, and per-thread state lives in static dictionaries
 * keyed by ManagedThreadId. When a thread's stack empties, its tab either stays open with a
 * summary or closes, depending on the keep-open checkbox and on whether warnings or errors were
 * reported. Closing the last tab hides the window rather than closing it.
 */
namespace RnB
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;
  using System.Runtime.Remoting.Contexts;
  using System.Threading;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Documents;
  using System.Windows.Media;
  using System.Windows.Threading;
  using RnBCommon;

  [Synchronization]
  public partial class UserInformer : Window, IUserInformer
  {
    /// <summary>
    /// Created for a thread only on the UI thread in CreateTabOnUIthread, so it exists once the
    /// Invoke in CreateNewTabInvocation returns.
    /// </summary>
    private static Dictionary<Int32, Stack<String>> m_taskStacks;
    /// <summary>
    /// Static and filled in each constructor, which clears it first so a second instance does not
    /// fail on duplicate keys.
    /// </summary>
    private static Dictionary<Int32, Color> m_extraMessageColor = new Dictionary<Int32, Color>();
    /// <summary>
    /// Its count reaching zero in TabClose hides the window.
    /// </summary>
    private static Dictionary<Int32, TabItem> m_tabPages;
    /// <summary>
    /// True once a warning or error is logged for the thread; it chooses the finish text and keeps
    /// the tab open.
    /// </summary>
    private static Dictionary<Int32, Boolean> m_urgentMessagesReported;
    /// <summary>
    /// Kept so TabClose can abort a worker thread from its tab.
    /// </summary>
    private static Dictionary<Int32, Thread> m_threads;
    /// <summary>
    /// Id of the thread that built the window; a tab belonging to this thread is never aborted.
    /// </summary>
    private static Int32 m_uiThread_ID;
    /// <summary>
    /// Start of the outermost task per thread; entries are overwritten on the next start and are
    /// not removed by CleanUp.
    /// </summary>
    private static Dictionary<Int32, DateTime> m_startTimes = new Dictionary<Int32, DateTime>();
    /// <summary>
    /// Task threads and the UI thread both reach m_taskStacks, m_urgentMessagesReported, m_threads
    /// and m_startTimes, so each access to them takes this lock. It is never held across a
    /// Dispatcher call.
    /// </summary>
    private static readonly Object m_mapsLock = new Object();

    /// <summary>
    /// Dispatcher.Invoke with an argument list needs a delegate whose parameters match, hence one
    /// delegate type per argument shape.
    /// </summary>
    private delegate void CrossThreadDelegate1(Int32 threadId, String threadName);
    private delegate void CrossThreadDelegate2(Int32 threadId, Int32 bulletIndent, String tekst, Color kleur);
    private delegate void CrossThreadDelegate3(Int32 threadId, Int32 bulletIndent, String appendText);
    private delegate void CrossThreadDelegate4(Int32 threadId, Int32 value);
    private delegate void CrossThreadDelegate5(TabItem tabPage);

    private static CrossThreadDelegate1 m_createTabOnUIthread;
    private static CrossThreadDelegate1 m_scrollRtbOnUIthread;
    private static CrossThreadDelegate1 m_setTabGereedOnUIThread;
    private static CrossThreadDelegate2 m_updateRichTextBoxOnUIThread2;
    private static CrossThreadDelegate3 m_updateRichTextBoxOnUIThread;
    private static CrossThreadDelegate4 m_setProgressOnUIThread;
    private static CrossThreadDelegate5 m_removeTabPageOnUIThread;
    private static CrossThreadDelegate1 m_setUserinformerToForegroundOnUIThread;
    private static CrossThreadDelegate1 m_hideFormOnUIThread;

    private static long previousMemory = GC.GetTotalMemory(false);

    /// <summary>
    /// Starts true, so the window appears only when the first tab is created; HandleException uses
    /// it to choose a message box instead of a tab.
    /// </summary>
    private Boolean m_isHidden = true;

    /// <summary>
    /// Must run on the UI thread because it records the current thread as the UI thread; the
    /// delegates and maps are static, so the most recently constructed instance replaces them.
    /// </summary>
    public UserInformer(Window mdiParent)
      : base()
    {
      InitializeComponent();

      this.tabControl1.Items.Clear();
      m_createTabOnUIthread = new CrossThreadDelegate1(CreateTabOnUIthread);
      m_scrollRtbOnUIthread = new CrossThreadDelegate1(ScrollRtbOnUIthread);
      m_setTabGereedOnUIThread = new CrossThreadDelegate1(SetTabGereedOnUIThread);
      m_updateRichTextBoxOnUIThread2 = new CrossThreadDelegate2(UpdateRichTextBoxOnUIThread2);
      m_updateRichTextBoxOnUIThread = new CrossThreadDelegate3(UpdateRichTextBoxOnUIThread);
      m_setProgressOnUIThread = new CrossThreadDelegate4(SetProgressBarOnUIThread);
      m_removeTabPageOnUIThread = new CrossThreadDelegate5(RemoveTabPageOnUIThread);
      m_setUserinformerToForegroundOnUIThread = new CrossThreadDelegate1(SetUserInformerToForegroundOnUIThread);
      m_hideFormOnUIThread = new CrossThreadDelegate1(HideFormOnUIThread);

      m_taskStacks = new Dictionary<Int32, Stack<String>>();
      m_tabPages = new Dictionary<Int32, TabItem>();
      m_urgentMessagesReported = new Dictionary<Int32, Boolean>();
      m_threads = new Dictionary<Int32, Thread>();

      m_extraMessageColor.Clear();
      m_extraMessageColor.Add((Int32)TaskMsgType.Normal, Colors.Black);
      m_extraMessageColor.Add((Int32)TaskMsgType.Warning, Colors.Orange);
      m_extraMessageColor.Add((Int32)TaskMsgType.Error, Colors.Red);
      m_extraMessageColor.Add((Int32)TaskMsgType.TreeItemNietOpslaanbaar, Colors.DarkGray);

      if (mdiParent == null)
      {
        throw new Exception("Parent form is niet geïnitialiseerd");
      }
      Owner = mdiParent;
      m_uiThread_ID = CurrentThreadId;

      this.UpdateLayout();
    }

    /// <summary>
    /// The map is checked and updated under the lock, but the tab is created after the lock is
    /// released; the Invoke is synchronous, so the stack exists when StartTask pushes onto it.
    /// </summary>
    public void CreateNewTabInvocation(String tabheaderText)
    {
      Int32 threadId = CurrentThreadId;
      Boolean nieuweTab;
      lock (m_mapsLock)
      {
        nieuweTab = !m_taskStacks.ContainsKey(threadId);
        if (nieuweTab)
        {
          // Als er geen taak draait op deze thread, dan beschouwen we de thread als een
          // rechtstreekse gebruikersthread, en dus wordt CreateNewTab op de UI-thread
          // uitgevoerd met de huidige thread
          m_threads.Add(threadId, Thread.CurrentThread);
        }
      }
      if (nieuweTab)
      {
        Application.Current.Dispatcher.Invoke(
          m_createTabOnUIthread,
          DispatcherPriority.Background,
          threadId, tabheaderText);
      }
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException when the current thread has no tab.
    /// </summary>
    private Boolean TaskUrgentMessagesReported
    {
      get
      {
        lock (m_mapsLock) return m_urgentMessagesReported[CurrentThreadId];
      }
      set
      {
        lock (m_mapsLock) m_urgentMessagesReported[CurrentThreadId] = value;
      }
    }

    private Boolean UrgentMessagesReported(Int32 threadId)
    {
      lock (m_mapsLock) return m_urgentMessagesReported[threadId];
    }

    private Stack<String> GetTaskStack()
    {
      lock (m_mapsLock) return m_taskStacks[CurrentThreadId];
    }

    private Thread GetCurrentThread()
    {
      lock (m_mapsLock) return m_threads[CurrentThreadId];
    }

    private Thread GetThread(Int32 threadId)
    {
      lock (m_mapsLock) return m_threads[threadId];
    }

    private Int32 CurrentThreadId
    {
      get
      {
        return Thread.CurrentThread.ManagedThreadId;
      }
    }

    private TabItem GetTabPage(Int32 threadId)
    {
      return m_tabPages[threadId];
    }

    private RichTextBox GetTaskRtb()
    {
      return GetRtb(CurrentThreadId);
    }

    /// <summary>
    /// Controls are found by the name plus thread-id suffix given in CreateTabOnUIthread; this must
    /// run on the UI thread.
    /// </summary>
    private RichTextBox GetRtb(Int32 threadId)
    {
      return UIMain.FindControlRecursive<RichTextBox>((DockPanel)GetTabPage(threadId).Content, "rtb" + threadId.ToString());
    }

    private ProgressBar GetTaskPrgBar()
    {
      return GetPrgBar(CurrentThreadId);
    }

    private ProgressBar GetPrgBar(Int32 threadId)
    {
      return UIMain.FindControlRecursive<ProgressBar>((DockPanel)GetTabPage(threadId).Content, "prgBar" + threadId.ToString());
    }

    private Button GetTaskClosebutton()
    {
      return GetClosebutton(CurrentThreadId);
    }

    private Button GetClosebutton(Int32 threadId)
    {
      return UIMain.FindControlRecursive<Button>((DockPanel)GetTabPage(threadId).Content, "btnClose" + threadId.ToString());
    }

    /// <summary>
    /// The tab is ensured before the push, because CreateTabOnUIthread creates the stack.
    /// </summary>
    public void StartTask(String taskName)
    {
      CreateNewTabInvocation(taskName);
      GetTaskStack().Push(taskName);
      Int32 threadId = CurrentThreadId;

      // A count of 1 means an outermost task, which brings the window forward and restarts the
      // duration clock.
      if (GetTaskStack().Count == 1)
      {
        // wanneer er een nieuwe thread wordt gepushed op de stack, dan
        // toonen we deze op de voorgrond
        Application.Current.Dispatcher.Invoke(
          m_setUserinformerToForegroundOnUIThread,
          DispatcherPriority.Background,
          -1, String.Empty);

        lock (m_mapsLock)
        {
          if (!m_startTimes.ContainsKey(threadId))
          {
            m_startTimes.Add(threadId, DateTime.Now);
          }
          else
          {
            m_startTimes[threadId] = DateTime.Now;
          }
        }
      }
      // Example: the outer task is logged at indent 0 and a task nested in it at 30.
      Int32 indent = (GetTaskStack().Count - 1) * 30;
      String start = DateTime.Now.ToLongTimeString() + ": " + taskName + " START";
      Application.Current.Dispatcher.Invoke(
        m_updateRichTextBoxOnUIThread,
        DispatcherPriority.Background,
        threadId, indent, start);
      Application.Current.Dispatcher.Invoke(
        m_scrollRtbOnUIthread, DispatcherPriority.Background, threadId, String.Empty);
    }

    /// <summary>
    /// The bar's maximum is 100, so values are percentages; the first call makes the bar visible.
    /// </summary>
    public void SetProgress(Int32 progressBarValue)
    {
      Application.Current.Dispatcher.Invoke(
        m_setProgressOnUIThread,
        DispatcherPriority.Background,
        CurrentThreadId, progressBarValue);
    }

    /// <summary>
    /// soort must be a TaskMsgType key in the color map, or the lookup throws.
    /// </summary>
    public void SetExtraMessage(String message, Int32 soort)
    {
      if (soort == (Int32)TaskMsgType.Warning || soort == (Int32)TaskMsgType.Error)
      {
        this.TaskUrgentMessagesReported = true;
      }
      // Messages sit one level deeper than the current task's START line: at stack depth 2, START
      // is at 30 and messages at 60.
      Int32 indent = GetTaskStack().Count * 30;
      Application.Current.Dispatcher.Invoke(
        m_updateRichTextBoxOnUIThread2,
        DispatcherPriority.Background,
        CurrentThreadId, indent, message, m_extraMessageColor[soort]);
      Application.Current.Dispatcher.Invoke(
        m_scrollRtbOnUIthread, DispatcherPriority.Background, CurrentThreadId, String.Empty);
    }

    public void HandleException(Exception ex)
    {
      // While hidden no tab is shown, so the error goes to a message box; RnBExceptionAggrFormule
      // gets a warning icon and everything else an error icon.
      if (m_isHidden)
      {
        if (ex is RnBExceptionAggrFormule)
        {
          MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        else
        {
          MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
        }
        return;
      }

      this.SetExtraMessage(ex.GetType().Name + ": " + ex.Message + "\n\n", (Int32)TaskMsgType.Error);
      Int32 taskThreadId = this.CurrentThreadId;
      // The close button is enabled so the user can close the tab even though the task did not end
      // normally.
      this.EnableCloseButton(taskThreadId);
      // After an exception the thread keeps its tab, but its stack is reset, so a later StartTask
      // writes into the same tab. The warning flag is set again after the reset, so the tab stays
      // open when a caller ends its task.
      CleanUp(taskThreadId, true);
      this.TaskUrgentMessagesReported = true;
    }

    public void EnableCloseButton()
    {
      this.EnableCloseButton(this.CurrentThreadId);
    }

    /// <summary>
    /// Runs synchronously on the window's dispatcher; the button becomes a plain close button.
    /// </summary>
    public void EnableCloseButton(Int32 taskThreadId)
    {
      this.Dispatcher.Invoke(
        DispatcherPriority.Background,
        new Action(
          delegate()
          {
            Button closeButton = this.GetClosebutton(taskThreadId);
            closeButton.Content = "Sluiten";
            closeButton.IsEnabled = true;
          }
      ));
    }

    /// <summary>
    /// Example: Start A, Start B, End B logs at 30, then End A logs at 0, empties the stack and
    /// finishes the tab; ending A before B throws.
    /// </summary>
    public void EndTask(String taskName)
    {
      Stack<String> stack = GetTaskStack();
      if (stack.Count > 0)
      {
        if (stack.Peek().ToString() != taskName)
        {
          throw new Exception("Task '" + taskName + "' is niet aangetroffen op taskStack");
        }
        stack.Pop();
        Int32 indent = stack.Count * 30;
        String eind = DateTime.Now.ToLongTimeString() + ": " + taskName + " EIND";
        Application.Current.Dispatcher.Invoke(
          m_updateRichTextBoxOnUIThread,
          DispatcherPriority.Background,
          CurrentThreadId, indent, eind);
      }
      // This also fires when the stack was already empty, such as after a reset in
      // HandleException.
      if (stack.Count == 0)
      {
        Int32 taskThreadId = CurrentThreadId;
        if (!UrgentMessagesReported(taskThreadId))
        {
          // When no warnings were reported, the caller is held for one second before the tab is
          // finished.
          Thread.Sleep(1000);
        }
        Application.Current.Dispatcher.Invoke(
          m_setTabGereedOnUIThread,
          DispatcherPriority.Background,
          taskThreadId, String.Empty);
      }
    }

    /// <summary>
    /// The button text decides the action: "Afbreken" on a worker thread aborts that thread and
    /// disables the button; any other text removes the tab and its state.
    /// </summary>
    private void TabClose(Int32 taskThreadId)
    {
      Thread thread = GetThread(taskThreadId);
      Button closeButton = GetClosebutton(taskThreadId);
      if (closeButton.Content.ToString() == "Afbreken" && taskThreadId != m_uiThread_ID)
      {
        closeButton.Width = 160;
        closeButton.Content = "Even geduld aub...";
        closeButton.IsEnabled = false;
        thread.Abort();
      }
      else
      {
        // Called from the UI thread, this Invoke runs the removal immediately.
        Application.Current.Dispatcher.Invoke(
          m_removeTabPageOnUIThread,
          DispatcherPriority.Background,
          m_tabPages[taskThreadId]);
        CleanUp(taskThreadId, false);
        if (m_tabPages.Count == 0)
        {
          this.CloseForm();
        }
      }
    }

    private void btnCloseTab_Click(Object sender, RoutedEventArgs e)
    {
      // Example: a button named "btnClose12" gives thread id 12.
      Int32 taskThreadId = Int32.Parse(((Button)sender).Name.Substring(("btnClose").Length));
      TabClose(taskThreadId);
    }

    private void CloseForm()
    {
      m_isHidden = true;
      Application.Current.Dispatcher.Invoke(m_hideFormOnUIThread, DispatcherPriority.Background, CurrentThreadId, String.Empty);
    }

    /// <summary>
    /// Closing is always cancelled; only a single tab whose button is enabled is closed, and that
    /// hides the window through TabClose.
    /// </summary>
    private void Window_Closing(object sender, CancelEventArgs e)
    {
      e.Cancel = true;
      if (m_tabPages.Count == 1)
      {
        Int32[] threadIds = new Int32[1];
        m_tabPages.Keys.CopyTo(threadIds, 0);
        Button closeButton = GetClosebutton(threadIds[0]);
        if (closeButton.IsEnabled)
        {
          TabClose(threadIds[0]);
        }
      }
    }

    /// <summary>
    /// After an exception only the flag and stack are reset and the tab and thread stay registered;
    /// otherwise every map entry for the thread is removed.
    /// </summary>
    private static void CleanUp(Int32 taskThreadId, Boolean exceptionOccurred)
    {
      lock (m_mapsLock)
      {
        if (exceptionOccurred)
        {
          m_urgentMessagesReported[taskThreadId] = false;
          m_taskStacks[taskThreadId] = new Stack<String>();
        }
        else
        {
          m_urgentMessagesReported.Remove(taskThreadId);
          m_threads.Remove(taskThreadId);
          m_taskStacks.Remove(taskThreadId);
          m_tabPages.Remove(taskThreadId);
        }
      }
    }

    private static String GetMemory()
    {
      long totalMemory = GC.GetTotalMemory(false);
      // Integer division gives whole kilobytes, formatted with group separators and two decimals.
      return String.Format("{0:N} kB", totalMemory / 1024);
    }

    #region CROSS-thread functions
    /// <summary>
    /// Shows the window if it is hidden and registers the thread's stack and warning flag under the
    /// lock before building the tab controls.
    /// </summary>
    private void CreateTabOnUIthread(Int32 threadId, String tabheaderText)
    {
      if (m_isHidden)
      {
        this.Show();
        m_isHidden = false;
      }
      this.Focus();

      Thickness margin = new Thickness(12);

      lock (m_mapsLock)
      {
        m_taskStacks.Add(threadId, new Stack<String>());
        m_urgentMessagesReported.Add(threadId, false);
      }

      TabItem newtabPage = new TabItem();
      newtabPage.Name = "tab" + threadId.ToString();
      newtabPage.Tag = threadId;

      this.tabControl1.Items.Add(newtabPage);
      // Set before the page is added to m_tabPages, so the first tab gets index 0.
      newtabPage.TabIndex = m_tabPages.Count;
      newtabPage.Header = tabheaderText;
      DockPanel newPanel = new DockPanel();
      newPanel.Name = "pnl" + threadId.ToString();
      newtabPage.Content = newPanel;


      ProgressBar newProgress = new ProgressBar();
      newProgress.Name = "prgBar" + threadId.ToString();
      newProgress.TabIndex = 0;
      newProgress.Value = 0;
      newProgress.Height = 15;
      newProgress.Foreground = Brushes.Green;
      newProgress.Margin = margin;
      newProgress.Maximum = 100;
      newProgress.Visibility = Visibility.Collapsed;

      Button closeButton = new Button();
      closeButton.Name = "btnClose" + threadId.ToString();
      closeButton.Width = 80;
      closeButton.Margin = margin;
      // A tab created for a task on the UI thread gets a disabled "Sluiten" button, which cannot
      // abort it; a worker thread's tab gets an enabled "Afbreken" button.
      if (this.CurrentThreadId == threadId)
      {
        // wanneer de tab gecreeerd wordt op de huithread, dan
        // kan de closebutton direct gretoond worden
        closeButton.Content = "Sluiten";
        closeButton.IsEnabled = false;
      }
      else
      {
        closeButton.Content = "Afbreken";
        closeButton.IsEnabled = true;
      }
      closeButton.Click += new RoutedEventHandler(btnCloseTab_Click);

      RichTextBox newrichtext = new RichTextBox();
      newrichtext.Name = "rtb" + threadId.ToString();
      newrichtext.Margin = margin;
      newrichtext.TabIndex = 1;
      newrichtext.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
      newrichtext.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
      newrichtext.Document = new FlowDocument();
      newrichtext.IsReadOnly = true;
      // A page twice the window width keeps long lines from wrapping, so they scroll horizontally.
      newrichtext.Document.PageWidth = this.ActualWidth * 2;

      // The bottom items are added first, so the button sits below the progress bar and the text
      // box, added last, fills the remaining space.
      DockPanel.SetDock(closeButton, Dock.Bottom);
      newPanel.Children.Add(closeButton);
      DockPanel.SetDock(newProgress, Dock.Bottom);
      newPanel.Children.Add(newProgress);
      DockPanel.SetDock(newrichtext, Dock.Top);
      newPanel.Children.Add(newrichtext);

      m_tabPages.Add(threadId, newtabPage);
      this.tabControl1.SelectedItem = newtabPage;
      newrichtext.Focus();
      this.UpdateLayout();
    }

    /// <summary>
    /// rtb.Tag must hold a List, or the cast fails.
    /// </summary>
    private void AppendListItemOnUIthread(RichTextBox rtb, String text)
    {
      ((List)rtb.Tag).ListItems.Add(new ListItem(new Paragraph(new Run(text))));
    }

    private void ScrollRtbOnUIthread(Int32 threadId, String threadName)
    {
      RichTextBox rtb = GetRtb(threadId);
      rtb.Focus();
      rtb.ScrollToEnd();
    }

    private void UpdateRichTextBoxOnUIThread(Int32 workerThreadId, Int32 bulletIndent, String appendText)
    {
      UpdateRichTextBoxOnUIThread2(workerThreadId, bulletIndent, appendText, Colors.Black);
    }

    private void UpdateRichTextBoxOnUIThread2(Int32 workerThreadId, Int32 bulletIndent, String message, Color kleur)
    {
      RichTextBox rtb = GetRtb(workerThreadId);

      // One paragraph per message, with zero margin so log lines stay close together; the indent
      // is in device-independent units.
      Paragraph newparagraph = new Paragraph();
      newparagraph.Margin = new Thickness(0);
      newparagraph.Foreground = new SolidColorBrush(kleur);
      newparagraph.TextIndent = bulletIndent;
      newparagraph.Inlines.Add(message);
      rtb.Document.Blocks.Add(newparagraph);

      rtb.Focus();
      rtb.ScrollToEnd();
    }

    private void SetProgressBarOnUIThread(Int32 threadId, Int32 value)
    {
      ProgressBar prgBar = GetPrgBar(threadId);
      prgBar.Visibility = Visibility.Visible;
      prgBar.Value = value;
      this.UpdateLayout();
    }

    private void SetTabGereedOnUIThread(Int32 threadId, String threadName)
    {
      Boolean keepOpen = true;
      Boolean urgentReported = UrgentMessagesReported(threadId);

      // The tab stays open if the checkbox is ticked or warnings were reported.
      keepOpen = this.chkKeepOpen.IsChecked.Value ? true : urgentReported;

      if (keepOpen)
      {
        RichTextBox rtb = GetRtb(threadId);

        TimeSpan timespan;
        // Example: 12.34 seconds since the outermost StartTask is shown as "12.3 sec.".
        lock (m_mapsLock) timespan = DateTime.Now.Subtract(m_startTimes[threadId]);

        Paragraph newparagraph = null;
        if (urgentReported == false)
        {
          newparagraph = new Paragraph(new Run("GEREED"));
          newparagraph.FontWeight = FontWeights.Bold;
          newparagraph.Foreground = Brushes.Green;
        }
        else
        {
          newparagraph = new Paragraph(new Run("GEREED, MET FOUTEN/WAARSCHUWINGEN. Raadpleeg bovenstaande berichten."));
          newparagraph.FontWeight = FontWeights.Bold;
          newparagraph.Foreground = Brushes.Red;
        }
        rtb.Document.Blocks.Add(newparagraph);
        newparagraph = new Paragraph(new Run("Tijdsduur: " + Math.Round(timespan.TotalSeconds, 1).ToString() + " sec."));
        newparagraph.Foreground = Brushes.Black;
        rtb.Document.Blocks.Add(newparagraph);
        rtb.Focus();
        rtb.ScrollToEnd();
        Button closeButton = this.GetClosebutton(threadId);
        closeButton.Content = "Sluiten";
        closeButton.IsEnabled = true;
        GC.Collect();
      }
      else
      {
        // The button text is changed to "Sluiten" first, so TabClose removes the tab instead of
        // aborting the thread.
        this.EnableCloseButton(threadId);
        this.TabClose(threadId);
      }
    }

    private void RemoveTabPageOnUIThread(TabItem tabPage)
    {
      this.tabControl1.Items.Remove(tabPage);
    }

    /// <summary>
    /// The parameters only match the delegate signature and are ignored.
    /// </summary>
    private void SetUserInformerToForegroundOnUIThread(Int32 dummy1, String dummy2)
    {
      this.Focus();
      this.UpdateLayout();
    }

    private void HideFormOnUIThread(Int32 dummy1, String dummy2)
    {
      this.Hide();
    }

    #endregion

  }
}
