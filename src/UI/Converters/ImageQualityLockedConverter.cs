/*
 * Maps a bound LicenseType to a Material Design pack icon. Commercial shows the AccountGroup icon.
 * Every other license type, a value that is not a LicenseType, and every ConvertBack call give the
 * Lock icon.
 */
using System;
using System.Windows.Data;
using Alravio.UI.ViewModels;
using MaterialDesignThemes.Wpf;

namespace Alravio.UI.Converters
{
    public class ImageQualityLockedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type test sends null or unrelated values to the Lock fallback instead of letting
            // the unboxing cast throw.
            if (value is LicenseType)
            {
                LicenseType licenseType = (LicenseType)value;
                if (licenseType == LicenseType.Commercial)
                {
                    return PackIconKind.AccountGroup;
                }
            }          
            return PackIconKind.Lock;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return PackIconKind.Lock;
        }
    }
}
