/*
 * Signs users in or up against the licence service and keeps their email and password in a
 * per-user file encrypted with Windows DPAPI. SignIn and SignUp differ only in the IsSignUp flag
 * and share Authenticate. When Authenticate gets an access token, it stores it in
 * AlravioStartCommand.UserIdToken, saves the credentials through SaveUserFile and sets the main
 * window's licence type. GetUserCredentialsStored reads the same file back, so both must agree on
 * its path and format.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Alravio.Revit.Analytics;
using Alravio.Revit.Models;
using Alravio.UI.ViewModels;
using alravio.service.Entities;
using Newtonsoft.Json;

namespace Alravio.Revit.Licensing;

public class License
{
    public static UserCredentials GetUserCredentialsStored()
    {
        // Same path that SaveUserFile writes; a missing file returns null.
        var text = System.IO.Path.Combine(AlravioApp.DirectoryPathUser, "alravio.user");
        if (File.Exists(text))
        {
            try
            {
                string text2;
                try
                {
                    // Decrypts with the current Windows user's DPAPI key, so a file protected by
                    // another user fails here.
                    text2 = Encoding.UTF8.GetString(ProtectedData.Unprotect(File.ReadAllBytes(text), null, DataProtectionScope.CurrentUser));
                }
                catch (CryptographicException)
                {
                    // A file that is not DPAPI data, such as plain JSON, fails decryption with
                    // CryptographicException and is read as text instead.
                    text2 = File.ReadAllText(text);
                }
                if (!string.IsNullOrEmpty(text2))
                {
                    // Malformed JSON throws and is caught below, returning null; an empty file
                    // also ends in null.
                    return JsonConvert.DeserializeObject<UserCredentials>(text2);
                }
            }
            catch
            {
                return default;
            }
        }
        return default;
    }

    public static async Task SaveUserFile(string email, string password)
    {
        try
        {
            var obj = new UserCredentials
            {
                Email = email,
                Password = password
            };
            var text = System.IO.Path.Combine(AlravioApp.DirectoryPathUser, "alravio.user");
            var fileInfo = new FileInfo(text);
            // Creates the user directory if needed; Create does nothing when it already exists.
            fileInfo.Directory.Create();
            var contents = JsonConvert.SerializeObject(obj);
            // Overwrites any earlier file with the JSON encrypted for the current Windows user.
            File.WriteAllBytes(text, ProtectedData.Protect(Encoding.UTF8.GetBytes(contents), null, DataProtectionScope.CurrentUser));
        }
        catch (Exception ex)
        {
            // Failures are not rethrown. They go to analytics as a user_savefile event with
            // success false and the exception's message.
            GoogleAnalytics.SendReport(GAEvent.user_savefile.ToString(), success: false, ex.Message);
        }
    }

    public static Task SignIn(string email, string password, Action<string> onSuccess, Action<string> onFailed)
    {
        return Authenticate(new AuthenticateUserRequest { IsSignUp = false, Email = email, Password = password }, onSuccess, onFailed);
    }

    public static Task SignUp(string email, string password, Action<string> onSuccess, Action<string> onFailed)
    {
        return Authenticate(new AuthenticateUserRequest { IsSignUp = true, Email = email, Password = password }, onSuccess, onFailed);
    }

    /// <summary>
    /// Posts the request to the licence service. An answer with an access token signs the user in
    /// and calls onSuccess; anything else, the service down included, calls onFailed with the
    /// service's message or the error's text. Nothing is thrown to the caller, and the callbacks
    /// run on the caller's context.
    /// </summary>
    private static async Task Authenticate(AuthenticateUserRequest request, Action<string> onSuccess, Action<string> onFailed)
    {
        try
        {
            using (var httpClient = new HttpClient())
            {
                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                var answer = await httpClient.PostAsync(AlravioApp.URLAlravioService + "authenticate", content);
                var response = JsonConvert.DeserializeObject<AuthenticateUserResponse>(await answer.Content.ReadAsStringAsync());
                // The HTTP status is not checked first. An error body with a Message passes that
                // Message to onFailed, and an empty body deserializes to null, which calls
                // onFailed(null).
                if (string.IsNullOrEmpty(response?.AccessToken))
                {
                    onFailed(response?.Message);
                    return;
                }
                // The token is set before the file save and the licence type. If Enum.Parse then
                // throws, the catch calls onFailed while the token and the saved file remain.
                AlravioStartCommand.UserIdToken = response.AccessToken;
                await SaveUserFile(request.Email, request.Password);
                SetMainWindowLicenseType(response.LicenseType);
                onSuccess(response.Message);
            }
        }
        catch (Exception ex)
        {
            onFailed(ex.Message);
        }
    }

    /// <summary>
    /// Kept apart because it names the WPF view models: a runtime without WPF fails on this
    /// method alone, not on the whole sign-in.
    /// </summary>
    private static void SetMainWindowLicenseType(string licenseType)
    {
        // Enum.Parse matches member names case-sensitively, or takes numeric text. A null or
        // unknown value throws, and Authenticate turns that into onFailed.
        AlravioStartCommand.MainWindowViewModel.LicenseUserViewModel.LicenseType = (LicenseType)Enum.Parse(typeof(LicenseType), licenseType);
    }
}
