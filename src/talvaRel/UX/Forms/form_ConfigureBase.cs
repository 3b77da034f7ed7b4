/*
 * Abstract base for the configuration dialogs that edit one dtoElement. The constructor builds the
 * docked bottom panel holding the cButtonsSave bar, wires OK, Cancel, Details and Help, and fixes
 * the window size. Derived forms call LoadTabs to add the Message and Notes documents, which also
 * registers those controls in m_cfgControls. On OK, Save runs each registered control's Save and
 * then the derived SaveData. The Dirty, Valid and ShowError members share the OK button's enable
 * state and the title's trailing asterisk, so whichever of them is set last decides that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using talvaRel.BLL;
using talvaRel.UX.Controls;
using Nevron.UI.WinForm.Docking;  //types of the NDockingPanel loaded from here
using Nevron.UI.WinForm.Controls; //types of NForms are here

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// A Base class derived from: form_ChangeEventBase
    /// usage: base class for all configuration windows 
    /// If/When implementing Project Based Constrains and appropriate Permissionsnt Checks it could be
    ///  implemented/defined in this class or further down the inherited chain
    /// Note: This class contains REQUIRED sub forms such as the help and details support sub form 
    /// </summary> 

    public abstract class form_ConfigureBase : form_ChangeEventBase
    {
        #region private members    

        /// <summary>
        /// True while the detail view is added to the form; ButtonDetails_Click flips it and
        /// ShowDetails compares against it.
        /// </summary>
        private bool m_details;
        private bool m_dirty;
        /// <summary>
        /// Starts true; the Dirty setter enables OK only when both Valid and this flag are true.
        /// </summary>
        private bool m_validClients = true;
        private bool m_dovalidation = true;
        private bool m_valid;

        private string m_errormessage = string.Empty;
        private string m_entry = string.Empty;

        /// <summary>
        /// Set in the constructor from the help view's width, with the open width twice the closed
        /// one (a 100-pixel help view gives 200 and 100).
        /// </summary>
        private int m_openhelpwidth;
        private int m_closehelpwidth;

        protected NUIDocument m_docNotes;
        protected NUIDocument m_docMessage;
        private cNote m_note;
        private cMessageBase m_message;

        private cDetailView m_detailview;
        private cHelpView m_helpview;

        /// <summary>
        /// Controls saved by Save in the order they were added; LoadTabs adds the message control
        /// (unless notesOnly) and then the note control.
        /// </summary>
        protected List<IControlConfiguration> m_cfgControls = new List<IControlConfiguration>();
        private dtoElement m_element; //dtoProcessElement
        /// <summary>
        /// When true, OK starts enabled and clearing Dirty leaves the OK state as it is.
        /// </summary>
        bool m_newElement = false;
        private System.ComponentModel.IContainer components;

        protected cButtonsSave m_cButtons; 
        private NDockManager m_DockManager;
        protected NDockingPanel m_dpBottom;

        #endregion

        #region abstract methods

        protected abstract override void EchoChange(Control control, bool changed);

        protected abstract void LoadData();

        protected abstract void SaveData();

        public abstract bool ReadOnly { set; }

        protected abstract void UpdateForm(string ename);

        #endregion 

        #region CONSTRUCTOR Sections

        public form_ConfigureBase()
        {
        }

        /// <summary>
        /// InitializeComponent must run first because it creates m_cButtons, m_DockManager and
        /// m_dpBottom, which every later line uses; element is dereferenced for the title, so it
        /// cannot be null here.
        /// </summary>
        public form_ConfigureBase(dtoElement element, bool newElement = false)
        {
            InitializeComponent();

            m_cButtons.NameText = _T("Name") + ":";

            m_newElement = newElement;

            StartPosition = FormStartPosition.CenterScreen;

            m_element = element;

            this.Text = m_element.Type + ":" + m_element.Name;

            this.Icon = Globals.Images.GetIcon("configure");                       

            m_DockManager.DocumentStyle.ImageList = Globals.Images.Get(new string[] { "message", "notes" });
         
            this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height);

            // Fixed starting size that replaces the designer's ClientSize of 720x463.
            this.Size = new System.Drawing.Size(750, 575);

            // The handler cancels every close request, so users cannot close the Message and Notes
            // tabs.
            m_DockManager.DocumentManager.DocumentClosing += new DocumentCancelEventHandler(this.DocumentManager_DocumentClosing);

            m_dpBottom.Controls.Add(m_cButtons);

            // Keeps the panel's preferred width and sets only its height, to 150.
            m_dpBottom.SizeInfo.PrefferedSize = new System.Drawing.Size(m_dpBottom.SizeInfo.PrefferedSize.Width , 150);

            m_cButtons.HighLightOk = true;
            // The cancel button is added to the form itself so it can act as the form's
            // CancelButton; Escape then closes the dialog with DialogResult.Cancel.
            this.Controls.Add(m_cButtons.ButtonCancel);

            this.CancelButton = m_cButtons.ButtonCancel;
            CancelButton.DialogResult = DialogResult.Cancel;

            m_cButtons.ButtonDetails.Click += new System.EventHandler(this.ButtonDetails_Click);
            m_cButtons.ButtonHelp.Click += new System.EventHandler(this.ButtonHelp_Click);

            m_details = false;

            m_detailview = new cDetailView();
            m_detailview.Dock = DockStyle.Bottom;

            m_helpview = new cHelpView();
            m_helpview.Dock = DockStyle.Right;

            m_closehelpwidth = m_helpview.Size.Width; 
            m_openhelpwidth = m_helpview.Size.Width * 2;

            this.DoubleBuffered = true;

            m_cButtons.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);

            // AcceptButton is set only while the name field has focus, so Enter confirms from that
            // field but not from multi-line editors elsewhere.
            m_cButtons.Value.Enter += new System.EventHandler(this.Value_Enter);
            m_cButtons.Value.Leave += new System.EventHandler(this.Value_Leave);

            // OK is wired to both Click and CommandClick; each handler sets DialogResult.OK and
            // then calls Save.
            m_cButtons.ButtonOk.CommandClick += new CommandEventHandler(this.ButtonOk_CommandClick);

            if (newElement)
            {
                // A new element can be saved without any edits.
                m_cButtons.OkEnableState = eOkEnableState.etrue; 
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Each registered control writes its own data before the derived class's SaveData runs.
        /// </summary>
        protected void Save()
        {
            foreach (IControlConfiguration control in m_cfgControls)
                control.Save();

            this.SaveData();
        }

        public NDockManager DockManager
        {
            get { return m_DockManager; }
        }

        public static string _T(string text)
        {
            return Globals.Text._T(text);
        }

        #endregion

        #region DiagramDocuments controls

        /// <summary>
        /// Document keys come from DisplayOrder so that OrderTabs can sort them. The message
        /// document is always created, but it is added, registered and given validator exceptions
        /// only when notesOnly is false. The IGNORE exceptions are registered for the free-text
        /// boxes.
        /// </summary>
        protected void LoadTabs(bool notesOnly = false)
        {         
            m_docMessage = new NUIDocument(_T("Message"), 0);
            m_message = new cMessageBase(m_element);

            m_message.Dock = DockStyle.Top;
            m_message.Size = new System.Drawing.Size(this.Size.Width, 350);

            m_docMessage.Key = m_message.DisplayOrder.ToString();
            m_docMessage.Client = m_message;

            if (!notesOnly)
            {
                m_DockManager.DocumentManager.AddDocument(m_docMessage);

                m_cfgControls.Add(m_message);

                AddValidatorException(m_message.MessageData.TextBoxData, ValidationException.IGNORE);
                AddValidatorException(m_message.MessageData.TextBoxMessage, ValidationException.IGNORE);
            }

            m_docNotes = new NUIDocument(_T("Notes"), 1);

            m_note = new cNote(m_element);

            m_note.Dock = DockStyle.Top;
            m_note.Size = new System.Drawing.Size(this.Size.Width, 300);

            m_docNotes.Key = m_note.DisplayOrder.ToString();
            m_docNotes.Client = m_note;

            m_DockManager.DocumentManager.AddDocument(m_docNotes);

            m_cfgControls.Add(m_note);

            AddValidatorException(m_note.NoteTextBox, ValidationException.IGNORE);

            OrderTabs();
        }

        /// <summary>
        /// Re-adds every document in ascending numeric key order; for example, keys "2", "0", "1"
        /// come back as 0, 1, 2. ToList forces the sort before anything is closed, so a key that is
        /// not an integer throws here, gets logged, and leaves the tabs untouched.
        /// </summary>
        protected void OrderTabs()
        {
            try
            {
                var docs 
                    = m_DockManager.DocumentManager.Documents.OrderBy(d => Convert.ToInt32(d.Key)).ToList();  //use LINQ to make list sorted by key ascending

                // The close-cancelling handler is detached during CloseAllDocuments, because
                // otherwise it would veto every close; it is reattached right after.
                m_DockManager.DocumentManager.DocumentClosing -= this.DocumentManager_DocumentClosing;
                m_DockManager.DocumentManager.CloseAllDocuments();
                m_DockManager.DocumentManager.DocumentClosing += this.DocumentManager_DocumentClosing;

                foreach (NUIDocument doc in docs)
                {
                    m_DockManager.DocumentManager.AddDocument(doc);
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// Vetoes every document close; OrderTabs is the only code here that bypasses it.
        /// </summary>
        protected void DocumentManager_DocumentClosing(object sender, DocumentCancelEventArgs e)
        {
            e.Cancel = true;
        }

        #endregion

        #region Local Methods and Helpers
       void ButtonOk_CommandClick(object sender, CommandEventArgs e)
        {
            // Setting DialogResult on a modal form closes it after this handler returns, once Save
            // has finished.
            this.DialogResult = DialogResult.OK;
            Save();
        }

        void ButtonOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Save();
        }

        void Value_Enter(object sender, EventArgs e)
        {
            AcceptButton = m_cButtons.ButtonOk;
            AcceptButton.DialogResult = DialogResult.OK;
        }

        void Value_Leave(object sender, EventArgs e)
        {
            AcceptButton = null;
        }

        void ButtonHelp_Click(object sender, EventArgs e)
        {
            // A null element falls back to an empty help topic.
            Globals.Active.ShowHelp(m_element != null ? m_element.HelpTopic : "");
        }

        void ButtonDetails_Click(object sender, EventArgs e)
        {
            // Opening grows the form by the detail view's height and adds the bottom-docked view,
            // and closing reverses both; for example, 575 + 100 gives 675 and back to 575. Layout
            // is suspended so the resize and the control change apply together.
            if (!m_details)
            {              
                m_details = true;
                m_cButtons.LessDetails();

                SuspendLayout();

                Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + m_detailview.Size.Height);

                this.Controls.Add(m_detailview);

                ResumeLayout(true);
            }
            else
            {
                m_details = false;
                m_cButtons.MoreDetails();

                SuspendLayout();

                Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - m_detailview.Size.Height);

                this.Controls.Remove(m_detailview);

                ResumeLayout(true);
            }
        }

        /// <summary>
        /// a public helper to show details text in this form
        /// </summary>
        /// <param name="text">the text the see</param>
        public void ShowDetailText(string text)
        {
            // A non-empty text toggles the view, so it closes the view if it is already open. An
            // empty text only sets the localized placeholder without toggling; a null text is not
            // equal to Empty and takes the first branch.
            if (text != string.Empty)
            {
                m_detailview.DetailText = text;
                ButtonDetails_Click(null, null);
            }
            else
            {
                m_detailview.DetailText = _T("no details ... yet");
            }
        }

        /// <summary>
        /// a public helper to show details text in this form
        /// </summary>
        /// <param name="text">the text the see</param>
        /// <param name="click">open or close the details</param>
        public void ShowDetailText(string text, bool click)
        {
            // Like the one-argument overload, but it toggles only when click is true; here the
            // placeholder is not passed through _T.
            if (text != string.Empty)
            {
                m_detailview.DetailText = text;

                if (click)
                    ButtonDetails_Click(null, null);
            }
            else
            {
                m_detailview.DetailText = "no details ... yet"; 
            }
        }

        /// <summary>
        /// a public helper to show details text in this form
        /// </summary>
        /// <param name="show">open or close</param>
        public void ShowDetails(bool show)
        {
            // Toggles only when the current state differs, so repeated calls with the same value
            // do nothing.
            if (m_details != show)
                ButtonDetails_Click(null, null);
        }

        /// <summary>
        /// Display help inside WIP this method should use topics to find/open CHM location and
        /// find internal location in document
        /// </summary>
        /// <param name="topic"></param>
        public void ShowHelp(string topic)
        {
          // Only clears the help text box; topic is not read.
          m_helpview.HelpTextBox.Text = string.Empty;
        }

        #endregion

        #region special localized VALIDATIONS
       #region Control Validation Flags for logical control flow

        public bool DoValidation
        {
            get
            {
                return m_dovalidation;
            }
            set
            {
                m_dovalidation = value;
            }
        }

        /// <summary>
        /// Setting true appends one "*" to the title and enables OK only if Valid and
        /// m_validClients are both true; otherwise OK is marked invalid. Setting false removes
        /// every "*" from the title, including any in the element name, and disables OK unless the
        /// element is new.
        /// </summary>
        public virtual bool Dirty
        {
            get { return m_dirty; }
            set
            {
                m_dirty = value;
                if (value)
                {
                    if (!Text.EndsWith("*"))
                        Text += "*";

                    if (Valid && m_validClients)
                        m_cButtons.OkEnableState = eOkEnableState.etrue;
                    else
                        m_cButtons.OkEnableState = eOkEnableState.efalseInvalid;
                }
                else
                {
                    Text = Text.Replace("*", "");
                    if (!m_newElement)
                        m_cButtons.OkEnableState = eOkEnableState.efalse;
                }
            }
        }

        /// <summary>
        /// Sets the OK state directly, whatever Dirty is, so a later Dirty assignment can override
        /// it.
        /// </summary>
        public virtual bool Valid
        {
            get { return m_valid; }
            set
            {
                m_valid = value;
                if (!value)
                {
                    m_cButtons.OkEnableState = eOkEnableState.efalseInvalid;
                }
                else
                {
                    m_cButtons.OkEnableState = eOkEnableState.etrue;
                }
            }
        }

        public bool ValidClients { set { m_validClients = value; } }

        /// <summary>
        /// An empty message makes the form valid and enables OK; any other message, including null,
        /// marks it invalid. The message is shown as an error on the name field.
        /// </summary>
        protected override void ShowError(string message)
        {
            this.Valid = message == "" ? true : false;
            m_cButtons.SetError(m_cButtons.Value, message);
        }

        public cNote Notes { get { return m_note; } } 

        public cMessageBase Message { get { return m_message; } } 

        public string ValueText
        {
            get { return m_cButtons.Value.Text; }
            set { m_cButtons.Value.Text = value; }
        }

        #endregion         

        #endregion

        #region Generato Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the dock manager and puts the bottom panel in a horizontal zone under a vertical
        /// root; the constructor then places the button bar inside that panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Nevron.UI.WinForm.Docking.NDockingPanelHost ndockZone1 = new Nevron.UI.WinForm.Docking.NDockingPanelHost();
            this.m_DockManager = new Nevron.UI.WinForm.Docking.NDockManager(this.components);
            this.m_cButtons = new talvaRel.UX.Controls.cButtonsSave();
            this.m_dpBottom = new Nevron.UI.WinForm.Docking.NDockingPanel();
            ((System.ComponentModel.ISupportInitialize)(this.m_DockManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_DockManager
            // 
            this.m_DockManager.Form = this;
            this.m_DockManager.RootContainerZIndex = 0;
            this.m_DockManager.RootContainer.RootZone.AddChild(ndockZone1);
            this.m_DockManager.RootContainer.RootZone.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // ndockZone1
            // 
            ndockZone1.AddChild(this.m_dpBottom);
            ndockZone1.Name = "nDockZone1";
            ndockZone1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            ndockZone1.Index = 1;
            ndockZone1.SizeInfo.SizeLogic = Nevron.UI.WinForm.Docking.SizeLogic.FillAvailableSize;
            ndockZone1.SizeInfo.PrefferedSize = new System.Drawing.Size(650, 150);
            // 
            // m_cButtons
            // 
            this.m_cButtons.BackColor = System.Drawing.SystemColors.ControlLight;
            this.m_cButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_cButtons.LastValue = "";
            this.m_cButtons.Location = new System.Drawing.Point(0, 0);
            this.m_cButtons.Name = "m_cButtons";
            this.m_cButtons.NameText = "Name:";
            this.m_cButtons.Size = new System.Drawing.Size(657, 173);
            this.m_cButtons.TabIndex = 0;
            this.m_cButtons.TextValue = "";
            // 
            // m_dpBottom
            // 
            this.m_dpBottom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_dpBottom.CaptionVisibility = Nevron.UI.WinForm.Docking.CaptionVisibility.None;
            this.m_dpBottom.Location = new System.Drawing.Point(1, 1);
            this.m_dpBottom.Name = "m_dpBottom";
            this.m_dpBottom.Size = new System.Drawing.Size(718, 144);
            this.m_dpBottom.SizeInfo.PrefferedSize = new System.Drawing.Size(650, 150);
            this.m_dpBottom.SizeInfo.SizeLogic = Nevron.UI.WinForm.Docking.SizeLogic.FillAvailableSize;
            this.m_dpBottom.TabIndex = 1;
            this.m_dpBottom.Text = "Docking Panel";
            // 
            // form_ConfigureBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 463);
            this.Name = "form_ConfigureBase";
            this.Text = "form_Standard";
            ((System.ComponentModel.ISupportInitialize)(this.m_DockManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
