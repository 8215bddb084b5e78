/*
 * Backs the update window with one command. The command opens
 * AlravioStartCommand.URLRhinoDownloadPluginWebsite through Process.Start and reports success, or
 * the failure message, to Google Analytics.
 */
using Alravio.Revit.Analytics;
using Alravio.Revit.UI.ViewModels;
using Alravio.UI.ViewModels.Helpers;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Alravio.UI.ViewModels
{
    public class NewUpdateAvailableViewModel : ViewModel
    {
        public ICommand DownloadNewInstallerCommand { get; set; }

        public NewUpdateAvailableViewModel()
        {
            DownloadNewInstallerCommand = new DelegateCommand(DownloadNewInstaller);
        }

        public void DownloadNewInstaller(object o)
        {
            try
            {
                // The success report is sent only after Process.Start returns. If Process.Start
                // throws, only the failure report is sent.
                Process.Start(AlravioStartCommand.URLRhinoDownloadPluginWebsite);
                GoogleAnalytics.SendReport(GAEvent.downloadnewversion_clicked.ToString(), true, string.Empty);
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.downloadnewversion_clicked.ToString(), false, "Error: Website open failed " + ex.Message);
            }
        }
    }
}
