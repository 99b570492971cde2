/*
 * Shows, for one aggregated cost post, the formula and yearly amount reported per starting year,
 * limited to a year range typed by the user. The caller sets Aggregatiepost; the Go button then
 * starts a BackgroundWorker that reads and clamps the year range on the UI thread, runs
 * TaskBepaalCashflowIncidenten and listens to its RnBAggrpostInfo event. Each report inside the
 * range is marshalled back to the UI thread and appended to a read-only rich text box, and the
 * close button stays disabled until the run ends.
 */
using ORMRAMING.CollectionClasses;
using ORMRAMING.EntityClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Tasks;
using System.Data.SqlServerCe;
using RnBCommon;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;

namespace RnB
{
    /// <summary>
    /// Interaction logic for winAggrPostInzage.xaml
    /// </summary>
    public partial class winAggrPostInzage : Window
    {
        /// <summary>
        /// Post to analyse, set only through Aggregatiepost; it must be set before Go is clicked,
        /// as the worker reads its financial settings.
        /// </summary>
        private KostenPostEntity m_aggrPost;
        /// <summary>
        /// Inclusive year range, written on the UI thread before the task runs and read by the
        /// event handler to filter reports.
        /// </summary>
        private int eindJaar;
        private int startJaar;

        public winAggrPostInzage()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.rtbOutput.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.rtbOutput.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            this.rtbOutput.Document = new FlowDocument();

            this.rtbOutput.IsReadOnly = true;
        }
        private void btnGo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                rtbOutput.Document = new FlowDocument();
                // Twice the window width lets long formula lines run wider than the view, reached
                // through the horizontal scrollbar set in Window_Loaded.
                rtbOutput.Document.PageWidth = this.ActualWidth * 2;

                this.btnClose.Width = 180;
                this.btnClose.Content = "Even geduld a.u.b.";
                // The close button is disabled while the worker runs and re-enabled at the end of
                // bgw_DoWork itself, since no completion event is attached.
                this.btnClose.IsEnabled = false;
                BackgroundWorker bgw = new BackgroundWorker();
                bgw.DoWork += new DoWorkEventHandler(bgw_DoWork);
                bgw.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Zie uitgebreid commentaar in het Taakveld 'TaskBepaalCashflowIncidenten'
        /// </summary>
        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            TaskBepaalCashflowIncidenten task = new TaskBepaalCashflowIncidenten(false);
            task.RnBAggrpostInfo += new RnBAggrpostInfoEventHandler(tsk_RnBAggrpostInfo);

            InflatieCorrectieCalculator inflatieCorrectieCalculator = new InflatieCorrectieCalculator(
                m_aggrPost.GetSettingFinancieel());

            // The text boxes belong to the UI thread, so they are read through a synchronous
            // Dispatcher.Invoke, and both ends are clamped to 1..Common.ONEINDIGwaarde. With start
            // 5 and 3 years, eindJaar is 5 + 3 - 1 = 7; an empty start gives 1 and an empty count
            // runs to ONEINDIGwaarde.
            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                if (txtStartNazorgjaar.ValueInteger.HasValue)
                    this.startJaar = this.txtStartNazorgjaar.ValueInteger.Value;
                else startJaar = 1;

                if (startJaar < 1) startJaar = 1;
                if (startJaar > Common.ONEINDIGwaarde) startJaar = Common.ONEINDIGwaarde;

                if (txtAantalJaar.ValueInteger.HasValue)
                    this.eindJaar = this.startJaar + txtAantalJaar.ValueInteger.Value - 1;
                else eindJaar = Common.ONEINDIGwaarde;
                if (eindJaar < 1) eindJaar = 1;
                if (eindJaar > Common.ONEINDIGwaarde) eindJaar = Common.ONEINDIGwaarde;
            }));

            try
            {
                // Task events arrive on this worker thread while Run executes; a failure is shown
                // in a message box and the button is still restored below.
                task.Run(m_aggrPost, inflatieCorrectieCalculator);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                this.btnClose.Content = "Sluiten";
                this.btnClose.IsEnabled = true;
            }));
        }
        /// <summary>
        /// Ignores reports whose year falls outside startJaar..eindJaar, then adds a bold header
        /// and either the red, indented error text or the formula followed by its yearly amount,
        /// formatted with the current culture's group and decimal separators.
        /// </summary>
        private void tsk_RnBAggrpostInfo(int vanafJaar, string formulaTekst, decimal jaarbedrag, bool isError)
        {
            if (vanafJaar < this.startJaar || vanafJaar > this.eindJaar)
                return;

            this.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
            {
                Paragraph p=new Paragraph(new Run("Vanaf jaar " + vanafJaar.ToString() + ":") );
                p.FontWeight=FontWeights.Bold ;
                rtbOutput.Document.Blocks.Add(p);
                if (isError)
                {
                    p = new Paragraph(new Run(formulaTekst));
                    p.Foreground = Brushes.Red;
                    p.Margin = new System.Windows.Thickness(20);
                    rtbOutput.Document.Blocks.Add(p);
                }
                else
                {
                    p = new Paragraph(new Run( string.Format("Ingevulde formule:", jaarbedrag)));
                    rtbOutput.Document.Blocks.Add(p);

                    p = new Paragraph(new Run(formulaTekst));
                    p.Margin = new System.Windows.Thickness(20);
                    rtbOutput.Document.Blocks.Add(p);

                    p = new Paragraph(new Run(string.Format("Resulterende kosten per jaar: € {0:#,##0.00} \n\n", jaarbedrag)));
                    p.FontWeight = FontWeights.Normal;
                    rtbOutput.Document.Blocks.Add(p);
                }
            }));
        }
        /// <summary>
        /// Write-only input for the window, read by the worker when the calculation runs.
        /// </summary>
        public KostenPostEntity Aggregatiepost { set { m_aggrPost = value; } }
        #region Button eventhandlers
        #region btnClose_Click(object sender, RoutedEventArgs e)
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
        #endregion
    }
}
