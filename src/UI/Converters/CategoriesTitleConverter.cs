/*
 * Turns a bound CategoryItem into a header such as "Category - architecture" by lowercasing its
 * Category text. Any other value, including null, and every ConvertBack call give plain
 * "Category".
 */
using Alravio.Revit.UI.ViewModels.Helpers;
using System;
using System.Windows.Data;

namespace Alravio.UI.Converters
{
    public class CategoriesTitleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is CategoryItem)
            {
                var categoryItem = value as CategoryItem;
                return "Category - " + categoryItem.Category.ToLower();
            }
            return "Category";
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return "Category";
        }
    }
}
