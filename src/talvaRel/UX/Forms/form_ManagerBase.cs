/*
 * A base dialog for manager windows: a dock manager with a bottom panel holds a cButtonsSave
 * strip, and derived forms add their documents to it. Controls report edits through EchoChange,
 * which keeps a list of changed controls. Dirty is true while that list is non-empty. It adds an
 * asterisk to the title and sets the OK state from the current ErrorMessage. A Details button
 * grows the form to show a detail view at the bottom, and a second click shrinks it back.
 * Documents in the dock manager cannot be closed.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

using talvaRel.BLL;
using talvaRel.UX.Controls;
using System.Drawing;

namespace talvaRel.UX.Forms
{
    public class form_ManagerBase : form_ChangeEventBase
    {
        /// <summary>
        /// True while the detail view is attached to the form; only ButtonDetails_Click toggles it.
        /// </summary>
        bool m_details;
        bool m_dirty;

        /// <summary>
        /// Controls that currently report a change; each appears at most once, and Dirty is true
        /// exactly while this list is non-empty.
        /// </summary>
        List<Control> m_dirtyList = new List<Control>();

        talvaRel.UX.Controls.cDetailView m_detailview;
        talvaRel.UX.Controls.cHelpView   m_helpview;
        talvaRel.BLL.dtoManager         m_manager;

        private System.ComponentModel.IContainer components;
        protected cButtonsSave m_cButtons;
        protected NDockManager m_DockManager;
        protected NDockingPanel m_dpBottom;

        //--------------------------------------------------------------------------
        //
        public form_ManagerBase(dtoManager manager)
        {
            InitializeComponent();
            // The height is fixed at 500 and the width is kept from the designer; derived forms
            // can resize again after this constructor.
            this.Size = new System.Drawing.Size(this.Size.Width, 500);

            m_manager = manager;
            
            StartPosition = FormStartPosition.CenterScreen;

            var images = Globals.Images.Get(new[] { "manager" });
            m_DockManager.DocumentStyle.ImageList = images;

            m_DockManager.DocumentManager.DocumentClosing += DocumentManager_DocumentClosing;

            this.Text = _T("Manager ") + m_manager.ManagerTypeType.ToString();
            // The form icon is made from the first image of the "manager" list, which is also the
            // document image list.
            this.Icon = System.Drawing.Icon.FromHandle(((Bitmap)images.Images[0]).GetHicon());

            m_dpBottom.Controls.Add(m_cButtons);
            // Keeps the panel's preferred width and sets its preferred height to 130.
            m_dpBottom.SizeInfo.PrefferedSize = new System.Drawing.Size(m_dpBottom.SizeInfo.PrefferedSize.Width, 130);
            m_cButtons.HighLightOk = true;
            // Adding the strip's Cancel button to the form and making it CancelButton lets Escape
            // close the dialog with Cancel.
            this.Controls.Add(m_cButtons.ButtonCancel);
            CancelButton = m_cButtons.ButtonCancel;
            CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;

            m_cButtons.ButtonDetails.Click += ButtonDetails_Click;
            m_cButtons.ButtonHelp.Click += ButtonHelp_Click;

            m_details = false;
            m_detailview = new cDetailView();
            m_detailview.Dock = DockStyle.Bottom;

            m_helpview = new cHelpView();
            m_helpview.Dock = DockStyle.Right;

            this.DoubleBuffered = true;

            m_cButtons.ShowValueEntry = false;
            m_cButtons.ButtonOk.Click += ButtonOk_Click;

            // AcceptButton is set only while the Value box has focus, so Enter acts as OK there
            // and nowhere else.
            m_cButtons.Value.Enter += Value_Enter;
            m_cButtons.Value.Leave += Value_Leave;
            m_cButtons.Value.ReadOnly = true;

            // OK starts enabled; it is recomputed whenever Dirty is assigned.
            m_cButtons.OkEnableState = eOkEnableState.etrue;
        }

        protected String _T(String text)
        {
            return Globals.Text._T(text);
        }

        protected string ErrorMessage
        {
            get { return m_cButtons.ErrorMessage; }
            set { m_cButtons.ErrorMessage = value; }
        }

        //==========================================================================

        #region Eventhandlers

        //----------------------------------------------------------------------
        // Documents can not be closed
        protected void DocumentManager_DocumentClosing(object sender, DocumentCancelEventArgs e)
        {
            // Every close request is cancelled, so documents added by derived forms stay open.
            e.Cancel = true;
        }

        //----------------------------------------------------------------------
        //
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it with OK.
            DialogResult = DialogResult.OK;
        }

        //---------------------------------------------------------------------
        //   
        private void Value_Enter(object sender, EventArgs e)
        {
            AcceptButton = m_cButtons.ButtonOk;
            AcceptButton.DialogResult = DialogResult.OK;
        }

        //---------------------------------------------------------------------
        //
        private void Value_Leave(object sender, EventArgs e)
        {
            AcceptButton = null;
        }

        //---------------------------------------------------------------------
        //   
        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            // The help topic is "manager-" followed by the manager type, or an empty topic when
            // there is no manager.
            Globals.Active.ShowHelp(m_manager !=null? "manager-" + m_manager.ManagerTypeType: "");
        }

        //------------------------------------------------------------------------------
        // Bring up details view at bottom
        private void ButtonDetails_Click(object sender, EventArgs e)
        {
            // Toggles the detail view and changes the form height by the view's height, so a
            // 500-high form with a 100-high view becomes 600 and then returns to 500.
            // SuspendLayout and ResumeLayout make the resize and the add or remove lay out in one
            // pass.
            if (!m_details)
            {
                m_details = true;

                m_cButtons.LessDetails();

                this.SuspendLayout();
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height + m_detailview.Size.Height);
                this.Controls.Add(m_detailview);
                this.ResumeLayout(true);
            }
            else
            {
                m_details = false;

                m_cButtons.MoreDetails();

                this.SuspendLayout();
                this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - m_detailview.Size.Height);
                this.Controls.Remove(m_detailview);
                this.ResumeLayout(true);
            }
        }
        #endregion

        //--------------------------------------------------------------------------
        //
        public void ShowDetailText(string text)
        {
            // The text is stored in the view even while it is hidden, so it shows once details are
            // opened.
            m_detailview.DetailText = text;
        }

        //--------------------------------------------------------------------------
        //
        public void ShowHelp(string topic)
        {

        }

        //--------------------------------------------------------------------------
        //
        bool Valid
        {
            get
            {
                // Valid is false only when ErrorMessage holds visible characters; null, empty or
                // whitespace counts as valid.
                if (!String.IsNullOrWhiteSpace(ErrorMessage))
                {
                    return false;
                }
                return true;
            }
        }

        //--------------------------------------------------------------------------
        //
        public virtual bool Dirty
        {
            get { return m_dirty; }
            // Marking dirty appends one asterisk to the title and sets OK to enabled, or to the
            // invalid state when an error is shown. Clearing removes every asterisk and disables
            // OK. OK is recomputed only here, so an error set later takes effect on the next
            // assignment.
            set
            {
                m_dirty = value;
                if (value) // dirty
                {
                    if (!this.Text.EndsWith("*"))
                    {
                        this.Text += "*";
                    }

                    if (Valid)
                    {
                        m_cButtons.OkEnableState = eOkEnableState.etrue;
                    }
                    else
                    {
                        m_cButtons.OkEnableState = eOkEnableState.efalseInvalid;
                    }
                }
                else
                {
                    this.Text = this.Text.Replace("*", "");
                    m_cButtons.OkEnableState = eOkEnableState.efalse;
                }
            }
        }

        //---------------------------------------------------------------------
        //
        protected void UpdateForm(String ename)
        {
            // Rebuilds the title from ename, adding an asterisk when dirty or stripping all
            // asterisks when clean.
            if (Dirty)
                ename += "*";
            else
                ename = ename.Replace("*", "");

            this.Text = ename;
        }

        //----------------------------------------------------------------------
        // Shared interface
        protected override void ShowError(string message)
        {
            // Errors are shown through the button strip's ErrorMessage, which also drives Valid.
            ErrorMessage = message;
        }

        protected override void HandleError(Control control, string text, string error)
        {
        }


        /// <summary>
        /// If control A reports a change, the list becomes {A} and Dirty becomes true. If A then
        /// reports no change, the list is empty and Dirty becomes false. After that, the title is
        /// replaced by the strip's TextValue plus any asterisk.
        /// </summary>
        protected override void EchoChange(Control control, bool changed)
        {
            if (changed)
            {
                if (!m_dirtyList.Contains(control))
                {
                    m_dirtyList.Add(control);
                }
            }
            else
            {
                if (m_dirtyList.Contains(control))
                {
                    m_dirtyList.Remove(control);
                }
            }
            // Assigning Dirty on every report refreshes the title marker and the OK state even
            // when the list size did not change.
            this.Dirty = m_dirtyList.Count == 0 ? false : true;
            UpdateForm(m_cButtons.TextValue);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Nevron.UI.WinForm.Docking.NDockingPanelHost nDockingPanelHost1 = new Nevron.UI.WinForm.Docking.NDockingPanelHost();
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
            this.m_DockManager.RootContainer.RootZone.AddChild(nDockingPanelHost1);
            this.m_DockManager.RootContainer.RootZone.Orientation = System.Windows.Forms.Orientation.Vertical;
            nDockingPanelHost1.AddChild(this.m_dpBottom);
            nDockingPanelHost1.Name = "nDockZone1";
            nDockingPanelHost1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            nDockingPanelHost1.Index = 1;
            nDockingPanelHost1.SizeInfo.SizeLogic = Nevron.UI.WinForm.Docking.SizeLogic.UsePreferredSize;
            nDockingPanelHost1.SizeInfo.PrefferedSize = new System.Drawing.Size(650, 150);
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
            this.m_dpBottom.CaptionVisibility = Nevron.UI.WinForm.Docking.CaptionVisibility.Hidden;
            this.m_dpBottom.Location = new System.Drawing.Point(1, 1);
            this.m_dpBottom.Name = "m_dpBottom";
            this.m_dpBottom.Size = new System.Drawing.Size(718, 144);
            this.m_dpBottom.SizeInfo.PrefferedSize = new System.Drawing.Size(650, 150);
            this.m_dpBottom.SizeInfo.SizeLogic = Nevron.UI.WinForm.Docking.SizeLogic.UsePreferredSize;
            this.m_dpBottom.TabIndex = 1;
            this.m_dpBottom.Text = "Docking Panel";
            // 
            // form_ConfigureBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(720, 447);
            this.Name = "form_ConfigureBase";
            this.Text = "form_Standard";
            ((System.ComponentModel.ISupportInitialize)(this.m_DockManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
