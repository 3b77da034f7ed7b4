/*
 * Provides rounded, gradient-filled label buttons and a composite save panel built from them.
 * cButtonRound styles a Nevron rich-text label as a button, swaps its gradient on hover, and
 * forwards mouse clicks to a wrapped WinForms Button that callers reach through the Button
 * property. The cancel, details and help variants only set caption, size and rounding in
 * SetPreferences. cButtonsSave lays out a name text box, an error label, a Done option button and
 * three of those buttons, localizes their captions through Globals.Text._T, and exposes setters
 * that toggle enabling, bolding, captions and an italic placeholder mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace talvaRel.UX.Controls
{
  #region Message Box Buttons
  /// <summary>
  /// vCenter common button rectangular rounded
  /// </summary>
  public class cButtonRound : Nevron.UI.WinForm.Controls.NRichTextLabel
  {
    /// <summary>
    /// Stroke color captured in the constructor. HighLight(false) restores this value, so a later
    /// direct change to StrokeInfo.Color is undone the next time highlighting is cleared.
    /// </summary>
    private Color m_color;
    /// <summary>
    /// WinForms button that label clicks are forwarded to. Owners get this object from the Button
    /// property to listen for clicks.
    /// </summary>
    private Button m_button;

    #region constructor/destructor

    public cButtonRound()
    {
      InitializeComponent();

      m_button = new Button();
      m_button.Location = this.Location;
      m_button.SendToBack();

      // Hover sets the second gradient color to orange and leave sets it back to AliceBlue. A
      // click is relayed to m_button.
      this.MouseHover += new EventHandler(MouseHoverEvent);
      this.MouseLeave += new EventHandler(MouseLeaveEvent);
      this.MouseClick += new MouseEventHandler(MouseClickEvent);

      StrokeInfo.Draw = true;
      StrokeInfo.Rounding = 2;
      FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.TriangularGradient;
      FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.LeftDown;
      FillInfo.Gradient2 = Color.AliceBlue;
      // Read after the stroke settings above, so HighLight(false) returns to the constructor's
      // stroke color.
      m_color = StrokeInfo.Color;

    }

    #endregion constructor/destructor

    public Button Button
    {
      get { return m_button; }
    }

    #region event handlers

    /// <summary>
    /// Relays any mouse click on the label, whichever mouse button was used, to
    /// m_button.PerformClick so listeners on the wrapped Button react.
    /// </summary>
    private void MouseClickEvent(object sender, MouseEventArgs e)
    {
      m_button.PerformClick();
    }

    private void MouseLeaveEvent(object sender, EventArgs e)
    {
      // Restores AliceBlue, the same color the constructor sets, which undoes the hover color.
      FillInfo.Gradient2 = Color.AliceBlue;
    }

    private void MouseHoverEvent(object sender, EventArgs e)
    {
      FillInfo.Gradient2 = Color.Orange;
    }

    /// <summary>
    /// Write-only. True outlines the control in blue and false returns to m_color; only the stroke
    /// changes, not the fill.
    /// </summary>
    public bool HighLight
    {
      set
      {
        if (value)
          StrokeInfo.Color = Color.Blue;
        else
          StrokeInfo.Color = m_color;
      }
    }

    #endregion event handlers

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }
    #endregion

    #region Clean up any resources being used
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// When called with disposing true, this disposes the class's own designer container, then
    /// chains to the Nevron base so the label's resources are released too.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
  }

  /// <summary>
  /// vCenter cancel button
  /// </summary>
  public class cButtonCancel : cButtonRound
  {
    /// <summary>
    /// Applies caption, size and rounding immediately. cButtonsSave calls SetPreferences again
    /// after construction, which repeats the same values.
    /// </summary>
    public cButtonCancel()
    {
      SetPreferences();
    }

    public void SetPreferences()
    {
      // Overrides the base constructor's rounding of 2. Inside cButtonsSave, the Size below
      // replaces the designer's 99x33 with 100x30.
      StrokeInfo.Rounding = 3;

      // Fixed caption here; cButtonsSave later replaces it through OkEnableState with a localized
      // Cancel or OK.
      Text = "Cancel";
      Size = new System.Drawing.Size(100, 30);

      Item.ContentAlign = ContentAlignment.MiddleCenter;
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

    #region Clean up any resources being used
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Each subclass keeps its own private components container, so each level disposes its own and
    /// then calls the base Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
  }

  /// <summary>
  /// vCenter "details" button
  /// </summary>
  public class cButtonDetails : cButtonRound
  {
    #region constructor/destructor

    /// <summary>
    /// Unlike cButtonCancel and cButtonQ, this constructor does not apply SetPreferences. The
    /// caller does, as cButtonsSave does right after InitializeComponent.
    /// </summary>
    public cButtonDetails()
    {
      InitializeComponent();
    }

    #endregion constructor/destructor

    public void SetPreferences()
    {
      StrokeInfo.Rounding = 3;

      // '<<' marks the collapsed state. More switches the prefix to '>>' and Less switches it
      // back; both localize only the word Details.
      Text = "<<" + _T("Details");
      Size = new System.Drawing.Size(100, 30);

      Item.ContentAlign = ContentAlignment.MiddleCenter;
    }

    public void More()
    {
      Text = ">>" + _T("Details");
    }

    public void Less()
    {
      Text = "<<" + _T("Details");
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

    #region Clean up any resources being used
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Routes a caption through Globals.Text._T before display. The arrow prefixes stay outside the
    /// call.
    /// </summary>
    private string _T(string text)
    {
      return Globals.Text._T(text);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
  }

  /// <summary>
  /// vCenter "Help" button
  /// </summary>
  public class cButtonQ : cButtonRound
  {
    public cButtonQ()
    {
      InitializeComponent();

      SetPreferences();
    }

    public void SetPreferences()
    {
      // Rounding 30 is large relative to the 40x40 size set below, unlike the 2 or 3 used by the
      // other buttons.
      StrokeInfo.Rounding = 30;

      // This is Nevron rich-text markup; &#160; is a non-breaking space placed before the bold
      // question mark.
      Text = "<font face='Tahoma' color='black' size='11'>&#160;<b>?</b></font>";
      // Inside cButtonsSave, this replaces the designer's 34x33 size.
      Size = new System.Drawing.Size(40, 40);
      BackColor = SystemColors.Control;
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
    #endregion

    #region Clean up any resources being used
    private System.ComponentModel.IContainer components;

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion
  }

  /// <summary>
  /// Composite panel placed inside an NGrouper whose header shows the name caption. The click
  /// targets of its buttons are reached through ButtonHelp, ButtonCancel, ButtonDetails and
  /// ButtonOk.
  /// </summary>
  public class cButtonsSave : System.Windows.Forms.UserControl
  {
    #region members

    private cButtonQ m_cBtnQ;
    private cButtonDetails m_cBtnDetails;
    private cButtonCancel m_cBtnCancel;
    private Nevron.UI.WinForm.Controls.NGrouper m_grouper;
    private TextBox m_rtbValue;
    private Nevron.UI.WinForm.Controls.NOptionButton m_obDone;
    private ErrorProvider m_error;
    private Label m_lblError;
    private TableLayoutPanel tableLayoutPanel1;

    /// <summary>
    /// True while the text box holds placeholder text from TextDefault in italics. Cleared by
    /// Value_Enter or by the TextValue setter.
    /// </summary>
    private bool m_defaultText;
    /// <summary>
    /// Only stored and returned through LastValue; nothing else in this class reads it.
    /// </summary>
    private string m_lastvalue = string.Empty;
    /// <summary>
    /// Regular, non-italic font captured in the constructor. It is reapplied whenever placeholder
    /// mode ends or ResetValueFont is called.
    /// </summary>
    private Font m_font;

    #endregion members

    #region constructor/destructor

    public cButtonsSave()
    {
      // Must run first, because it creates every child control the following lines configure.
      InitializeComponent();

      // set prefs
      this.m_grouper.HeaderItem.Text = _T("Name") + ":";
      // Localized captions replace the designer's literal English text. SetPreferences then
      // re-applies each button's size and rounding over the designer values.
      this.m_obDone.Text = _T("Done");
      this.m_cBtnDetails.Text = "<<" + _T("Details");
      this.m_cBtnCancel.SetPreferences();
      this.m_cBtnDetails.SetPreferences();
      this.m_cBtnQ.SetPreferences();

      // add icon onto option button
      {
        // The option button's single command supplies the Save caption, the tooltip and the first
        // image of the list returned for 'save'.
        Nevron.UI.WinForm.Controls.NCommand cmd = new Nevron.UI.WinForm.Controls.NCommand();
        cmd.Properties.Text = _T("Save"); ;
        cmd.Properties.TooltipText = _T("Save");
        cmd.Properties.ImageList = Globals.Images.Get(new[] { "save" });
        cmd.Properties.ImageIndex = 0;
        this.m_obDone.Commands.Add(cmd);
      }

      // Error text is italic and blue in the panel's font, sized from this.Font at construction
      // time only.
      m_lblError.Font = new System.Drawing.Font(this.Font.Name, this.Font.Size, FontStyle.Italic);
      m_lblError.ForeColor = Color.Blue;

      this.Value.Text = string.Empty;
      this.ErrorMessage = string.Empty;
      // Starts with Done disabled and the Cancel button labelled OK, the same state as
      // eOkEnableState.efalse below.
      this.OkEnableState = eOkEnableState.efalse;

      this.m_defaultText = false;
      // Captured before any placeholder text is set, so it is the plain font restored when
      // placeholder mode ends.
      this.m_font = new System.Drawing.Font(this.Font.Name, this.Font.Size);
      this.Value.Enter += new EventHandler(Value_Enter);
    }

    #endregion constructor/destructor

    #region access members

    public string NameText
    {
      get { return m_grouper.HeaderItem.Text; }
      set { m_grouper.HeaderItem.Text = value; }
    }

    public string LastValue
    {
      get { return m_lastvalue; }
      set { m_lastvalue = value; }
    }

    public Button ButtonHelp
    {
      // Returns the wrapped Button inside the help control, not the visible label.
      get { return m_cBtnQ.Button; }
    }

    public Nevron.UI.WinForm.Controls.NOptionButton ButtonOk
    {
      get { return m_obDone; }
    }

    /// <summary>
    /// Write-only. Each assignment creates a new Font from the panel's current font, either bold or
    /// regular.
    /// </summary>
    public bool HighLightOk
    {
      set
      {
        if (value)
          m_obDone.Font = new System.Drawing.Font(this.Font.Name, this.Font.Size, FontStyle.Bold);
        else
          m_obDone.Font = new System.Drawing.Font(this.Font.Name, this.Font.Size);
      }
    }

    /// <summary>
    /// Write-only three-way state. efalseInvalid disables Done and keeps the Cancel caption; efalse
    /// disables Done and relabels Cancel as OK; etrue enables Done in bold with Cancel. Any other
    /// value changes nothing.
    /// </summary>
    public eOkEnableState OkEnableState
    {
      set
      {
        if (value == eOkEnableState.efalseInvalid)
        {
          m_obDone.Enabled = false;
          HighLightOk = false;
          m_cBtnCancel.Text = _T("Cancel");
        }

        else if (value == eOkEnableState.efalse)
        {
          m_obDone.Enabled = false;
          HighLightOk = false;
          m_cBtnCancel.Text = _T("OK");
        }

        else if (value == eOkEnableState.etrue)
        {
          m_obDone.Enabled = true;
          HighLightOk = true;
          m_cBtnCancel.Text = _T("Cancel");
        }
      }
    }

    public Button ButtonCancel
    {
      get { return m_cBtnCancel.Button; }
    }

    public Button ButtonDetails
    {
      get { return m_cBtnDetails.Button; }
    }

#endregion access members

    public void MoreDetails()
    {
      m_cBtnDetails.More();
    }

    public void LessDetails()
    {
      m_cBtnDetails.Less();
    }

    /// <summary>
    /// Shows the ErrorProvider icon beside the given control and copies the message into the error
    /// label. An empty message clears the icon, and the label text is replaced either way.
    /// </summary>
    public void SetError(Control control, string message)
    {
      m_error.SetError(control, message);

      m_lblError.Text = message;
    }

    /// <summary>
    /// Write-only. True shows the text box with the header 'Name' (no colon, unlike the
    /// constructor's caption); false hides it and blanks the header.
    /// </summary>
    public bool ShowValueEntry
    {
      set
      {
        m_rtbValue.Visible = value;
        if (value)
          this.m_grouper.HeaderItem.Text = _T("Name");
        else
          this.m_grouper.HeaderItem.Text = string.Empty;
      }
    }

    /// <summary>
    /// Write-only. True shows the details button captioned '&gt;&gt; Details'; false hides it and
    /// resets the caption to '&lt;&lt; Details'.
    /// </summary>
    public bool ShowDetails
    {
      set
      {
        if (value)
        {
          m_cBtnDetails.Text = ">> " + _T("Details");
          m_cBtnDetails.Visible = true;
        }

        else
        {
          m_cBtnDetails.Text = "<< " + _T("Details");
          m_cBtnDetails.Visible = false;
        }
      }
    }

    public TextBox Value
    {
      get { return m_rtbValue; }
    }

    /// <summary>
    /// The getter returns the box text as is, including placeholder text while m_defaultText is
    /// set.
    /// </summary>
    public string TextValue
    {
      set
      {
        // While the default text is showing, an assignment also restores the regular font and
        // clears the flag; the assigned value replaces the default text.
        if (m_defaultText)
        {
          Value.Font = this.m_font;
          m_defaultText = false;
        }
        Value.Text = value;

      }

      get { return Value.Text; }
    }

    /// <summary>
    /// Write-only placeholder mode. The text is selected in full so typing replaces it, and it
    /// shows in an italic copy of the box's current font until Value_Enter or TextValue restores
    /// m_font.
    /// </summary>
    public string TextDefault
    {
      set
      {
        m_defaultText = true;
        this.Value.Text = value;
        this.Value.SelectAll();
        this.Value.Font = new Font(this.Value.Font.Name, this.Value.Font.Size, System.Drawing.FontStyle.Italic);
      }
    }

    /// <summary>
    /// Restores the plain font without clearing m_defaultText, so a later Enter still treats the
    /// text as placeholder.
    /// </summary>
    public void ResetValueFont()
    {
      this.Value.Font = this.m_font;
    }

    public string ErrorMessage
    {
      get { return m_lblError.Text; }
      set { m_lblError.Text = value; }
    }

    #region event handlers

    /// <summary>
    /// Acts only on the first entry after TextDefault. The placeholder text itself is kept; only
    /// the font and the flag change.
    /// </summary>
    private void Value_Enter(object sender, EventArgs e)
    {
      if (m_defaultText)
      {
        Value.Font = this.m_font;
        m_defaultText = false;
      }
    }
    #endregion event handlers

    private string _T(string text)
    {
      return Globals.Text._T(text);
    }

    #region Clean up any resources being used
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Disposing components also disposes the ErrorProvider, which InitializeComponent created with
    /// that container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.m_grouper = new Nevron.UI.WinForm.Controls.NGrouper();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.m_lblError = new System.Windows.Forms.Label();
      this.m_rtbValue = new System.Windows.Forms.TextBox();
      this.m_cBtnQ = new talvaRel.UX.Controls.cButtonQ();
      this.m_obDone = new Nevron.UI.WinForm.Controls.NOptionButton();
      this.m_cBtnDetails = new talvaRel.UX.Controls.cButtonDetails();
      this.m_cBtnCancel = new talvaRel.UX.Controls.cButtonCancel();
      this.m_error = new System.Windows.Forms.ErrorProvider(this.components);
      ((System.ComponentModel.ISupportInitialize)(this.m_grouper)).BeginInit();
      this.m_grouper.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_cBtnQ)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_cBtnDetails)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_cBtnCancel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_error)).BeginInit();
      this.SuspendLayout();
      // 
      // m_grouper
      // 
      this.m_grouper.BackColor = System.Drawing.SystemColors.ControlLight;
      this.m_grouper.Controls.Add(this.tableLayoutPanel1);
      this.m_grouper.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_grouper.FillInfo.Color = System.Drawing.SystemColors.Control;
      this.m_grouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
      this.m_grouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.m_grouper.FooterItem.Text = "";
      this.m_grouper.HeaderFillInfo.Color = System.Drawing.SystemColors.ControlLight;
      this.m_grouper.HeaderFillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
      this.m_grouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(221)))), ((int)(((byte)(221)))));
      this.m_grouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(159)))), ((int)(((byte)(159)))), ((int)(((byte)(159)))));
      this.m_grouper.HeaderItem.ImageTextRelation = Nevron.UI.ImageTextRelation.ImageAboveText;
      this.m_grouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
      this.m_grouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(0))));
      this.m_grouper.HeaderItem.Text = "Name:";
      this.m_grouper.Location = new System.Drawing.Point(0, 0);
      this.m_grouper.Name = "m_grouper";
      this.m_grouper.ShadowInfo.BlurColor = System.Drawing.SystemColors.ControlLight;
      this.m_grouper.ShadowInfo.Color = System.Drawing.SystemColors.ControlLight;
      this.m_grouper.Size = new System.Drawing.Size(660, 163);
      this.m_grouper.StrokeInfo.Color = System.Drawing.SystemColors.ControlLight;
      this.m_grouper.StrokeInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
      this.m_grouper.StrokeInfo.Rounding = 10;
      this.m_grouper.TabIndex = 12;
      this.m_grouper.Text = "nGrouper1";
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
      this.tableLayoutPanel1.ColumnCount = 4;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
      this.tableLayoutPanel1.Controls.Add(this.m_rtbValue, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.m_lblError, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.m_cBtnQ, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.m_obDone, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.m_cBtnDetails, 3, 2);
      this.tableLayoutPanel1.Controls.Add(this.m_cBtnCancel, 2, 2);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(6, 27);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.36364F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 27.27273F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 36.36364F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(643, 125);
      this.tableLayoutPanel1.TabIndex = 16;
      // 
      // m_lblError
      // 
      this.m_lblError.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.m_lblError.BackColor = System.Drawing.Color.Transparent;
      this.tableLayoutPanel1.SetColumnSpan(this.m_lblError, 2);
      this.m_lblError.Location = new System.Drawing.Point(213, 52);
      this.m_lblError.Name = "m_lblError";
      this.m_lblError.Size = new System.Drawing.Size(215, 20);
      this.m_lblError.TabIndex = 15;
      // 
      // m_rtbValue
      // 
      this.m_rtbValue.Anchor = System.Windows.Forms.AnchorStyles.None;
      this.tableLayoutPanel1.SetColumnSpan(this.m_rtbValue, 2);
      this.m_rtbValue.Location = new System.Drawing.Point(216, 12);
      this.m_rtbValue.Name = "m_rtbValue";
      this.m_rtbValue.Size = new System.Drawing.Size(210, 20);
      this.m_rtbValue.TabIndex = 12;
      this.m_rtbValue.Text = "nRichTextBox1";
      // 
      // m_cBtnQ
      // 
      this.m_cBtnQ.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.m_cBtnQ.BackColor = System.Drawing.SystemColors.Control;
      this.m_cBtnQ.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.TriangularGradient;
      this.m_cBtnQ.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
      this.m_cBtnQ.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.LeftDown;
      this.m_cBtnQ.Location = new System.Drawing.Point(31, 82);
      this.m_cBtnQ.Name = "m_cBtnQ";
      this.m_cBtnQ.ShadowInfo.Color = System.Drawing.Color.Transparent;
      this.m_cBtnQ.Size = new System.Drawing.Size(34, 33);
      this.m_cBtnQ.StrokeInfo.Rounding = 30;
      this.m_cBtnQ.TabIndex = 6;
      this.m_cBtnQ.Text = " ?";
      // 
      // m_obDone
      // 
      this.m_obDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_obDone.ArrowWidth = 14;
      this.m_obDone.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.m_obDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.m_obDone.Location = new System.Drawing.Point(209, 82);
      this.m_obDone.Name = "m_obDone";
      this.m_obDone.Size = new System.Drawing.Size(109, 27);
      this.m_obDone.TabIndex = 14;
      this.m_obDone.Text = "Done";
      this.m_obDone.UseVisualStyleBackColor = false;
      // 
      // m_cBtnDetails
      // 
      this.m_cBtnDetails.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.m_cBtnDetails.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.TriangularGradient;
      this.m_cBtnDetails.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
      this.m_cBtnDetails.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.LeftDown;
      this.m_cBtnDetails.Location = new System.Drawing.Point(553, 82);
      this.m_cBtnDetails.Name = "m_cBtnDetails";
      this.m_cBtnDetails.Size = new System.Drawing.Size(83, 33);
      this.m_cBtnDetails.StrokeInfo.Rounding = 2;
      this.m_cBtnDetails.TabIndex = 9;
      this.m_cBtnDetails.Text = "<<Details";
      // 
      // m_cBtnCancel
      // 
      this.m_cBtnCancel.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.TriangularGradient;
      this.m_cBtnCancel.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
      this.m_cBtnCancel.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.LeftDown;
      this.m_cBtnCancel.Item.ContentAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.m_cBtnCancel.Location = new System.Drawing.Point(324, 82);
      this.m_cBtnCancel.Name = "m_cBtnCancel";
      this.m_cBtnCancel.Size = new System.Drawing.Size(99, 33);
      this.m_cBtnCancel.StrokeInfo.Rounding = 3;
      this.m_cBtnCancel.TabIndex = 8;
      this.m_cBtnCancel.Text = "cButtonCancel1";
      // 
      // m_error
      // 
      this.m_error.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this.m_error.ContainerControl = this;
      // 
      // cButtonsSave
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Controls.Add(this.m_grouper);
      this.Name = "cButtonsSave";
      this.Size = new System.Drawing.Size(660, 163);
      ((System.ComponentModel.ISupportInitialize)(this.m_grouper)).EndInit();
      this.m_grouper.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.m_cBtnQ)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_cBtnDetails)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_cBtnCancel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.m_error)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
  #endregion Message Box Buttons

}
