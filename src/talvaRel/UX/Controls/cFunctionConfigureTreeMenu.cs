/*
 * Designer half of the tree-menu control. It lays out a one-column table with the tree view in the
 * top row and the path label below it, and disposes the components container. The other half fills
 * m_treeview from the list builder and reads m_label when saving.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using talvaRel.UX.Forms;
using talvaRel.BLL;
using talvaRel.Classes;
using Nevron.UI;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Shapes;
using talvaRel.Classes.Tree;


namespace talvaRel.UX.Controls
{
    partial class cFunctionConfigureTreeMenu
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components exists only once InitializeComponent has run; with disposing false, only
            // the base cleanup happens.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_treeview = new talvaRel.Classes.Tree.cTreeView();
            this.m_label = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.m_treeview, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_label, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 82.78481F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 17.21519F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(566, 438);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // m_treeview
            // 
            this.m_treeview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_treeview.Location = new System.Drawing.Point(4, 4);
            this.m_treeview.Margin = new System.Windows.Forms.Padding(4);
            this.m_treeview.Name = "m_treeview";
            this.m_treeview.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_treeview.Size = new System.Drawing.Size(558, 354);
            this.m_treeview.TabIndex = 0;
            this.m_treeview.Text = "cTreeView1";
            // 
            // m_label
            // 
            this.m_label.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_label.AutoSize = true;
            this.m_label.Location = new System.Drawing.Point(273, 391);
            this.m_label.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(20, 17);
            this.m_label.TabIndex = 1;
            this.m_label.Text = "...";
            // 
            // cFunctionConfigureTreeMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "cFunctionConfigureTreeMenu";
            this.Size = new System.Drawing.Size(566, 438);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Filled in the other partial's constructor; its left-click handler copies a node's Tag
        /// path into m_label.
        /// </summary>
        private talvaRel.Classes.Tree.cTreeView m_treeview;
        /// <summary>
        /// Holds the colon-joined menu path; MenuValue returns it, and Save splits it on ':' into
        /// display entries.
        /// </summary>
        private System.Windows.Forms.Label m_label;
    }
}
