using System;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Controls;
using System.ComponentModel;
using System.IO;

namespace talvaRel
{
    /// <summary>
    /// Starts, compiles and embeds external processes. Embedded windows are reparented with Win32
    /// SetParent into a borderless child Form that fills a document tab.
    /// </summary>
    public static class vProcess
    {
        [DllImport("user32.dll", EntryPoint = "SetParent", ExactSpelling = true, SetLastError = true)]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll", EntryPoint = "MoveWindow", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern bool MoveWindow(IntPtr hWnd, int x, int y, int cx, int cy, bool repaint);

        [DllImport("user32.dll", EntryPoint = "SendMessage", SetLastError = true)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wparam, IntPtr lparam);

        [DllImport("user32.dll")]
        static extern int SetForegroundWindow(IntPtr hWnd);

        [System.Runtime.InteropServices.DllImport("User32.dll", SetLastError = true)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32")]
        private static extern int GetParent(int hwnd);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle nCmdShow);

        /// <summary>
        /// These values are the Win32 SW_ codes that ShowWindow expects; ShowMaximized and Maximize
        /// both map to 3.
        /// </summary>
        private enum WindowShowStyle : uint
        {
            Hide = 0,
            ShowNormal = 1,
            ShowMinimized = 2,
            ShowMaximized = 3,
            Maximize = 3,
            ShowNormalNoActivate = 4,
            Show = 5,
            Minimize = 6,
            ShowMinNoActivate = 7,
            ShowNoActivate = 8,
            Restore = 9,
            ShowDefault = 10,
            ForceMinimized = 11
        };

        [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll", EntryPoint = "GetWindowText")]
        private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int count);

        /// <summary>
        /// Runs exe directly, without the shell, so exe must be an executable rather than a
        /// document. The result is true in every case, and a failed start shows only in the log.
        /// </summary>
        public static bool Run(string exe, string args)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(exe)
                {
                    Arguments = args,
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = false,
                    RedirectStandardError = false
                });
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return true;
        }

        /// <summary>
        /// Goes through the shell, so a document or URL opens in its associated application. The
        /// result is true even when the start fails and is logged.
        /// </summary>
        public static bool Run(string filename)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                {
                    FileName = filename,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            return true;
        }

        /// <summary>
        /// filename is quoted so a path with spaces stays one argument. args is appended straight
        /// after the closing quote, so it needs its own leading space: C:\My Files\t.src with " /x"
        /// becomes "C:\My Files\t.src" /x. The method returns false only when the process cannot be
        /// started. Compiler errors still return true and must be read from stdout. log gains the
        /// command line and, with writeOutput, the combined output, with no separator added.
        /// </summary>
        public static bool Compile(string compiler, string args, string filename, ref string stdout, ref string stderr, bool writeOutput, ref string log)
        {
            try
            {
                filename = "\"" + filename + "\"";
                System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo(compiler);

                info.Arguments = filename + args;
                info.CreateNoWindow = true;
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(info);
                var stderrTask = process.StandardError.ReadToEndAsync();
                stdout = process.StandardOutput.ReadToEnd();
                stderr = stderrTask.Result;
                // stdout now holds both streams, stdout text first, while stderr keeps the error
                // text alone.
                stdout = stdout + stderr;
                process.WaitForExit();
                log = log + compiler + " " + info.Arguments;
                if (writeOutput) log = log + stdout;
            }
            catch (Exception ex)
            {
                log = log + (String.IsNullOrEmpty(ex.Message) ? "compiler exception" : ex.Message);
                return false;
            }
            return true;
        }

        /// Load up any process as a treeview DALSAFEN doc
        /// The item must already exist in the ProcessTable along with its process ID
        /// The process is moved into the DALSAFEN document manager
        /// Works great for MetaEditor and similar, single config applications
        public static void LoadApp(NDocumentManager docmanager, string menuname, string appname, string filename, string parameters, int image)
        {
            IntPtr processHandle;

            string actualname = "";
            int scrollbar_width = 0;

            System.Drawing.Rectangle r;
            System.Drawing.Size childsize;
            System.Diagnostics.Process proc = null;
            System.Diagnostics.Process oldproc = null;

            int processId = -1;

            try
            {
                /// If the document is already in the document manager, simply switch the focus and
                /// pop it to the front. This is easy...  Otherwise, we need to load it
                if (docmanager == null)
                {
                    Globals.Message.Log("No doc mgr");
                    return;
                }

                NUIDocument doc = null;
                // The tab text must equal menuname exactly; the comparison is case-sensitive.
                for (int count1 = 0; count1 < docmanager.Documents.Length; count1++)
                {
                    doc = docmanager.Documents[count1];
                    if (doc.Text == menuname)
                    {
                        docmanager.ActiveDocument = doc;
                        return;
                    }
                }

                /// Calculate the size of the new tab in the document manager.
                r = ((Control)docmanager.DocumentView).DisplayRectangle;
                // scrollbar_width is 0, so the embedded window gets the full display rectangle;
                // 800x600 stays 800x600.
                childsize = new Size(r.Width - scrollbar_width, r.Height - scrollbar_width);

                /// Get a pointer to the main window of the application we are trying to load
                /// First, we let processes that already have been started
                if (System.IO.File.Exists(appname))
                    actualname = System.IO.Path.GetFileNameWithoutExtension(appname);
                else
                    /// Look for any process with this string in its name in the process table
                    actualname = System.IO.Path.GetFileNameWithoutExtension(appname);

                processId = ProcessTable.GetPid(menuname);

                // A recorded pid is acted on only if it belongs to the first process whose name
                // contains actualname. If that process has no main window it is killed; otherwise
                // it is kept for reuse.
                if (processId > 0)
                {
                    System.Diagnostics.Process current = GetProcess(actualname);

                    if (current != null)
                    {
                        // kill any zombies
                        if (current.Id == processId)
                        {
                            if (current.MainWindowHandle == IntPtr.Zero)
                            {
                                current.Kill();
                            }
                            else
                            {
                                oldproc = current;
                            }
                        }
                    }
                }

                Form form = new Form();
                form.Dock = DockStyle.Fill;
                // TopLevel must be false before the form can be hosted in the tab, because
                // WinForms refuses to add a top-level form as a child control.
                form.TopLevel = false;
                form.Visible = true;
                form.FormBorderStyle = FormBorderStyle.None;
                form.AutoScrollMinSize = new Size(10, 10);
                form.AutoScroll = true;

                doc = new NUIDocument();
                doc.Text = menuname;
                doc.Client = form;
                doc.ImageIndex = image;

                /// If there is an old process, lets offer to move it).  If the user
                /// accepts, we remove the old process from the process table and
                /// replace it with the new one
                if (oldproc == null)
                {
                    // With no usable recorded pid, any running process whose name contains
                    // actualname is offered for embedding, even one this program never started.
                    oldproc = GetProcess(actualname);
                }
                if (oldproc != null)
                {
                    NTaskDialog dlg = new NTaskDialog();
                    dlg.PreferredWidth = 400;
                    dlg.PredefinedButtons = TaskDialogButtons.Yes | TaskDialogButtons.No;
                    dlg.Title = "Open" + menuname;
                    dlg.Content.Text = "Would you like to pull the " + menuname + " into DALSAFEN?";
                    // Answering No returns without adding a tab or starting anything.
                    if (dlg.Show() == (int)DialogResult.No) return;

                    docmanager.AddDocument(doc);                // add a new document object for this menuname item
                    processHandle = oldproc.MainWindowHandle;
                    SetParent(processHandle, form.Handle);
                    MoveWindow(processHandle, 0, 0, childsize.Width, childsize.Height, true);
                    // The adopted process is recorded under menuname so PopApp and KillApp can
                    // find it later.
                    ProcessTable.AddPid(menuname, oldproc.Id, processHandle);
                    return;
                }

                // check in one place because we need it in more than 1 branch below
                bool appFileExists = false;
                if (!String.IsNullOrEmpty(appname))
                { // appname can be null if this is a web proc
                    appFileExists = File.Exists(appname);
                }

                /// Last chance here.  Start the process
                if (appFileExists)
                {
                    if (!string.IsNullOrEmpty(filename))
                        proc = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filename)
                        {
                            Arguments = System.IO.Path.GetFileName(filename),
                            UseShellExecute = true,
                            WorkingDirectory = Path.GetDirectoryName(filename),
                            FileName = appname,
                            Verb = "OPEN"
                        });
                    else
                        proc = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                        {
                            UseShellExecute = true,
                            FileName = appname
                        });
                }

                if (proc == null)
                {
                    /// Have to look for any process with this string in its name that is in the
                    /// process table as a PM4L process
                    foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcesses("."))
                    {
                        if (p.MainWindowTitle.Contains(filename))
                        {
                            proc = p;
                            break;
                        }
                    }
                }

                if (proc != null)
                {
                    /// Get the main window handle and move the process into the parent form/doc.  Phew...
                    processHandle = proc.MainWindowHandle;
                    /// horribly uncool winprog fix #1
                    int retryCount = 0, retryMax = 100;
                    while (int.Parse(processHandle.ToString()) == 0)
                    {
                        if (retryCount++ > retryMax)
                        {
                            Globals.Message.Log("Could not pull process into DALSAFEN: " + menuname);
                            return;
                        }
                        processHandle = System.Diagnostics.Process.GetProcessById(proc.Id).MainWindowHandle;
                    }

                    docmanager.AddDocument(doc);
                    SetParent(processHandle, form.Handle);
                    MoveWindow(processHandle, 0, 0, childsize.Width, childsize.Height, true);
                    ProcessTable.AddPid(menuname, proc.Id, processHandle);
                }
            }
            catch (Exception e)
            {
                Globals.Message.Log(e);
            }
        }

        /// Load up document manager doc with the process or start the process and load it up. 
        /// if zero or more processes match it will load if there are more than one with the same name
        /// that are applicable, it settles for the first.  This should work for Windows Calculator by
        /// just passing in calc.exe... At least it is somewhat interesting.  Similar for Graphwar.exe
        public static void LoadApp(NDocumentManager docmanager, string tabname, string filename, string parameters, int image)
        {
            IntPtr processHandle;

            int scrollbar_width = 0;

            System.Drawing.Rectangle r;
            System.Drawing.Size childsize;
            System.Diagnostics.Process proc = null;

            // This overload neither checks for an existing tab with the same text nor records the
            // pid in ProcessTable. Repeated calls add more tabs, and PopApp and KillApp cannot
            // reach these windows.
            if (docmanager == null)
            {
                Globals.Message.Log("No doc mgr");
                return;
            }

            try
            {
                Form form = new Form();
                form.Dock = DockStyle.Fill;
                form.TopLevel = false;
                form.Visible = true;
                form.FormBorderStyle = FormBorderStyle.None;
                form.AutoScrollMinSize = new Size(10, 10);
                form.AutoScroll = true;

                NUIDocument doc = new NUIDocument();
                doc.Text = tabname;
                doc.Client = form;

                doc.ImageIndex = image;

                // A null filename throws at Length and is logged by the catch. A missing file
                // starts nothing and adds no tab.
                if (filename.Length > 0 && File.Exists(filename))
                {
                    if (string.IsNullOrEmpty(tabname))
                    {
                        // For example, C:\Tools\calc.exe gives the tab name "calc".
                        tabname = System.IO.Path.GetFileNameWithoutExtension(filename);
                        doc.Text = tabname;
                    }
                    proc = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                    {
                        FileName = filename,
                        Arguments = parameters,
                        UseShellExecute = true
                    });
                }
                if (proc != null)
                {
                    // WaitForInputIdle throws for a process without a message loop. The catch then
                    // logs it, and no tab is added.
                    proc.WaitForInputIdle();
                    proc.EnableRaisingEvents = true;
                    proc.SynchronizingObject = (ISynchronizeInvoke)form.Parent;

                    int retryCount = 0, retryMax = 100;

                    processHandle = proc.MainWindowHandle;
                    // The test retryCount++ > retryMax first succeeds on the 102nd pass, when
                    // retryCount is 101. Each pass gets a new instance because MainWindowHandle is
                    // cached per instance.
                    while (int.Parse(processHandle.ToString()) == 0)
                    {
                        processHandle = System.Diagnostics.Process.GetProcessById(proc.Id).MainWindowHandle;
                        if (retryCount++ > retryMax)
                        {
                            Globals.Message.Log("Could not pull process into DALSAFEN: " + proc.MainModule.FileName);
                            break;
                        }
                    }
                    // The handle is tested again because the last poll before the break may still
                    // have found it. With a zero handle, no tab is added.
                    if (int.Parse(processHandle.ToString()) != 0)
                    {
                        r = ((Control)docmanager.DocumentView).DisplayRectangle;
                        childsize = new Size(r.Width - scrollbar_width, r.Height - scrollbar_width);
                        docmanager.AddDocument(doc);

                        SetParent(processHandle, form.Handle);
                        MoveWindow(processHandle, 0, 0, childsize.Width, childsize.Height, true);
                    }
                }
            }
            catch (Exception e)
            {
                Globals.Message.Log(e);
            }
        }

        /// <summary>
        /// Retrieve the process and pop it out of the DALSAFEN document viewer into its own window
        /// </summary>
        /// <param name="menuname">Name to find the PID in th ProcessTable. If found, we have a process</param>
        /// <param name="size">Size of the popped out window</param>
        public static void PopApp(string menuname, Size size)
        {
            try
            {
                int pid = ProcessTable.GetPid(menuname);

                if (pid > 0)
                {
                    IntPtr processHandle = ProcessTable.GetHandle(pid);
                    // A zero parent makes the window top-level again on the desktop. It then moves
                    // to the screen's top-left corner at the given size, and its pid stays in
                    // ProcessTable.
                    SetParent(processHandle, (IntPtr)0);
                    MoveWindow(processHandle, 0, 0, size.Width, size.Height, true);
                    vProcess.SetForegroundWindow(processHandle);
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// Retrieve the process kill it
        /// </summary>
        /// <param name="menuname">Name to find the PID in th ProcessTable. If found, we have a process</param>
        public static void KillApp(string menuname)
        {
            try
            {
                int pid = ProcessTable.GetPid(menuname);

                if (pid > 0)
                {
                    System.Diagnostics.Process process = GetProcess(pid);
                    // Kills only when the found process has the recorded pid and reports no main
                    // window. A process that still shows a main window is left running, and the
                    // ProcessTable entry is not removed.
                    if (process != null && process.Id == pid && process.MainWindowHandle == IntPtr.Zero) // if we get a zombie defunct program with same name, we should not kill it
                    {
                        process.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// Process.Start with a bare string uses the shell on .NET Framework, so the url opens in
        /// its default handler. Nothing is caught here, so start failures reach the caller.
        /// </summary>
        public static void OpenBrowser(string url)
        {
            // Mono takes a url for a program to run, so on Unix the desktop's opener is given it
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", url);
            else
                System.Diagnostics.Process.Start(url);
        }

        /// Load a WebPage into a new tab of the DALSAFEN document manager
        public static void LoadWebPage(NDocumentManager docmanager, string url, string name = "")
        {
            // The tab name defaults to the last path segment without its extension, so a url
            // ending in /docs/start.htm uses "start". Two urls with the same last segment share
            // one tab.
            string docname = name == "" ? Path.GetFileNameWithoutExtension(url) : name;

            if (docmanager == null)
            {
                Globals.Message.Log("No doc mgr");
                return;
            }

            //If the document is already in the document manager, simply switch the focus and
            //pop it to the front. This is easy...  Otherwise, we need to load it
            foreach (NUIDocument doc in docmanager.Documents)
            {
                if (doc.Text == docname)
                {
                    docmanager.ActiveDocument = doc;
                    return;
                }
            }

            // Load form and webbrowser to form, the add to tabs (docs)...
            Form form = new Form();
            form.Dock = DockStyle.Fill;
            form.TopLevel = false;
            form.Visible = true;
            form.FormBorderStyle = FormBorderStyle.None;
            form.AutoScrollMinSize = new Size(10, 10);
            form.AutoScroll = true;

            System.Windows.Forms.WebBrowser web = new System.Windows.Forms.WebBrowser();
            web.Dock = DockStyle.Fill;
            web.Visible = true;
            form.Controls.Add(web);

            // Show the TabStrip document.
            NUIDocument docx = new NUIDocument();
            docx.Text = docname;
            docx.Client = form;
            docx.ImageIndex = 0;
            docmanager.AddDocument(docx);
            web.Navigate(url);

            return;
        }

        /// <summary>
        /// Get the title of the active window, used by viewer mode
        /// </summary>
        /// <returns>String with the title of the active window</returns>
        public static string GetActiveWindowTitle()
        {
            IntPtr hwnd = IntPtr.Zero;
            // GetWindowText's count includes the terminating null, so titles longer than 255
            // characters come back cut to 255. A zero return, for no foreground window or an empty
            // title, gives null rather than "".
            System.Text.StringBuilder text = new System.Text.StringBuilder(256);

            if (GetWindowText(vProcess.GetForegroundWindow(), text, 256) > 0)
            {
                return text.ToString();
            }
            return null;
        }

        /// <summary>
        /// resize all of the documents...
        /// </summary>
        /// <param name="size"></param>
        private static void Resize(System.Drawing.Size size)
        {
            ProcessTable.Resize(size);
        }

        /// <summary>
        /// Find a process that contains the name.  This is used to find windows processes
        /// that have are not in the processtable.  There can be more than one with more than one
        /// config file is loaded, but we just return the first one for now... This could use an
        /// override (locally) that ensures there can only be one... Should we kill previous??
        /// </summary>
        /// <param name="name">Name to look for in process</param>
        /// <returns>process when found</returns>
        private static System.Diagnostics.Process GetProcess(string name)
        {
            // This is a case-insensitive substring match that returns the first hit in enumeration
            // order, so "calc" matches both "calc" and "calculator". Processes whose name cannot
            // be read are skipped by the empty catch. A null name throws inside the try on every
            // pass, so the result is null.
            foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcesses("."))
            {
                try
                {
                    name = name.ToLower();
                    if (p.ProcessName.ToLower().Contains(name))
                    {
                        return p;
                    }
                }
                catch
                { }
            }
            return null;
        }

        /// <summary>
        /// Find a running process by its process ID.
        /// </summary>
        /// <param name="pid">Process ID to look for</param>
        /// <returns>process when found</returns>
        private static System.Diagnostics.Process GetProcess(int pid)
        {
            // Scans the process list instead of calling Process.GetProcessById, which throws for
            // an unknown id. Here an unknown or exited pid gives null.
            foreach (System.Diagnostics.Process p in System.Diagnostics.Process.GetProcesses("."))
            {
                try
                {
                    if (p.Id == pid)
                    {
                        return p;
                    }
                }
                catch
                { }
            }
            return null;
        }
    }
}
