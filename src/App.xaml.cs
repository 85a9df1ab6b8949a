using System.Windows;

// Themes/Generic.xaml holds the default style of C_ParamTop.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace SJ_FreeSoft_Main
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private Mutex m_mutex = new Mutex();
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // A second copy of the program shuts down at startup, so only the first copy keeps
            // running.
            if (m_mutex.Check_Duplicate()) Shutdown();
        }
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // The mutex is closed on exit so that a later start does not count this process as a
            // running copy.
            m_mutex.Close();
        }
    }
}
