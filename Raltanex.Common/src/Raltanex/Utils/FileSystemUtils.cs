using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Raltanex.Utils
{
    public static class FileSystemUtils
    {
        /// <summary>
        /// Copies sourceFile to targetFile. When the target exists, defaultAction decides: 0 asks
        /// the user, 1 overwrites, 2 skips. The answer is returned, so that the caller hands it to
        /// the next copy; -1 means the user cancelled.
        /// </summary>
        public static int CopyWithOverwriteYesNoCancelQuestion(IWin32Window owner, string sourceFile, string targetFile, int defaultAction)
        {
            if (File.Exists(targetFile))
            {
                if (defaultAction == 0)
                {
                    switch (MessageBox.Show(owner, targetFile, Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                    {
                        case DialogResult.Yes:
                            defaultAction = 1;
                            break;
                        case DialogResult.No:
                            defaultAction = 2;
                            break;
                        default:
                            return -1;
                    }
                }
                if (defaultAction == 2)
                {
                    return defaultAction;
                }
            }
            File.Copy(sourceFile, targetFile, true);
            return defaultAction;
        }

        /// <summary>
        /// Opens a file or an address with the desktop's opener: the shell on Windows, xdg-open
        /// elsewhere (Mono's shell execution does not reach it).
        /// </summary>
        public static void ShellOpen(string fileOrAddress)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                Process.Start(fileOrAddress);
            }
            else
            {
                Process.Start("xdg-open", "\"" + (File.Exists(fileOrAddress) ? Path.GetFullPath(fileOrAddress) : fileOrAddress) + "\"");
            }
        }
    }
}
