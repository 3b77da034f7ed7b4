/*
 * A parameter control that lets the user choose which orders a function acts on: all of them, any
 * mix of symbol, order type and magic number, or one exact ticket. The constructor fills the two
 * combo boxes from the list builder, wires the click handlers and disables every value editor. It
 * then calls LoadData, which binds the function's parameters to the four public variables and
 * restores the ticks from the function's "checked" name-value pair. The click handlers keep "All"
 * and "Exact Ticket" apart from the other filters. Save writes the ticks back in the same
 * pipe-separated form and copies the chosen values into the bound variables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using talvaRel.BLL;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls
{
    public class cOrderSelection : cParameterBase
    {
        /// <summary>
        /// The function being edited. LoadData reads its Parameters, SetCheckBoxes reads its
        /// "checked" pair, and Save writes that pair back.
        /// </summary>
        private dtoFunction m_function;
        private IListBuilder m_listBuilder;

        /// <summary>
        /// LoadData binds these to the parameters named symbol, magic, ticket and type. Save reads
        /// the Value of all four whatever is ticked, so the function is expected to carry each of
        /// them.
        /// </summary>
        public dtoVariable Symbol;
        public dtoVariable MagicNumber;
        public dtoVariable Ticket;
        public dtoVariable OrderType;

        private System.ComponentModel.IContainer components;
        private Nevron.UI.WinForm.Controls.NGrouper nGrouper1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public Nevron.UI.WinForm.Controls.NCheckBox m_cbAccount;
        public Nevron.UI.WinForm.Controls.NCheckBox m_cbSymbol;
        public Nevron.UI.WinForm.Controls.NCheckBox m_cbMagic;
        public Nevron.UI.WinForm.Controls.NCheckBox m_cbTicket;
        public Nevron.UI.WinForm.Controls.NTextBox m_tbMagic;
        public Nevron.UI.WinForm.Controls.NTextBox m_tbTicket;
        public Nevron.UI.WinForm.Controls.NCheckBox m_cbOrderType;
        public Nevron.UI.WinForm.Controls.NComboBox m_cbOrderTypeValue;
        private Nevron.UI.WinForm.Controls.NComboBox m_cbSymbolValue;
        private cButtonRound m_btnMagic;
        private cButtonRound m_btnTicket;

        public cOrderSelection(dtoFunction function, IListBuilder listBuilder)
        {
            InitializeComponent();

            // The labels are run through _T here, replacing the plain texts the designer set.
            nGrouper1.HeaderItem.Text = _T("Order Selection");
            m_cbAccount.Text = _T("All");
            m_cbSymbol.Text = _T("Symbol");
            m_cbTicket.Text = _T("Exact Ticket");
            m_cbMagic.Text = _T("MagicNumber");
            m_cbOrderType.Text = _T("Order Type");
            m_btnMagic.Text = _T("Choose") + " ...";
            m_btnTicket.Text = _T("Choose") + " ...";

            m_function = function;
            m_listBuilder = listBuilder;

            m_cbAccount.Text = _T("All");

            // Controls - Magic
            m_tbMagic.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // Controls - Ticket
            m_tbTicket.Anchor = AnchorStyles.Left | AnchorStyles.Right;

            // Controls - Symbol
            Nevron.UI.WinForm.Controls.NListBoxItem item = null;
            // The symbol combo gets one trimmed item per entry. An initial selection is set only
            // when the builder returned a list.
            List<string> symbolItems = listBuilder.GetEnumerationByName("symbol");
            if (symbolItems != null)
            {
                foreach (string itemName in symbolItems)
                {
                    item = new Nevron.UI.WinForm.Controls.NListBoxItem(itemName.Trim());
                    m_cbSymbolValue.Items.Add(item);
                }
                m_cbSymbolValue.SelectedIndex = 0;
            }

            // The order-type combo lists the "tradeops" entries first and the "tradeops_user"
            // entries after them. The selection at index 0 is set whether or not either list was
            // returned.
            symbolItems = listBuilder.GetEnumerationByName("tradeops");
            if (symbolItems != null)
            {
                foreach (string itemName in symbolItems)
                {
                    item = new Nevron.UI.WinForm.Controls.NListBoxItem(itemName.Trim());
                    m_cbOrderTypeValue.Items.Add(item);
                }
            }

            symbolItems = listBuilder.GetEnumerationByName("tradeops_user");
            if (symbolItems != null)
            {
                foreach (string itemName in symbolItems)
                {
                    item = new Nevron.UI.WinForm.Controls.NListBoxItem(itemName.Trim());
                    m_cbOrderTypeValue.Items.Add(item);
                }
            }

            m_cbOrderTypeValue.SelectedIndex = 0;

            // Wire Methods
            this.m_cbAccount.Click += M_cbAccount_Click;
            this.m_cbSymbol.Click += M_cbSymbol_Click;
            this.m_cbOrderType.Click += M_cbOrderType_Click;
            this.m_cbMagic.Click += M_cbMagic_Click;
            this.m_cbTicket.Click += M_cbTicket_Click;
            this.m_btnMagic.Click += M_btnMagic_Click;
            this.m_btnTicket.Click += M_btnTicket_Click;

            // Disable values
            this.m_tbTicket.Enabled = false;
            this.m_btnTicket.Enabled = false;
            this.m_tbMagic.Enabled = false;
            this.m_btnMagic.Enabled = false;
            this.m_cbSymbolValue.Enabled = false;
            this.m_cbOrderTypeValue.Enabled = false;

            LoadData();
        }

        /// <summary>
        /// Ticking Exact Ticket clears every other box and disables its editors, so a ticket never
        /// combines with another filter. Unticking it only disables the ticket editors and leaves
        /// the other boxes unticked.
        /// </summary>
        private void M_cbTicket_Click(object sender, EventArgs e)
        {
            if (m_cbTicket.Checked)
            {
                this.m_cbSymbol.Checked = !m_cbTicket.Checked;
                this.m_cbSymbolValue.Enabled = !m_cbTicket.Checked;

                this.m_cbOrderType.Checked = !m_cbTicket.Checked;
                this.m_cbOrderTypeValue.Enabled = !m_cbTicket.Checked;

                this.m_cbMagic.Checked = !m_cbTicket.Checked;
                this.m_btnMagic.Enabled = !m_cbTicket.Checked;
                this.m_tbMagic.Enabled = !m_cbTicket.Checked;

                this.m_cbAccount.Checked = !m_cbTicket.Checked;
            }
            this.m_tbTicket.Enabled = this.m_cbTicket.Checked;
            this.m_btnTicket.Enabled = this.m_cbTicket.Checked;
        }

        /// <summary>
        /// Ticking MagicNumber clears All and Exact Ticket but keeps Symbol and Order Type, so
        /// magic can combine with them. Whichever way it is clicked, the magic editors follow the
        /// tick.
        /// </summary>
        private void M_cbMagic_Click(object sender, EventArgs e)
        {
            if (m_cbMagic.Checked)
            {
                this.m_cbAccount.Checked = !m_cbMagic.Checked;

                this.m_cbTicket.Checked = false;
                this.m_tbTicket.Enabled = false;
                this.m_btnTicket.Enabled = false;
            }
            this.m_tbMagic.Enabled = this.m_cbMagic.Checked;
            this.m_btnMagic.Enabled = this.m_cbMagic.Checked;
        }

        /// <summary>
        /// Every click clears All, including one that unticks, so unticking the last filter leaves
        /// no box ticked. Ticking also clears Exact Ticket and disables its editors.
        /// </summary>
        private void M_cbOrderType_Click(object sender, EventArgs e)
        {
            this.m_cbAccount.Checked = false;
            this.m_cbOrderTypeValue.Enabled = this.m_cbOrderType.Checked;
            if (m_cbOrderType.Checked)
            {
                this.m_cbTicket.Checked = false;
                this.m_tbTicket.Enabled = false;
                this.m_btnTicket.Enabled = false;
            }
        }

        /// <summary>
        /// Works the same way as the Order Type handler, but for the symbol combo.
        /// </summary>
        private void M_cbSymbol_Click(object sender, EventArgs e)
        {
            this.m_cbAccount.Checked = false;
            this.m_cbSymbolValue.Enabled = this.m_cbSymbol.Checked;
            if (m_cbSymbol.Checked)
            {
                this.m_cbTicket.Checked = false;
                this.m_tbTicket.Enabled = false;
                this.m_btnTicket.Enabled = false;
            }
        }

        /// <summary>
        /// Ticking All clears the four filters and disables all their editors. Unticking All
        /// changes nothing else.
        /// </summary>
        private void M_cbAccount_Click(object sender, EventArgs e)
        {
            if (m_cbAccount.Checked)
            {
                this.m_cbSymbol.Checked = false;
                this.m_cbOrderType.Checked = false;
                this.m_cbMagic.Checked = false;
                this.m_cbTicket.Checked = false;

                this.m_cbSymbolValue.Enabled = false;
                this.m_cbOrderTypeValue.Enabled = false;
                this.m_tbMagic.Enabled = false;
                this.m_btnMagic.Enabled = false;

                this.m_tbTicket.Enabled = false;
                this.m_btnTicket.Enabled = false;
            }
        }

        /// <summary>
        /// Opens the chooser with the lists for the Ticket variable's element, passing the current
        /// PName and PValue. On OK the chosen name goes into PValue and the ticket box. The next
        /// Save replaces PValue with the pipe-separated tick string, so only the text box keeps the
        /// choice.
        /// </summary>
        private void M_btnTicket_Click(object sender, EventArgs e)
        {
            var chooseForm = new form_Choose(m_listBuilder.GetChooseLists(Ticket.ElementGuid,""), this.PName, this.PValue);
            if (chooseForm.ShowDialog() == DialogResult.OK)
            {
                this.PValue = chooseForm.SelectedName;
                this.m_tbTicket.Text = chooseForm.SelectedName; 
            }

        }

        /// <summary>
        /// Works like the ticket chooser, using the MagicNumber variable's element and the magic
        /// text box.
        /// </summary>
        private void M_btnMagic_Click(object sender, EventArgs e)
        {
            var chooseForm = new form_Choose(m_listBuilder.GetChooseLists(MagicNumber.ElementGuid,""), this.PName, this.PValue);
            if (chooseForm.ShowDialog() == DialogResult.OK)
            {
                this.PValue = chooseForm.SelectedName;
                this.m_tbMagic.Text = chooseForm.SelectedName;
            }

        }

        public override string EnumName
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Parses a string such as "all:False|symbol:True|order:False|magic:False|ticket:False",
        /// splitting on '|' and then on ':'. An entry with fewer than two parts gets an empty name
        /// and falls through to the default case. The flag is set only when the second part is
        /// "true" in any case, which matches the "True" that bool.ToString writes in Save.
        /// </summary>
        private void SetCheckBoxes()
        {
            string checkedNvp = m_function.GetNvpValue("checked");
            if (!string.IsNullOrEmpty(checkedNvp))
            {
                var items = checkedNvp.Split('|');
                foreach (string item in items)
                {
                    var value = string.Empty;
                    var flag = false;
                    var nvp = item.Split(':');
                    if (nvp.Count() >= 2)
                    {
                        value = nvp[0];
                        if (nvp[1].ToLower() == "true") 
                            flag = true;
                    }

                    switch (value.ToLower())
                    {
                        case "symbol":
                            this.m_cbSymbol.Checked = flag;
                            this.m_cbSymbolValue.Enabled = flag;
                            if (m_cbSymbolValue.Enabled)
                            {
                                // When the box is enabled, the combo selects the index FindString
                                // returns for the stored symbol. Save copes with a negative index
                                // by keeping the old Symbol.Value.
                                m_cbSymbolValue.SelectedIndex = m_cbSymbolValue.FindString(Symbol.Value);
                            }
                            break;

                        case "magic":
                            this.m_cbMagic.Checked = flag;
                            this.m_tbMagic.Enabled = flag;
                            this.m_btnMagic.Enabled = flag;
                            if (m_tbMagic.Enabled)
                            {
                                this.m_tbMagic.Text = MagicNumber.Value;
                            }
                            break;

                        // The key here is "order", while LoadData binds OrderType from a parameter
                        // named "type".
                        case "order":
                            this.m_cbOrderType.Checked = flag;
                            this.m_cbOrderTypeValue.Enabled = flag;
                            if (m_cbOrderTypeValue.Enabled)
                            {
                                m_cbOrderTypeValue.SelectedIndex = m_cbOrderTypeValue.FindString(OrderType.Value);
                            }
                            break;

                        case "ticket":
                            this.m_cbTicket.Checked = flag;
                            this.m_tbTicket.Enabled = flag;
                            this.m_btnTicket.Enabled = flag;
                            if (m_tbTicket.Enabled)
                            {
                                this.m_tbTicket.Text = Ticket.Value;
                            }
                            break;

                        // Entries are applied in string order, and Save writes "all" first. This
                        // clearing therefore runs before the other four entries set their own
                        // boxes.
                        case "all":
                            this.m_cbAccount.Checked = flag;

                            // Check Logic
                            if (flag)
                            {
                                this.m_cbSymbol.Checked = false;
                                this.m_cbOrderType.Checked = false;
                                this.m_cbMagic.Checked = false;
                                this.m_cbTicket.Checked = false;
                                this.m_cbSymbolValue.Enabled = false;
                                this.m_cbOrderTypeValue.Enabled = false;
                                this.m_tbMagic.Enabled = false;
                                this.m_btnMagic.Enabled = false;
                                this.m_tbTicket.Enabled = false;
                                this.m_btnTicket.Enabled = false;
                            }
                            break;
                        default:
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Matches parameters by lowercased name. A later parameter with the same name replaces an
        /// earlier one. SetCheckBoxes must run after the binding, because it reads the bound
        /// variables' values.
        /// </summary>
        private void LoadData()
        {
            foreach (dtoVariable parameter in m_function.Parameters)
            {
                switch (parameter.Name.ToLower())
                {
                    case "symbol":
                        this.Symbol = parameter;
                        break;
                    case "magic":
                        this.MagicNumber = parameter;
                        break;
                    case "type":
                        this.OrderType = parameter;
                        break;
                    case "ticket":
                        this.Ticket = parameter;
                        break;
                }
            }

            SetCheckBoxes();
        }

        public dtoFunction Function
        {
            get
            {
                return m_function;
            }
        }

        /// <summary>
        /// Point always reads false, and its setter ignores any value.
        /// </summary>
        public override bool Point
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// The ticket text box is the control exposed as this parameter's value box.
        /// </summary>
        public override Control ValueTextBox
        {
            get
            {
                return m_tbTicket;
            }
        }

        /// <summary>
        /// Builds the tick string in the format SetCheckBoxes parses. For example, only Symbol
        /// ticked gives "all:False|symbol:True|order:False|magic:False|ticket:False", which is
        /// stored as the "checked" pair.
        /// </summary>
        public override void Save()
        {
            this.PValue = "all:" + this.m_cbAccount.Checked.ToString() + "|";
            this.PValue += "symbol:" + this.m_cbSymbol.Checked.ToString() + "|";
            this.PValue += "order:" + this.m_cbOrderType.Checked.ToString() + "|";
            this.PValue += "magic:" + this.m_cbMagic.Checked.ToString() + "|";
            this.PValue += "ticket:" + this.m_cbTicket.Checked.ToString();
            this.m_function.AddNvp("checked",this.PValue);
            // The stored symbol is the trimmed text of the selected item, and stays as it was when
            // no item is selected.
            Symbol.Value = this.m_cbSymbol.Checked ? (m_cbSymbolValue.SelectedIndex >= 0 ? m_cbSymbolValue.Items[m_cbSymbolValue.SelectedIndex].Text.Trim() : Symbol.Value) : "";
            // Stores the trimmed text of the selected order type, or keeps the old value when
            // nothing is selected. An unticked order type stores "-1", whereas an unticked symbol
            // stores "".
            OrderType.Value = this.m_cbOrderType.Checked ? (m_cbOrderTypeValue.SelectedIndex >= 0 ? m_cbOrderTypeValue.Items[m_cbOrderTypeValue.SelectedIndex].Text.Trim() : OrderType.Value) : "-1";
            // Magic and ticket store their text box contents, trimmed, as typed or chosen. When
            // unticked they store "-1".
            MagicNumber.Value = this.m_cbMagic.Checked ? m_tbMagic.Text.Trim() : "-1";
            this.Ticket.Value = this.m_cbTicket.Checked ? m_tbTicket.Text.Trim() : "-1";
        }

        /// <summary>
        /// The setter ignores the value, so this control has no read-only mode.
        /// </summary>
        public override bool ReadOnly
        {
            set 
            {
            }
        }

        public override string PType { get; set; }

        public override string PDataType { get; set; }

        /// <summary>
        /// Always reads "orderselection", which is also the name handed to the choose dialogs. The
        /// setter discards any value.
        /// </summary>
        public override string PName
        {
            get
            {
                return "orderselection";  
            }
            set
            {
            }
        }
        public override string PValue { get; set; }

        public override string PDefaultValue { get; set; }

        public override string PCategory
        {
            get
            {
                return "parameter";
            }
        }

        public override  bool IsParm { get { return true; } }

        /// <summary>
        /// Disposes the designer's component container, if one was created, before the base
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a grouper holding a five-column, seven-row table. Rows 1 to 5 hold the All,
        /// Symbol, Order Type, MagicNumber and Exact Ticket boxes in column 0, the value editors in
        /// column 2, and the Choose buttons for magic and ticket in column 4. The thin first and
        /// last rows act as padding. The constructor overwrites the texts set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.nGrouper1 = new Nevron.UI.WinForm.Controls.NGrouper();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_cbAccount = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.m_cbSymbol = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.m_cbTicket = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.m_tbTicket = new Nevron.UI.WinForm.Controls.NTextBox();
            this.m_cbMagic = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.m_tbMagic = new Nevron.UI.WinForm.Controls.NTextBox();
            this.m_cbOrderType = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.m_cbOrderTypeValue = new Nevron.UI.WinForm.Controls.NComboBox();
            this.m_cbSymbolValue = new Nevron.UI.WinForm.Controls.NComboBox();
            this.m_btnMagic = new cButtonRound();
            this.m_btnTicket = new cButtonRound();
            ((System.ComponentModel.ISupportInitialize)(this.nGrouper1)).BeginInit();
            this.nGrouper1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnMagic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnTicket)).BeginInit();
            this.SuspendLayout();
            // 
            // nGrouper1
            // 
            this.nGrouper1.Controls.Add(this.tableLayoutPanel1);
            this.nGrouper1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nGrouper1.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nGrouper1.FooterItem.Text = "";
            this.nGrouper1.HeaderItem.Text = "Order Selection";
            this.nGrouper1.HeaderStrokeInfo.Rounding = 5;
            this.nGrouper1.Location = new System.Drawing.Point(0, 0);
            this.nGrouper1.Name = "nGrouper1";
            this.nGrouper1.Size = new System.Drawing.Size(667, 238);
            this.nGrouper1.StrokeInfo.Rounding = 5;
            this.nGrouper1.TabIndex = 0;
            this.nGrouper1.Text = "nGrouper1";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.Controls.Add(this.m_tbMagic, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_cbOrderTypeValue, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_cbSymbolValue, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_tbTicket, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_cbAccount, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_cbSymbol, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_cbOrderType, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_cbMagic, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_cbTicket, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_btnMagic, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_btnTicket, 4, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0.5988024F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.76048F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.76048F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.76048F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.76048F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 19.76048F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 0.5988024F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(656, 206);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_cbAccount
            // 
            this.m_cbAccount.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_cbAccount.AutoSize = true;
            this.m_cbAccount.ButtonProperties.BorderOffset = 2;
            this.m_cbAccount.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cbAccount.Location = new System.Drawing.Point(156, 12);
            this.m_cbAccount.Name = "m_cbAccount";
            this.m_cbAccount.Size = new System.Drawing.Size(37, 17);
            this.m_cbAccount.TabIndex = 0;
            this.m_cbAccount.Text = "All";
            // 
            // m_cbSymbol
            // 
            this.m_cbSymbol.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_cbSymbol.AutoSize = true;
            this.m_cbSymbol.ButtonProperties.BorderOffset = 2;
            this.m_cbSymbol.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cbSymbol.Location = new System.Drawing.Point(133, 52);
            this.m_cbSymbol.Name = "m_cbSymbol";
            this.m_cbSymbol.Size = new System.Drawing.Size(60, 17);
            this.m_cbSymbol.TabIndex = 1;
            this.m_cbSymbol.Text = "Symbol";
            // 
            // m_cbTicket
            // 
            this.m_cbTicket.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_cbTicket.AutoSize = true;
            this.m_cbTicket.ButtonProperties.BorderOffset = 2;
            this.m_cbTicket.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cbTicket.Location = new System.Drawing.Point(107, 172);
            this.m_cbTicket.Name = "m_cbTicket";
            this.m_cbTicket.Size = new System.Drawing.Size(86, 17);
            this.m_cbTicket.TabIndex = 3;
            this.m_cbTicket.Text = "Exact Ticket";
            // 
            // m_tbTicket
            // 
            this.m_tbTicket.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_tbTicket.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_tbTicket.Location = new System.Drawing.Point(264, 170);
            this.m_tbTicket.Name = "m_tbTicket";
            this.m_tbTicket.Size = new System.Drawing.Size(125, 21);
            this.m_tbTicket.TabIndex = 5;
            this.m_tbTicket.Text = "0";
            // 
            // m_cbMagic
            // 
            this.m_cbMagic.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_cbMagic.AutoSize = true;
            this.m_cbMagic.ButtonProperties.BorderOffset = 2;
            this.m_cbMagic.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cbMagic.Location = new System.Drawing.Point(101, 132);
            this.m_cbMagic.Name = "m_cbMagic";
            this.m_cbMagic.Size = new System.Drawing.Size(92, 17);
            this.m_cbMagic.TabIndex = 2;
            this.m_cbMagic.Text = "MagicNumber";
            // 
            // m_tbMagic
            // 
            this.m_tbMagic.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_tbMagic.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_tbMagic.Location = new System.Drawing.Point(264, 130);
            this.m_tbMagic.Name = "m_tbMagic";
            this.m_tbMagic.Size = new System.Drawing.Size(125, 21);
            this.m_tbMagic.TabIndex = 4;
            this.m_tbMagic.Text = "0";
            // 
            // m_cbOrderType
            // 
            this.m_cbOrderType.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_cbOrderType.AutoSize = true;
            this.m_cbOrderType.ButtonProperties.BorderOffset = 2;
            this.m_cbOrderType.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_cbOrderType.Location = new System.Drawing.Point(114, 92);
            this.m_cbOrderType.Name = "m_cbOrderType";
            this.m_cbOrderType.Size = new System.Drawing.Size(79, 17);
            this.m_cbOrderType.TabIndex = 8;
            this.m_cbOrderType.Text = "Order Type";
            // 
            // m_cbOrderTypeValue
            // 
            this.m_cbOrderTypeValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_cbOrderTypeValue.ListProperties.ColumnOnLeft = false;
            this.m_cbOrderTypeValue.Location = new System.Drawing.Point(264, 90);
            this.m_cbOrderTypeValue.Name = "m_cbOrderTypeValue";
            this.m_cbOrderTypeValue.Size = new System.Drawing.Size(125, 22);
            this.m_cbOrderTypeValue.TabIndex = 9;
            this.m_cbOrderTypeValue.Text = "nComboBox1";
            // 
            // m_cbSymbolValue
            // 
            this.m_cbSymbolValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_cbSymbolValue.ListProperties.ColumnOnLeft = false;
            this.m_cbSymbolValue.Location = new System.Drawing.Point(264, 50);
            this.m_cbSymbolValue.Name = "m_cbSymbolValue";
            this.m_cbSymbolValue.Size = new System.Drawing.Size(125, 22);
            this.m_cbSymbolValue.TabIndex = 10;
            this.m_cbSymbolValue.Text = "nComboBox1";
            // 
            // m_btnMagic
            // 
            this.m_btnMagic.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_btnMagic.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnMagic.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnMagic.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.DiagonalUp;
            this.m_btnMagic.Location = new System.Drawing.Point(460, 126);
            this.m_btnMagic.Name = "m_btnMagic";
            this.m_btnMagic.Size = new System.Drawing.Size(100, 30);
            this.m_btnMagic.StrokeInfo.Rounding = 2;
            this.m_btnMagic.TabIndex = 11;
            this.m_btnMagic.Text = "Choose ...";
            // 
            // m_btnTicket
            // 
            this.m_btnTicket.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_btnTicket.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnTicket.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnTicket.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.DiagonalUp;
            this.m_btnTicket.Location = new System.Drawing.Point(460, 166);
            this.m_btnTicket.Name = "m_btnTicket";
            this.m_btnTicket.Size = new System.Drawing.Size(100, 30);
            this.m_btnTicket.StrokeInfo.Rounding = 2;
            this.m_btnTicket.TabIndex = 12;
            this.m_btnTicket.Text = "Choose ...";
            // 
            // cOrderSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.nGrouper1);
            this.Name = "cParameterTicket";
            this.Size = new System.Drawing.Size(667, 238);
            ((System.ComponentModel.ISupportInitialize)(this.nGrouper1)).EndInit();
            this.nGrouper1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnMagic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnTicket)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
