/*
 * Sends one analytics event per call. SendReport packs the event name and a
 * "success:version:error" string into the payload, serializes it with Json.NET, posts it to the
 * collect endpoint under the configured base address and returns the HTTP status. Before that,
 * FormatErrorMessage breaks long error texts into fixed-width lines. Network failures surface as
 * exceptions from PostAsync.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Net;

namespace Alravio.Revit.Analytics;

public class GoogleAnalytics
{
    public static async Task<HttpStatusCode> SendReport(string eventName, bool success, string errorMessage)
    {
        using var httpClient = new HttpClient();
        httpClient.BaseAddress = new Uri(AlravioApp.URLGoogleAnalytics);
        // Example: success true, version 2.1 and error "bad" give "True:2.1:bad". A null error
        // throws ArgumentNullException from Regex.Replace.
        var successText = $"{success}:{AlravioApp.CurrentVersion}:{FormatErrorMessage(errorMessage)}";
        var content = new StringContent(JsonConvert.SerializeObject(new AlravioEvent
        {
            client_id = "alravio.revit",
            events = new Event[1]
            {
                new Event {
                    name = eventName,
                    _params = new Params
                    {
                        success = successText
                    }
                }
            }
        }));
        using var response = await httpClient.PostAsync("/mp/collect?api_secret=YOUR_API_SECRET&measurement_id=YOUR_MEASUREMENT_ID", content);
        return response.StatusCode;
    }

    private static string FormatErrorMessage(string errorText, int lineLength = 38)
    {
        // Inserts a line break after every run of lineLength characters. An 80-character text with
        // the default of 38 gets breaks after characters 38 and 76. "." does not match line
        // breaks, so existing lines restart the count.
        return Regex.Replace(errorText, "(.{" + lineLength + "})", "$1" + Environment.NewLine);
    }
}
