using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using talvaRel.BLL;
using talvaRel.UX.Controls;

using Nevron.UI.WinForm.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Configures a function node: one tab of parameters per parameter category, the code tab for
    /// MQL functions, and for an administrator also the toolbox menu the function is listed in.
    /// On OK every tab writes its values into the function.
    /// </summary>
    public class form_ConfigureFunction : form_ConfigureBase
    {
        private dtoFunction m_function;
        private List<cFunctionConfigure> m_parmPages = new List<cFunctionConfigure>();
        private cFunctionConfigureCode m_code;
        private cFunctionConfigureTreeMenu m_treeMenu;
        private HashSet<Control> m_changed = new HashSet<Control>();

        /// <summary>
        /// isUserCopy is false when the function is the library original, which only an
        /// administrator may change; for others it opens read-only, as does a read-only function.
        /// A user copy can be saved without edits, which stores it as configured.
        /// </summary>
        public form_ConfigureFunction(dtoFunction function, bool isUserCopy, IListBuilder listBuilder, bool admin)
            : base(function, isUserCopy && !function.bReadOnly)
        {
            m_function = function;
            if (m_function.Parameters == null)
                m_function.Parameters = new List<dtoVariable>();

            this.Size = new Size(750, 600);

            ImageList images = this.DockManager.DocumentStyle.ImageList;
            NUIDocument first = null;

            // Categories come in the order of their first parameter.
            var categories = m_function.Parameters.OrderBy(p => p.DisplayOrder).Select(p => p.ParmCategory).Distinct().ToList();
            foreach (string category in categories)
            {
                bool named = !string.IsNullOrEmpty(category);
                images.Images.Add(Globals.Images.Get(named ? category : "parameter"));
                string caption = named ? char.ToUpper(category[0]) + category.Substring(1) : "Parameters";
                NUIDocument doc = new NUIDocument(_T(caption), images.Images.Count - 1);

                cFunctionConfigure page = new cFunctionConfigure(this, m_function, category, listBuilder, admin);
                page.Dock = DockStyle.Fill;
                m_parmPages.Add(page);
                AddPage(doc, page);
                if (first == null)
                    first = doc;
            }

            // Only an MQL function has code of its own; an administrator can also push a
            // prototype to make the parameters of any function.
            if (admin || m_function.FunctionTypeType == "function-mql")
            {
                images.Images.Add(Globals.Images.Get("btn_code"));
                NUIDocument doc = new NUIDocument(_T("Code"), images.Images.Count - 1);
                m_code = new cFunctionConfigureCode(this, m_function, "code", admin);
                m_code.Dock = DockStyle.Fill;
                AddPage(doc, m_code);
                if (first == null)
                    first = doc;
            }

            // Where the function is listed in the toolbox is a library matter; a user copy is
            // listed under its system when it is saved.
            if (admin)
            {
                images.Images.Add(Globals.Images.Get("menu"));
                NUIDocument doc = new NUIDocument(_T("Menu"), images.Images.Count - 1);
                m_treeMenu = new cFunctionConfigureTreeMenu(m_function, listBuilder);
                m_treeMenu.Dock = DockStyle.Fill;
                AddPage(doc, m_treeMenu);
            }

            LoadTabs(false);

            m_cButtons.TextValue = m_function.Name;
            m_cButtons.LastValue = m_cButtons.TextValue;

            // Nothing has been checked yet, so nothing is invalid.
            this.Valid = true;
            LoadData();

            // An administrator may change anything; a read-only one is confirmed on saving.
            bool readOnly = !admin && (m_function.bReadOnly || !isUserCopy);
            this.ReadOnly = readOnly;
            if (readOnly)
            {
                this.Text += _T("    READ ONLY");
            }

            // Hooked after LoadData, so loading does not mark the form dirty.
            LoadChangeEvents(this);

            if (first != null)
                this.DockManager.DocumentManager.ActiveDocument = first;
        }

        private void AddPage(NUIDocument doc, Control page)
        {
            IControlConfiguration cfg = (IControlConfiguration)page;
            m_cfgControls.Add(cfg);
            doc.Key = cfg.DisplayOrder.ToString();
            doc.Client = page;
            this.DockManager.DocumentManager.AddDocument(doc);
        }

        protected override void LoadData()
        {
            if (!String.IsNullOrEmpty(m_function.Comment))
            {
                Notes.NoteText = m_function.Comment;
            }
            this.Dirty = false;
        }

        /// <summary>
        /// The tabs have saved their values already; the name is taken from the name box.
        /// </summary>
        protected override void SaveData()
        {
            m_function.Name = ValueText.Trim();
            m_changed.Clear();
            this.Dirty = false;
        }

        /// <summary>
        /// Only a true value is passed to the parameter tabs, because they have already made the
        /// read-only parameters read-only.
        /// </summary>
        public override bool ReadOnly
        {
            set
            {
                m_cButtons.Value.Enabled = !value;
                if (value)
                {
                    foreach (cFunctionConfigure page in m_parmPages)
                        page.ReadOnly = true;
                }
                if (m_code != null)
                    m_code.ReadOnly = value;
                if (m_treeMenu != null)
                    m_treeMenu.Enabled = !value;
                Notes.ReadOnly = value;
                Message.Enabled = !value;
            }
        }

        /// <summary>
        /// The form is dirty while any control differs from its loaded value.
        /// </summary>
        protected override void EchoChange(Control control, bool changed)
        {
            if (changed)
                m_changed.Add(control);
            else
                m_changed.Remove(control);
            this.Dirty = m_changed.Count > 0;
            UpdateForm(m_cButtons.TextValue);
        }

        protected override void UpdateForm(string ename)
        {
            // Dirty has already set the OK button; the title gets its marker here.
            this.Text = ename.Replace("*", "") + (Dirty ? "*" : "");
        }
    }
}
