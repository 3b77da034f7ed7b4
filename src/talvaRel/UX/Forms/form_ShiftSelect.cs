using System.Drawing;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.UX.Controls;

namespace talvaRel.UX.Forms
{
    /// <summary>
    /// Picks a candle shift from the cShiftSelect gallery. The chosen shift shows below the
    /// gallery and is kept in ShiftValue.
    /// </summary>
    public class form_ShiftSelect : NForm
    {
        private Label m_lblShift = new Label();
        private string m_shift;

        /// <summary>
        /// shift is the current value; when it is a whole number its candle is marked and the
        /// gallery reaches at least that far back.
        /// </summary>
        public form_ShiftSelect(string shift)
        {
            this.Text = Globals.Text._T("Select Shift");
            this.Icon = Globals.Images.GetIcon("candle");
            this.Size = new Size(620, 260);
            this.StartPosition = FormStartPosition.CenterScreen;

            int index;
            if (!int.TryParse(shift, out index))
                index = -1;

            cShiftSelect select = new cShiftSelect(this, 25, index);
            select.Dock = DockStyle.Fill;

            m_lblShift.Dock = DockStyle.Bottom;
            m_lblShift.Height = 24;
            m_lblShift.TextAlign = ContentAlignment.MiddleCenter;
            ShiftValue = shift;

            this.Controls.Add(select);
            this.Controls.Add(m_lblShift);
            this.Controls.Add(form_MultiLineText.OkCancelPanel(this));
        }

        public string ShiftValue
        {
            get { return m_shift; }
            set
            {
                m_shift = value;
                m_lblShift.Text = Globals.Text._T("shift") + " = " + value;
            }
        }
    }
}
