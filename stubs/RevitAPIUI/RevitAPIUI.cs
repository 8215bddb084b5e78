// Stand-in for Revit's UI API (RevitAPIUI), which can't be had here: only the types that the
// add-in's command names, with no behaviour. Revit brings the real assembly of the same name.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result
    {
        Succeeded,
        Failed
    }

    public class ExternalCommandData
    {
    }

    /// <summary>
    /// What Revit calls when the user runs a command that an .addin manifest registers.
    /// </summary>
    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }
}
