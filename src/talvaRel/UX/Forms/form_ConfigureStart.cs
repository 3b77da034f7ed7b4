/*
 * Builds a configuration dialog for a start element. The constructor gathers every option in the
 * "Expert Advisor" category, creates one control per option and hosts them all in a single docked
 * document. The element's comment fills the notes pane, and its read-only flag locks the buttons'
 * Value control, the notes and the message. Change events set Dirty, which adds or removes an
 * asterisk in the title and toggles OK. SaveData copies each control's edited value back onto its
 * option.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using talvaRel.BLL;
using talvaRel.UX.Controls;
using talvaRel.UX.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

namespace talvaRel.UX.Forms
{
    public class form_ConfigureStart : form_ConfigureBase
    {
        private dtoElement m_element;
        private List<cOptionBase> m_AllOptionControls = new List<cOptionBase>();
        private List<dtoOption> m_options;
        private string m_category = "Expert Advisor";
        private System.ComponentModel.IContainer components;

        public form_ConfigureStart(dtoElement element) : base(element,false)
        {
            InitializeComponent();
            m_element = element;

            this.Size = new Size(this.Size.Width, 525);

            m_dpBottom.SizeInfo.PrefferedSize = new Size(m_dpBottom.SizeInfo.PrefferedSize.Width, 145);

            m_cButtons.ShowValueEntry = false;
            m_cButtons.OkEnableState = eOkEnableState.etrue;

            // Collect all options of this category
            Options opts = new Options();
            // Only options whose Category equals m_category are kept, and their order sets the
            // order in which controls are added below.
            m_options = new List<dtoOption>(opts.GetAll().Where(o => o.Category==m_category));

            // The icon is appended to the image list, so right after the add its index is Count -
            // 1, which the new document uses.
            DockManager.DocumentStyle.ImageList.Images.Add(Globals.Images.Get(m_category));
            NUIDocument doc = new NUIDocument(m_category, DockManager.DocumentStyle.ImageList.Images.Count - 1);

            // Now we have all options, build controls
            cOptionControl optctrl = new cOptionControl();
            foreach (var opt in m_options)
            {
                // Each control is seeded with the option's current value, then placed in the
                // shared container and tracked in m_AllOptionControls so SaveData can find it by
                // name.
                cOptionBase ctrl = opts.GetControlType(opt);
                ctrl.OptionValue = opt.Value;
                optctrl.AddControl(ctrl);

                m_AllOptionControls.Add(ctrl);
            }

            optctrl.VerticalScroll.Visible = true;
            optctrl.Dock = DockStyle.Fill;
            
            doc.Tag = m_category;
            doc.Client = optctrl;
            doc.Text = m_category;
            DockManager.DocumentManager.AddDocument(doc);

            LoadTabs(false);

            this.Text = _T("start");

            LoadData();

            this.ReadOnly = m_element.bReadOnly;
            if (m_element.bReadOnly)
            {
                this.Text += _T("    READ ONLY");
            }

            // Change hooks are attached only after the initial notes and read-only state are set.
            LoadChangeEvents(this);
        }

        public List<cOptionBase> OptionControls
        {
            get { return m_AllOptionControls; }
        }

        protected override void LoadData()
        {
            if (!String.IsNullOrEmpty(m_element.Comment))
                Notes.NoteText = m_element.Comment;
        }

        protected override void HandleError(Control control, string text, string error)
        {
        }

        protected override void SaveData()
        {
            foreach (var dto in m_options)
            {
                // Options are matched to controls by name. With duplicate names the first control
                // wins, and an option with no matching control is skipped.
                var ctrl = m_AllOptionControls.Where(o => o.OptionName == dto.Name).FirstOrDefault();
                if (ctrl != null)
                {
                    ctrl.Option.Value = ctrl.OptionValue;
                }
            }
        }

        private void LoadExternalTabs()
        {
        }

        public override bool ReadOnly
        {
            set
            {
                m_cButtons.Value.Enabled = !value;

                Notes.ReadOnly = value;
                Message.Enabled = !value;
            }
        }

        protected override void EchoChange(Control control, bool changed)
        {
            // Each event overwrites Dirty with that control's own changed flag.
            Dirty = changed;
            this.UpdateForm(_T("Start"));
        }

        protected override void UpdateForm(string ename)
        {
            if (Dirty)
            {
                // For example, "Start" becomes "Start*" and OK is enabled; when not dirty, every
                // asterisk is stripped and OK is disabled.
                ename = ename + "*";
                m_cButtons.OkEnableState = eOkEnableState.etrue;
            }
            else
            {
                ename = ename.Replace("*", "");
                m_cButtons.OkEnableState = eOkEnableState.efalse;
            }

            this.Text = ename;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            NDockingPanelHost nDockZone1 = new NDockingPanelHost();
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cButtons
            // 
            this.m_cButtons.Size = new System.Drawing.Size(657, 154);
            // 
            // DockManager.RootContainer.RootZone
            // 
            this.DockManager.RootContainer.RootZone.AddChild(nDockZone1);
            this.DockManager.RootContainer.RootZone.Orientation = System.Windows.Forms.Orientation.Vertical;
            // 
            // nDockZone1
            // 
            nDockZone1.AddChild(m_dpBottom);
            nDockZone1.Name = "nDockZone1";
            nDockZone1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            nDockZone1.Index = 1;
            nDockZone1.SizeInfo.SizeLogic = Nevron.UI.WinForm.Docking.SizeLogic.PrefferedSize;
            nDockZone1.SizeInfo.PrefferedSize = new System.Drawing.Size(650, 160);
            // 
            // form_ConfigureEnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(659, 445);
            this.Name = "form_ConfigureEnd";
            ((System.ComponentModel.ISupportInitialize)(this.DockManager)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
