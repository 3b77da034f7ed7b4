/*
 * Builds one welcome-screen tile from a WelcomeIcon: a rich-text label fills the control and shows
 * a resource icon above the icon text, with a tooltip taken from the same WelcomeIcon. A
 * WelcomeTagEx holding the icon type is set as the Tag on both the control and its label.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Resources;

using Nevron.Shared;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

using talvaRel;
using talvaRel.Model;

namespace talvaRel.UX.Controls
{
  public class cWelcomeIcon:UserControl
  {
    private WelcomeIcon               m_icontype;
    private System.ComponentModel.IContainer components;
    public NRichTextLabel             m_label;
    private CultureInfo               m_CultureInfo=CultureInfo.CurrentCulture;

    /// <summary>
    /// This constructor creates no child label, so m_label and IconType stay null.
    /// </summary>
    public cWelcomeIcon() { } // ctor

    public cWelcomeIcon(WelcomeIcon iconType)
    {
      InitializeComponent();
      Init(iconType);
    } // ctor

    private void Init(WelcomeIcon iconType)
    {
      WelcomeTagEx wt=new WelcomeTagEx();
      wt.Type=iconType.IconType;
      wt.Filename="";
      this.Tag=wt;
      this.m_label.Tag=wt;

      // This must be set before the image lookup below, which reads it through IconType.
      m_icontype=iconType;
      m_label.Dock=DockStyle.Fill;
      // The resource key is the image file name without its extension, so "help.ico" gives "help".
      // The stored object must be an Icon, or the cast throws.
      m_label.Item.Image=(System.Drawing.Image)((System.Drawing.Icon)Resources.Images.ResourceManager.GetObject(Path.GetFileNameWithoutExtension(IconType.Image))).ToBitmap();
      m_label.Item.ImageSize=new NSize(25,25);
      m_label.Item.ImageGrayScale=false;
      m_label.Item.ImageAlpha=0.6f;
      m_label.StrokeInfo.PenWidth=2;
      m_label.Visible=true;
      m_label.EnableElementTooltips=false;
      m_label.FillInfo.Color=System.Drawing.Color.FromArgb(255,255,255);
      m_label.FillInfo.Gradient2=System.Drawing.Color.White;
      m_label.Font=new System.Drawing.Font("Microsoft Sans Serif",8.25F,System.Drawing.FontStyle.Bold,System.Drawing.GraphicsUnit.Point,((byte)(0)));
      // This replaces the 0.6 set earlier, so the final alpha is 0.5.
      m_label.Item.ImageAlpha=0.5f;
      m_label.Name="m_label";
      m_label.StrokeInfo.Draw=false;
      m_label.StrokeInfo.Rounding=10;
      m_label.Text=iconType.IconText;
      m_label.TooltipInfo.CaptionText=iconType.ToolTipCaption;
      m_label.TooltipInfo.ContentText=iconType.ToolTipText;
      m_label.TooltipInfo.InitialDelay=300;
      m_label.TooltipInfo.Opacity=200;
      m_label.Item.TextAlign=System.Drawing.ContentAlignment.MiddleCenter;
      // This replaces the plain text set earlier with markup that shows the icon text in black
      // Tahoma, size 8.
      m_label.Text="<br><font face='Tahoma' color='black' size='8'>"+iconType.IconText+"</font></br>";
    } // Init

    public WelcomeIcon IconType
    {
      get { return m_icontype; }
    } // property

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();

      base.Dispose(disposing);
    } // Dispose

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.m_label=new NRichTextLabel();
      ((System.ComponentModel.ISupportInitialize)(this.m_label)).BeginInit();
      this.SuspendLayout();
      // 
      // m_label
      // 
      this.m_label.Dock=DockStyle.Fill;
      this.m_label.Item.ContentAlign=System.Drawing.ContentAlignment.TopCenter;
      this.m_label.Location=new System.Drawing.Point(0,0);
      this.m_label.Name="m_label";
      this.m_label.Size=new System.Drawing.Size(133,88);
      this.m_label.TabIndex=0;
      this.m_label.Text="nRichTextLabel1";
      // 
      // cWelcomeIcon
      // 
      this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
      this.AutoScaleMode=AutoScaleMode.Font;
      this.Controls.Add(this.m_label);
      this.Name="cWelcomeIcon";
      this.Size=new System.Drawing.Size(133,88);
      ((System.ComponentModel.ISupportInitialize)(this.m_label)).EndInit();
      this.ResumeLayout(false);
    } // InitializeComponent

    #endregion

  } // class
} // namespace
