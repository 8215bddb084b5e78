using System.Windows;
using System.Windows.Controls;

namespace Alravio.UI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml. The statics let the view models open and close the
    /// sign-in and sign-up dialogs.
    /// </summary>
    public partial class MainWindow : Window
    {
        public static ContentControl UIDialogHost;
        public static DataTemplate SignInDataTemplate;
        public static DataTemplate SignUpDataTemplate;

        public MainWindow()
        {
            InitializeComponent();
            UIDialogHost = DialogHost;
            SignInDataTemplate = (DataTemplate)FindResource("SignInDataTemplate");
            SignUpDataTemplate = (DataTemplate)FindResource("SignUpDataTemplate");
        }

        /// <summary>
        /// Shows the licence user view model in the given template over the window.
        /// </summary>
        public static void OpenDialogHostWithSpecificDataTemplate(ContentControl dialogHost, DataTemplate dataTemplate)
        {
            dialogHost.ContentTemplate = dataTemplate;
            dialogHost.Content = AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel;
            dialogHost.Visibility = Visibility.Visible;
        }

        public static void CloseCurrentDialog()
        {
            UIDialogHost.Visibility = Visibility.Collapsed;
        }
    }
}
