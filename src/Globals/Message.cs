/*
 * Collects application messages and sends each one to up to four places: the output text box, the
 * task list view for build results, the status bar panel and an appended log file. Every public
 * Log overload ends up in Log(MessageType, string, string). That overload drops empty messages,
 * then calls ShowWarningsAndErrors, SetTextThreadSafe, WriteToFile and WriteStatus in that order.
 * The UI controls are read once from Forms when the class is first used, so the factory that
 * creates them has to run before then. Calls from worker threads are moved onto the UI thread
 * through Invoke before any control is touched.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Nevron.UI.WinForm.Controls;

namespace Globals
{
    public static class Message
    {
        /// <summary>
        /// Static initializers run once, on first use of Message. If Forms holds null at that
        /// moment, the matching output stays off for the life of the process, and later changes to
        /// Forms are not seen here.
        /// </summary>
        private static RichTextBox OutputTextBox = Forms.OutputOutputTextBox;
        private static ListView OutputListView = Forms.TaskListListView;
        private static NStatusBarPanel OutputStatus = Forms.StatusBarPanelLeft;

        public static void Log( LogMessage logMessage )
        {
            // Passes type, text and source on unchanged, so an empty Message is dropped by the
            // main overload.
            Log( logMessage.Type, logMessage.Message, logMessage.Source );
        }

        /// <summary>
        /// Fits both WriteStatus and SetTextThreadSafe, so either can re-invoke itself on the UI
        /// thread.
        /// </summary>
        private delegate void StringArgReturningVoidDelegate(string text);
        private static string LogFileName = Folder.Logfile("dalsafen_log");
        /// <summary>
        /// Build error and warning counts, raised in ShowWarningsAndErrors and reset to zero by
        /// Clear.
        /// </summary>
        private static int errors = 0;
        private static int warnings = 0;

        public static void WriteStatus( string message )
        {
            if( OutputStatus != null )
            {
                // The status panel is not used for the thread check; the output text box, or else
                // the task list, stands in as the control whose thread owns the UI.
                Control ui = OutputTextBox != null ? (Control)OutputTextBox : OutputListView;
                if( ui != null && ui.InvokeRequired )
                {
                    // Invoke blocks until the call has run on the UI thread, and this call then
                    // returns without setting the text itself.
                    ui.Invoke( new StringArgReturningVoidDelegate( WriteStatus ), new object[] { message } );
                    return;
                }
                // The panel shows a single line, so control characters become spaces:
                // "Build\r\nok" is shown as "Build  ok".
                string txt = ReplaceNonPrintableCharacters( message, ' ' );
                OutputStatus.Text = txt;
            }
        }

        /// <summary>
        /// Reports an exception three ways: a message box, the Windows Application event log under
        /// source "DALSAFEN", and the normal Log path as MessageType.Exception.
        /// </summary>
        public static void Log(Exception ex)
        {
            string text     = "";
            string method   = "";
            string line     = "";
            string error    = "";

            // Iterate errorlist if this is an entity validation exception
            if( ex is System.Data.Entity.Validation.DbEntityValidationException )
            {
                System.Data.Entity.Validation.DbEntityValidationException x = ex as System.Data.Entity.Validation.DbEntityValidationException;
                // Gathers every validation message of every failing entity, one per line, ahead of
                // the inner exception text.
                foreach( System.Data.Entity.Validation.DbEntityValidationResult validationResult in x.EntityValidationErrors )
                {
                    foreach( System.Data.Entity.Validation.DbValidationError item in validationResult.ValidationErrors )
                    {
                        error += item.ErrorMessage + "\r\n";
                    }
                }
            }

            if( ex.InnerException != null )
            {
                if( ex.InnerException.Message != null )
                    error += ex.InnerException.Message + "\r\n"; 
            }

            // Only two levels of inner exceptions reach the message box; deeper ones are not
            // shown.
            if( ex.InnerException != null )
            {
                if( ex.InnerException.InnerException != null )
                {
                    if( ex.InnerException.InnerException.Message != null )
                    {
                        error += ex.InnerException.InnerException.Message + "\r\n";
                    }
                }
            }

            // The box is modal, so the logging below runs only after the user dismisses it.
            MessageBox.Show( ex.Message + "\r\n" + error );

            // Get exception as string followed by method, line and column it occurred
            try
            {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace(ex, true);
                // Frame 0 is the frame that threw; without symbol files the line and column come
                // back as 0.
                method = st.GetFrame(0).GetMethod().Name;
                line = st.GetFrame(0).GetFileLineNumber().ToString();
                string column = st.GetFrame(0).GetFileColumnNumber().ToString();
                if( String.IsNullOrEmpty(ex.Message) == false )
                {
                    ex.Message.Replace(" ", "_");
                    text = ex.Message.ToString();
                }

                if (ex.InnerException != null)
                {
                    text += ("\n" + ex.InnerException.Message.ToString());
                }

                text += (ex.StackTrace + "\n");
                text += (ex.TargetSite.ToString() + "\n");
                text += (method + ":" + line + ":" + column + "\n");

                string sSource = "DALSAFEN";
                string sLog = "Application";
                string sEvent = "Exception. Method=" + method + " line=" + line + " message=" + ex.Message;

                // Creating an event source needs administrative rights. A failure here, like any
                // other in this block, is caught by the empty catch and leaves text as far as it
                // was built.
                if (!System.Diagnostics.EventLog.SourceExists(sSource))
                    System.Diagnostics.EventLog.CreateEventSource(sSource, sLog);

                System.Diagnostics.EventLog.WriteEntry(sSource, sEvent);
                System.Diagnostics.EventLog.WriteEntry(sSource, sEvent, EventLogEntryType.Warning, 234);
            }
            catch (Exception){}

            // If the try block failed before text got any content, text is empty and this call
            // writes nothing.
            Log( MessageType.Exception, text, "Application" );
        }

        public static void Log(string message)
        {
            // A message logged without a type counts as an error, with no source.
            Log(MessageType.Error, message);
        }

        public static void Log(MessageType type, string message)
        {
            Log(type, message, String.Empty);
        }

        public static void Log(MessageType type, string message, string source)
        {
            if (!String.IsNullOrEmpty(message))
            {
                // Only build results reach the task list; every non-empty message still goes to
                // the text box, the file and the status bar.
                if (type == MessageType.BuildError || type == MessageType.BuildWarning || type == MessageType.BuildSuccess)
                {
                    ShowWarningsAndErrors(type, message, source);
                }

                if (OutputTextBox != null)
                {
                    SetTextThreadSafe(message);
                }

                WriteToFile(type, message, source);
                WriteStatus( message);
            }
        }

        /// <summary>
        /// Empty body, so anything passed here is discarded, including log file write failures.
        /// </summary>
        public static void Debug(string msg)
        {
        }

        /// <summary>
        /// Resets the counters and empties all three UI outputs; the log file is left as it is.
        /// </summary>
        public static void Clear()
        {
            errors = 0;
            warnings = 0;

            if (OutputListView != null)
                OutputListView.Items.Clear();

            if (OutputTextBox != null)
            {
                OutputTextBox.Clear();
                OutputTextBox.Refresh();
            }

            if (OutputStatus != null)
                OutputStatus.Text = String.Empty;
        }

        /// <summary>
        /// Writes the output text, then one line per task list item, using only its description
        /// column. Any failure, including a missing control, goes through Log(Exception), which
        /// shows a message box.
        /// </summary>
        public static void SaveToFile(String filename)
        {
            try
            {
                string output = OutputTextBox.Text;
                foreach (ListViewItem item in OutputListView.Items)
                {
                    output += item.Text + Environment.NewLine;
                }
                // Splitting on '\n' turns each text line into a file line, and WriteAllLines ends
                // each one with a newline.
                File.WriteAllLines(filename, output.Split('\n'));
            }
            catch (Exception e)
            {
                Log(e);
            }
        }


        // USE WHEN CALLING FROM A THREAD
        private static void SetTextThreadSafe(string text)
        {
            // Invoke runs this same method again on the UI thread with the same text and waits for
            // it.
            if (OutputTextBox.InvokeRequired)
            {
                StringArgReturningVoidDelegate d = new StringArgReturningVoidDelegate(SetTextThreadSafe);
                OutputTextBox.Invoke(d, new object[] { text });
            }
            else
            {
                // The whole Text is reassigned on each call; moving SelectionStart to the end and
                // scrolling keeps the newest line in view.
                OutputTextBox.Text = OutputTextBox.Text + text + '\n';
                OutputTextBox.SelectionStart = OutputTextBox.Text.Length;
                OutputTextBox.ScrollToCaret();
            }
        }

        private static void ShowWarningsAndErrors(MessageType type, string message, string source)
        {
            // The anonymous delegate captures all three arguments, so the same call repeats on the
            // UI thread.
            if (OutputListView != null && OutputListView.InvokeRequired)
            {
                OutputListView.Invoke(new MethodInvoker(delegate { ShowWarningsAndErrors(type, message, source); }));
                return;
            }

            // Only BuildError and BuildWarning are counted; BuildSuccess only adds a row.
            if (type == MessageType.BuildError)
                System.Threading.Interlocked.Increment(ref errors);

            if (type == MessageType.BuildWarning)
                System.Threading.Interlocked.Increment(ref warnings);

            // build the list of errors and warnings
            if (OutputListView != null)
            {
                // The row holds message, type name and source, in the order of the task list's
                // first three columns; the two extra ListViewItem objects only carry their text.
                string sType = type.ToString();
                ListViewItem item = new ListViewItem(message);
                ListViewItem text = new ListViewItem( source );
                ListViewItem ordertext = new ListViewItem(sType);
                item.SubItems.Add(ordertext.Text);
                item.SubItems.Add(text.Text);

                OutputListView.Items.Add(item);
                OutputListView.Invalidate();
                OutputListView.Refresh();
            }
        }

        private static string ReplaceNonPrintableCharacters( string s, char replaceWith )
        {
             StringBuilder sb = new StringBuilder();
             // Only characters below a space (code 32) are replaced, so tabs and line breaks
             // become replaceWith while everything else is kept, non-ASCII letters included.
             for (int x = 0; x < s.Length; x++)
             {
                 char c = s[x];
                 if (c < ' ') sb.Append(replaceWith); else sb.Append(c);
             }
             return sb.ToString();
        }

        private static void WriteToFile(MessageType type, string message, string source)
        {
            // An empty or null name from Folder.Logfile turns file logging off.
            if( !String.IsNullOrEmpty(LogFileName) )
            {
                try
                {
                    // Each entry starts with a newline instead of ending with one, e.g.
                    // "\n<now>:BuildError:Compiler:Missing value". The file's first line therefore
                    // stays blank and the last has no trailing break.
                    string prepend = "\n" + DateTime.Now + ":" + type.ToString() + ":" + source + ":" + message;
                    File.AppendAllText(LogFileName, prepend);
                }
                catch( Exception ex ) 
                {
                    Debug( ex.Message );
                }
            }
        }
    }

}
