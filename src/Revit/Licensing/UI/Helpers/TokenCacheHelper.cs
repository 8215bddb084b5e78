/*
 * Persists an MSAL token cache in a file beside the executing assembly, encrypted with DPAPI for
 * the current Windows user. Bind hooks both handlers into a cache. Before each access the file is
 * loaded; a missing file passes null, which gives an empty cache. After an access that changed the
 * cache, it is written back.
 */
using Microsoft.Identity.Client;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;

namespace Alravio.Revit.Licensing.UI.Helpers
{
    internal static class TokenCacheHelper
    {
        public static readonly string CacheFilePath = Assembly.GetExecutingAssembly().Location + ".msalcache.bin";
        /// <summary>
        /// Serializes reads and writes within this process only; other processes are not locked
        /// out.
        /// </summary>
        private static readonly object FileLock = new object();

        public static void BeforeAccessNotification(TokenCacheNotificationArgs args)
        {
            lock (FileLock)
            {
                args.TokenCache.DeserializeMsalV3(File.Exists(CacheFilePath) ? ProtectedData.Unprotect(File.ReadAllBytes(CacheFilePath), null, DataProtectionScope.CurrentUser) : null);
            }
        }

        public static void AfterAccessNotification(TokenCacheNotificationArgs args)
        {
            if (args.HasStateChanged)
            {
                lock (FileLock)
                {
                    File.WriteAllBytes(CacheFilePath, ProtectedData.Protect(args.TokenCache.SerializeMsalV3(), null, DataProtectionScope.CurrentUser));
                }
            }
        }

        internal static void Bind(ITokenCache tokenCache)
        {
            tokenCache.SetBeforeAccess(BeforeAccessNotification);
            tokenCache.SetAfterAccess(AfterAccessNotification);
        }
    }
}
