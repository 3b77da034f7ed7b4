/*
 * A table-laid-out panel with a send-message checkbox, message and data text boxes, two write
 * checkboxes and a choose button. Read-only properties expose these controls so the owner can read
 * values and attach handlers. Captions are translated through Globals.Text during construction.
 */
using System.Windows.Forms;

using talvaRel;
using talvaRel.Model;
using talvaRel.UX.Controls;

namespace talvaRel.UX.Controls
{
  public class cMessageData:UserControl
  {
    private System.ComponentModel.IContainer components;
    private TableLayoutPanel tableLayoutPanel1;
    private Nevron.UI.WinForm.Controls.NTextBox m_tbData;
    private Label label1;
    private Label label2;
    private Nevron.UI.WinForm.Controls.NTextBox m_tbMessage;
    private cButtonRound m_obChoose;
    private Nevron.UI.WinForm.Controls.NCheckBox m_cbSendMessage;
    private Nevron.UI.WinForm.Controls.NCheckBox m_cbLastError;
    private Nevron.UI.WinForm.Controls.NCheckBox m_cbDataValue;

    public cMessageData()
    {
      InitializeComponent();

      // This runs after InitializeComponent so the translated captions replace the designer text;
      // before that call the controls do not exist.
      label1.Text=_T("Message:");
      label2.Text=_T("Data:");
      m_cbLastError.Text=_T("Write last error");
      m_cbDataValue.Text=_T("Write value of");
      m_cbSendMessage.Text=_T("Send message");
      // Only the word is translated and the ellipsis is appended as is, so a translation "X" shows
      // as "X ...".
      m_obChoose.Text=_T("Choose")+" ...";
    } // ctor

    private string _T(string text)
    {
      return Globals.Text._T(text);
    } // _T

    public Nevron.UI.WinForm.Controls.NTextBox TextBoxData
    {
      get { return m_tbData; }
    }

    public Nevron.UI.WinForm.Controls.NTextBox TextBoxMessage
    {
      get { return m_tbMessage; }
    }

    public cButtonRound ButtonChoose
    {
      get { return m_obChoose; }
    }

    public Nevron.UI.WinForm.Controls.NCheckBox CheckBoxSendMessage
    {
      get { return m_cbSendMessage; }
    }

    public Nevron.UI.WinForm.Controls.NCheckBox CheckBoxLastError
    {
      get { return m_cbLastError; }
    }
    /// <summary>
    /// Returns the checkbox captioned "Write value of".
    /// </summary>
    public Nevron.UI.WinForm.Controls.NCheckBox CheckBoxThisValue
    {
      get { return m_cbDataValue; }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();

      base.Dispose(disposing);
    } // Dispose

    #region Component Designer generated code

    /// <summary>
    /// Rows 0 and 6 are 2.5% spacers around five 19% rows (2.5 + 5×19 + 2.5 = 100).
    /// </summary>
    private void InitializeComponent()
    {
      this.tableLayoutPanel1=new TableLayoutPanel();
      this.label1=new Label();
      this.label2=new Label();
      this.m_cbLastError=new Nevron.UI.WinForm.Controls.NCheckBox();
      this.m_cbDataValue=new Nevron.UI.WinForm.Controls.NCheckBox();
      this.m_tbMessage=new Nevron.UI.WinForm.Controls.NTextBox();
      this.m_cbSendMessage=new Nevron.UI.WinForm.Controls.NCheckBox();
      this.m_tbData=new Nevron.UI.WinForm.Controls.NTextBox();
      this.m_obChoose=new cButtonRound();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_obChoose)).BeginInit();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount=3;
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,20F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,28.30688F));
      this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent,51.85185F));
      this.tableLayoutPanel1.Controls.Add(this.label1,0,2);
      this.tableLayoutPanel1.Controls.Add(this.label2,0,3);
      this.tableLayoutPanel1.Controls.Add(this.m_cbLastError,1,4);
      this.tableLayoutPanel1.Controls.Add(this.m_cbDataValue,2,4);
      this.tableLayoutPanel1.Controls.Add(this.m_obChoose,1,5);
      this.tableLayoutPanel1.Controls.Add(this.m_tbMessage,1,2);
      this.tableLayoutPanel1.Controls.Add(this.m_tbData,1,3);
      this.tableLayoutPanel1.Controls.Add(this.m_cbSendMessage,1,1);
      this.tableLayoutPanel1.Dock=DockStyle.Fill;
      this.tableLayoutPanel1.Location=new System.Drawing.Point(0,0);
      this.tableLayoutPanel1.Name="tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount=7;
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent,2.5F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent,19F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent,19F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent,19F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent,19F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent,19F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent,2.5F));
      this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute,20F));
      this.tableLayoutPanel1.Size=new System.Drawing.Size(378,210);
      this.tableLayoutPanel1.TabIndex=0;
      // 
      // label1
      // 
      this.label1.Anchor=AnchorStyles.None;
      this.label1.AutoSize=true;
      this.label1.Location=new System.Drawing.Point(11,57);
      this.label1.Name="label1";
      this.label1.Size=new System.Drawing.Size(53,13);
      this.label1.TabIndex=0;
      this.label1.Text="Message:";
      // 
      // label2
      // 
      this.label2.Anchor=AnchorStyles.None;
      this.label2.AutoSize=true;
      this.label2.Location=new System.Drawing.Point(21,96);
      this.label2.Name="label2";
      this.label2.Size=new System.Drawing.Size(33,13);
      this.label2.TabIndex=1;
      this.label2.Text="Data:";
      // 
      // m_cbLastError
      // 
      this.m_cbLastError.AutoSize=true;
      this.m_cbLastError.ButtonProperties.BorderOffset=2;
      this.m_cbLastError.Location=new System.Drawing.Point(78,125);
      this.m_cbLastError.Name="m_cbLastError";
      this.m_cbLastError.Size=new System.Drawing.Size(94,17);
      this.m_cbLastError.TabIndex=7;
      this.m_cbLastError.Text="Write last error";
      // 
      // m_cbDataValue
      // 
      this.m_cbDataValue.AutoSize=true;
      this.m_cbDataValue.ButtonProperties.BorderOffset=2;
      this.m_cbDataValue.Location=new System.Drawing.Point(184,125);
      this.m_cbDataValue.Name="m_cbDataValue";
      this.m_cbDataValue.Size=new System.Drawing.Size(92,17);
      this.m_cbDataValue.TabIndex=6;
      this.m_cbDataValue.Text="Write value of";
      // 
      // m_tbMessage
      // 
      this.m_tbMessage.Anchor=AnchorStyles.Left;
      this.tableLayoutPanel1.SetColumnSpan(this.m_tbMessage,2);
      this.m_tbMessage.Location=new System.Drawing.Point(78,54);
      this.m_tbMessage.Name="m_tbMessage";
      this.m_tbMessage.Size=new System.Drawing.Size(206,18);
      this.m_tbMessage.TabIndex=2;
      // 
      // m_cbSendMessage
      // 
      this.m_cbSendMessage.Anchor=AnchorStyles.Left;
      this.m_cbSendMessage.AutoSize=true;
      this.m_cbSendMessage.ButtonProperties.BorderOffset=2;
      this.tableLayoutPanel1.SetColumnSpan(this.m_cbSendMessage,2);
      this.m_cbSendMessage.Location=new System.Drawing.Point(78,16);
      this.m_cbSendMessage.Name="m_cbSendMessage";
      this.m_cbSendMessage.Size=new System.Drawing.Size(96,17);
      this.m_cbSendMessage.TabIndex=5;
      this.m_cbSendMessage.Text="Send message";
      // 
      // m_tbData
      // 
      this.m_tbData.Anchor=AnchorStyles.Left;
      this.tableLayoutPanel1.SetColumnSpan(this.m_tbData,2);
      this.m_tbData.Location=new System.Drawing.Point(78,93);
      this.m_tbData.Name="m_tbData";
      this.m_tbData.Size=new System.Drawing.Size(206,18);
      this.m_tbData.TabIndex=3;
      // 
      // m_obChoose
      // 
      this.m_obChoose.FillInfo.FillStyle=Nevron.UI.WinForm.Controls.FillStyle.Gradient;
      this.m_obChoose.FillInfo.Gradient2=System.Drawing.Color.AliceBlue;
      this.m_obChoose.FillInfo.GradientStyle=Nevron.UI.WinForm.Controls.GradientStyle.Vertical;
      this.m_obChoose.Location=new System.Drawing.Point(78,164);
      this.m_obChoose.Name="m_obChoose";
      this.m_obChoose.Size=new System.Drawing.Size(99,23);
      this.m_obChoose.StrokeInfo.Rounding=2;
      this.m_obChoose.TabIndex=4;
      this.m_obChoose.Text="Choose ...";
      // 
      // cMessageData
      // 
      this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
      this.AutoScaleMode=AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name="cMessageData";
      this.Size=new System.Drawing.Size(378,210);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_obChoose)).EndInit();
      this.ResumeLayout(false);
    } // InitializeComponent

    #endregion

  } // class
} // namespace
