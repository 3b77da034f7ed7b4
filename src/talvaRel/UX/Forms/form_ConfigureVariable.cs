/*
 * Edits a single variable in a docked dialog with an optional Configure tab and an Assignment tab
 * that is always added. Both tabs are added as dock documents and to the shared m_cfgControls
 * list. The constructor builds the tabs and loads the variable's comment, data type and scope. It
 * then applies the read-only state and wires the OK-button and tab-change handlers. Edits reported
 * through EchoChange set Dirty, which UpdateForm shows as a trailing asterisk on the title and an
 * enabled OK button. Either OK handler saves: it writes the trimmed name back, flushes the
 * Configure tab and calls the base Save.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using talvaRel.BLL;
using talvaRel.BLL.Enum;

using talvaRel.UX.Controls;

using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

namespace talvaRel.UX.Forms
{
    public class form_ConfigureVariable : form_ConfigureBase
    {
        private dtoVariable m_variable = null;
        private cVariableConfigure m_config = null;
        private cVariableAssign m_assign = null;
        private NUIDocument m_docAssign = null;
        private NUIDocument m_docCfg = null;
        private IListBuilder m_listBuilder = null;
        /// <summary>
        /// When false, the offset checkbox is cleared and disabled at construction, and the
        /// tab-change handler never re-enables it.
        /// </summary>
        private bool m_showOffset = true;
        private IContainer components = null;

        /// <summary>
        /// Builds no tabs and leaves every field null; members that read m_variable or m_assign
        /// rely on the other constructor.
        /// </summary>
        public form_ConfigureVariable()
        {
        }

        /// <summary>
        /// exists picks the initial tab and OK state, enableParameter goes to cVariableConfigure,
        /// and removeMessageTab goes to LoadTabs.
        /// </summary>
        public form_ConfigureVariable(dtoVariable variable, bool exists, IListBuilder listBuilder, bool enableParameter = false, bool showConfigure = true,
                                      bool showChoose = true, bool showOffset = true, bool removeMessageTab = false) : base(variable, false)
        {
            this.InitializeComponent();

            m_variable = variable;
            m_listBuilder = listBuilder;
            m_showOffset = showOffset;

            // Fixes the form height at 525 and the bottom panel at 145, replacing the sizes set in
            // InitializeComponent.
            base.Size = new Size(base.Size.Width, 525);
            m_dpBottom.SizeInfo.PrefferedSize = new Size(m_dpBottom.SizeInfo.PrefferedSize.Width, 145);

            if (showConfigure)
            {
                // Configure
                this.DockManager.DocumentStyle.ImageList.Images.Add(Globals.Images.Get("properties"));
                // Count minus one is the index of the image just added, so the Images.Add call
                // must come first.
                m_docCfg = new NUIDocument(_T("Configure"), this.DockManager.DocumentStyle.ImageList.Images.Count - 1);

                m_config = new cVariableConfigure(m_variable, enableParameter);
                m_config.Dock = DockStyle.Fill;
                m_cfgControls.Add(m_config);
                m_docCfg.Key = m_config.DisplayOrder.ToString();
                m_docCfg.Client = m_config;
                this.DockManager.DocumentManager.AddDocument(m_docCfg);
            }

            // Assignment
            this.DockManager.DocumentStyle.ImageList.Images.Add(Globals.Images.Get("assign"));
            m_docAssign = new NUIDocument(_T("Assignment"), this.DockManager.DocumentStyle.ImageList.Images.Count - 1);

            m_assign = new cVariableAssign(m_variable, this);
            m_assign.ChooseButton.Visible = showChoose;
            // Offset is cleared and locked here as well as on tab switches, so the Assignment tab
            // starts in the right state.
            if (!showOffset)
            {
                m_assign.OffsetEnableValue.Checked = false;
                m_assign.OffsetEnableValue.Enabled = false;
            }
            m_assign.Dock = DockStyle.Fill;
            m_cfgControls.Add(m_assign);
            m_docAssign.Key = m_assign.DisplayOrder.ToString();
            m_docAssign.Client = m_assign;
            this.DockManager.DocumentManager.AddDocument(m_docAssign);

            // Load the tabs as needed
            LoadTabs(removeMessageTab);

            // The button strip's text field holds the name being edited, and Save later reads it
            // back from there.
            m_cButtons.TextValue = m_variable.Name;
            m_cButtons.LastValue = m_cButtons.TextValue;

            // Strips asterisks that dirty-marking may have put in the form and tab titles.
            this.Text = this.Text.Replace("*", "");
            m_cfgControls.ToList().ForEach(c => { c.Title = c.Title.Replace("*", ""); });

            // LoadData ends by setting Dirty to false, so the values it fills in do not count as
            // edits.
            LoadData();

            this.ReadOnly = m_variable.bReadOnly;
            if (m_variable.bReadOnly)
            {
                this.Text += _T("    READ ONLY");
            }

            this.DockManager.DocumentManager.ActiveDocumentChanged += new DocumentEventHandler(DocumentManager_ActiveDocumentChanged);
            m_cButtons.ButtonOk.Click += new EventHandler(ButtonOk_Click);
            m_cButtons.ButtonOk.CommandClick += new CommandEventHandler(ButtonOk_CommandClick);
            LoadChangeEvents(this);

            // Open the Assign tab as the default
            if (exists)
            {
                // An existing variable opens on Assignment; a new one gets OK enabled right away
                // so it can be saved without any edit.
                this.DockManager.DocumentManager.ActiveDocument = m_docAssign;
            }
            else
            {
                m_cButtons.OkEnableState = eOkEnableState.etrue;
            }
        }

        public IListBuilder ListBuilder
        {
            get
            {
                return m_listBuilder;
            }
        }

        public string VarName
        {
            get
            {
                return m_variable.Name;
            }
        }

        private void ButtonOk_CommandClick(object sender, CommandEventArgs e)
        {
            // Saves only for the "Save" command, matched by its string form.
            if (e.Command.ToString() == "Save")
            {
                this.Save();
            }
        }

        private void ButtonOk_Click(Object sender, EventArgs e)
        {
            // Only an NOptionButton sender triggers a save from a plain click.
            if (sender is NOptionButton)
            {
                this.Save();
            }
        }

        /// <summary>
        /// Empty override: errors reported through it are dropped.
        /// </summary>
        protected override void HandleError(Control control, string text, string error)
        {
        }

        /// <summary>
        /// Offset is allowed only when showOffset was set, for a Double or Integer variable whose scope is not Extern,
        /// compared case-insensitively. Without the Configure tab, offset is always turned off.
        /// </summary>
        private void DocumentManager_ActiveDocumentChanged(object sender, DocumentEventArgs e)
        {
            // Runs on every tab switch, so it reads the type and scope currently selected on
            // Configure rather than saved values. Scope must match "Extern" exactly, but the type
            // is lowercased first. For example, System with Integer allows offset.
            if (m_config != null)
            {
                if (m_showOffset && (m_config.Scope != VariableScope.Extern.ToString() &&
                    (m_config.DataType.ToLower() == "double" || m_config.DataType.ToLower() == "integer")))
                {
                    m_assign.OffsetEnableValue.Enabled = true;
                }
                else
                {
                    m_assign.OffsetEnableValue.Checked = false;
                    m_assign.EnableOffsetControlsValue();
                    m_assign.OffsetEnableValue.Enabled = false;
                }
            }
            else
            {
                m_assign.OffsetEnableValue.Checked = false;
                m_assign.EnableOffsetControlsValue();
                m_assign.OffsetEnableValue.Enabled = false;
            }
        }

        /// <summary>
        /// Write-only; passes the list straight to the Assignment tab.
        /// </summary>
        public AutoCompleteStringCollection ValueAutoCompleteList
        {
            set
            {
                m_assign.AutoCompleteList = value;
            }
        }

        #region Data
        protected override void LoadData()
        {
            // Comments tab
            if (!String.IsNullOrEmpty(m_variable.Comment))
            {
                Notes.NoteText = m_variable.Comment;
            }

            if (m_config != null)
            {
                // A null data type defaults to "double" and a null scope to "System".
                m_config.DataType = m_variable.DataType == null ? "double" : m_variable.DataType;
                m_config.Scope = m_variable.VarType == null ? "System" : m_variable.VarType;
            }

            this.Dirty = false;
        }

        protected override void SaveData()
        {
        }

        /// <summary>
        /// Copies the Configure tab's data type and scope into the variable.
        /// </summary>
        private void SaveUIValues()
        {
            if (m_config != null)
                m_config.Save();
        }

        /// <summary>
        /// Write-only; locks each tab and the notes, and disables the name field and Message.
        /// </summary>
        public override bool ReadOnly
        {
            set
            {
                m_cButtons.Value.Enabled = !value;
                if (m_config != null)
                {
                    m_config.ReadOnly = value;
                }
                m_assign.ReadOnly = value;
                Notes.ReadOnly = value;
                Message.Enabled = !value;
            }
        }

        protected void Save()
        {
            // Leading and trailing spaces typed in the name field are not stored.
            String name = m_cButtons.TextValue.Trim();

            m_variable.Name = name;
            this.SaveUIValues();
            // Dirty is cleared both before and after base.Save, so the form ends clean whatever
            // base.Save leaves it as.
            this.Dirty = false;
            base.Save();
            this.Dirty = false;
        }

        #endregion Data

        #region UI
        protected override void EchoChange(Control control, bool changed)
        {
            this.Dirty = changed;
            // Retitles the form from the current name field on every reported change.
            UpdateForm(m_cButtons.TextValue);
        }

        protected override void UpdateForm(string sName)
        {
            // Dirty appends an asterisk, so "Speed" becomes "Speed*"; clean removes every asterisk
            // and disables OK.
            if (Dirty)
            {
                sName += "*";
                m_cButtons.OkEnableState = eOkEnableState.etrue;
            }
            else
            {
                sName = sName.Replace("*", "");
                m_cButtons.OkEnableState = eOkEnableState.efalse;
            }

            if (m_config != null)
            {
                // Mirrors the Assignment tab's value into the Configure tab's label.
                m_config.LabelValue = m_assign.AssignedValue;
            }
            this.Text = sName;
        }

        #endregion UI

        #region InitializeComponent
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Puts one horizontal panel host holding m_dpBottom in the vertical root zone, with a
        /// preferred size of 650 by 160.
        /// </summary>
        private void InitializeComponent()
        {
            Nevron.UI.WinForm.Docking.NDockingPanelHost nDockingPanelHost1 = new Nevron.UI.WinForm.Docking.NDockingPanelHost();

            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cButtons
            // 
            this.m_cButtons.Size = new System.Drawing.Size(657, 154);

            // 
            // nDockZone1
            // 
            this.DockManager.RootContainer.RootZone.AddChild(nDockingPanelHost1);
            // 
            // nDockingPanelHost1
            // 
            this.DockManager.RootContainer.RootZone.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // dpBottom
            // 
            nDockingPanelHost1.AddChild(this.m_dpBottom);
            nDockingPanelHost1.Name = "nDockZone1";
            nDockingPanelHost1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            nDockingPanelHost1.Index = 1;
            nDockingPanelHost1.SizeInfo.SizeLogic = Nevron.UI.WinForm.Docking.SizeLogic.UsePreferredSize;
            nDockingPanelHost1.SizeInfo.PrefferedSize = new System.Drawing.Size(650, 160);
            // 
            // form_ConfigureVariable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 445);
            this.Name = "form_ConfigureEnd";
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion InitializeComponent
    }
}
