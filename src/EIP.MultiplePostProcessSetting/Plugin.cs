/*
 * Starts the application: exceptions thrown on the UI thread are shown in a dialog, and
 * ProcessSettingForm runs as the main window.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using DevExpress.XtraEditors;

namespace Torvoza.Plugin
{
    static class Plugin
    {
        [STAThread]
        static void Main()
        {
            // Registered before the form runs, so a UI-thread exception shows its message and full
            // trace.
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            

            Application.Run(new Eip.ProcessSettingForm());

        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Torvoza.Controls.ExceptionHelper.ShowMessage(e.Exception.Message, "Error", e.Exception.ToString());
        }
    }
}
