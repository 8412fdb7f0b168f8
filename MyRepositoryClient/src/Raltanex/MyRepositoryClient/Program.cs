using System;
using System.Threading;
using System.Windows.Forms;
using Raltanex.MyRepositoryClient.Forms;
using Raltanex.Utils;
using Raltanex.Utils.Exceptions;

namespace Raltanex.MyRepositoryClient
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += Application_ThreadException;
            Application.Run(new MainClientForm());
        }

        /// <summary>
        /// An exception that leaves an event handler is shown to the user: a notice as
        /// information, a warning as a warning, anything else as an error. The progress windows
        /// of the operation that failed are stopped first, so the main window is usable again.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            BaseClientForm.StopProgressForms();
            if (e.Exception is NoticeException)
            {
                MessageBoxUtils.InfoOk(e.Exception.Message);
            }
            else if (e.Exception is WarningException)
            {
                MessageBoxUtils.WarningOk(e.Exception.AddInnerMessages());
            }
            else
            {
                MessageBoxUtils.ErrorOk(e.Exception.AddInnerMessages());
            }
        }
    }
}
