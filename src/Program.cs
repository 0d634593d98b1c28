/*
 * Runs the main form inside a try block, so an exception that escapes the message loop ends in an
 * error dialog rather than an unhandled crash; the dialog shows the exception message followed by
 * the stack frames that have file line numbers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LightBridge
{
    static class Program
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
                // This must run before any window is created, so it comes before the form is
                // constructed.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new FormMain());
            }
            catch (Exception e)
            {
                System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(e, true);
                System.Diagnostics.StackFrame[] stackFrames = stackTrace.GetFrames();

                List<System.Diagnostics.StackFrame> newFrames = new List<System.Diagnostics.StackFrame>();
                foreach (System.Diagnostics.StackFrame sf in stackFrames)
                    if (sf.GetFileLineNumber() != 0)
                        newFrames.Add(sf);


                // Shows the message, then the frames that carry file line information.
                MessageBox.Show("There is an unexpected errror occured. The LightBridge. The error message is as below:\n\n" + e.Message + "\n\n" + String.Join("\n", newFrames), "Shut Down", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }            
        }
    }
}
