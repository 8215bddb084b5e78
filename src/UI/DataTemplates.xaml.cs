using System.Windows;
using System.Windows.Controls;
using Alravio.UI.ViewModels;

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

        /// <summary>
        /// A PasswordBox can't bind its password, so each change is copied to the view model.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = (PasswordBox)sender;
            ((LicenseUserViewModel)passwordBox.DataContext).Password = passwordBox.Password;
        }
    }
}
