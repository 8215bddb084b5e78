/*
 * Backs the sign-in and sign-up dialogs. It holds the entered credentials, the license type, two
 * error labels, an error message and a busy indicator, and pushes license type changes into the
 * shared MainWindowViewModel. SignIn and SignUp call License with the lowercased email plus
 * success and error callbacks. A rejected sign-in falls back to TrySigningUp, and a rejected
 * sign-up falls back to TrySigningIn; both fallbacks report the error and stop there. On success
 * the categories are rebuilt, the render usage is refreshed and the dialog closes. Static helpers
 * check email and password format.
 */
using Alravio.Revit.Analytics;
using Alravio.Revit.Licensing;
using Alravio.Revit.UI.ViewModels.Helpers;
using Alravio.Revit.UI.ViewModels;
using Alravio.UI.ViewModels.Helpers;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.RegularExpressions;
using System.Linq;
using alravio.service.Entities;
using System.Runtime.Serialization.Json;

/// <summary>
/// viewmodel that contains the data for the license user
/// </summary>
namespace Alravio.UI.ViewModels
{
    public class LicenseUserViewModel : ViewModel
    {
        private LicenseType _licenseType;
        private Visibility _incorrectEmailPasswordVisibility;
        private Visibility _incorrectSignUpVisibility;
        /// <summary>
        /// True while a request is in progress. Each success, failure and exception branch below
        /// sets it back to false.
        /// </summary>
        private bool _signUpIndicatorVisible;

        /// <summary>
        /// Email is lowercased before each License call. Password is passed through as entered,
        /// with no trimming.
        /// </summary>
        public string Email { get; set; }
        public string Password { get; set; }

        public LicenseType LicenseType
        {
            get
            {
                return _licenseType;
            }
            // Writes the field, copies the value into MainWindowViewModel.LicenseType when that
            // view model exists, and raises the change notification in either case.
            set
            {
                _licenseType = value;
                if (AlravioStartCommand.MainWindowViewModel != null)
                {
                    AlravioStartCommand.MainWindowViewModel.LicenseType = _licenseType;
                }
                OnPropertyChanged("LicenseType");
            }
        }

        public ICommand SignInButtonCommand { get; set; }
        public ICommand SignUpButtonCommand { get; set; }
        public ICommand SignInInsteadButtonCommand { get; set; }
        public ICommand SignUpInsteadButtonCommand { get; set; }

        public ICommand CloseButtonCommand { get; set; }


        /// <summary>
        /// Used by SignIn and its TrySigningUp fallback. SignUp and TrySigningIn use
        /// IncorrectSignUpVisibility instead.
        /// </summary>
        public Visibility IncorrectEmailPasswordVisibility //signinvisibility
        {
            get
            {
                return _incorrectEmailPasswordVisibility;
            }
            set
            {
                _incorrectEmailPasswordVisibility = value;
                OnPropertyChanged("IncorrectEmailPasswordVisibility");
            }
        }

        public Visibility IncorrectSignUpVisibility//signupvisibility
        {
            get
            {
                return _incorrectSignUpVisibility;
            }
            set
            {
                _incorrectSignUpVisibility = value;
                OnPropertyChanged("IncorrectSignUpVisibility");
            }
        }

        public bool SignUpIndicatorVisible
        {
            get
            {

                return _signUpIndicatorVisible;
            }
            set
            {
                _signUpIndicatorVisible = value;
                OnPropertyChanged("SignUpIndicatorVisible");
            }
        }

        /// <summary>
        /// This public auto-property is the backing store for ErrorSignUpMessage. Writing it
        /// directly skips the change notification that the ErrorSignUpMessage setter raises.
        /// </summary>
        public string _errorSignUpMessage { get; set; }
        public string ErrorSignUpMessage
        {
            get
            {
                return _errorSignUpMessage;
            }
            set
            {
                _errorSignUpMessage = value;
                OnPropertyChanged("ErrorSignUpMessage");
            }
        }

        /// <summary>
        /// The error labels start Collapsed through their fields, so no notifications fire for
        /// them. LicenseType, SignUpIndicatorVisible and ErrorSignUpMessage go through their
        /// setters, and the LicenseType setter also pushes the value to MainWindowViewModel.
        /// </summary>
        public LicenseUserViewModel(string email, LicenseType licenseType)
        {
            SignInButtonCommand = new DelegateCommand(SignIn);
            SignUpButtonCommand = new DelegateCommand(SignUp);
            CloseButtonCommand = new DelegateCommand(CloseDialog);
            SignUpInsteadButtonCommand = new DelegateCommand(SignUpInstead);
            SignInInsteadButtonCommand = new DelegateCommand(SignInInstead);
            _incorrectEmailPasswordVisibility = Visibility.Collapsed;
            _incorrectSignUpVisibility = Visibility.Collapsed;
            Email = email;
            LicenseType = licenseType;
            SignUpIndicatorVisible = false;
            ErrorSignUpMessage = "Email/password is invalid or already registered";
        }

        /// <summary>
        /// Commercial gives Int32.MaxValue as an unlimited count, and Expired and Invalid give 0.
        /// Every other type returns the usage argument unchanged; for example, Trial with usage 4
        /// returns 4.
        /// </summary>
        int DetermineNumberOfRenderLeft(LicenseType licenseType, int usage)
        {
            if (licenseType == LicenseType.Commercial)
            {
                return Int32.MaxValue;
            }
            else if (licenseType == LicenseType.Expired || licenseType == LicenseType.Invalid)
            {
                return 0;
            }
            else
            {
                return usage;
            }
        }

        /// <summary>
        /// Method that allows the user to sign in with his credentials
        /// </summary>
        public void SignIn(object o)
        {
            try
            {
                // Email.ToLower() throws when Email is null. The catch below then shows the
                // sign-in error label.
                SignUpIndicatorVisible = true;
                // If License reports an error, the attempt is retried as a sign-up with the same
                // credentials through TrySigningUp. That fallback shows an error on failure and
                // does not call back here.
                License.SignIn(Email.ToLower(), Password,
                                (onSuccess) =>
                                {
                                    IncorrectEmailPasswordVisibility = Visibility.Collapsed;
                                    ReBuildCategoriesAfterSignIn();
                                    SignUpIndicatorVisible = false;
                                    GoogleAnalytics.SendReport(GAEvent.sign_in.ToString(), true, string.Empty);

                                    // The type is read from
                                    // MainWindowViewModel.LicenseUserViewModel, not from this
                                    // instance. Commercial resets the used count to 0, Trial
                                    // reloads it from the registry usage key, and other types
                                    // leave NumberOfRendersUsed as it was.
                                    if (AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel.LicenseType == LicenseType.Commercial)
                                    {
                                        AlravioStartCommand.MainWindowViewModel.NumberOfRendersUsed = 0;
                                    }
                                    else if (AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel.LicenseType == LicenseType.Trial)
                                    {
                                        AlravioStartCommand.MainWindowViewModel.NumberOfRendersUsed = AlravioStartCommand.GetRegistryKeyValueUsage(AlravioStartCommand.UsageRegistryKey);
                                    }
                                    MainWindow.CloseCurrentDialog();
                                },
                                errorMessage =>
                                {
                                    //Sometimes it fails because user is just trying to sign up and is actually in the sign in screen.
                                    TrySigningUp();
                                });
            }
            catch (Exception ex)
            {
                // Handles exceptions thrown synchronously by this method or by License.SignIn.
                // Errors that come back through the error callback take the TrySigningUp route
                // instead.
                SignUpIndicatorVisible = false;
                IncorrectEmailPasswordVisibility = Visibility.Visible;
                GoogleAnalytics.SendReport(GAEvent.sign_in.ToString(), false, "Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Method that allows the user to sign up with his credentials
        /// </summary>
        public void SignUp(object o)
        {
            try
            {
                SignUpIndicatorVisible = true;
                // Hidden rather than Collapsed while the request runs, so the label keeps its
                // layout space and the dialog does not shift.
                IncorrectSignUpVisibility = Visibility.Hidden;
                // The length check runs before any request, so a short password never reaches
                // License.SignUp. For example, "abc12" (5 characters) fails and "abc123" passes.
                if (!IsValidPassword(Password))
                {
                    ErrorSignUpMessage = "Password must contain at least 6 characters";
                    IncorrectSignUpVisibility = Visibility.Visible;
                    SignUpIndicatorVisible = false;
                    GoogleAnalytics.SendReport(GAEvent.sign_up.ToString(), false, Email + ":Password error");
                    return;
                }

                License.SignUp(Email.ToLower(), Password,
                    (onSuccess) =>
                    {
                        IncorrectSignUpVisibility = Visibility.Collapsed;
                        ReBuildCategoriesAfterSignIn();
                        SignUpIndicatorVisible = false;
                        GoogleAnalytics.SendReport(GAEvent.sign_up.ToString(), true, string.Empty);
                        // Sign-up reloads the registry usage whatever the license type, unlike the
                        // sign-in paths, which branch on Commercial and Trial.
                        AlravioStartCommand.MainWindowViewModel.NumberOfRendersUsed = AlravioStartCommand.GetRegistryKeyValueUsage(AlravioStartCommand.UsageRegistryKey);
                        MainWindow.CloseCurrentDialog();
                    },
                    errorMessage =>
                    {
                        //Sometimes it fails because user is just trying to sign in and is actually in the sign up screen.
                        TrySigningIn();
                    });
            }
            catch (Exception ex)
            {
                SignUpIndicatorVisible = false;
                // Any synchronous exception, including a null Email or Password, replaces the
                // message with a generic invalid email or password text.
                ErrorSignUpMessage = "Error: Invalid email or password";
                IncorrectSignUpVisibility = Visibility.Visible;
                GoogleAnalytics.SendReport(GAEvent.sign_up.ToString(), false, ex.Message ?? "");
            }
        }

        /// <summary>
        /// Fallback for a failed sign-up. It signs in with the same credentials and reports errors
        /// through the sign-up dialog's message and label. Its error callback makes no further
        /// retry, which ends the chain.
        /// </summary>
        public void TrySigningIn()
        {
            #region if not successful on signup, attempt to sign in in case user already has an account
            try
            {
                SignUpIndicatorVisible = true;
                License.SignIn(Email.ToLower(), Password,
                                (onSuccess) =>
                                {
                                    IncorrectSignUpVisibility = Visibility.Collapsed;
                                    ReBuildCategoriesAfterSignIn();
                                    SignUpIndicatorVisible = false;
                                    GoogleAnalytics.SendReport(GAEvent.sign_in.ToString(), true, string.Empty);

                                    if (AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel.LicenseType == LicenseType.Commercial)
                                    {
                                        AlravioStartCommand.MainWindowViewModel.NumberOfRendersUsed = 0;
                                    }
                                    else if (AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel.LicenseType == LicenseType.Trial)
                                    {
                                        AlravioStartCommand.MainWindowViewModel.NumberOfRendersUsed = AlravioStartCommand.GetRegistryKeyValueUsage(AlravioStartCommand.UsageRegistryKey);
                                    }

                                    MainWindow.CloseCurrentDialog();
                                },
                                errorMessage =>
                                {
                                    // Reached only after both the sign-up and this sign-in were
                                    // rejected, so the message names an authentication problem
                                    // rather than a bad password.
                                    ErrorSignUpMessage = "Issue with user authentication. Email might already be registered";
                                    IncorrectSignUpVisibility = Visibility.Visible;
                                    SignUpIndicatorVisible = false;
                                    GoogleAnalytics.SendReport(GAEvent.sign_up.ToString(), false, "TrySigningIn" + Email + ":" + errorMessage);
                                });
            }
            catch (Exception ex)
            {
                SignUpIndicatorVisible = false;
                IncorrectSignUpVisibility = Visibility.Visible;
                // ErrorSignUpMessage is left unchanged here, so the label shows the last message
                // set, such as the one from the constructor or from SignUp.
                GoogleAnalytics.SendReport(GAEvent.sign_in.ToString(), false, Email + ":" + ex.Message);
            }
            #endregion
        }

        /// <summary>
        /// Fallback for a failed sign-in. It checks the password, then signs up with the same
        /// credentials, reporting through the sign-in dialog's IncorrectEmailPasswordVisibility
        /// label. Its error callback makes no further retry.
        /// </summary>
        public void TrySigningUp()
        {
            try
            {
                SignUpIndicatorVisible = true;
                IncorrectEmailPasswordVisibility = Visibility.Hidden;
                if (!IsValidPassword(Password))
                {
                    // The text goes to ErrorSignUpMessage, while the visibility is raised on the
                    // sign-in label IncorrectEmailPasswordVisibility.
                    ErrorSignUpMessage = "Password must contain at least 6 characters";
                    IncorrectEmailPasswordVisibility = Visibility.Visible;
                    SignUpIndicatorVisible = false;
                    GoogleAnalytics.SendReport(GAEvent.sign_up.ToString(), false, "Error password:" + Email + " less than 6 characters");
                    return;
                }

                License.SignUp(Email.ToLower(), Password,
                        (onSuccess) =>
                        {
                            IncorrectEmailPasswordVisibility = Visibility.Collapsed;
                            ReBuildCategoriesAfterSignIn();
                            SignUpIndicatorVisible = false;
                            AlravioStartCommand.MainWindowViewModel.NumberOfRendersUsed = AlravioStartCommand.GetRegistryKeyValueUsage(AlravioStartCommand.UsageRegistryKey);
                            GoogleAnalytics.SendReport(GAEvent.sign_up.ToString(), true, string.Empty);
                            MainWindow.CloseCurrentDialog();
                        },
                        errorMessage =>
                        {
                            IncorrectEmailPasswordVisibility = Visibility.Visible;
                            SignUpIndicatorVisible = false;
                            GoogleAnalytics.SendReport(GAEvent.sign_in.ToString(), false, "TrySigningUp" + Email + errorMessage);
                        });
            }
            catch (Exception ex)
            {
                SignUpIndicatorVisible = false;
                IncorrectEmailPasswordVisibility = Visibility.Visible;
                GoogleAnalytics.SendReport(GAEvent.sign_up.ToString(), false, "trysignup:" + Email + " " + ex.Message);
            }
        }


        public static bool UsesOnlyEnglishOrNumbers(string email)
        {
            string strRegex = @"^[a-zA-Z0-9@._-]+$";
            Regex re = new Regex(strRegex);

            return re.IsMatch(email);
        }

        /// <summary>
        /// Method that allows the user to sign in with his credentials
        /// </summary>
        public void SignInInstead(object o)
        {
            try
            {
                // Closes the current dialog first and clears both error labels, so the sign-in
                // dialog does not open with a stale error from the sign-up one.
                MainWindow.CloseCurrentDialog();

                IncorrectEmailPasswordVisibility = Visibility.Collapsed;
                IncorrectSignUpVisibility = Visibility.Collapsed;

                MainWindow.OpenDialogHostWithSpecificDataTemplate(MainWindow.UIDialogHost, MainWindow.SignInDataTemplate);
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.sign_ininstead.ToString(), false, "Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Method that allows the user to sign up with his credentials
        /// </summary>
        public void SignUpInstead(object o)
        {
            try
            {
                // Same order as SignInInstead: close, clear both labels, then open the sign-up
                // template in the shared dialog host.
                MainWindow.CloseCurrentDialog();

                IncorrectSignUpVisibility = Visibility.Collapsed;
                IncorrectEmailPasswordVisibility = Visibility.Collapsed;

                MainWindow.OpenDialogHostWithSpecificDataTemplate(MainWindow.UIDialogHost, MainWindow.SignUpDataTemplate);
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.sign_upinstead.ToString(), false, "Error:" + ex.Message);
            }
        }

        /// <summary>
        /// Replaces MainWindowViewModel.Categories with a new ListCollectionView of CategoryItems
        /// built from the key/value pairs of CategoryItem.BuildCategories. It preselects the item
        /// whose Category equals "ARCHITECTURE" ignoring case (null if there is none), then groups
        /// the view by Category. It does nothing when the main or license view model is null, and
        /// failures are reported rather than thrown.
        /// </summary>
        public static void ReBuildCategoriesAfterSignIn()
        {
            try
            {
                if (AlravioStartCommand.MainWindowViewModel != null && AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel != null)
                {
                    AlravioStartCommand.MainWindowViewModel.Categories = new ListCollectionView(CategoryItem.BuildCategories().Select(x => new CategoryItem(x.Key, x.Value)).ToList());
                    AlravioStartCommand.MainWindowViewModel.CategorySelected = AlravioStartCommand.MainWindowViewModel.Categories.Cast<CategoryItem>().FirstOrDefault(x => x.Category.ToUpper().Equals("ARCHITECTURE"));
                    if (AlravioStartCommand.MainWindowViewModel.Categories != null && AlravioStartCommand.MainWindowViewModel.Categories.GroupDescriptions != null)
                    {
                        // The group description is added to a freshly built view each time, so
                        // repeated rebuilds do not stack groupings.
                        AlravioStartCommand.MainWindowViewModel.Categories.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
                    }
                }
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.rebuildingcategories.ToString(), false, "Error Rebuilding categories " + ex.Message);
            }          
        }

        public void CloseDialog(object o)
        {
            try
            {
                MainWindow.CloseCurrentDialog();
            }
            catch (Exception ex)
            {
                GoogleAnalytics.SendReport(GAEvent.dialoghost_closed.ToString(), false, "Error:" + ex.Message);
            }
        }

        public bool IsValidEmail(string email)
        {
            string DomainMapper(Match match)
            {
                // Use IdnMapping class to convert Unicode domain names.
                var idn = new IdnMapping();

                // Pull out and process domain name (throws ArgumentException on invalid)
                string domainName = idn.GetAscii(match.Groups[2].Value);

                return match.Groups[1].Value + domainName;
            }

            // Null, empty or whitespace-only input returns false before any regex runs.
            if (string.IsNullOrWhiteSpace(email))
                return false;

            try
            {
                // Normalize the domain
                email = Regex.Replace(email, @"(@)(.+)$", DomainMapper, RegexOptions.None,TimeSpan.FromMilliseconds(200));
            }
            catch (RegexMatchTimeoutException e)
            {
                GoogleAnalytics.SendReport(GAEvent.isvalidemail.ToString(), false, "Error:" + e.Message);
                return false;
            }
            catch (ArgumentException ex)
            {
                GoogleAnalytics.SendReport(GAEvent.isvalidemail.ToString(), false, "Error:" +ex.Message);
                return false;
            }

            try
            {
                return Regex.IsMatch(email,
                                     @"^[^@\s]+@[^@\s]+\.[^@\s]+$",
                                     RegexOptions.IgnoreCase,TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException e)
            {
                GoogleAnalytics.SendReport(GAEvent.isvalidemail.ToString(), false, "Error:" + e.Message);
                return false;
            }
        }

        public bool IsValidPassword(string password)
        {
            // Counts characters with LINQ Count(): 5 fails and 6 passes. A null password throws
            // ArgumentNullException, which the catch blocks in SignUp and TrySigningUp turn into a
            // visible error label.
            if (password.Count() < 6)
            {
                return false;
            }

            return true;
        }
    }
}
