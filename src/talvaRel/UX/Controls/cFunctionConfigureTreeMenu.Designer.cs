using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using talvaRel.UX.Forms;
using talvaRel.BLL;
using talvaRel.Classes;
using System.Linq;
using System.IO;
using Nevron.UI;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Shapes;
using talvaRel.Classes.Tree;


namespace talvaRel.UX.Controls
{
    public partial class cFunctionConfigureTreeMenu : cChangeEventBase, IControlConfiguration
    {
        private talvaRel.BLL.dtoFunction m_function;

        public cFunctionConfigureTreeMenu(talvaRel.BLL.dtoFunction function, talvaRel.BLL.IListBuilder listBuilder)
        {
            this.InitializeComponent();
            
            m_function = function;

            // Fill in the Treeview for the Menus.
            //
            IEnumerable<talvaRel.Model.TreeView> menu_collection = listBuilder.GetTreeViewMenus();
             
            foreach(talvaRel.Model.TreeView m in menu_collection)
            {
                string[] array = m.MenuNames.Split(':');
                System.Collections.ArrayList cc = new System.Collections.ArrayList();
                foreach (string str in array)
                {
                    cc.Add((object)str);
                }
                Nevron.UI.WinForm.Controls.NTreeNode node = TreeUtil.GetParentNode(m, cc, ref m_treeview);
               node.Tag = m.MenuNames;
                node.Image = Globals.Images.Get(Path.GetFileNameWithoutExtension(m.ImageName));
                node.TooltipInfo.CaptionText = m.ToolTip;
            }

            m_treeview.MouseClick += M_treeview_MouseClick;

            LoadData(function);
            
        }

        private void M_treeview_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                talvaRel.Classes.Tree.cTreeView treeview = sender as talvaRel.Classes.Tree.cTreeView;
                if (treeview != null)
                {
                   try
                    {
                        Nevron.UI.WinForm.Controls.NTreeNode[] selected = treeview.SelectedNodes;
                        Nevron.UI.WinForm.Controls.NTreeNode item = null;
                        if (selected.Length != 1)
                        {
                            return;
                        }
                        item = selected[0];

                        if (item.Tag != null)
                        {
                            m_label.Text = item.Tag.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        Globals.Message.Log(ex);
                    }
                }
            }
        }

        public string MenuValue
        {
            get
            {
                return m_label.Text;
            }
        }
        
        #region IControlConfiguration Members

        public void UpdateControl()
        {

        }

        public bool Save()
        {
            this.m_function.DisplayInfoes.Clear();

            string[] result_array = this.MenuValue.Split(':');
            int displayOrder = 1;

            foreach (string value in result_array)
            {
            
                talvaRel.BLL.dtoDisplayInfo info = new talvaRel.BLL.dtoDisplayInfo()
                {
                    DisplayOrder = displayOrder++,
                    ElementGuid = this.m_function.ElementGuid,
                    TreeviewMenuPath = value,
                    TreeviewName = "treeview-function"
                };

                this.m_function.DisplayInfoes.Add(info);
            }

            if (this.m_function.FunctionTypeType != "function-mql")
            {
                this.m_function.DisplayInfoes.Last().IconIndexMedium = 3;

            }
            else
            {
                this.m_function.DisplayInfoes.Last().IconIndexMedium = 6;
            }
            return true;
        }

        public string Title 
        { 
            get 
            {
                string title = string.Empty;
                if (!string.IsNullOrEmpty(m_function.Name))
                {
                    title = m_function.Name;
                }

                return title;
            }
            set
            {
            }
        }
        
        private void LoadData(talvaRel.BLL.dtoFunction function)
        {
        
            string path = "";
            foreach (talvaRel.BLL.dtoDisplayInfo d in function.DisplayInfoes)
            {
                path = path + d.TreeviewMenuPath + ":";
            }

            int index = path.LastIndexOf(':');
            if (index > 0) {                 
                path = path.Remove(index, 1);
            }
            this.m_label.Text = path;
        }
         
        
        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public bool ReadOnly { set { } }

        public int DisplayOrder
        {
            get
            {
                return 2;
            }
        }

        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

        #endregion
    }
}
