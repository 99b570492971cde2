namespace RnB
{
    /// <summary>
    /// Interaction logic for App.xaml: start met WinMainRaming, einde bij het sluiten daarvan
    /// (het basiskentallen- en het voortgangsvenster worden alleen verborgen).
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
