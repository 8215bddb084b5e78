/*
 * Event parameters; success carries the combined success, version and error text.
 */
namespace Alravio.Revit.Analytics;

public class Params
{
    public string success { get; set; }
}
