/*
 * Formats the remaining render allowance from a bound count of renders used, reading the license
 * type from the shared main window view model. Commercial licenses show "Infinite", and Expired or
 * Invalid ones show zero of the trial allowance. Other types show the allowance minus the used
 * count, over the allowance. A non-int value, a missing license view model, an exception (sent to
 * Google Analytics) and ConvertBack all give zero remaining.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Alravio.UI.ViewModels;
using Alravio.Revit.Analytics;

namespace Alravio.UI.Converters
{
    public class LicenseTypeToNumberOfReferencesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value is int)
                {
                    // With 10 trial renders and 3 used, the output is "7/10".
                    int numberOfRendersUsed = (int)value;
                    if (AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel != null)
                    {
                        if (AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel.LicenseType == LicenseType.Commercial)
                        {
                            return "Infinite";
                        }
                        else if (AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel.LicenseType == LicenseType.Expired || AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel.LicenseType == LicenseType.Invalid)
                        {
                            // Expired and Invalid ignore the used count, so 3 used of 10 still
                            // shows "0/10".
                            return string.Format("0/{0}", AlravioStartCommand.NumberOfTrialVersionRenders);
                        }
                        else
                        {
                            return string.Format("{0}/{1}", AlravioStartCommand.NumberOfTrialVersionRenders - numberOfRendersUsed, AlravioStartCommand.NumberOfTrialVersionRenders);
                        }
                    }
                }
               
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.converterFailed.ToString(), false, string.Format("Error: {0} -  {1}", typeof(LicenseTypeToNumberOfReferencesConverter), ex.Message));
            }
            // Reached for non-int values, for a null LicenseUserViewModel, or after an exception.
            return string.Format("0/{0}", AlravioStartCommand.NumberOfTrialVersionRenders);
        }

       

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return string.Format("0/{0}", AlravioStartCommand.NumberOfTrialVersionRenders);
        }

       
    }
}
