/*
 * Payload posted for one analytics report: a client id and its events.
 */
namespace Alravio.Revit.Analytics;

public class AlravioEvent
{
    public string client_id { get; set; }

    public string user_id { get; set; }

    public Event[] events { get; set; }
}
