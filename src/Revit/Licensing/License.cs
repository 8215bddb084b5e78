using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Alravio.Revit.Analytics;
using Alravio.Revit.Models;
using Newtonsoft.Json;

namespace Alravio.Revit.Licensing;

public class License
{
    /// <summary>
    /// Returns null when the file is missing, empty or unreadable, or when its JSON does not parse.
    /// It never throws to the caller.
    /// </summary>
    public static UserCredentials GetUserCredentialsStored()
    {
        var text = System.IO.Path.Combine(AlravioApp.DirectoryPathUser, "alravio.user");
        if (File.Exists(text))
        {
            try
            {
                string text2;
                try
                {
                    // The file is encrypted with DPAPI in CurrentUser scope, so only the same
                    // Windows account can decrypt it.
                    text2 = Encoding.UTF8.GetString(ProtectedData.Unprotect(File.ReadAllBytes(text), null, DataProtectionScope.CurrentUser));
                }
                catch (CryptographicException)
                {
                    // A file that fails to unprotect is read as plain JSON text instead.
                    text2 = File.ReadAllText(text);
                }
                if (!string.IsNullOrEmpty(text2))
                {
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

    /// <summary>
    /// Contains no await, so all the work runs synchronously. A failure is reported to analytics
    /// and never thrown.
    /// </summary>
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
            // Create the folder first, because WriteAllBytes does not create missing directories.
            fileInfo.Directory.Create();
            var contents = JsonConvert.SerializeObject(obj);
            File.WriteAllBytes(text, ProtectedData.Protect(Encoding.UTF8.GetBytes(contents), null, DataProtectionScope.CurrentUser));
        }
        catch (Exception ex)
        {
            GoogleAnalytics.SendReport(GAEvent.user_savefile.ToString(), success: false, ex.Message);
        }
    }
}
