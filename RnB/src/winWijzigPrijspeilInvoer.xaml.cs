/*
 * A dialog for choosing a new price-level year, with a choice to correct existing amounts. The
 * caller assigns SettingFinancieel, shows the window, and after it hides reads MessageBoxResult,
 * CorrigeerBestaandePrijzen and NieuwPrijspeil. Each edit of the year recomputes the correction
 * factor label and enables or disables OK. OK yields a result of OK only when the year differs and
 * the user confirms the warning.
 */
using System;
using System.Windows;
using ORMRAMING.EntityClasses;
using System.Windows.Controls;
using Microsoft.Win32;
using Tasks;
using RnBCommon;

namespace RnB
{
    public partial class winWijzigPrijspeilInvoer : System.Windows.Window
    {
        /// <summary>
        /// Holds Cancel unless the user confirmed a changed year in btnOK_Click.
        /// </summary>
        private System.Windows.MessageBoxResult m_messageboxResult;
        /// <summary>
        /// Must be assigned through SettingFinancieel before any year text is typed, because
        /// SetControls and GetPPCorrectieFactor read it.
        /// </summary>
        private ORMRAMING.EntityClasses.SettingFinancieelEntity m_settingFinancieel;

        public winWijzigPrijspeilInvoer()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Setting the text fires TextChanged first; the label is then forced to 1, because the new
        /// year still equals the current one.
        /// </summary>
        private void SetControls()
        {
            txtJaarPrijspeilNieuw.Text = m_settingFinancieel.JaarPrijspeil.ToString();
            lblCorrectieFactor.Content = string.Format("{0:#,##0.0000}", 1);
        }

        /// <summary>
        /// Write-only; assigning it fills the controls from the new setting at once.
        /// </summary>
        public ORMRAMING.EntityClasses.SettingFinancieelEntity SettingFinancieel
        {
            set
            {
                m_settingFinancieel = value;
                SetControls();
            }
        }

        public System.Windows.MessageBoxResult MessageBoxResult { get { return m_messageboxResult; } }
        public bool CorrigeerBestaandePrijzen { get { return this.chkCorrigeer.IsChecked.Value; } }
        public int? NieuwPrijspeil { get { return this.txtJaarPrijspeilNieuw.ValueInteger; } }  

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starting from Cancel means an unchanged year or a declined confirmation both
                // leave Cancel as the result.
                m_messageboxResult = System.Windows.MessageBoxResult.Cancel;
                if (ValidateUserInput())
                {
                    // Choosing the current year again closes the dialog with Cancel, so nothing
                    // gets applied.
                    if (this.txtJaarPrijspeilNieuw.ValueInteger.Value != m_settingFinancieel.JaarPrijspeil)
                    {
                        // Both choices ask for confirmation, and only a Yes answer turns the
                        // result into OK.
                        if (this.chkCorrigeer.IsChecked.Value)
                        {
                            MessageBoxResult messageBoxresult = System.Windows.MessageBox.Show("U heeft aangegeven bestaande bedragen te willen corrigeren. Weet u dit zeker?", "Wijzigen bestaande kostenposten", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (messageBoxresult == System.Windows.MessageBoxResult.Yes)
                            {
                                m_messageboxResult = System.Windows.MessageBoxResult.OK;
                            }
                        }
                        else
                        {
                            MessageBoxResult messageBoxresult = System.Windows.MessageBox.Show("U heeft aangegeven bestaande bedragen niet te willen corrigeren. Weet u dit zeker?", "Wijzigen bestaande kostenposten", MessageBoxButton.YesNo, MessageBoxImage.Question);
                            if (messageBoxresult == System.Windows.MessageBoxResult.Yes)
                            {
                                m_messageboxResult = System.Windows.MessageBoxResult.OK;
                            }
                        }
                    }
                }
                // Hiding instead of closing keeps the instance alive, so the caller can still read
                // the result properties.
                this.Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            m_messageboxResult = System.Windows.MessageBoxResult.Cancel;
            this.Hide();
        }

        private void txtJaarPrijspeilNieuw_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private bool ValidateUserInput()
        {
            bool validationSucceeded = true;
            return validationSucceeded;
        }

        private void SetLblCorrectieFactor()
        {
            lblCorrectieFactor.Content = string.Format("{0:#,##0.0000}", GetPPCorrectieFactor());
        }

        /// <summary>
        /// Four characters are needed before a year is parsed. For example, "202" disables OK and
        /// returns 1, "2025" enables OK and returns the inflation factor from the current year to
        /// 2025, and any exception disables OK and returns 0.
        /// </summary>
        public double GetPPCorrectieFactor()
        {
            int jaarNieuw;
            try
            {
                if (this.txtJaarPrijspeilNieuw.Text.Length == 4)
                {
                    jaarNieuw = this.txtJaarPrijspeilNieuw.ValueInteger.Value;

                    InflatieCorrectieCalculator inflatieCorrectieCalculator = new InflatieCorrectieCalculator(m_settingFinancieel, null);
                    btnOK.IsEnabled = true;
                    return inflatieCorrectieCalculator.GetInflatiefactor(m_settingFinancieel.JaarPrijspeil, jaarNieuw);
                }
                else
                {
                    btnOK.IsEnabled = false;
                    return 1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
                btnOK.IsEnabled = false;
                return 0;
            }
        }       

        /// <summary>
        /// Recomputes the factor on every keystroke, which also switches OK on or off.
        /// </summary>
        private void txtJaarPrijspeilNieuw_TextChanged(object sender, TextChangedEventArgs e)
        {
            SetLblCorrectieFactor();
        }
    }
}
