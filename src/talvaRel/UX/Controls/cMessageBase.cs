/*
 * Puts a cMessageRow, built from a dtoElement, inside a fill-docked user control that meets the
 * IControlConfiguration contract. Save hands off to the row and always returns true, and
 * MessageData exposes the row's message editor. The configuration members are fixed: an empty
 * title, always valid, display order 50, and the Title and ReadOnly setters discard their values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using talvaRel;
using talvaRel.UX.Controls;
using talvaRel.BLL;
using talvaRel.Model;

namespace talvaRel.UX.Controls
{
  public class cMessageBase:UserControl,IControlConfiguration
  {
    private System.ComponentModel.IContainer components;
    private cMessageRow m_cmRow;

    public cMessageBase(dtoElement element)
    {
      List<string> errorList=new List<string>();
      // The row must exist before InitializeComponent runs, because that method only docks and
      // sizes m_cmRow and would throw on a null field.
      m_cmRow=new cMessageRow(element,errorList);

      InitializeComponent();
    } // ctor

    #region properties ...

    public cMessageData MessageData
    {
      get { return m_cmRow.MessageData; }
    } // property

    public bool ReadOnly
    {
      set { }
    } // property

    #endregion
    #region methods ...
    public virtual bool Save()
    {
      // save
      m_cmRow.Save();

      return true;
    } // Save

    public void UpdateControl()
    {
    } // UpdateControl

    #endregion
    #region IControlConfiguration Members ...

    public string Title
    {
      get { return String.Empty; }
      set { }
    } // property

    public bool IsValid
    {
      get { return true; }
    } // property

    public int DisplayOrder
    {
      get { return 50; }
    } // property

    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();

      base.Dispose(disposing);
    } // Dispose

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // m_cmRow
      // 
      this.m_cmRow.Dock=DockStyle.Fill;
      this.m_cmRow.Location=new System.Drawing.Point(0,0);
      this.m_cmRow.Name="m_cmRow";
      this.m_cmRow.Size=new System.Drawing.Size(596,245);
      this.m_cmRow.TabIndex=0;
      // 
      // cMessageBase
      // 
      this.AutoScaleDimensions=new System.Drawing.SizeF(6F,13F);
      this.AutoScaleMode=AutoScaleMode.Font;
      this.Controls.Add(this.m_cmRow);
      this.Name="cMessageBase";
      this.Size=new System.Drawing.Size(596,245);
      this.ResumeLayout(false);
    } // InitializeComponent

    #endregion

  } // class
} // namespace
