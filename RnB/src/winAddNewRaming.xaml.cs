/*
 * Gathers a name, a price-level year and a cost-group type for a new raming. The year box starts
 * at the current year, OK is enabled only while a name is typed, and each button hides the window
 * rather than closing it, so its properties stay readable afterwards.
 */
namespace RnB
{
   using System;
   using System.Windows;
   using System.Windows.Controls;
   using RnBCommon;


    /// <summary>
    /// Interaction logic for winAddNewRaming.xaml
    /// </summary>
    public partial class winAddNewRaming : Window
   {
      /// <summary>
      /// Stays MessageBoxResult.None until OK with a name or Cancel sets it.
      /// </summary>
      private MessageBoxResult m_messageboxResult;
      public winAddNewRaming()
      {
         InitializeComponent();
      }

      private void Window_Loaded(object sender, RoutedEventArgs e)
      {
         txtPrijspeil.Text = DateTime.Now.Year.ToString();
      }

      public string NaamProject
      {
         get
         {
            return this.txtNaam.Text;
         }
      }
      public int JaarPrijspeil
      {
         get
         {
            // Throws if the box holds no whole number, for example when it has been emptied.
            return int.Parse(this.txtPrijspeil.Text);
         }
      }
      public enmKostenGroepType KostengroepType
      {
         get
         {
            // Eenvoudig starts checked (a raming can later be made complex, not back), so one of
            // the two is always chosen.
            if (this.radComplex.IsChecked.Value == true)
               return enmKostenGroepType.projectComplex;
            else  if (this.radEenvoudig.IsChecked.Value == true)
               return enmKostenGroepType.projectEenvoudig;
            else
               throw new InvalidOperationException("Er is geen kostengroeptype gekozen.");
         }
      }


      public System.Windows.MessageBoxResult MessageBoxResult
      {
         get
         {
            return m_messageboxResult;
         }
      }

      private void txtNaam_TextChanged(object sender, TextChangedEventArgs e)
      {
         // Ignores text changes made before the window has loaded.
         if (this.IsLoaded == false) return;
         this.btnOK.IsEnabled = (this.txtNaam.Text.Length > 0);
      }

      private void btnOK_Click(object sender, RoutedEventArgs e)
      {
         // With an empty name the window still hides and the previous result is kept.
         if (this.txtNaam.Text.Length > 0)
         {
            m_messageboxResult = MessageBoxResult.OK;
         }
         Hide();
      }

      private void btnCancel_Click(object sender, RoutedEventArgs e)
      {
         m_messageboxResult = MessageBoxResult.Cancel;
         Hide();
      }
   }
}
