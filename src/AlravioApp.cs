using System;
using System.IO;

namespace Alravio
{
    /// <summary>
    /// The add-in's version, its folder in the user's ApplicationData, and the addresses it calls.
    /// Each address is read from its environment variable, else its default.
    /// </summary>
    public static class AlravioApp
    {
        public static string CurrentVersion => typeof(AlravioApp).Assembly.GetName().Version.ToString();

        public static string DirectoryPathUser => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Alravio");

        public static string URLAlravioService => Environment.GetEnvironmentVariable("ALRAVIO_SERVICE_URL") ?? "http://127.0.0.1:5080/";

        public static string URLGoogleAnalytics => Environment.GetEnvironmentVariable("ALRAVIO_ANALYTICS_URL") ?? "https://www.google-analytics.com/mp/collect";
    }
}
