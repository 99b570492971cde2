using System;
using System.Windows;
using System.Windows.Threading;
using ORMRAMING.EntityClasses;
using RnBCommon;
using Tasks;

namespace RnB
{
    /// <summary>
    /// Interaction logic for winGevoelighAna.xaml: de gevoeligheidsanalyse van een kostengroep
    /// (TaskBerekenGevAna). Per scenario (rente, inflatie, frequentie) de NCW naast de standaard-NCW.
    /// </summary>
    public partial class winGevoelighAna : Window
    {
        private KostenGroepEntity m_kostengroep;

        public winGevoelighAna()
        {
            InitializeComponent();
        }

        /// <summary>
        /// De te analyseren kostengroep; moet gezet zijn voor Berekenen.
        /// </summary>
        public KostenGroepEntity Kostengroep
        {
            set
            {
                m_kostengroep = value;
                lblKostengroep.Text = m_kostengroep.GetFullName();
            }
        }

        private void btnBereken_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                GevAnaInfo gevAnaInfo = new GevAnaInfo();
                gevAnaInfo.deltaRente = txtDeltaRente.ValueSingle;
                gevAnaInfo.deltaInfl = txtDeltaInflatie.ValueSingle;
                gevAnaInfo.factorFreq = txtFactorFrequentie.ValueSingle;
                if (gevAnaInfo.deltaRente == null && gevAnaInfo.deltaInfl == null && gevAnaInfo.factorFreq == null)
                {
                    MessageBox.Show("Vul ten minste één scenario in (rente, inflatie of frequentie).", this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }

                btnBereken.IsEnabled = false;
                lvwResultaat.ItemsSource = null;
                TaskBerekenGevAna task = null;
                // The task runs on its own thread; its callback shows the rows on this window's thread.
                task = new TaskBerekenGevAna(true, delegate(bool ok)
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate()
                    {
                        lvwResultaat.ItemsSource = task.Result;
                        btnBereken.IsEnabled = true;
                    });
                }, this.Dispatcher);
                task.Run(m_kostengroep, gevAnaInfo);
            }
            catch (Exception ex)
            {
                btnBereken.IsEnabled = true;
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
