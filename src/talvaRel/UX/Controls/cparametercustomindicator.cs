/*
 * Builds a WinForms panel for editing one custom indicator input parameter (a dtoVariable) and
 * moves it between two layouts that share the same table cells. The Lock setter places either an
 * editing layout (name box, type combo, List button, Add/Remove links, salmon background) or a
 * locked layout (name label, value combo, Choose button, add-parameter link). The Edit/Lock radio
 * buttons drive that swap. The P* properties read whichever controls hold the current values, and
 * Save writes the lock state, name and type back to the variable. Add and Remove ask the parent
 * cFunctionConfigure to insert or remove at this panel's index, and list dialogs go through
 * IListBuilder. The type combo must be filled before Lock first runs, because the setter indexes
 * its items.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using talvaRel.BLL;
using talvaRel.BLL.Enum;
using Nevron.UI.WinForm.Controls;
namespace talvaRel.UX.Controls
{
    /// <summary>
    /// Basic user control for editing a parameter.  It also manages how a parameter can be deleted or added.
    /// </summary>
    public class cParameterCustomIndicator : cParameterBase
    {
        /// <summary>
        /// The variable being edited; Save, PValue and the list dialogs read and write it directly.
        /// </summary>
        talvaRel.BLL.dtoVariable m_parameter;
        IListBuilder m_listBuilder;
        cFunctionConfigure m_parent = null;
        /// <summary>
        /// The variable's name at construction; the name box uses it as grey italic placeholder
        /// text.
        /// </summary>
        string m_text = "";
        string m_command=string.Empty;
        /// <summary>
        /// This panel's position in the parent's parameter list; Add inserts at m_index + 1 and
        /// Remove removes at m_index.
        /// </summary>
        int m_index=-1;
        /// <summary>
        /// Captured after InitializeComponent so the locked layout can restore the background that
        /// the editing layout replaces with salmon.
        /// </summary>
        Color m_saveBackgroundColor;
        bool m_showRemove =true;
        Color m_fontColor;
        /// <summary>
        /// Grey used for the placeholder text; m_fontColor holds the box's own colour for real
        /// input.
        /// </summary>
        Color m_saveColor;
        Font m_italicFont;
        Font m_normalFont;
        /// <summary>
        /// Re-entrancy guard for m_tbName_TextChanged, which sets the Text of the same box it
        /// listens to.
        /// </summary>
        bool m_text_changing = false;
        /// <summary>
        /// In admin mode the default value box takes the place of the Add link, and the type,
        /// Choose and link controls are disabled or hidden.
        /// </summary>
        bool m_admin = false;

        /// <summary>
        /// These four are created in InitControls, not InitializeComponent, and sit in no table
        /// until the Lock setter places them.
        /// </summary>
        private NRichTextLabel m_lblName;
        private NComboBox m_cbValue;
        private System.Windows.Forms.Button m_btnChoose;
        private System.Windows.Forms.LinkLabel m_linkAddParameter;
        private NTextBox m_tbDefaultValue;

        private System.ComponentModel.IContainer components = null;
        private NGrouper m_grouper;
        private System.Windows.Forms.TableLayoutPanel m_table;
        private NComboBox m_cbType;
        private System.Windows.Forms.ErrorProvider m_error;
        private System.Windows.Forms.Label m_lblError;
        private System.Windows.Forms.Button m_btnList;
        private NTextBox m_tbName;
        private System.Windows.Forms.ToolTip m_tooltip;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private NRadioButton m_rbEdit;
        private NRadioButton m_rbLock;
        private System.Windows.Forms.TableLayoutPanel m_tableLink;
        private System.Windows.Forms.LinkLabel m_llAdd;
        private System.Windows.Forms.LinkLabel m_llRemove;

        public cParameterCustomIndicator(talvaRel.BLL.dtoVariable variable, IListBuilder listBuilder, 
            int index, bool showRemove = true, bool admin=false)
        {
            InitializeComponent();
            InitControls();

            m_admin = admin;
            m_rbLock.Text = _T("Lock");
            m_rbEdit.Text = _T("Edit");
            m_rbLock.Checked = false;
            m_rbEdit.Checked = true;
            m_llAdd.Text = _T("Add");
            m_llRemove.Text = _T("Remove");

            // A variable named "ci_mode_parameter" is renamed "mode" and marked locked, and it
            // gets no Add or Remove. Forcing showRemove false makes the later visibility step hide
            // Remove too.
            if(variable.Name == "ci_mode_parameter")
            {
                variable.Name = "mode";
                variable.AddNvp("locked", "true");
                m_llAdd.Visible = false;
                m_llRemove.Visible = false;
                showRemove = false;
            }
            m_parameter = variable;
            m_listBuilder = listBuilder;
            m_index = index;
            m_showRemove = showRemove;
            m_llRemove.Visible = m_showRemove;
            m_lblError.Text = string.Empty;

            m_saveBackgroundColor = this.BackColor;
            // m_text is taken after the rename above, so the placeholder shows "mode" for that
            // special variable.
            m_text = variable.Name;
            m_normalFont = new Font(m_tbName.Font, FontStyle.Regular);
            m_italicFont = new Font(m_tbName.Font, FontStyle.Italic);
            m_saveColor = Color.LightGray;
            m_fontColor = m_tbName.ForeColor;

            // The header text seeds PType, which reads it back from the grouper.
            m_grouper.HeaderItem.ImageList = Globals.Images.Get(new[] { "setup" });
            m_grouper.HeaderItem.ImageIndex = 0;
            m_grouper.HeaderItem.Text = variable.Value;

            // The variable's own type is selected; one the list does not name selects None, so the
            // Lock setter always has a valid item.
            m_cbType.FillFromEnum(typeof(ParamterDataType));
            PDataType = variable.DataType;

            m_tooltip.SetToolTip(this.Button, _T("Click to create a selection list for this parameter"));
            m_tooltip.SetToolTip(this.m_tbName, _T("Enter the name of this parameter"));
            m_tooltip.SetToolTip(this.m_cbType, _T("Select the data type of this parameter"));
            m_tooltip.SetToolTip(this.m_llAdd, _T("Click to add a new input parameter to the Custom Indicator"));
            m_tooltip.SetToolTip(this.m_llRemove, _T("Click to remove an input parameter from the Custom Indicator"));
            m_tooltip.SetToolTip(this.m_rbLock, _T("Lock the parameter to prevent further editing"));
            m_tooltip.SetToolTip(this.m_rbEdit, _T("Unlock parameter to edit"));

            // A null or empty list name shows as "NONE" in the label tooltip.
            string listName = string.IsNullOrEmpty(m_parameter.EnumName) ? _T("NONE") : m_parameter.EnumName;
            m_tooltip.SetToolTip(this.m_lblName, _T("List") + ": " + listName);
            // Set before the TextChanged handler is attached, so the handler does not restyle or
            // strip this initial text.
            m_tbName.Text = m_text;
            m_tbName.Font = m_italicFont;
            m_tbName.ForeColor = m_saveColor;

            // m_tbDefaultValue holds the value PDefaultValue reads and writes; only admin panels
            // show it, through the Lock setter.
            this.m_tbDefaultValue = new Nevron.UI.WinForm.Controls.NTextBox();
            this.m_tbDefaultValue.Size = new System.Drawing.Size(100, 30);
            this.m_tooltip.SetToolTip(this.m_tbDefaultValue, "Set a Default Value");
            this.m_tbDefaultValue.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_tbDefaultValue.Text = m_parameter.DefaultValue;
            // Admin panels show the name in a disabled box. The handler is called directly because
            // CheckedChanged is not wired yet; with Lock checked it passes false to Lock, giving
            // the locked layout.
            if (admin)
            {
                this.ValueTextBox.Text = variable.Name;
                this.ValueTextBox.Enabled = false;
                m_cbType.SelectedIndex = m_cbType.FindStringExact(Utils.GetParameterDataType(variable.DataType).ToString());
                m_rbLock.Checked = true;
                m_cbLock_CheckedChanged(null, null);
            }

            // Handlers are attached only after the initial text and admin layout are in place, so
            // none of the setup above raises them.
            m_tbName.TextChanged += new EventHandler(m_tbName_TextChanged);
            m_tbName.MouseClick += new MouseEventHandler(m_tbName_MouseClick);
            this.Button.Click += new EventHandler(this.Button_Click);
            this.m_btnList.Click += new EventHandler(this.ListButton_Click);
            this.m_llRemove.Click += new EventHandler(m_llRemove_Click);
            this.m_llAdd.Click += new EventHandler(m_llAdd_Click);
            this.m_rbLock.CheckedChanged += new EventHandler(m_cbLock_CheckedChanged);
            this.m_linkAddParameter.Click += new System.EventHandler(this.m_linkAddParameter_Click);
            this.m_btnChoose.Click += new EventHandler(this.ChooseButton_Click);

            //init the lock control
            this.Lock = true;
            m_rbLock.Checked = (m_parameter.GetNvpValue("locked").ToLower() == "true" ? true : false);
            // Checked may already be true here, in which case no event fires; the direct call
            // makes sure admin panels still end in the locked layout.
            if (admin)
            {
                m_rbLock.Checked = true;
                m_cbLock_CheckedChanged(null, null);
            }
        }

        public override string EnumName
        {
            get { return this.m_parameter.EnumName; }
        }

        /// <summary>
        /// Always false; assignments are ignored.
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
        /// Returns the name box, which the admin constructor path fills and disables.
        /// </summary>
        public override System.Windows.Forms.Control ValueTextBox
        {
            get
            {
                return this.m_tbName;
            }
        }

        /// <summary>
        /// The inner edit control of the value combo, not the combo itself.
        /// </summary>
        public System.Windows.Forms.Control CBValue
        {
            get
            {
                return this.m_cbValue.EditControl;
            }
        }

        public System.Windows.Forms.Control CBType
        {
            get
            {
                return this.m_cbType.EditControl;
            }
        }
        /// <summary>
        /// Does nothing until ParentControl is set; otherwise asks the parent to insert a copy of
        /// this variable directly after this panel.
        /// </summary>
        void m_llAdd_Click(object sender, System.EventArgs e)
        {
            if (m_parent != null)
            {
                //this clone is to get a new guid
                m_parent.InsertParameter(this.m_parameter.Clone(""), m_index + 1);
            }
        }
        /// <summary>
        /// Does nothing until ParentControl is set; the stored index is passed as is.
        /// </summary>
        void m_llRemove_Click(object sender, System.EventArgs e)
        {
            if (m_parent != null)
            {
                m_parent.RemoveParameter(m_index);
            }
        }
        /// <summary>
        /// Creates the controls used only by the locked layout; the Lock setter swaps them into the
        /// tables.
        /// </summary>
        void InitControls()
        {
            this.m_cbValue = new NComboBox();
            this.m_lblName = new NRichTextLabel();
            this.m_btnChoose = new System.Windows.Forms.Button();
            this.m_linkAddParameter = new System.Windows.Forms.LinkLabel();
            // 
            // m_cbValue
            // 
            this.m_cbValue.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.m_cbValue.Editable = true;
            this.m_cbValue.Name = "m_cbValue";
            this.m_cbValue.Size = new System.Drawing.Size(200, 22);
            this.m_cbValue.TabIndex = 0;
            this.m_cbValue.Text = "type";
            // 
            // m_lblName
            // 
            this.m_lblName.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Right));
            this.m_lblName.BackColor = System.Drawing.Color.Transparent;
            this.m_lblName.DecoratorInfo.FillInfo.Color = System.Drawing.Color.Transparent;
            this.m_lblName.DecoratorInfo.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.SolidColor;
            this.m_lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblName.Item.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.m_lblName.Item.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 11F);
            this.m_lblName.Item.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_lblName.Location = new System.Drawing.Point(5, 17);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.ShadowInfo.Draw = false;
            this.m_lblName.Size = new System.Drawing.Size(139, 17);
            this.m_lblName.StrokeInfo.Color = System.Drawing.Color.Transparent;
            this.m_lblName.StrokeInfo.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.SolidColor;
            this.m_lblName.TabIndex = 1;
            this.m_lblName.Text = _T("parameter type");
            // 
            // m_btnChoose
            // 
            this.m_btnChoose.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.m_btnChoose.Name = "m_btnChoose";
            this.m_btnChoose.Size = new System.Drawing.Size(75, 23);
            this.m_btnChoose.TabIndex = 2;
            this.m_btnChoose.Text = _T("Choose") + " ...";
            this.m_btnChoose.UseVisualStyleBackColor = true;
            // 
            // m_linkAddParameter
            // 
            this.m_linkAddParameter.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            this.m_linkAddParameter.AutoSize = true;
            this.m_linkAddParameter.Location = new System.Drawing.Point(469, 12);
            this.m_linkAddParameter.Name = "m_linkAddParameter";
            this.m_linkAddParameter.Size = new System.Drawing.Size(56, 26);
            this.m_linkAddParameter.TabIndex = 3;
            this.m_linkAddParameter.TabStop = true;
            this.m_linkAddParameter.Text = _T("Add Input Parameter");
        }

        /// <summary>
        /// Must be set for Add and Remove to act. Button_Click reads its FunctionName when the
        /// variable has no list name.
        /// </summary>
        public cFunctionConfigure ParentControl
        {
            get { return m_parent; }
            set { m_parent = value; }
        }
        /// <summary>
        /// Inverts the radio: a checked Lock radio passes false, selecting the locked layout.
        /// </summary>
        private void m_cbLock_CheckedChanged(object sender, EventArgs e)
        {
            this.Lock = !m_rbLock.Checked;
        }

        /// <summary>
        /// True places the editing controls and false places the locked ones. Each call removes the
        /// other layout's controls from the same cells and adds its own, so calls may repeat in
        /// either order.
        /// </summary>
        bool Lock
        {
            set
            {
                // The control for the link table's first cell: the Add link normally, or the
                // default value box in admin mode.
                Control banchor = this.m_llAdd;
                if (m_admin)
                {
                    banchor = this.m_tbDefaultValue;
                    this.m_btnChoose.Enabled = false;
                    this.m_cbType.Enabled = false;
                    this.m_llRemove.Visible = false;
                    this.m_llAdd.Visible = false;
                    this.m_linkAddParameter.Visible = false;
                }
                if (value)
                {
                    this.BackColor = Color.LightSalmon;
                    // With no selection (-1) the first item is used; the combo must already hold
                    // items or the indexer throws.
                    int i = m_cbType.SelectedIndex < 0 ? 0 : m_cbType.SelectedIndex;
                    string s = m_cbType.Items[i].ToString().Trim();
                    m_lblName.Text = m_tbName.Text.Trim();
                    // A fresh ImageList holding the type's image is built on every call and set on
                    // the name label.
                    ImageList list = new ImageList();
                    list.Images.Add(Globals.Images.Get(s));
                    m_lblName.Item.ImageList = list;
                    m_lblName.Item.ImageIndex = 0;

                    // Each pair swaps one cell: name label to name box in column 0, value combo to
                    // type combo in column 1, Choose to List in column 2.
                    m_table.Controls.Remove(m_lblName);
                    m_table.Controls.Add(m_tbName, 0, 0);

                    m_table.Controls.Remove(m_cbValue);
                    m_table.Controls.Add(m_cbType, 1, 0);

                    m_table.Controls.Remove(m_btnChoose);
                    m_table.Controls.Add(m_btnList, 2, 0);

                    m_tableLink.Controls.Remove(m_linkAddParameter);
                    m_tableLink.Controls.Add(banchor);

                    // Non-admin panels get Remove under Add. Admin panels have no Remove, so the
                    // default value box spans both rows.
                    if (!m_admin)
                    {
                        m_tableLink.Controls.Add(m_llRemove, 0, 1);
                    }
                    else
                    {
                        m_tableLink.SetRowSpan(banchor, 2);
                    }
                    // Undoes the admin disabling done at the top of the setter, so the editing
                    // layout keeps type, Choose and default value usable.
                    if (m_admin)
                    {
                        this.m_btnChoose.Enabled = true;
                        this.m_cbType.Enabled = true;
                        this.m_tbDefaultValue.Enabled = true;
                    }
                        
                }
                else
                {
                    this.BackColor = m_saveBackgroundColor;
                    // Same label and image refresh as in the editing branch, so the label shows
                    // the trimmed name and the type's image.
                    int i = m_cbType.SelectedIndex < 0 ? 0 : m_cbType.SelectedIndex;
                    string s = m_cbType.Items[i].ToString().Trim();
                    m_lblName.Text = m_tbName.Text.Trim();
                    ImageList list = new ImageList();
                    list.Images.Add(Globals.Images.Get(s));
                    m_lblName.Item.ImageList = list;
                    m_lblName.Item.ImageIndex = 0;

                    m_table.Controls.Remove(m_tbName);
                    m_table.Controls.Add(m_lblName, 0, 0);

                    m_table.Controls.Remove(m_cbType);
                    m_table.Controls.Add(m_cbValue, 1, 0);

                    // Seeds the value combo with the selected type's text. PValue returns this
                    // text in the locked layout until Choose or a new list replaces it.
                    m_cbValue.Text = s;

                    m_table.Controls.Remove(m_btnList);
                    m_table.Controls.Add(m_btnChoose, 2, 0);


                    // Non-admin panels drop the Add link. Admin panels keep the default value box
                    // visible but disabled.
                    if (!m_admin)
                    {
                        m_tableLink.Controls.Remove(banchor);
                    }
                    else
                    {
                        banchor.Enabled = false;

                    }
                    // The add-parameter link fills the link table over both rows in place of
                    // Remove.
                    m_tableLink.Controls.Remove(m_llRemove);
                    m_tableLink.Controls.Add(m_linkAddParameter, 0, 0);
                    m_tableLink.SetRowSpan(m_linkAddParameter, 2);
                    // Reapplies the admin restrictions that the editing branch lifts.
                    if (m_admin)
                    {
                        this.m_btnChoose.Enabled = false;
                        this.m_cbType.Enabled = false;
                        this.m_llRemove.Visible = false;
                        this.m_llAdd.Visible = false;
                        this.m_linkAddParameter.Visible = false;
                    }
                }

            }
        }

        /// <summary>
        /// When the box still shows only the placeholder, the caret moves to its start. The first
        /// typed character then lands before it, and TextChanged strips the placeholder.
        /// </summary>
        private void m_tbName_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_tbName.SelectionStart > 0 && m_tbName.Text.Trim() == this.m_text)
            {
                this.m_tbName.SelectionStart = 0;
            }

        }
        /// <summary>
        /// Emulates placeholder text: typing next to the placeholder removes it, and clearing the
        /// box restores it in grey italics.
        /// </summary>
        private void m_tbName_TextChanged(object sender, EventArgs e)
        {
            //This Method is somewhat necessary in order to place clear, not annoying, text in the Name TextBox in the Screen.
            try
            {
                if (m_text_changing == true)
                {
                    return;
                }

                m_text_changing = true;
                //So let's say for example's sake, that m_text = "Name", which it is in this case
                //The Text Box should display "Name" by default, in Italics, and in Grey
                //Then when the user clicks on the TextBox, the SelectionStart be set to 0, so they see "|Name"
                //Then the user starts typing, and in this event a character has been inputed, but it's at "|Name"
                //So the Name textbox reads something that starts with "Name", and we want to remove that by setting the Text without "Name"
                //And we want to have the Selection Start at 1, since the user should be typing in front of "Name", and that's where Index 1 is
                if ((m_tbName.Text.StartsWith(m_text)) || (m_tbName.Text.EndsWith(m_text)))
                {
                    // Only a single character added to the placeholder triggers this. For example,
                    // with placeholder "mode", typing x at the end gives "modex", whose length is
                    // 5 = 4 + 1, so Replace leaves "x". Replace removes every occurrence of the
                    // placeholder.
                    if (m_tbName.Text.Length == (m_text.Length + 1))
                    {
                        m_tbName.Text = m_tbName.Text.Replace(m_text, "");
                        m_tbName.SelectionStart = 1;
                    }
                }

                //Since we're not using the DefaultText field, we'll need to set the Font, Color, and Selection Manually when the user has no text in the box
                //We'll still do the Italics and the grey to differentiate between user input and the default field TextChanged
                if (m_tbName.Text.Length == 0)
                {
                    m_tbName.Text = m_text;
                    m_tbName.Font = m_italicFont;
                    m_tbName.ForeColor = m_saveColor;
                    m_tbName.SelectionStart = 0;
                }
                else
                {
                    m_tbName.Font = m_normalFont;
                    m_tbName.ForeColor = m_fontColor;
                }

                return;
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the finally block still releases the guard.
                Globals.Message.Log(ex);
            }
            finally
            {
                m_text_changing = false;
            }
        }
        /// <summary>
        /// Attached to m_btnList through the Button property. Opens the list dialog under the
        /// variable's list name, or "FunctionName.parameterName" when it has none.
        /// </summary>
        public void Button_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor saveCursor = Cursor.Current;
                // The wait cursor covers only the dialog's construction and is restored before it
                // is shown.
                Cursor.Current = Cursors.WaitCursor;
                Forms.form_SelectEnum dlg = new Forms.form_SelectEnum(
                    !string.IsNullOrEmpty(m_parameter.EnumName)?m_parameter.EnumName:ParentControl.FunctionName + "." + m_parameter.Name 
                    ,this.m_listBuilder);

                Cursor.Current = saveCursor;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    string listName = dlg.EnumName;
                    m_tooltip.SetToolTip(this.m_lblName, _T("List") + ": " + listName);

                    string enumType = this.m_listBuilder.GetEnumerationType(dlg.EnumName);
                    // Lists of types other than "user" or "none" are only named. The value combo
                    // is not refilled; the default value becomes the list's first entry, or is
                    // left as is when the list is empty.
                    if (enumType != "user" 
                        && enumType != "none")
                    {
                        //we are dealing with a system enum or grouped e.g. tables.column. 
                        //we will not display the options however.
                        m_parameter.EnumName = dlg.EnumName;

                        //we need to change the setting to the first item.  We don't need to display, because no user-control.
                        List<string> enums = m_listBuilder.GetEnumerationByName(dlg.EnumName);
                        if(enums.Count>0)
                        {
                            this.PDefaultValue = enums[0].Trim();
                        }
                        return;
                    }
                    //else : dealing with user-defined list
                    if (dlg.NewList != null)
                    {
                        this.m_listBuilder.Save(dlg.NewList);
                        m_parameter.EnumName = dlg.EnumName;
                        this.m_cbValue.Items.Clear();
                        foreach (dtoChooseItem item in dlg.NewList)
                        {
                            this.m_cbValue.Items.Add(item.Name);
                        }
                        this.m_cbValue.SelectedIndex = 0;
                    }

                }
                dlg.Dispose();
            }
            catch (Exception err)
            {
                // Exceptions anywhere in the dialog flow, including its construction, are logged.
                Globals.Message.Log(err);
            }
        }

        /// <summary>
        /// Offers the choose lists for this variable's element guid, starting from the current name
        /// and value, and stores the picked name as the value.
        /// </summary>
        private void ChooseButton_Click(object sender, EventArgs e)
        {
            try
            {
                Forms.form_Choose dlg = new Forms.form_Choose(this.m_listBuilder.GetChooseLists(m_parameter.ElementGuid, ""), this.PName, this.PValue);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    this.PValue = dlg.SelectedName;
                }
            }
            catch (Exception err)
            {
                Globals.Message.Log(err);
            }
        }
        /// <summary>
        /// Exposes the List button; the constructor wires both Button_Click and the empty
        /// ListButton_Click to it.
        /// </summary>
        public Button Button
        {
            get
            {
                return this.m_btnList;
            }
        }
        /// <summary>
        /// Passes the edited variable to createExtern.
        /// </summary>
        private void m_linkAddParameter_Click(object sender, EventArgs e)
        {
            createExtern(this.m_parameter);
        }
        void ListButton_Click(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Shows the message in the error label and as an ErrorProvider icon next to the type
        /// combo; an empty string clears the icon.
        /// </summary>
        public void SetError(string message)
        {
            m_lblError.Text = message;
            this.m_error.SetError(m_cbType, message);
        }

        /// <summary>
        /// Disabling m_table also disables everything placed in it, including the link table and
        /// the Edit/Lock radios.
        /// </summary>
        public override bool ReadOnly
        {
            set
            {
                this.m_grouper.Enabled = !value;
                this.m_table.Enabled = !value;
                this.m_cbType.Enabled = !value;
                this.m_lblError.Enabled = !value;
                this.m_btnList.Enabled = !value;
                this.m_llAdd.Enabled =!value;
                this.m_llRemove.Enabled = !value;
            }
        }

        /// <summary>
        /// The grouper header text, which starts as the variable's Value.
        /// </summary>
        public override string PType
        {
            get
            {
                return this.m_grouper.HeaderItem.Text;
            }
            set
            {
                this.m_grouper.HeaderItem.Text = value;
            }
        }

        /// <summary>
        /// The chosen type in the spelling Utils.GetParameterDataType reads, e.g. Integer gives
        /// "int"; None keeps the variable's own type.
        /// </summary>
        public override string PDataType
        {
            get
            {
                // The selected index is cast directly to ParamterDataType, so the combo's item
                // order must follow the enum's numeric values; no selection (-1) counts as 0.
                ParamterDataType type = (ParamterDataType)Math.Max(0, m_cbType.SelectedIndex);
                if (type == ParamterDataType.None)
                    return this.m_parameter.DataType;
                // Integer gives "int" and Boolean gives "bool"; any other member gives its name in
                // lower case.
                return type == ParamterDataType.Integer ? "int" : type == ParamterDataType.Boolean ? "bool" : type.ToString().ToLower();
            }
            set
            {
                // A type whose name is not found sets the index to -1.
                m_cbType.SelectedIndex = m_cbType.FindStringExact(Utils.GetParameterDataType(value).ToString());
            }
        }

        /// <summary>
        /// The name box; the ':' that callers append to a name is not part of it.
        /// </summary>
        public override string PName
        {
            get
            {
                return this.m_tbName.Text;
            }
            set
            {
                // Every ':' is removed, not only a trailing one.
                this.m_tbName.Text = value.Replace(":", "");
            }
        }

        /// <summary>
        /// The value is chosen in Lock mode; until then the parameter keeps its own.
        /// </summary>
        public override string PValue
        {
            get
            {
                // Reads the Lock radio, not the current layout; the value combo text is trimmed.
                return m_rbLock.Checked ? this.m_cbValue.Text.Trim() : this.m_parameter.Value;
            }
            set
            {
                this.m_cbValue.Text = value;
            }
        }

        public override string PDefaultValue
        {
            get
            {
                // Trimmed on read; the setter stores the text as given.
                return this.m_tbDefaultValue.Text.Trim();
            }
            set
            {
                this.m_tbDefaultValue.Text = value;
            }
        }
        public override string PCategory
        {
            get
            {
                // Read from the variable; this control has no editor for it.
                return this.m_parameter.ParmCategory;
            }
        }

        /// <summary>
        /// Writes the lock state, as "True" or "False", the name and the type back to the
        /// variable, which the configure control then finds by that name to take the value. A
        /// new type gives it that type's default value.
        /// </summary>
        public override void Save()
        {
            m_parameter.AddNvp("locked", this.m_rbLock.Checked.ToString());
            m_parameter.Name = PName;
            // The setter runs only on a real type change.
            if (m_parameter.DataType != PDataType)
                m_parameter.DataType = PDataType;
        }

        public override bool IsParm
        {
            get
            {
                // Always true for this control.
                return true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the ErrorProvider and ToolTip created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the grouper with a one-row, five-column table: name (25%), type (35%), List
        /// button (18%), link table (13%) and Edit/Lock radios (9%), plus the error label,
        /// ErrorProvider and ToolTip. The locked-layout controls are not placed here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_grouper = new Nevron.UI.WinForm.Controls.NGrouper();
            this.m_table = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnList = new System.Windows.Forms.Button();
            this.m_tbName = new Nevron.UI.WinForm.Controls.NTextBox();
            this.m_cbType = new Nevron.UI.WinForm.Controls.NComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_rbEdit = new Nevron.UI.WinForm.Controls.NRadioButton();
            this.m_rbLock = new Nevron.UI.WinForm.Controls.NRadioButton();
            this.m_lblError = new System.Windows.Forms.Label();
            this.m_error = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.m_tableLink = new System.Windows.Forms.TableLayoutPanel();
            this.m_llAdd = new System.Windows.Forms.LinkLabel();
            this.m_llRemove = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.m_grouper)).BeginInit();
            this.m_grouper.SuspendLayout();
            this.m_table.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_error)).BeginInit();
            this.m_tableLink.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grouper
            // 
            this.m_grouper.Controls.Add(this.m_table);
            this.m_grouper.Controls.Add(this.m_lblError);
            this.m_grouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_grouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_grouper.FooterItem.Text = "";
            this.m_grouper.HeaderItem.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_grouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Italic);
            this.m_grouper.HeaderItem.Text = "Header";
            this.m_grouper.HeaderStrokeInfo.Rounding = 5;
            this.m_grouper.Location = new System.Drawing.Point(0, 0);
            this.m_grouper.Name = "m_grouper";
            this.m_grouper.Size = new System.Drawing.Size(600, 83);
            this.m_grouper.StrokeInfo.Rounding = 5;
            this.m_grouper.TabIndex = 0;
            this.m_grouper.Text = "nGrouper1";
            // 
            // m_table
            // 
            this.m_table.ColumnCount = 5;
            this.m_table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.m_table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.m_table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.m_table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13F));
            this.m_table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9F));
            this.m_table.Controls.Add(this.m_btnList, 2, 0);
            this.m_table.Controls.Add(this.m_tbName, 0, 0);
            this.m_table.Controls.Add(this.m_cbType, 1, 0);
            this.m_table.Controls.Add(this.tableLayoutPanel1, 4, 0);
            this.m_table.Controls.Add(this.m_tableLink, 3, 0);
            this.m_table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_table.Location = new System.Drawing.Point(3, 24);
            this.m_table.Name = "m_table";
            this.m_table.RowCount = 1;
            this.m_table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_table.Size = new System.Drawing.Size(589, 51);
            this.m_table.TabIndex = 0;
            // 
            // m_btnList
            // 
            this.m_btnList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnList.Location = new System.Drawing.Point(368, 14);
            this.m_btnList.Name = "m_btnList";
            this.m_btnList.Size = new System.Drawing.Size(75, 23);
            this.m_btnList.TabIndex = 2;
            this.m_btnList.Text = "List ...";
            this.m_btnList.UseVisualStyleBackColor = true;
            // 
            // m_tbName
            // 
            this.m_tbName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_tbName.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_tbName.Location = new System.Drawing.Point(3, 14);
            this.m_tbName.Name = "m_tbName";
            this.m_tbName.Size = new System.Drawing.Size(141, 22);
            this.m_tbName.TabIndex = 4;
            this.m_tbName.Text = "name";
            this.m_tbName.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // m_cbType
            // 
            this.m_cbType.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.m_cbType.Editable = true;
            this.m_cbType.Location = new System.Drawing.Point(150, 14);
            this.m_cbType.Name = "m_cbType";
            this.m_cbType.Size = new System.Drawing.Size(200, 22);
            this.m_cbType.TabIndex = 0;
            this.m_cbType.Text = "type";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.m_rbEdit, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_rbLock, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(538, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(48, 45);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // m_rbEdit
            // 
            this.m_rbEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_rbEdit.AutoSize = true;
            this.m_rbEdit.ButtonProperties.BorderOffset = 2;
            this.m_rbEdit.Location = new System.Drawing.Point(3, 3);
            this.m_rbEdit.Name = "m_rbEdit";
            this.m_rbEdit.Size = new System.Drawing.Size(42, 16);
            this.m_rbEdit.TabIndex = 0;
            this.m_rbEdit.Text = "Edit";
            // 
            // m_rbLock
            // 
            this.m_rbLock.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_rbLock.AutoSize = true;
            this.m_rbLock.ButtonProperties.BorderOffset = 2;
            this.m_rbLock.Location = new System.Drawing.Point(3, 25);
            this.m_rbLock.Name = "m_rbLock";
            this.m_rbLock.Size = new System.Drawing.Size(42, 17);
            this.m_rbLock.TabIndex = 1;
            this.m_rbLock.Text = "Lock";
            // 
            // m_lblError
            // 
            this.m_lblError.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_lblError.AutoSize = true;
            this.m_lblError.BackColor = System.Drawing.Color.Transparent;
            this.m_lblError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, (System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblError.ForeColor = System.Drawing.Color.DarkBlue;
            this.m_lblError.Location = new System.Drawing.Point(434, 8);
            this.m_lblError.Name = "m_lblError";
            this.m_lblError.Size = new System.Drawing.Size(41, 13);
            this.m_lblError.TabIndex = 2;
            this.m_lblError.Text = "label1";
            // 
            // m_error
            // 
            this.m_error.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.m_error.ContainerControl = this;
            // 
            // m_tableLink
            // 
            this.m_tableLink.ColumnCount = 1;
            this.m_tableLink.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLink.Controls.Add(this.m_llAdd, 0, 0);
            this.m_tableLink.Controls.Add(this.m_llRemove, 0, 1);
            this.m_tableLink.Location = new System.Drawing.Point(462, 3);
            this.m_tableLink.Name = "m_tableLink";
            this.m_tableLink.RowCount = 2;
            this.m_tableLink.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLink.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLink.Size = new System.Drawing.Size(70, 45);
            this.m_tableLink.TabIndex = 8;
            // 
            // m_llAdd
            // 
            this.m_llAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_llAdd.AutoSize = true;
            this.m_llAdd.Location = new System.Drawing.Point(22, 4);
            this.m_llAdd.Name = "m_llAdd";
            this.m_llAdd.Size = new System.Drawing.Size(26, 13);
            this.m_llAdd.TabIndex = 0;
            this.m_llAdd.TabStop = true;
            this.m_llAdd.Text = "Add";
            // 
            // m_llRemove
            // 
            this.m_llRemove.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_llRemove.AutoSize = true;
            this.m_llRemove.Location = new System.Drawing.Point(11, 27);
            this.m_llRemove.Name = "m_llRemove";
            this.m_llRemove.Size = new System.Drawing.Size(47, 13);
            this.m_llRemove.TabIndex = 1;
            this.m_llRemove.TabStop = true;
            this.m_llRemove.Text = "Remove";
            // 
            // cParameterCustomIndicator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grouper);
            this.Name = "cParameterCustomIndicator";
            this.Size = new System.Drawing.Size(600, 83);
            ((System.ComponentModel.ISupportInitialize)(this.m_grouper)).EndInit();
            this.m_grouper.ResumeLayout(false);
            this.m_grouper.PerformLayout();
            this.m_table.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_error)).EndInit();
            this.m_tableLink.ResumeLayout(false);
            this.m_tableLink.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
