/*
 * Builds the main window and binds it to the view model that CacheTool supplies.
 */
using System.Windows;
using Uninstall.Utilites;

namespace Uninstall
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = CacheTool.GetMainWindowViewModel();
        }
    }
}
