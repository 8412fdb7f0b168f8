using Raltanex.MyRepositoryClient.Logic;

namespace Raltanex.MyRepositoryClient.Forms
{
    /// <summary>
    /// The base of the windows that work with the repository: they share one client logic, its
    /// file cache, the plug-ins and the two progress windows.
    /// </summary>
    public class BaseClientForm : BaseForm
    {
        private static ProgressForm progressForm;
        private static ProgressForm simpleProgressForm;

        public BaseClientForm()
            : base()
        {
        }

        public static ClientLogic CurrentClientLogic { get; set; }

        public static FileCache CurrentFileCache
        {
            get { return CurrentClientLogic.FileCache; }
        }

        public static PluginContainer PluginContainer { get; set; }

        /// <summary>
        /// Shows the progress of a transfer, with its steps.
        /// </summary>
        public static ProgressForm ProgressForm
        {
            get { return progressForm ?? (progressForm = new ProgressForm()); }
        }

        /// <summary>
        /// Shows the progress of a short operation: loading, searching, deleting.
        /// </summary>
        public static ProgressForm SimpleProgressForm
        {
            get { return simpleProgressForm ?? (simpleProgressForm = new ProgressForm()); }
        }

        public static void StopProgressForms()
        {
            ProgressForm.StopAndClose();
            SimpleProgressForm.StopAndClose();
        }
    }
}
