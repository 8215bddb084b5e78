using System.Windows;
using System.Windows.Controls;

namespace Alravio.UI
{
    /// <summary>
    /// Interaction logic for DataTemplates.xaml
    /// </summary>
    public partial class DataTemplates : ResourceDictionary
    {
        /// <summary>
        /// Empty constructor; the dictionary content comes from the XAML half of this partial
        /// class.
        /// </summary>
        public DataTemplates()
        {
        }
    }
}
