/*
 * Starts the Windows Forms application with the main ink collector form. A missing-file error
 * during the run gets a message box only when its text names the Microsoft.Ink assembly, and other
 * exception types are not caught here.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace InkCollection
{
    static class InkMLMath
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmInkCollector());
            }
            catch (FileNotFoundException filenotfoundexception)
            {
                string ErrorMsg;
                ErrorMsg = "Could not load assembly 'Microsoft.Ink'.\n";
                ErrorMsg += "Please Install the TabletPC SDK and copy Microsoft.Ink.dll　file\n";
                ErrorMsg += "to the InkMLMath installation folder where you have the InkMLMath.exe.";

                // After this check, Main returns and the application ends, whether or not a
                // message was shown.
                if (filenotfoundexception.Message.Contains("Microsoft.Ink")
                    || filenotfoundexception.Message.Contains("Microsoft.Ink.Resources"))
                    MessageBox.Show(ErrorMsg, "エラー");
            }
        }
    }
}
