/*
 * Decides whether the new-version notice shows. For a string value it returns Visible only when
 * the shared main window view model has a license user view model and AlravioStartCommand reports
 * a newer version; otherwise it returns Hidden. Any exception is sent to Google Analytics, and the
 * result then falls back to Hidden.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Alravio.UI.ViewModels;
using Alravio.Revit.Analytics;

namespace Alravio.UI.Converters
{
    public class LatestVersionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    string localVersion = value as string;
                    // A local version of "0" hides the notice before the update check runs. No
                    // other content of the string is compared; it only selects the branch below.
                    if (localVersion != null && localVersion.Equals("0"))
                    {
                        return Visibility.Hidden;
                    }
                }
                if (value is string)
                {
                    // When LicenseUserViewModel is null the check is skipped and control reaches
                    // the Hidden fallback at the end.
                    if (AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel != null)
                    {
                        if (AlravioStartCommand.NewVersionAvailable())
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Hidden;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.converterFailed.ToString(), false, string.Format("Error: {0} -  {1}", typeof(LatestVersionConverter), ex.Message));
            }
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Hidden;
        }
    }
}
