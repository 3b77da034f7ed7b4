/*
 * A Notes tab that edits an element's Comment in one multiline text box. The constructor builds
 * the box, stores the element and calls UpdateControl to copy Comment into it. Save copies the
 * text back and always reports success, and IsValid is always true, so this tab never blocks a
 * dialog from saving. NoteText turns a null Comment into an empty string, so the box never holds
 * null.
 */
using System.Windows.Forms;

using talvaRel.BLL;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// The Notes tab: free text kept as the element's Comment. Save is the only place the
    /// configure dialogs write Comment.
    /// </summary>
    public class cNote : UserControl, IControlConfiguration
    {
        private dtoElement m_element;
        private string m_title;
        private TextBox m_tbNote;

        public cNote(dtoElement element)
        {
            InitializeComponent();

            m_title = _T("Notes");
            m_element = element;
            // This must come after m_element is assigned, because UpdateControl reads Comment from
            // it.
            UpdateControl();
        }

        public TextBox NoteTextBox
        {
            get { return m_tbNote; }
        }

        public string NoteText
        {
            get { return m_tbNote.Text; }
            set { m_tbNote.Text = value ?? ""; }
        }

        #region IControlConfiguration Members

        /// <summary>
        /// After the Message tab (50).
        /// </summary>
        public int DisplayOrder
        {
            get { return 60; }
        }

        public bool ReadOnly
        {
            // ReadOnly only stops typing. Save still writes whatever text the box holds.
            set { m_tbNote.ReadOnly = value; }
        }

        public bool Save()
        {
            m_element.Comment = NoteText;
            return true;
        }

        /// <summary>
        /// Shows the element's Comment again.
        /// </summary>
        public void UpdateControl()
        {
            NoteText = m_element.Comment;
        }

        public bool IsValid
        {
            get { return true; }
        }

        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        #endregion

        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

        private void InitializeComponent()
        {
            m_tbNote = new TextBox();
            SuspendLayout();
            // m_tbNote
            m_tbNote.Multiline = true;
            m_tbNote.Dock = DockStyle.Fill;
            m_tbNote.AcceptsReturn = true;
            m_tbNote.ScrollBars = ScrollBars.Vertical;
            m_tbNote.Name = "m_tbNote";
            // cNote
            Controls.Add(m_tbNote);
            Padding = new Padding(3);
            Name = "cNote";
            Size = new System.Drawing.Size(596, 300);
            ResumeLayout(false);
        }
    }
}
