/*
 * Fills an about window when it loads: the executing assembly's title, its version and a website
 * address from Common. Clicking the link opens that address, and OK closes the window.
 */
using System;
using System.Reflection;
using System.Windows;
using RnBCommon;

namespace RnB
{
    /// <summary>
    /// Interaction logic for winAbout.xaml: titel, versie en website van de applicatie.
    /// </summary>
    public partial class winAbout : Window
    {
        public winAbout()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AssemblyTitleAttribute titel = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            // Without an AssemblyTitle attribute the title falls back to "RnB".
            lblTitel.Text = (titel == null) ? "RnB" : titel.Title;
            lblVersie.Text = "Versie " + assembly.GetName().Version.ToString();
            lblWebsite.Text = Common.APPWEBSITEENTRYURL;
        }

        private void lnkWebsite_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(Common.APPWEBSITEENTRYURL);
            }
            catch (Exception ex)
            {
                // If the address cannot be opened, the exception's message is shown instead of
                // ending the application.
                MessageBox.Show(ex.Message, "Fout", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
