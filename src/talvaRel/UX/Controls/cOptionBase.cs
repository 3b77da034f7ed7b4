/*
 * Builds one row of an options editor for a dtoOption, with a name label, an action button, a
 * value label, and Reset and Help links. The constructor loads the translated yes/no and
 * true/false texts first, then pushes the option's display name and value through the abstract
 * OptionValue property, which each subclass maps onto its labels and button. Each subclass wires
 * its own button click to a chooser and writes the result back through OptionValue.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using talvaRel.BLL;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls {

    public abstract partial class cOptionBase : UserControl {

        protected dtoOption m_option;
        protected string m_true = "";
        protected string m_false = "";
        protected string m_yes = "";
        protected string m_no = "";
        protected string m_name = "";

        public cOptionBase(dtoOption option) {
            this.InitializeComponent();
            // These texts must be set before OptionValue is assigned below. That assignment runs
            // the subclass setter from inside this base constructor, before the subclass
            // constructor body runs, and the bool setter compares against m_true.
            m_true = this._T("true");
            m_false = this._T("false");

            m_yes = _T("Y");
            m_no = _T("N");

            m_option = option;
            m_name = option.Name;

            this.OptionDisplayName = option.DisplayName;
            this.OptionValue = option.Value;
            // Non-bool rows show "..." to mark that the button opens a chooser. This comparison
            // ignores case.
            if (option.DataType.ToLower () != "bool") { m_button.Text = "..."; }
            m_toolTip.SetToolTip(m_lblName, option.ToolTip);
            m_toolTip.SetToolTip(m_llReset,_T("Reset back to devault value"));

            m_linkHelp.Click += new EventHandler(m_linkHelp_Click);
            m_llReset.Click += new EventHandler(m_llReset_Click);
        }

        private void m_llReset_Click(object sender, EventArgs e) {
            // Unlike the constructor, this check is case-sensitive. Bool rows reset in place
            // without a dialog. Other types open an entry dialog prefilled with the default and
            // keep the current value unless it returns OK.
            if (m_option.DataType == "bool") {
                // The default value is lowercased before comparing with the translated "true" text;
                // any other value shows as no.
                if (m_option.DefaultValue.ToLower() == m_true) {
                    m_button.Text = m_yes;
                    m_lblValue.Text = m_true;
                } else {
                    m_button.Text = m_no;
                    m_lblValue.Text = m_false;
                }

            } else {
                var form = new form_EnterValue(m_option.DefaultValue,null,275);
                if (form.ShowDialog() == DialogResult.OK) {
                    this.OptionValue = form.Value;
                }
            }
        }

        private void m_linkHelp_Click(object sender, EventArgs e) {
            MessageBox.Show("help");
        }

        public string OptionDisplayName {
            get { return m_lblName.Text; }
            set { m_lblName.Text = value; }
        }

        public string OptionName { get { return m_name; } }

        public dtoOption Option { get { return m_option; } }

        public List<string> OptionEnumList { get { return m_option.EnumList; } }

        public abstract string OptionValue { get; set; }

        public string _T(string text) {
            return Globals.Text._T(text);
        }
    }

}
