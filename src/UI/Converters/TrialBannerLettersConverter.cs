/*
 * Shows the trial banner text only for a Trial license type by returning Visibility.Visible. Any
 * other type, a value that is not a LicenseType, or an exception, which is sent to Google
 * Analytics, gives Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Alravio.UI.ViewModels;
using Alravio.Revit.Analytics;

namespace Alravio.UI.Converters
{
    public class TrialBannerLettersConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value is LicenseType)
                {
                    LicenseType licenseType = (LicenseType)value;
                    if (licenseType == LicenseType.Trial)
                    {
                        return Visibility.Visible;
                    }
                } 
               
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.converterFailed.ToString(), false, string.Format("Error: {0} -  {1}", typeof(TrialBannerLettersConverter), ex.Message));
            }
            // Collapsed rather than Hidden, so the banner text takes no layout space when it is
            // not shown. ConvertBack returns the same value.
            return Visibility.Collapsed;
        }

       

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return Visibility.Collapsed;
        }

       
    }
}
