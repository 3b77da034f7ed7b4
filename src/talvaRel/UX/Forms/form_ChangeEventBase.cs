using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;
using talvaRel.BLL;
using talvaRel.UX.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Base of the configure and manager dialogs: watches every edit control for changes, checks
    /// each entry (see ValidationException) and reports through ShowError, HandleError and
    /// EchoChange. Hook the events after the data is loaded, so loading does not count as a change.
    /// </summary>
    public abstract class form_ChangeEventBase : NForm
    {
        private Dictionary<Control, ValidationException> m_exceptions = new Dictionary<Control, ValidationException>();
        private Dictionary<Control, string> m_loadedValues = new Dictionary<Control, string>();
        private Dictionary<Control, string> m_errors = new Dictionary<Control, string>();
        private HashSet<Control> m_watched = new HashSet<Control>();
        private ErrorProvider m_errorProvider = new ErrorProvider();

        /// <summary>
        /// A control changed; changed is false when it is back to its loaded value.
        /// </summary>
        protected abstract void EchoChange(Control control, bool changed);

        /// <summary>
        /// The first error among the checked controls, or "" when all are valid.
        /// </summary>
        protected virtual void ShowError(string message)
        {
        }

        /// <summary>
        /// One control was checked; error is "" when its text is valid.
        /// </summary>
        protected virtual void HandleError(Control control, string text, string error)
        {
        }

        /// <summary>
        /// Sets how a control's entry is checked: NONE checks it as a name, EMPTY_ONLY only
        /// refuses an empty entry, IGNORE checks nothing, FORWARD leaves the verdict to
        /// HandleError alone.
        /// </summary>
        public void AddValidatorException(Control control, ValidationException exception)
        {
            if (control != null)
                m_exceptions[control] = exception;
        }

        protected void LoadChangeEvents(Control root)
        {
            // controls added later, such as a new row, are watched from the moment they come
            if (m_watched.Add(root))
                root.ControlAdded += (sender, e) => LoadChangeEvents(root);
            foreach (Control control in root.Controls)
            {
                Control c = control;
                if (m_watched.Contains(c))
                    continue;
                if (c is cChangeEventBase)
                    (c as cChangeEventBase).Change += (sender, flag) => Changed(c, flag);
                else if (c is CheckBox || c is RadioButton)
                {
                    m_loadedValues[c] = Checked(c).ToString();
                    if (c is CheckBox)
                        (c as CheckBox).CheckedChanged += (sender, e) => Changed(c, Checked(c).ToString() != m_loadedValues[c]);
                    else
                        (c as RadioButton).CheckedChanged += (sender, e) => Changed(c, Checked(c).ToString() != m_loadedValues[c]);
                }
                else if (c is TextBoxBase || c is ComboBox || c is NComboBox)
                {
                    m_loadedValues[c] = c.Text;
                    c.TextChanged += (sender, e) => Check(c);
                    if (c is ComboBox)
                        (c as ComboBox).SelectedIndexChanged += (sender, e) => Check(c);
                }
                LoadChangeEvents(c);
            }
        }

        private static bool Checked(Control c)
        {
            return c is CheckBox ? (c as CheckBox).Checked : (c as RadioButton).Checked;
        }

        private void Check(Control control)
        {
            string text = control.Text;
            ValidationException exception;
            if (!m_exceptions.TryGetValue(control, out exception))
                exception = ValidationException.NONE;

            string error = "";
            // the entry as loaded is what is stored, so it is not refused
            if (text == m_loadedValues[control])
                error = "";
            else if (exception == ValidationException.NONE || exception == ValidationException.FORWARD)
                // a Nevron text box holds a value, such as a magic number, not a name
                error = Validator.Validate(control is NTextBox ? null : control, text);
            else if (exception == ValidationException.EMPTY_ONLY && text.Trim().Length == 0)
                error = Globals.Text._T("Can not be empty or blank");

            HandleError(control, text, error);
            if (exception != ValidationException.FORWARD)
            {
                m_errors[control] = error;
                m_errorProvider.SetError(control, error);
                ShowError(m_errors.Values.FirstOrDefault(e => e != "") ?? "");
            }
            Changed(control, text != m_loadedValues[control]);
        }

        private void Changed(Control control, bool changed)
        {
            EchoChange(control, changed);
            // an entry in error keeps OK disabled, whatever the change enabled
            string error = m_errors.Values.FirstOrDefault(e => e != "");
            if (error != null)
                ShowError(error);
        }
    }
}
