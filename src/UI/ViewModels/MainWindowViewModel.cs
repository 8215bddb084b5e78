/*
 * Holds the state the main window binds to: the sign-in form's view model, the licence type, the
 * renders used, and the category list with its selection. Each setter stores the value and passes
 * the property's name to OnPropertyChanged, without checking whether the value changed. The
 * constructor builds the sign-in view model from the stored email, which is null when no user file
 * is stored, and starts both the sign-in view model and this one at Invalid.
 */
using System.Windows.Data;
using Alravio.Revit.UI.ViewModels;
using Alravio.Revit.UI.ViewModels.Helpers;

namespace Alravio.UI.ViewModels
{
    /// <summary>
    /// Backs the main window: the licence, the renders used and the categories.
    /// </summary>
    public class MainWindowViewModel : ViewModel
    {
        /// <summary>
        /// MainWindow's dialog host takes the instance held here at the moment a dialog opens, so a
        /// replacement appears only the next time a dialog is opened.
        /// </summary>
        private LicenseUserViewModel _licenseUserViewModel;
        private LicenseType _licenseType;
        private int _numberOfRendersUsed;
        private ListCollectionView _categories;
        private CategoryItem _categorySelected;

        public LicenseUserViewModel LicenseUserViewModel
        {
            get
            {
                return _licenseUserViewModel;
            }
            set
            {
                _licenseUserViewModel = value;
                OnPropertyChanged("LicenseUserViewModel");
            }
        }

        public LicenseType LicenseType
        {
            get
            {
                return _licenseType;
            }
            set
            {
                _licenseType = value;
                OnPropertyChanged("LicenseType");
            }
        }

        public int NumberOfRendersUsed
        {
            get
            {
                return _numberOfRendersUsed;
            }
            set
            {
                _numberOfRendersUsed = value;
                OnPropertyChanged("NumberOfRendersUsed");
            }
        }

        public ListCollectionView Categories
        {
            get
            {
                return _categories;
            }
            set
            {
                _categories = value;
                OnPropertyChanged("Categories");
            }
        }

        public CategoryItem CategorySelected
        {
            get
            {
                return _categorySelected;
            }
            set
            {
                _categorySelected = value;
                OnPropertyChanged("CategorySelected");
            }
        }

        public MainWindowViewModel(string storedEmail)
        {
            // Nobody is signed in yet: the stored email only fills the sign-in form.
            LicenseUserViewModel = new LicenseUserViewModel(storedEmail, LicenseType.Invalid);
            // Without this line the field would stay at its default, Trial, which is the enum's
            // first member.
            LicenseType = LicenseType.Invalid;
        }
    }
}
