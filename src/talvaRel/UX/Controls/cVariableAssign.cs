/*
 * Configuration panel for assigning a value to a variable: it wraps one cValueEntry inside a
 * titled grouper, fills it from the variable's current value, and on Save writes the trimmed text
 * back to the variable and asks the entry to save its offset. Most other members pass straight
 * through to the entry control. IsValid, Title and DisplayOrder return fixed values, and setting
 * Title has no effect.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.Drawing;
using System.Windows.Forms;

using MindFusion.Diagramming.WinForms;
using Nevron.UI.WinForm.Controls;

using talvaRel.BLL;
using talvaRel.Model;
using talvaRel.UX.Controls;

namespace talvaRel.UX.Controls {
	public class cVariableAssign : cChangeEventBase, IControlConfiguration {

		dtoVariable					m_variable;
		talvaRel.UX.Forms.form_ConfigureVariable m_parent;

		private IContainer components;
		private NGrouper nGrouper1;
		private TableLayoutPanel tableLayoutPanel1;
		private cValueEntry m_cValue;

		public cVariableAssign(dtoVariable variable, talvaRel.UX.Forms.form_ConfigureVariable parent)
			: base()
		{

			InitializeComponent();

			// Replaces the designer's untranslated captions with translated ones.
			nGrouper1.FooterItem.Text = _T("Assign");
			nGrouper1.HeaderItem.Text = _T("Variable Assignment");

			m_parent = parent;
			m_variable = variable;

			var dtoOffset = m_variable.Offset;

			// The entry receives a local copy of the Offset reference, so reassigning it through
			// ref does not replace m_variable.Offset.
			m_cValue.Create(variable, parent, ref dtoOffset);
			m_cValue.Title = _T("Value");
			m_cValue.CheckBoxEnable.Visible = false;
			

			// A blank or whitespace-only value is shown as "0", and Save writes "0" back unless
			// the user changes it.
			string initialValue = variable.Value;
			if (string.IsNullOrWhiteSpace(initialValue))
				initialValue = "0";

			m_cValue.Value.Text = initialValue;

			// Void variables get a disabled entry showing a comment placeholder instead of a
			// value.
			if (variable.DataType == "void")
			{
				ValueEntry.Enabled = false;
				m_cValue.Value.Text = "// void";
			}

		} // cVariableAssign

        public cValueEntry ValueEntry
        {
            get { return m_cValue; }
        }



		public void EnableOffsetControlsValue() { m_cValue.EnableOffsetControls();} 
		public NCheckBox OffsetEnableValue { get {return m_cValue.OffsetEnable;} }

		public string AssignedValue
		{
			get {return m_cValue.Value.Text;}
			set {m_cValue.Value.Text =value;}
		} // AssignedValue

		public AutoCompleteStringCollection AutoCompleteList
		{
			set {m_cValue.UpdateAutoCompleteList = value;}
		}

		public bool ReadOnly
		{
			set 
			{
				// Clearing ReadOnly does not re-enable an entry that is already disabled, such as
				// the one for a void variable; it only sets it disabled again.
				if (value == false && m_cValue.EnableEntry == false)
				{
					EnableValue = false;
					return;
				}
				m_cValue.EnableEntry = ! value;
			}
		}

		public bool EnableValue
		{
			set { m_cValue.EnableEntry = value; }
		}

		public NButton ChooseButton {get{return m_cValue.ButtonChooseValue; }}

		public bool Save()
		{
			// Surrounding whitespace is trimmed before storing; the method always returns true.
			m_variable.Value = m_cValue.Value.Text.Trim();

			m_cValue.SaveOffset();
			return true;
		}

		public void UpdateControl()
		{
		}

		/// <summary>
		/// Indicates valid value
		/// </summary>
		/// <remarks>No implementation</remarks>
		/// <value>
		/// True if the value in the control is valid
		/// </value>
		public bool IsValid
		{
			get {return true;}
		} // IsValid

		/// <summary>
		/// Set the title or caption for the control group box
		/// </summary>
		/// <remarks>No implementation</remarks>
		/// <value>
		/// string: Title or caption
		/// </value>
		public string Title
		{
			get {return _T("Assign");}
			set {}
		} // Title

		/// <summary>
		/// The order in which the controls should be diplayed
		/// </summary>
		/// <remarks>No implementation</remarks>
		/// <value>
		/// integer: Set the order of this control
		/// </value>
		public int DisplayOrder
		{
			get {return 10;}
		} // DisplayOrder

		private string _T(string text)
		{
			return Globals.Text._T(text);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			nGrouper1 = new NGrouper();
			tableLayoutPanel1 = new TableLayoutPanel();
			m_cValue = new cValueEntry();
			((ISupportInitialize)nGrouper1).BeginInit();
			nGrouper1.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// nGrouper1
			nGrouper1.Controls.Add(tableLayoutPanel1);
			nGrouper1.Dock = DockStyle.Fill;
			nGrouper1.FooterItem.ContentAlign = ContentAlignment.MiddleRight;
			nGrouper1.FooterItem.Text = "Assign";
			nGrouper1.HeaderItem.Text = "Variable Assignment";
			nGrouper1.Location = new Point(0, 0);
			nGrouper1.Name = "nGrouper1";
			nGrouper1.Size = new Size(562, 253);
			nGrouper1.StrokeInfo.Rounding = 5;
			nGrouper1.TabIndex = 0;
			nGrouper1.Text = "nGrouper1";
			// tableLayoutPanel1
			tableLayoutPanel1.ColumnCount = 4;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 3F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 47F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 47F));
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 3F));
			tableLayoutPanel1.Controls.Add(m_cValue, 1, 1);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(3, 24);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 3;
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
			tableLayoutPanel1.Size = new Size(551, 200);
			tableLayoutPanel1.TabIndex = 0;
			// m_cValue
			tableLayoutPanel1.SetColumnSpan(m_cValue, 2);
			m_cValue.Dock = DockStyle.Fill;
			m_cValue.EnableEntry = true;
			m_cValue.Location = new Point(19, 3);
			m_cValue.Name = "m_cValue";
			m_cValue.Size = new Size(510, 194);
			m_cValue.TabIndex = 1;
			m_cValue.Title = "Header";
			// cVariableAssign
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(nGrouper1);
			this.Name = "cVariableAssign";
			this.Size = new Size(562, 253);
			((ISupportInitialize)nGrouper1).EndInit();
			nGrouper1.ResumeLayout(false);
			tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	} // cVariableAssign
} // namespace
