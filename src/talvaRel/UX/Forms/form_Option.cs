/*
 * Builds an options dialog from a list of dtoOption. Options are grouped by Category into tab
 * pages, and each page holds a cOptionControl with the editor that Options.GetControlType picks
 * for each option. Every editor is also kept in m_controls. After the dialog closes with OK,
 * ChangedOptions compares each editor's value with its option's value, writes the differing ones
 * back and returns those options.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.UX.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Edits options, one tab per category, each option with the editor its data type calls for.
    /// </summary>
    public class form_Option : NForm
    {
        private List<cOptionBase> m_controls = new List<cOptionBase>();

        public form_Option(List<dtoOption> options)
        {
            this.Text = Globals.Text._T("Options");
            this.Size = new Size(560, 480);
            this.StartPosition = FormStartPosition.CenterScreen;

            Options opts = new Options();
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            // GroupBy keeps categories in the order they first appear in options, and options
            // within a category in their input order, so tabs and editors follow the given list.
            foreach (var category in options.GroupBy(o => o.Category))
            {
                cOptionControl optctrl = new cOptionControl { Dock = DockStyle.Fill };
                foreach (dtoOption option in category)
                {
                    cOptionBase ctrl = opts.GetControlType(option);
                    optctrl.AddControl(ctrl);
                    m_controls.Add(ctrl);
                }
                // Options whose category is null or empty share one tab titled General.
                TabPage page = new TabPage(string.IsNullOrEmpty(category.Key) ? Globals.Text._T("General") : category.Key);
                page.Controls.Add(optctrl);
                tabs.TabPages.Add(page);
            }
            this.Controls.Add(tabs);
            this.Controls.Add(form_MultiLineText.OkCancelPanel(this));
        }

        /// <summary>
        /// The options whose value was changed, with their new value; none unless OK closed the
        /// dialog.
        /// </summary>
        public List<dtoOption> ChangedOptions
        {
            get
            {
                List<dtoOption> changed = new List<dtoOption>();
                if (DialogResult != DialogResult.OK)
                    return changed;
                // Values are compared with !=, and the option held by each editor is updated in
                // place before it is returned.
                foreach (cOptionBase ctrl in m_controls.Where(c => c.OptionValue != c.Option.Value))
                {
                    ctrl.Option.Value = ctrl.OptionValue;
                    changed.Add(ctrl.Option);
                }
                return changed;
            }
        }
    }
}
