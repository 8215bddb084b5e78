/*
 * Opens a non-modal window announcing a new version. The window is bound to a fresh
 * NewUpdateAvailableViewModel, and its owner is set to the host process's main window handle.
 * OpenNewUpdateAvailableWindow builds and shows it, and sends any failure to Google Analytics
 * instead of throwing.
 */
using Alravio.Revit.Analytics;
using Alravio.UI.ViewModels;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace Alravio.UI
{
    /// <summary>
    /// Interaction logic for NewUpdateAvailableWindow.xaml
    /// </summary>
    public partial class NewUpdateAvailableWindow : Window
    {
        public NewUpdateAvailableWindow()
        {
            WindowInteropHelper interopHelper = new WindowInteropHelper(this);
            interopHelper.Owner = Process.GetCurrentProcess().MainWindowHandle;
            // DataContext is set before InitializeComponent, so bindings resolve against the view
            // model while the XAML loads.
            DataContext = new NewUpdateAvailableViewModel();
            InitializeComponent();
        }

        public static void OpenNewUpdateAvailableWindow()
        {
            try
            {
                NewUpdateAvailableWindow newUpdateAvailableWindow = new NewUpdateAvailableWindow();
                WindowInteropHelper interopHelper = new WindowInteropHelper(newUpdateAvailableWindow);
                interopHelper.Owner = Process.GetCurrentProcess().MainWindowHandle;
                newUpdateAvailableWindow.Show();
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.open_newUpdateAvailableWindow.ToString(), false, "Error:" + ex.Message);
            }
        }
    }
}
