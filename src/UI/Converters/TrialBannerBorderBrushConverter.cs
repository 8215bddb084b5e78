/*
 * Gives the trial banner its border. A Trial license type gets a brush that BrushConverter parses
 * from the hex colour string. Any other type, a value that is not a LicenseType, or an exception
 * (sent to Google Analytics) gets a transparent brush, as does ConvertBack.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Alravio.UI.ViewModels;
using Alravio.Revit.Analytics;

namespace Alravio.UI.Converters
{
    public class TrialBannerBorderBrushConverter : IValueConverter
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
                        // A new BrushConverter parses the colour on every call. The brush is
                        // returned as object and is not cached between bindings.
                        return new BrushConverter().ConvertFrom("#fbab40");
                    }
                }
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.converterFailed.ToString(), false, string.Format("Error: {0} -  {1}", typeof(TrialBannerBorderBrushConverter), ex.Message));
            }
            return Brushes.Transparent;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return Brushes.Transparent;
        }
    }
}
