// Stand-in for Revit, which can't be had here: it does Revit's part for the add-in and no more.
// On an STA thread it runs a WPF application, calls the command's Execute as Revit does, and runs
// until the main window closes. WPF needs Windows.
using System;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Alravio.Stubs
{
    public static class RevitHost
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };
            application.Startup += (sender, e) =>
            {
                string message = null;
                if (new AlravioStartCommand().Execute(new ExternalCommandData(), ref message, new ElementSet()) != Result.Succeeded)
                {
                    MessageBox.Show(message, "Alravio");
                    application.Shutdown();
                }
            };
            application.Run();
        }
    }
}
