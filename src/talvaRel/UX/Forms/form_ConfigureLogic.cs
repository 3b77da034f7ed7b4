using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using talvaRel.BLL;
using talvaRel.UX.Controls;

using Nevron.UI.WinForm.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Configures a logic element: its name and the rows of its condition, plus the message and
    /// notes tabs. On OK the rows are written into the logic's Conditions.
    /// </summary>
    public class form_ConfigureLogic : form_ConfigureBase
    {
        private dtoLogic m_logic;
        private cLogicConfigure m_config;
        private NUIDocument m_docLogic;
        private HashSet<Control> m_changed = new HashSet<Control>();

        /// <summary>
        /// exists is false for a logic not yet stored; OK is then enabled from the start so it can
        /// be saved as it is.
        /// </summary>
        public form_ConfigureLogic(dtoLogic logic, bool exists, IListBuilder listBuilder) : base(logic, !exists)
        {
            m_logic = logic;

            this.Size = new Size(880, 575);

            this.DockManager.DocumentStyle.ImageList.Images.Add(Globals.Images.Get("logic"));
            m_docLogic = new NUIDocument(_T("Logic"), this.DockManager.DocumentStyle.ImageList.Images.Count - 1);

            m_config = new cLogicConfigure(this, logic, listBuilder);
            m_config.Dock = DockStyle.Fill;
            m_cfgControls.Add(m_config);
            m_docLogic.Key = m_config.DisplayOrder.ToString();
            m_docLogic.Client = m_config;
            this.DockManager.DocumentManager.AddDocument(m_docLogic);

            LoadTabs(false);

            m_cButtons.TextValue = m_logic.Name;
            m_cButtons.LastValue = m_cButtons.TextValue;

            // Nothing has been checked yet, so nothing is invalid.
            this.Valid = true;
            LoadData();

            this.ReadOnly = m_logic.bReadOnly;
            if (m_logic.bReadOnly)
            {
                this.Text += _T("    READ ONLY");
            }

            // Hooked after LoadData, so loading does not mark the form dirty.
            LoadChangeEvents(this);

            this.DockManager.DocumentManager.ActiveDocument = m_docLogic;
        }

        protected override void LoadData()
        {
            if (!String.IsNullOrEmpty(m_logic.Comment))
            {
                Notes.NoteText = m_logic.Comment;
            }
            this.Dirty = false;
        }

        /// <summary>
        /// The rows become the logic's Conditions in row order, and the logic's tooltip lists
        /// them, one row per line.
        /// </summary>
        protected override void SaveData()
        {
            m_config.SaveLogic(m_logic, false);
            m_logic.Name = m_logic.Name.Trim();
            m_logic.ToolTip = m_config.ToolTipFromForm.Trim();
            m_changed.Clear();
            this.Dirty = false;
        }

        public override bool ReadOnly
        {
            set
            {
                m_cButtons.Value.Enabled = !value;
                m_config.Enabled = !value;
                Notes.ReadOnly = value;
                Message.Enabled = !value;
            }
        }

        /// <summary>
        /// The form is dirty while a row or the number of rows differs from what was loaded, or
        /// another control differs from its loaded value.
        /// </summary>
        protected override void EchoChange(Control control, bool changed)
        {
            if (control != m_config && !m_config.Contains(control))
            {
                if (changed)
                    m_changed.Add(control);
                else
                    m_changed.Remove(control);
            }
            this.Dirty = m_config.AnyChanges() || m_changed.Count > 0;
            UpdateForm(m_cButtons.TextValue);
        }

        protected override void UpdateForm(string ename)
        {
            // Dirty has already set the OK button; the title gets its marker here.
            ename = ename.Replace("*", "") + (Dirty ? "*" : "");
            m_config.UpdateForm(m_cButtons.TextValue);
            this.Text = ename;
        }
    }
}
