using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.ComponentModel;
using talvaRel.UX.Forms;
using talvaRel.BLL;
using System.Linq;
using Nevron;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Shapes;

namespace talvaRel.UX.Controls
{
    public partial class cLogicConfigure : cChangeEventBase, IControlConfiguration
    {
        private talvaRel.BLL.dtoElement m_logic;

        Hashtable m_logictable;

        talvaRel.BLL.IListBuilder m_listBuilder;

        bool m_enableparenthesis = true;
        int m_lastcount;
        bool m_removed_condition;
        int m_height = 194;
        bool m_firsttime = true;
        string m_command = string.Empty;

        talvaRel.UX.Forms.form_ConfigureLogic m_parent;

        public cLogicConfigure(talvaRel.UX.Forms.form_ConfigureLogic parent, talvaRel.BLL.dtoElement logic, IListBuilder listBuilder)
        {
            this.InitializeComponent();
             m_listBuilder = listBuilder;
            this.AutoScroll = true;
            this.m_table.GrowStyle = TableLayoutPanelGrowStyle.AddRows;
            this.m_logic = logic;
            this.m_parent = parent;
            this.m_listBuilder = listBuilder;
            this.m_logictable = new Hashtable();

            LoadLogic();
            SetLastValues();

            m_table.Resize += new EventHandler(m_table_Resize);
        }

        public bool EnableParenthesis
        {
            set
            {
                m_enableparenthesis = value;
                if (m_logictable != null)
                {
                    foreach (DictionaryEntry ct in m_logictable)
                    {
                        (ct.Key as cLogicCondition).EnableParenthesis = value;
                    }
                }
            }
        }
        public bool RemovedLogic
        {
            get
            {
                return m_removed_condition;
            }
        }

        private void m_table_Resize(object sender, EventArgs e)
        {
            m_table.VerticalScroll.Value = m_table.VerticalScroll.Maximum;
            // scrolled to the foot once the layout that resized the table is done; scrolled
            // within it, Mono leaves the table out of step with the scroll bar
            if (IsHandleCreated)
                BeginInvoke((MethodInvoker)(() => this.AutoScrollPosition = new Point(0, this.DisplayRectangle.Height)));
        }

        private cLogicCondition AddCondition(dtoCondition lineoflogic, int index)
        {
            this.SuspendLayout();
            int rowPosition = index;

            if (m_firsttime == true)
            {
                m_firsttime = false;
            }
            else
            {
                this.m_table.RowCount = this.m_table.RowCount + 1;
                this.m_table.RowStyles.Insert(rowPosition, new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
                // the rows from rowPosition on move down one, freeing its cell
                for (int i = this.m_table.RowCount - 2; i >= rowPosition; i--)
                {
                    Control c = this.m_table.GetControlFromPosition(0, i);
                    if (c != null)
                        this.m_table.SetRow(c, i + 1);
                }
            }

            cLogicCondition cond = BuildCondition(lineoflogic, rowPosition, m_listBuilder);

            m_parent.AddValidatorException(cond.LeftOperand, ValidationException.EMPTY_ONLY);
            m_parent.AddValidatorException(cond.RightOperand, ValidationException.EMPTY_ONLY);

            this.m_table.Controls.Add(cond, 0, rowPosition);

            for (int i = 0; i < m_table.RowCount; i++)
            {
                cLogicCondition c = m_table.GetControlFromPosition(0, i) as cLogicCondition;
                c.SetName(i);

                if (i < (m_table.RowCount - 1))
                {
                    if (c.Next.Text == talvaRel.BLL.Enum.LogicNext.RETURN_TRUE.ToString())
                    {
                        int index1 = c.Next.FindStringExact(talvaRel.BLL.Enum.LogicNext.AND.ToString());
                        if (index1 >= 0)
                            c.Next.SelectedIndex = index1;
                    }
                }
            }
            int maxrow1 = m_table.RowCount;
            this.AutoScrollMinSize = new Size(25, (m_height * maxrow1) + 200);

            this.ResumeLayout();

            if (!m_logictable.Contains(cond))
              m_logictable.Add(cond, lineoflogic);

            return cond;
        }
        private void RemoveConditon(cLogicCondition uxcond, int index)
        {
            this.SuspendLayout();

            if (index < m_table.RowCount && index >= 0)
            {
                this.m_table.RowCount = this.m_table.RowCount - 1;
                this.m_table.RowStyles.RemoveAt(index);
                this.m_table.Controls.Remove(uxcond);

                uxcond.AddButton.Click -= new System.EventHandler(AddButton_Click);
                uxcond.AddButton.CommandClick -= new CommandEventHandler(this.AddButton_CommandClick);
                uxcond.AddButton.MouseClick -= new System.Windows.Forms.MouseEventHandler(this.AddButton_MouseClick);

                uxcond.Next.SelectedIndexChanged -= new System.EventHandler(this.SelectedIndexChanged);
                uxcond.Operator.SelectedIndexChanged -= new System.EventHandler(this.SelectedIndexChanged);

                uxcond.LeftOperand.TextChanged -= new EventHandler(Operand_TextChanged);
                uxcond.RightOperand.TextChanged -= new EventHandler(Operand_TextChanged);

                uxcond.OpenP.Click -= new EventHandler(P_Click);
                uxcond.CloseP.Click -= new EventHandler(P_Click);

                for (int i = (index); i <= (m_table.RowCount + 1); i++)
                {
                    cLogicCondition c = m_table.GetControlFromPosition(0, i) as cLogicCondition;
                    if (c != null)
                    {
                        m_table.Controls.Remove(c);
                        m_table.Controls.Add(c, 0, i - 1);
                    }
                }

                for (int i = 0; i < m_table.RowCount; i++)
                {
                    cLogicCondition c = m_table.GetControlFromPosition(0, i) as cLogicCondition;
                    if (c != null)
                    {
                        c.SetName(i);
                    }
                    if (i == m_table.RowCount - 1)
                    {
                        if (c.Next.Text != talvaRel.BLL.Enum.LogicNext.RETURN_TRUE.ToString())
                        {
                            int index1 = c.Next.FindStringExact(talvaRel.BLL.Enum.LogicNext.RETURN_TRUE.ToString());
                            if (index1 >= 0)
                                c.Next.SelectedIndex = index1;
                        }
                    }
                }
                int maxrow1 = m_table.RowCount;
                this.AutoScrollMinSize = new Size(25, (m_height * maxrow1) + 200);

                if (m_logictable.Contains(uxcond))
                    m_logictable.Remove(uxcond); 
            }
            
            this.ResumeLayout();

            m_removed_condition = true;
        }

         private cLogicCondition BuildCondition(dtoCondition lineoflogic, int index, IListBuilder listBuilder)
        {
            if (lineoflogic == (dtoCondition)null)
                lineoflogic = new dtoCondition();

            cLogicCondition cond = new cLogicCondition(lineoflogic, m_parent, m_logic, index, listBuilder);
            cond.Dock = DockStyle.Fill;

            cond.AddButton.Click += new System.EventHandler(AddButton_Click);
            cond.AddButton.CommandClick += new CommandEventHandler(this.AddButton_CommandClick);
            cond.AddButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AddButton_MouseClick);

            cond.Next.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
            cond.Operator.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);

            cond.LeftOperand.TextChanged += new EventHandler(this.Operand_TextChanged);
            cond.RightOperand.TextChanged += new EventHandler(this.Operand_TextChanged);

            cond.OpenP.Click += new EventHandler(this.P_Click);
            cond.CloseP.Click += new EventHandler(this.P_Click);
             
            cond.EnableParenthesis = this.m_enableparenthesis;

            return cond;
        }

         private void P_Click(object sender, EventArgs e)
         {
             this.EchoChange(sender, AnyChanges());
         }

        private void Operand_TextChanged(object sender, EventArgs e)
        {
             this.EchoChange(sender, AnyChanges());
        }

        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            this.EchoChange(sender, AnyChanges());
        }
        public void SaveLogic(dtoElement logic, bool reset)
        {
            logic.Name = m_parent.ValueText;

            if (reset == true)
            {
                logic.Conditions.Clear();

                foreach (DictionaryEntry d in m_logictable)
                {
                    dtoCondition line = new dtoCondition();
                    (d.Key as cLogicCondition).SaveCondition(line);
                    logic.Conditions.Add(line);
                }
                logic.Sort();
            }
            else
            {
                logic.Conditions.Clear();

                foreach (DictionaryEntry d in m_logictable)
                {
                    cLogicCondition cond = d.Key as cLogicCondition;
                    cond.SaveCondition();
                    logic.Conditions.Add(cond.LineOfLogic);
                }
                logic.Sort();
            }
            SetLastValues();
        }

        public static string _T(string text)
        {
            return global::Globals.Text._T(text);
        }
        
        private void AddButton_MouseClick(object sender, MouseEventArgs e)
        {          
            if (sender is NOptionButton && !(sender as NOptionButton).ShowArrow)
            {
                m_command = _T("Add");
            }
             
            if(m_command == _T("Add") || m_command == string.Empty)
            {
                // add the active user control
                if (this.ActiveControl is cLogicCondition)
                {
                    cLogicCondition cond = this.ActiveControl as cLogicCondition;
                    AddCondition(null, cond.Index + 1);
                }
            }
            else if(m_command == _T("Remove"))
            {
                // remove the active user control; the only one stays, for its Add button
                if (this.ActiveControl is cLogicCondition && m_table.RowCount > 1)
                {
                    cLogicCondition cond = this.ActiveControl as cLogicCondition;
                    RemoveConditon(cond, cond.Index);
                }
            }

            EchoChange(sender, AnyChanges());             
        }

        private void AddButton_CommandClick(object sender, CommandEventArgs e)
        {
             if(sender is NOptionButton)
             {
                  m_command  = e.Command.ToString();                
             }
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            m_command = _T("Add");
        }

        public void LoadLogic()
        {
            if (m_logic.Conditions.Count == 0)
            {
                AddCondition(null, this.m_logictable.Count);
            }
            else
            {
                m_logic.Sort();
                foreach (dtoCondition lineoflogic in m_logic.Conditions)
                {
                    AddCondition(lineoflogic, m_logictable.Count);
                }
            }
        }

        private bool EnabledAdd
        {
            set
            {                
                int rowCount = m_table.RowCount;
                for (int i = 0; i < rowCount; i++)
                {
                    Control c = m_table.GetControlFromPosition(0, i);
                    if (c is cLogicCondition)
                    {
                        cLogicCondition cond = c as cLogicCondition;
                       
                        if(i == rowCount - 1)
                        {
                            cond.EnableAdd = true;
                        }
                        else
                        {
                            cond.EnableAdd = value;
                        }
                    }
                }
            }
        }
        public void UpdateForm(string name)
        {
            foreach (DictionaryEntry d in m_logictable)
            {
                (d.Key as cLogicCondition).UpdateForm(name);
            }
        }

        public string ToolTipFromForm
        {
            get
            {
                string tooltip = string.Empty;

                int rowCount = m_table.RowCount;
                for (int i = 0; i < rowCount; i++)
                {
                    Control c = m_table.GetControlFromPosition(0, i);
                    if (c is cLogicCondition)
                    {
                        cLogicCondition cond = c as cLogicCondition;


                        tooltip += cond.Title + "\n";
 
  
                    }
                }
                return tooltip;
            }
        }

        public override bool AnyChanges()
        {

            foreach(DictionaryEntry d in m_logictable)
            {
                if((d.Key as cLogicCondition).Dirty)
                    return true;
            }
            if(m_lastcount != m_logictable.Count)
            {
                return true;
            }

            return false;
        }

         public override void SetLastValues()
        {
            foreach (DictionaryEntry d in m_logictable)
            {
                (d.Key as cLogicCondition).SetLastValues();
            }
            m_lastcount = m_logictable.Count;
        }

        public List<dtoCondition> Conditions
        {
            get
            {
                m_logic.Sort();
                return m_logic.Conditions.ToList();
            }
        }

        public int DisplayOrder
        {
            get
            {
                return 10;
            }
        }

        public bool ReadOnly{set{}}

        public bool Save()
        {
            return true;
        }

        public void UpdateControl()
        {
        }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public string Title
        {
            get;
            set;
        }
    }
}
