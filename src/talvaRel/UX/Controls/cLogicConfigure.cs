using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;
using talvaRel.UX.Forms;
using talvaRel.BLL;
using Nevron;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Shapes;

namespace talvaRel.UX.Controls
{
    partial class cLogicConfigure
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
          this.m_table = new System.Windows.Forms.TableLayoutPanel();
          this.SuspendLayout();
          // 
          // m_table
          // 
          this.m_table.AutoScroll = true;
          this.m_table.AutoSize = true;
          this.m_table.ColumnCount = 1;
          this.m_table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.m_table.Dock = System.Windows.Forms.DockStyle.Fill;
          this.m_table.Location = new System.Drawing.Point(0, 0);
          this.m_table.Name = "m_table";
          this.m_table.RowCount = 1;
          this.m_table.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.m_table.Size = new System.Drawing.Size(737, 255);
          this.m_table.TabIndex = 0;
          // 
          // cConfigureLogic
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.m_table);
          this.Name = "cConfigureLogic";
          this.Size = new System.Drawing.Size(737, 255);
          this.ResumeLayout(false);
          this.PerformLayout();

      }

      #endregion

      /// <summary>
      /// One column, one condition per row. Starts with a single row, which the first condition
      /// fills; later ones add rows, keeping row index equal to condition index.
      /// </summary>
      private System.Windows.Forms.TableLayoutPanel m_table;
  }
}
