using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;
using talvaRel.BLL.Enum;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// One row of a logic expression: opening parentheses, left operand, operator, right operand,
    /// closing parentheses and what follows the row (AND, OR or RETURN_TRUE for the last row).
    /// </summary>
    public class cLogicCondition : cChangeEventBase
    {
        /// <summary>
        /// At most this many parentheses open or close on one row; one more click clears them.
        /// </summary>
        private const int MaxParenthesis = 3;

        private dtoCondition m_line;
        private dtoElement m_logic;
        private IListBuilder m_listBuilder;
        private int m_index;
        private int m_open;
        private int m_close;
        private string m_name = "";
        private string m_lastValues = "";
        private bool m_operandsLoaded;
        private string m_enterOrChoose = Globals.Text._T("enter a value or choose");

        private NGrouper m_grouper = new NGrouper();
        private Button m_btnOpen = new Button();
        private Button m_btnClose = new Button();
        private ComboBox m_cbLeft = new ComboBox();
        private ComboBox m_cbRight = new ComboBox();
        private ComboBox m_cbOperator = new ComboBox();
        private ComboBox m_cbNext = new ComboBox();
        private NOptionButton m_obAdd = new NOptionButton();
        private ToolTip m_toolTip = new ToolTip();

        /// <summary>
        /// Empty operands show the "enter a value or choose" text, which the code generator treats
        /// as not configured; a missing operator or next step shows Select_an_operator or
        /// RETURN_TRUE.
        /// </summary>
        public cLogicCondition(dtoCondition line, form_ConfigureLogic parent, dtoElement logic, int index, IListBuilder listBuilder)
        {
            m_line = line;
            m_logic = logic;
            m_index = index;
            m_listBuilder = listBuilder;
            m_name = logic.Name;

            foreach (ComboBox operand in new[] { m_cbLeft, m_cbRight })
            {
                operand.DropDownStyle = ComboBoxStyle.DropDown;
                operand.DropDown += Operand_DropDown;
                operand.Enter += Operand_Enter;
            }
            m_cbLeft.Text = string.IsNullOrWhiteSpace(line.LeftOperand) ? m_enterOrChoose : line.LeftOperand;
            m_cbRight.Text = string.IsNullOrWhiteSpace(line.RightOperand) ? m_enterOrChoose : line.RightOperand;

            m_cbOperator.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbOperator.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_cbOperator.Items.AddRange(System.Enum.GetNames(typeof(talvaRel.BLL.Enum.Operator)).Where(n => n != talvaRel.BLL.Enum.Operator.None.ToString()).ToArray());
            m_cbOperator.SelectedIndex = Math.Max(0, m_cbOperator.FindStringExact(line.Operator ?? ""));

            m_cbNext.DropDownStyle = ComboBoxStyle.DropDownList;
            m_cbNext.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            m_cbNext.Items.AddRange(System.Enum.GetNames(typeof(LogicNext)).Where(n => n != LogicNext.None.ToString()).ToArray());
            m_cbNext.SelectedIndex = Math.Max(0, m_cbNext.FindStringExact(line.NextOperation ?? ""));

            m_open = Math.Max(0, Math.Min(MaxParenthesis, line.NumOpenParenthesis));
            m_close = Math.Max(0, Math.Min(MaxParenthesis, line.NumCloseParenthesis));
            foreach (Button p in new[] { m_btnOpen, m_btnClose })
            {
                p.Size = new Size(40, 24);
                p.Anchor = AnchorStyles.None;
                p.Click += Parenthesis_Click;
                m_toolTip.SetToolTip(p, _T("Click to add a parenthesis; after") + " " + MaxParenthesis + " " + _T("they are cleared"));
            }
            ShowParenthesis();

            // The face adds a row below this one; the arrow offers Add and Remove (this row).
            m_obAdd.Text = _T("Add");
            m_obAdd.Width = 90;
            m_obAdd.Anchor = AnchorStyles.None;
            ImageList images = Globals.Images.Get(new[] { "blueplus", "delete" });
            foreach (string command in new[] { _T("Add"), _T("Remove") })
            {
                NCommand c = new NCommand();
                c.Properties.Text = command;
                c.Properties.TooltipText = command;
                c.Properties.ImageList = images;
                c.Properties.ImageIndex = m_obAdd.Commands.Count;
                m_obAdd.Commands.Add(c);
            }

            // Captions over the fields at the foot of the row.
            // The expression's table gives each row about 194 pixels and its last row all the
            // room left over, and shows the foot of the last row, so the fields stay in view.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 52, ColumnCount = 7, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 48F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 48F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 112F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 98F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            string[] captions = { "(", _T("Left operand"), _T("Operator"), _T("Right operand"), ")", _T("Next"), "" };
            for (int i = 0; i < captions.Length; i++)
                table.Controls.Add(new Label { Text = captions[i], AutoSize = true, Anchor = AnchorStyles.Bottom }, i, 0);
            table.Controls.Add(m_btnOpen, 0, 1);
            table.Controls.Add(ErrorRoom(m_cbLeft), 1, 1);
            table.Controls.Add(m_cbOperator, 2, 1);
            table.Controls.Add(ErrorRoom(m_cbRight), 3, 1);
            table.Controls.Add(m_btnClose, 4, 1);
            table.Controls.Add(m_cbNext, 5, 1);
            table.Controls.Add(m_obAdd, 6, 1);

            m_grouper.Dock = DockStyle.Fill;
            m_grouper.HeaderStrokeInfo.Rounding = 5;
            m_grouper.StrokeInfo.Rounding = 5;
            m_grouper.Controls.Add(table);
            this.Controls.Add(m_grouper);
            this.Size = new Size(700, 188);
            this.MinimumSize = new Size(0, 188);

            // The operator and next step are picked from fixed lists, so the form has nothing to
            // check on them.
            if (parent != null)
            {
                parent.AddValidatorException(m_cbOperator, ValidationException.IGNORE);
                parent.AddValidatorException(m_cbNext, ValidationException.IGNORE);
            }

            SetName(index);
            SetLastValues();
        }

        /// <summary>
        /// Holds an operand with room at its right for the form's error mark, which is placed
        /// beside it in the same parent.
        /// </summary>
        private static Panel ErrorRoom(ComboBox operand)
        {
            Panel room = new Panel { Height = operand.Height, Padding = new Padding(0, 0, 18, 0), Anchor = AnchorStyles.Left | AnchorStyles.Right };
            operand.Dock = DockStyle.Fill;
            room.Controls.Add(operand);
            return room;
        }

        /// <summary>
        /// Operand suggestions are the system's variables, functions and pick lists; they are read
        /// the first time a list is opened.
        /// </summary>
        private void Operand_DropDown(object sender, EventArgs e)
        {
            if (m_operandsLoaded)
                return;
            m_operandsLoaded = true;
            try
            {
                string systemGuid = Globals.Active.SelectedSystem != null ? Globals.Active.SelectedSystem.SystemGuid : m_logic.SystemGuid;
                object[] names = m_listBuilder.GetAllChooseLists(systemGuid).SelectMany(l => l).Select(i => i.Name)
                    .Where(n => !string.IsNullOrEmpty(n)).Distinct().Cast<object>().ToArray();
                foreach (ComboBox operand in new[] { m_cbLeft, m_cbRight })
                {
                    string text = operand.Text;
                    operand.Items.AddRange(names);
                    operand.Text = text;
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// Entering an operand that still shows the prompt selects it, so typing replaces it.
        /// </summary>
        private void Operand_Enter(object sender, EventArgs e)
        {
            ComboBox operand = sender as ComboBox;
            if (operand.Text == m_enterOrChoose)
                operand.SelectAll();
        }

        private void Parenthesis_Click(object sender, EventArgs e)
        {
            if (sender == m_btnOpen)
                m_open = (m_open + 1) % (MaxParenthesis + 1);
            else
                m_close = (m_close + 1) % (MaxParenthesis + 1);
            ShowParenthesis();
        }

        /// <summary>
        /// A button without parentheses shows one in grey.
        /// </summary>
        private void ShowParenthesis()
        {
            m_btnOpen.Text = new string('(', Math.Max(1, m_open));
            m_btnOpen.ForeColor = m_open > 0 ? SystemColors.ControlText : SystemColors.GrayText;
            m_btnClose.Text = new string(')', Math.Max(1, m_close));
            m_btnClose.ForeColor = m_close > 0 ? SystemColors.ControlText : SystemColors.GrayText;
        }

        public NOptionButton AddButton
        {
            get { return m_obAdd; }
        }

        public ComboBox Next
        {
            get { return m_cbNext; }
        }

        public ComboBox Operator
        {
            get { return m_cbOperator; }
        }

        public ComboBox LeftOperand
        {
            get { return m_cbLeft; }
        }

        public ComboBox RightOperand
        {
            get { return m_cbRight; }
        }

        public Button OpenP
        {
            get { return m_btnOpen; }
        }

        public Button CloseP
        {
            get { return m_btnClose; }
        }

        public bool EnableParenthesis
        {
            set
            {
                m_btnOpen.Enabled = value;
                m_btnClose.Enabled = value;
            }
        }

        public bool EnableAdd
        {
            set { m_obAdd.Enabled = value; }
        }

        /// <summary>
        /// The row's position in the expression; it becomes the condition's ConditionOrder.
        /// </summary>
        public int Index
        {
            get { return m_index; }
        }

        public dtoCondition LineOfLogic
        {
            get { return m_line; }
        }

        public bool Dirty
        {
            get { return Values != m_lastValues; }
        }

        /// <summary>
        /// The row as text, e.g. "( Close[1] GREATER_THAN Open[1] ) AND".
        /// </summary>
        public string Title
        {
            get
            {
                return string.Join(" ", new[] { new string('(', m_open), m_cbLeft.Text.Trim(), m_cbOperator.Text,
                    m_cbRight.Text.Trim(), new string(')', m_close), m_cbNext.Text }.Where(s => s.Length > 0));
            }
        }

        private string Values
        {
            get { return string.Join("\n", m_open, m_cbLeft.Text, m_cbOperator.Text, m_cbRight.Text, m_close, m_cbNext.Text); }
        }

        public void SetName(int index)
        {
            m_index = index;
            this.Name = "condition" + index;
            m_grouper.HeaderItem.Text = m_name + ": " + _T("Condition") + " " + (index + 1);
        }

        /// <summary>
        /// Writes the row into line, with the row's position as ConditionOrder.
        /// </summary>
        public void SaveCondition(dtoCondition line)
        {
            line.ElementGuid = m_logic.ElementGuid;
            line.LeftOperand = m_cbLeft.Text.Trim();
            line.RightOperand = m_cbRight.Text.Trim();
            line.Operator = m_cbOperator.Text;
            line.NextOperation = m_cbNext.Text;
            line.NumOpenParenthesis = m_open;
            line.NumCloseParenthesis = m_close;
            line.ConditionOrder = m_index;
        }

        public void SaveCondition()
        {
            SaveCondition(m_line);
        }

        public override bool AnyChanges()
        {
            return Dirty;
        }

        public override void SetLastValues()
        {
            m_lastValues = Values;
        }

        /// <summary>
        /// name is the logic's name as now entered; it heads the row.
        /// </summary>
        public void UpdateForm(string name)
        {
            m_name = name.Replace("*", "");
            SetName(m_index);
        }

        private string _T(string text)
        {
            return Globals.Text._T(text);
        }
    }
}
