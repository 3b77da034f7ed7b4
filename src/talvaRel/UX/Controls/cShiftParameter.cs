/*
 * Editor row for one shift parameter of a function: a grouper box holding a four-column table with
 * the name label, an editable value combo, a Shift button that opens form_ShiftSelect, and an Add
 * Input Parameter link that hands the parameter to createExtern. The combo's suggestions come from
 * the list builder, looked up by the function's library name or, when that is blank, its own name.
 * Picked shifts enter through PValue, which ignores blanks. Save writes the combo text to the
 * parameter's Value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// Editor row for a candle shift parameter: the value can be typed, picked from the suggestions
    /// or chosen on the candle gallery of form_ShiftSelect.
    /// </summary>
    public class cShiftParameter : cParameterBase
    {
        private dtoFunction m_function;
        private dtoVariable m_parameter;
        /// <summary>
        /// Only holds what PDefaultValue was given; Save does not write it to the parameter.
        /// </summary>
        private string m_defaultValue;
        private bool m_point;

        private NGrouper m_grouper = new NGrouper();
        private Label m_lblName = new Label();
        private NComboBox m_cbValue = new NComboBox();
        private Button m_btnShift = new Button();
        private LinkLabel m_linkAddParameter = new LinkLabel();

        public cShiftParameter(dtoFunction function, dtoVariable parameter, IListBuilder listBuilder)
        {
            m_function = function;
            m_parameter = parameter;

            m_lblName.Text = parameter.Name;
            m_lblName.Anchor = AnchorStyles.Right;
            m_lblName.AutoSize = true;
            m_lblName.Font = new Font("Microsoft Sans Serif", 11F);
            m_cbValue.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_cbValue.Editable = true;
            m_btnShift.Text = _T("Shift") + " ...";
            m_btnShift.Anchor = AnchorStyles.None;
            m_btnShift.Click += ShiftButton_Click;
            m_linkAddParameter.Text = _T("Add Input Parameter");
            m_linkAddParameter.Anchor = AnchorStyles.None;
            m_linkAddParameter.AutoSize = true;
            // The lambda reads m_parameter when the link is clicked, not when the row is built.
            m_linkAddParameter.Click += (sender, e) => createExtern(m_parameter);

            // The suggestions are the shift enumeration and the system's integer variables.
            string name = string.IsNullOrWhiteSpace(function.LibraryFunctionName) ? function.Name : function.LibraryFunctionName;
            // When LibraryFunctionName is null, empty or spaces, the function's Name is used for
            // the lookup instead.
            var list = listBuilder.GetParameterAutoComplete(parameter.EnumName, name, parameter.Name, parameter.DataType);
            // A null list leaves the combo without items or auto-complete, but it stays editable
            // for typed values.
            if (list != null)
            {
                foreach (string item in list)
                    m_cbValue.Items.Add(new NListBoxItem(item));
                // This is called after every item is added, so the auto-complete source holds the
                // full list.
                m_cbValue.SetItemsAsAutoCompleteSource();
                m_cbValue.EditControl.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }

            // The column shares 25, 35, 18 and 22 percent add up to 100; on the 600-pixel row that
            // is about 150, 210, 108 and 132 pixels, before the grouper's borders.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 4, RowCount = 1 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 18F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 22F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.Controls.Add(m_lblName, 0, 0);
            table.Controls.Add(m_cbValue, 1, 0);
            table.Controls.Add(m_btnShift, 2, 0);
            table.Controls.Add(m_linkAddParameter, 3, 0);

            // A one-image list gives the header its candle icon at index 0.
            var imgList = new ImageList();
            imgList.Images.Add(Globals.Images.Get("candle"));
            m_grouper.HeaderItem.ImageList = imgList;
            m_grouper.HeaderItem.ImageIndex = 0;
            m_grouper.HeaderItem.ImageAlign = ContentAlignment.MiddleLeft;
            m_grouper.HeaderItem.Style.FontInfo = new NThemeFontInfo("Tahoma", 8.25F, FontStyleEx.Italic);
            m_grouper.HeaderItem.Text = _T("shift");
            m_grouper.HeaderStrokeInfo.Rounding = 5;
            m_grouper.StrokeInfo.Rounding = 5;
            m_grouper.Dock = DockStyle.Fill;
            m_grouper.Controls.Add(table);

            this.Controls.Add(m_grouper);
            this.Size = new Size(600, 83);
        }

        private void ShiftButton_Click(object sender, EventArgs e)
        {
            // The dialog is given the current text. On OK its ShiftValue goes through PValue, so a
            // blank result leaves the text as it was.
            var f = new form_ShiftSelect(PValue);
            if (f.ShowDialog() == DialogResult.OK)
            {
                PValue = f.ShiftValue;
            }
        }

        public override bool ReadOnly
        {
            set
            {
                // Only the value, button and link are switched; the name label stays enabled, and
                // there is no getter.
                m_cbValue.Enabled = !value;
                m_btnShift.Enabled = !value;
                m_linkAddParameter.Enabled = !value;
            }
        }

        public override string PType
        {
            // PType is the grouper header text, which starts as _T("shift").
            get { return m_grouper.HeaderItem.Text; }
            set { m_grouper.HeaderItem.Text = value; }
        }

        /// <summary>
        /// The type is the parameter's own and cannot be changed here.
        /// </summary>
        public override string PDataType
        {
            get { return m_parameter.DataType; }
            set { }
        }

        public override string PName
        {
            // Colons are removed on reading, so a name set as "Period:" reads back as "Period".
            get { return m_lblName.Text.Replace(":", ""); }
            set { m_lblName.Text = value; }
        }

        /// <summary>
        /// A blank value is ignored, so a cancelled pick keeps the current text.
        /// </summary>
        public override string PValue
        {
            // Empty string instead of null, so Save never writes null into Value.
            get { return m_cbValue.Text ?? string.Empty; }
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                    m_cbValue.Text = value;
            }
        }

        public override string PDefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; }
        }

        public override string PCategory
        {
            get { return m_parameter.ParmCategory; }
        }

        public override string EnumName
        {
            get { return m_parameter.EnumName; }
        }

        /// <summary>
        /// Exposes the combo's inner edit control, not the combo itself.
        /// </summary>
        public override Control ValueTextBox
        {
            get { return m_cbValue.EditControl; }
        }

        public override void Save()
        {
            // Only Value is stored back; the name, type and default stay as they were on the
            // parameter.
            m_parameter.Value = PValue;
        }

        public override bool IsParm
        {
            // Always true: this row edits a function parameter.
            get { return true; }
        }

        /// <summary>
        /// A shift counts candles, so it offers no Point box; the stored flag is kept as it was.
        /// </summary>
        public override bool Point
        {
            get { return m_point; }
            set { m_point = value; }
        }
    }
}
