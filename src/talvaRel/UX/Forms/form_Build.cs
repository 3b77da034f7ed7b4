using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Runs the build steps (Build.ExecuteBuildSteps) as soon as it is shown: each step's status
    /// goes to the log page and Log, the step number to the progress bar, and the generated MQL4
    /// code (status "mql") to the code page. Cancel stops the build before its next step; the
    /// window stays open until the build has stopped.
    /// </summary>
    public class form_Build : NForm
    {
        private readonly StringBuilder m_log = new StringBuilder();
        // Text waiting for the log page, with its error flag; written by the flush timer.
        private readonly List<KeyValuePair<string, bool>> m_pending = new List<KeyValuePair<string, bool>>();
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private System.Windows.Forms.Timer m_flush;
        private CancellationTokenSource m_cancel;
        private bool m_running;
        private bool m_closeWhenDone;

        private PictureBox m_picture;
        private Label m_lblStatus;
        private ProgressBar m_progress;
        private TabControl m_tabs;
        private RichTextBox m_rtbLog;
        private TextBox m_tbCode;
        private NButton m_btnCancel;

        /// <summary>
        /// lastStep is the highest step number the build reports.
        /// </summary>
        public form_Build(int lastStep)
        {
            InitializeComponent();

            Text = _T("Build");
            if (Globals.Active.SelectedSystem != null)
                Text += " " + Globals.Active.SelectedSystem.Name;
            m_tabs.TabPages[0].Text = _T("Progress");
            m_tabs.TabPages[1].Text = _T("MQL4 Code");
            m_btnCancel.Text = _T("Cancel");
            m_progress.Maximum = Math.Max(1, lastStep);

            m_btnCancel.Click += ButtonCancel_Click;
            m_flush.Tick += (s, e) => Flush();
        }

        /// <summary>
        /// May be set from the build's worker thread; the picture is set on the window's thread.
        /// </summary>
        public Image ImageSuccess
        {
            set
            {
                if (InvokeRequired)
                    BeginInvoke((Action)(() => m_picture.Image = value));
                else
                    m_picture.Image = value;
            }
        }

        /// <summary>
        /// Everything written to the log page: each step's status and the final result.
        /// </summary>
        public string Log
        {
            get { return m_log.ToString(); }
        }

        protected override async void OnShown(EventArgs e)
        {
            m_cancel = new CancellationTokenSource();
            m_running = true;
            m_flush.Start();
            base.OnShown(e);

            // Created here, on the window's thread, so each report is handled on it.
            var progress = new Progress<BuildProgress>(Report);
            try
            {
                BuildStatus status = await Build.ExecuteBuildSteps(progress, m_cancel.Token);
                Finish(status.Message, status.Status);
            }
            catch (OperationCanceledException)
            {
                Finish(_T("Build Cancelled"), false);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
                Finish(_T("Build Failed") + Environment.NewLine + ex.Message, false);
            }
        }

        private void Report(BuildProgress progress)
        {
            if (progress.Status == "mql")
            {
                m_tbCode.Text = (progress.Data ?? "").Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
                Append(_T("MQL4 code generated") + Environment.NewLine, false);
            }
            else if (!string.IsNullOrEmpty(progress.Status))
            {
                Append(progress.Status, progress.Error);
                m_lblStatus.Text = progress.Status.Trim().Split('\n')[0].Trim();
            }
            m_progress.Value = Math.Max(m_progress.Minimum, Math.Min(m_progress.Maximum, progress.Step));
        }

        private void Append(string text, bool error)
        {
            m_log.Append(text);
            m_pending.Add(new KeyValuePair<string, bool>(text, error));
        }

        /// <summary>
        /// Writes the waiting text in one piece per colour; a build can report thousands of lines,
        /// too many to write to the page one by one.
        /// </summary>
        private void Flush()
        {
            if (m_pending.Count == 0)
                return;
            for (int i = 0; i < m_pending.Count; )
            {
                bool error = m_pending[i].Value;
                StringBuilder text = new StringBuilder();
                while (i < m_pending.Count && m_pending[i].Value == error)
                    text.Append(m_pending[i++].Key);
                m_rtbLog.SelectionStart = m_rtbLog.TextLength;
                m_rtbLog.SelectionColor = error ? Color.Red : m_rtbLog.ForeColor;
                m_rtbLog.AppendText(text.ToString());
            }
            m_pending.Clear();
            m_rtbLog.ScrollToCaret();
        }

        private void Finish(string message, bool success)
        {
            m_running = false;
            Append(Environment.NewLine + message + Environment.NewLine, !success);
            m_flush.Stop();
            Flush();
            m_lblStatus.Text = message.Split('\n')[0].Trim();
            m_lblStatus.ForeColor = success ? Color.DarkGreen : Color.Red;
            if (success)
                m_progress.Value = m_progress.Maximum;
            m_btnCancel.Text = _T("Close");
            m_btnCancel.Enabled = true;
            if (m_closeWhenDone)
                Close();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            if (m_running)
                CancelBuild();
            else
                Close();
        }

        private void CancelBuild()
        {
            m_cancel.Cancel();
            m_btnCancel.Enabled = false;
            m_lblStatus.Text = _T("Cancelling after the current step") + " ...";
        }

        /// <summary>
        /// Closing while the build runs cancels it and closes once it has stopped.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (m_running)
            {
                e.Cancel = true;
                m_closeWhenDone = true;
                CancelBuild();
            }
            base.OnFormClosing(e);
        }

        private static string _T(string text)
        {
            return Globals.Text._T(text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            m_flush = new System.Windows.Forms.Timer(components) { Interval = 100 };
            m_picture = new PictureBox() { Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Left };
            m_lblStatus = new Label() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
            m_progress = new ProgressBar() { Dock = DockStyle.Top, Height = 18 };
            m_tabs = new TabControl() { Dock = DockStyle.Fill };
            m_rtbLog = new RichTextBox() { Dock = DockStyle.Fill, ReadOnly = true, BackColor = SystemColors.Window, WordWrap = false };
            m_tbCode = new TextBox() { Dock = DockStyle.Fill, ReadOnly = true, BackColor = SystemColors.Window, Multiline = true, WordWrap = false, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 9F) };
            m_btnCancel = new NButton() { Anchor = AnchorStyles.Right | AnchorStyles.Top, Size = new Size(90, 25) };
            SuspendLayout();
            // top: picture and status line, then the progress bar
            Panel top = new Panel() { Dock = DockStyle.Top, Height = 40, Padding = new Padding(6, 4, 6, 4) };
            top.Controls.Add(m_lblStatus);
            top.Controls.Add(m_picture);
            // pages: log and code
            m_tabs.TabPages.Add(new TabPage());
            m_tabs.TabPages.Add(new TabPage());
            m_tabs.TabPages[0].Controls.Add(m_rtbLog);
            m_tabs.TabPages[1].Controls.Add(m_tbCode);
            // bottom: the Cancel / Close button
            Panel bottom = new Panel() { Dock = DockStyle.Bottom, Height = 36 };
            m_btnCancel.Location = new Point(bottom.Width - m_btnCancel.Width - 8, 6);
            bottom.Controls.Add(m_btnCancel);
            // form_Build
            Controls.Add(m_tabs);
            Controls.Add(m_progress);
            Controls.Add(top);
            Controls.Add(bottom);
            // Escape clicks the button, which decides itself whether to cancel or close.
            CancelButton = m_btnCancel;
            m_btnCancel.DialogResult = DialogResult.None;
            ClientSize = new Size(640, 460);
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "form_Build";
            ResumeLayout(false);
        }
    }
}
