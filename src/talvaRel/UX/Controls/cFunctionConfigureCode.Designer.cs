namespace talvaRel.UX.Controls
{
    partial class cFunctionConfigureCode
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.m_table = new System.Windows.Forms.TableLayoutPanel();
            this.m_table2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_rbSnippet = new System.Windows.Forms.RadioButton();
            this.m_rbFunction = new System.Windows.Forms.RadioButton();
            this.m_tbCode = new System.Windows.Forms.TextBox();
            this.m_btnPush = new System.Windows.Forms.Button();
            this.m_btnPull = new System.Windows.Forms.Button();
            this.m_table.SuspendLayout();
            this.m_table2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_table
            // 
            this.m_table.ColumnCount = 1;
            this.m_table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_table.Controls.Add(this.m_table2, 0, 1);
            this.m_table.Controls.Add(this.m_tbCode, 0, 0);
            this.m_table.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_table.Location = new System.Drawing.Point(0, 0);
            this.m_table.Name = "m_table";
            this.m_table.RowCount = 2;
            this.m_table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 83.29114F));
            this.m_table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.70886F));
            this.m_table.Size = new System.Drawing.Size(510, 395);
            this.m_table.TabIndex = 0;
            // 
            // m_table2
            // 
            this.m_table2.ColumnCount = 4;
            this.m_table2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_table2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_table2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.m_table2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.m_table2.Controls.Add(this.m_rbSnippet, 3, 0);
            this.m_table2.Controls.Add(this.m_rbFunction, 0, 0);
            this.m_table2.Controls.Add(this.m_btnPull, 2, 0);
            this.m_table2.Controls.Add(this.m_btnPush, 1, 0);
            this.m_table2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_table2.Location = new System.Drawing.Point(3, 331);
            this.m_table2.Name = "m_table2";
            this.m_table2.RowCount = 1;
            this.m_table2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_table2.Size = new System.Drawing.Size(504, 61);
            this.m_table2.TabIndex = 0;
            // 
            // m_rbSnippet
            // 
            this.m_rbSnippet.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.m_rbSnippet.AutoSize = true;
            this.m_rbSnippet.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_rbSnippet.Location = new System.Drawing.Point(455, 18);
            this.m_rbSnippet.Name = "m_rbSnippet";
            this.m_rbSnippet.Size = new System.Drawing.Size(46, 24);
            this.m_rbSnippet.TabIndex = 0;
            this.m_rbSnippet.TabStop = true;
            this.m_rbSnippet.Text = "Code Snippet";
            this.m_rbSnippet.UseVisualStyleBackColor = true;
            // 
            // m_rbFunction
            // 
            this.m_rbFunction.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_rbFunction.AutoSize = true;
            this.m_rbFunction.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_rbFunction.Location = new System.Drawing.Point(3, 18);
            this.m_rbFunction.Name = "m_rbFunction";
            this.m_rbFunction.Size = new System.Drawing.Size(44, 24);
            this.m_rbFunction.TabIndex = 1;
            this.m_rbFunction.TabStop = true;
            this.m_rbFunction.Text = "Function";
            this.m_rbFunction.UseVisualStyleBackColor = true;
            // 
            // m_tbCode
            // 
            this.m_tbCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tbCode.Location = new System.Drawing.Point(3, 3);
            this.m_tbCode.Multiline = true;
            this.m_tbCode.Name = "m_tbCode";
            this.m_tbCode.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_tbCode.Size = new System.Drawing.Size(504, 322);
            this.m_tbCode.TabIndex = 1;
            // 
            // m_btnPush
            // 
            this.m_btnPush.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnPush.Location = new System.Drawing.Point(97, 19);
            this.m_btnPush.Name = "m_btnPush";
            this.m_btnPush.Size = new System.Drawing.Size(107, 23);
            this.m_btnPush.TabIndex = 2;
            this.m_btnPush.Text = "Push";
            this.m_btnPush.UseVisualStyleBackColor = true;
            // 
            // m_btnPull
            // 
            this.m_btnPull.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.m_btnPull.Location = new System.Drawing.Point(302, 19);
            this.m_btnPull.Name = "m_btnPull";
            this.m_btnPull.Size = new System.Drawing.Size(99, 23);
            this.m_btnPull.TabIndex = 3;
            this.m_btnPull.Text = "Pull";
            this.m_btnPull.UseVisualStyleBackColor = true;
            // 
            // cFunctionConfigureCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_table);
            this.Name = "cFunctionConfigureCode";
            this.Size = new System.Drawing.Size(510, 395);
            this.m_table.ResumeLayout(false);
            this.m_table.PerformLayout();
            this.m_table2.ResumeLayout(false);
            this.m_table2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel m_table;
        private System.Windows.Forms.TableLayoutPanel m_table2;
        private System.Windows.Forms.RadioButton m_rbSnippet;
        private System.Windows.Forms.RadioButton m_rbFunction;
        private System.Windows.Forms.TextBox m_tbCode;
        private System.Windows.Forms.Button m_btnPull;
        private System.Windows.Forms.Button m_btnPush;
    }
}
