using System.Windows;
using Uninstall.Utilites;

namespace Uninstall
{
    public partial class App : Application
    {
        /// <summary>
        /// Reads the startup arguments and loads the language before the main window opens.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            SoftwareConfig.HandleStartupArg(e);
            base.OnStartup(e);
        }
    }
}
