/*
 * One named analytics event; its parameters are written under the JSON key "params".
 */
using Newtonsoft.Json;

namespace Alravio.Revit.Analytics;

public class Event
{
    public string name { get; set; }

    [JsonProperty("params")]
    public Params _params { get; set; }
}
