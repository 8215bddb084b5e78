using System;
using System.Net;
using Alravio.Revit.Analytics;
using Alravio.Revit.Licensing;
using Alravio.UI;
using Alravio.UI.ViewModels;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;

namespace Alravio
{
    /// <summary>
    /// The command that Revit runs through Alravio.addin: it opens the main window and the sign-in
    /// dialog, and holds what the views share.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class AlravioStartCommand : IExternalCommand
    {
        public const int NumberOfTrialVersionRenders = 10;

        /// <summary>
        /// Name of the value under HKEY_CURRENT_USER\Software\Alravio that counts the trial renders used.
        /// </summary>
        public const string UsageRegistryKey = "Usage";

        public static MainWindowViewModel MainWindowViewModel;

        /// <summary>
        /// The access token of the signed-in user; empty until a sign-in answers.
        /// </summary>
        public static string UserIdToken;

        public static string URLRhinoDownloadPluginWebsite => AlravioApp.URLAlravioService + "download";

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                var user = License.GetUserCredentialsStored();
                MainWindowViewModel = new MainWindowViewModel(user?.Email);
                new MainWindow { DataContext = MainWindowViewModel }.Show();
                MainWindow.OpenDialogHostWithSpecificDataTemplate(MainWindow.UIDialogHost, MainWindow.SignInDataTemplate);
                if (user != null)
                {
                    MainWindowViewModel.LicenseUserViewModel.Password = user.Password;
                    MainWindowViewModel.LicenseUserViewModel.SignIn(null);
                }
                if (NewVersionAvailable())
                {
                    NewUpdateAvailableWindow.OpenNewUpdateAvailableWindow();
                }
                GoogleAnalytics.SendReport(GAEvent.open_ui.ToString(), true, string.Empty);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                GoogleAnalytics.SendReport(GAEvent.open_ui.ToString(), false, "Error:" + ex.Message);
                return Result.Failed;
            }
        }

        /// <summary>
        /// The trial renders used, stored under the given value name; 0 when none is stored or the
        /// registry can't be read.
        /// </summary>
        public static int GetRegistryKeyValueUsage(string key)
        {
            try
            {
                using (var registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Alravio"))
                {
                    return Convert.ToInt32(registryKey?.GetValue(key) ?? 0);
                }
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.registryKeyValue_get.ToString(), false, "Error:" + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// True when the service publishes a version newer than this add-in's; false when it can't
        /// be reached.
        /// </summary>
        public static bool NewVersionAvailable()
        {
            try
            {
                using (var webClient = new WebClient())
                {
                    var latestVersion = webClient.DownloadString(AlravioApp.URLAlravioService + "version");
                    return new Version(latestVersion.Trim()) > new Version(AlravioApp.CurrentVersion);
                }
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.getlatestversion.ToString(), false, "Error:" + ex.Message);
                return false;
            }
        }
    }
}
