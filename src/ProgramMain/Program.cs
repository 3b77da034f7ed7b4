/*
 * Allows only one running instance by holding a named mutex, sets the charting library's license,
 * and then runs the main window's message loop. Errors from startup or the UI thread are collected
 * into one message box, and the process then exits with code -1.
 */
using Nevron;
using System;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ProgramMain
{
    static class Program
    {

        static string mt4guid = "49bc9a99-3f9a-40e2-8c76-6bb85643f2c6-0002";
        /// <summary>
        /// Every process that uses this value shares one system-wide lock.
        /// </summary>
        static string guid = mt4guid;
        static Mutex mutex = new Mutex(false, guid);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Waits at most 5 ms for the mutex. False means another process holds it, so this
            // instance only shows a notice and returns.
            if (!mutex.WaitOne(5, false))
            {

                string title = "DALSAFEN is already running";
                string text = "DALSAFEN is already running";

                //Displays a message box with specified text, caption, and style.
                MessageBox.Show(text, title);

                return;
            }

            try
            {
                NLicense license = new NLicense("YOUR-NEVRON-LICENSE-KEY");
                NLicenseManager.Instance.SetLicense(license);
                NLicenseManager.Instance.LockLicense = true;

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Registered before Run, so exceptions thrown on the UI thread during the message
                // loop reach ProcessThrException.
                Application.ThreadException += new ThreadExceptionEventHandler(ProcessThrException);
                Application.Run(new talvaRel.Main.DalsafenIDE());
            }
            catch (Exception ex)
            {
                ExitMessage(ex);
            }
            finally
            {
                // Gives up the ownership taken by WaitOne, so a later instance can start.
                mutex.ReleaseMutex();
            }
        }

        private static void ProcessAppException(Object sender, UnhandledExceptionEventArgs e)
        {

            if (e != null && e.ExceptionObject != null)
            {
                ExitMessage(e.ExceptionObject);
            }

        }

        private static void ProcessThrException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            if (e != null && e.Exception != null)
            {
                // Reports only the outer exception's message; inner exceptions are not walked
                // here.
                ExitMessage("Thread Exception:" + e.Exception.Message, e.Exception.StackTrace);
            }
        }
        /// <summary>
        /// A non-Exception object produces no message and does not exit.
        /// </summary>
        private static void ExitMessage(Object ExceptionObject)
        {
            if (ExceptionObject is Exception)
            {
                Exception ex = ExceptionObject as Exception;
                String stacktrace = ex.StackTrace;
                List<String> msg = new List<String>();
                // An exception wrapping one inner exception yields two bracketed entries, joined
                // by a newline. The stack trace comes from the outermost exception only.
                do
                {
                    msg.Add("[" + ex.Message + "]\n");
                    ex = ex.InnerException;
                } while (ex != null);

                ExitMessage(String.Join("\n", msg), "\nSTACKTRACE:" + stacktrace);


            }
        }
        private static void ExitMessage(string msg, string trace)
        {

            string s = "Sorry, something bad happened. Please send this info to support@product.example";
            if (!String.IsNullOrEmpty(msg))
            {
                s = s + "\n" + msg;

            }
            if (!String.IsNullOrEmpty(trace))
            {
                s = s + "\n" + trace;
            }
            // Blocks until the user closes the box, then ends the process with exit code -1.
            MessageBox.Show(s);

            Environment.Exit(-1);
        }
    }
}
