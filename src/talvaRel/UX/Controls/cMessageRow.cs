/*
 * Lays out an editor for one element's message settings: a data panel with a send-message switch,
 * data and message text boxes, and an output panel with journal, alert, sound, email, screenshot,
 * chart and notify options. The constructor fills the sound list, wires the send-message and
 * choose handlers, then copies the element's stored messages into the controls. Save copies the
 * controls back as typed dtoMessage entries. Both directions use the same Type strings as keys, so
 * a key changed on one side stops that setting from round-tripping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;

using talvaRel.BLL;

namespace talvaRel.UX.Controls
{
    /// <summary>
    /// Shows one element's message options and writes them back into that element's message list
    /// when Save is called.
    /// </summary>
    public class cMessageRow : UserControl
    {
        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private cButtonRound m_btnAdd;
        private cButtonRound m_btnRemove;
        private NGrouper nGrouper2;
        private NGrouper nGrouper1;
        private cMessageSelect m_cmOutput;
        private cMessageData m_cmData;
        /// <summary>
        /// The element edited by this row; LoadData reads its Messages, Save writes into them, and
        /// the choose dialog uses its Name.
        /// </summary>
        private dtoElement m_dtoElement = null;
        private List<string> m_soundlist = null;

        /// <summary>
        /// Order matters: the CheckedChanged handler is attached before LoadData, so loading a
        /// stored send-message value that differs from the default runs the handler. If the handler
        /// checks the journal box because no output was set yet, the later journal lookup in
        /// LoadData can still overwrite it. InitUI on the output panel runs last, after all loaded
        /// values are in place.
        /// </summary>
        public cMessageRow(dtoElement element, List<string> soundlist)
        {
            InitializeComponent();

            // These localized captions replace the literal texts set in InitializeComponent, so
            // the designer texts only show when the lookup returns them unchanged.
            m_cmOutput.CheckBoxJournal.Text = _T("Write to Experts Tab");

            m_btnAdd.Text = _T("Add");
            m_btnRemove.Text = _T("Remove");

            nGrouper1.HeaderItem.Text = _T("Data");
            nGrouper2.HeaderItem.Text = _T("Output");

            this.m_dtoElement = element;
            this.m_soundlist = soundlist;

            // The Add and Remove buttons are hidden, so this row offers no way to add or remove
            // entries itself.
            this.m_btnAdd.Visible = false;
            this.m_btnRemove.Visible = false;

            // Each path is shown as its upper-cased file name without extension; for example a
            // path ending in alert.wav appears as ALERT. The first entry is preselected so the
            // combo never starts empty when sounds exist.
            if (soundlist.Count > 0)
            {
                foreach (string sound in soundlist)
                {
                    var soundFile = Path.GetFileNameWithoutExtension(sound).ToUpper().Trim();
                    var item = new NListBoxItem(soundFile);
                    m_cmOutput.SoundFiles.Items.Add(soundFile);
                }

                m_cmOutput.SoundFiles.SelectedIndex = 0;
            }
            else
            {
                //disable this since no sound files exist
                m_cmOutput.SoundFiles.Visible = false;
                m_cmOutput.CheckBoxSound.Enabled = false;
            }

            // Sets the starting enabled state from the send-message box before any stored data is
            // loaded; LoadData can change it again through the CheckedChanged handler.
            this.m_cmOutput.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.TextBoxData.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.TextBoxMessage.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.ButtonChoose.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.CheckBoxLastError.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            
            this.m_cmData.CheckBoxSendMessage.CheckedChanged += new System.EventHandler(CheckBoxSendMessage_CheckedChanged);
            this.m_cmData.ButtonChoose.Click += new System.EventHandler(ButtonChoose_Click);
            
            LoadData();
            m_cmOutput.InitUI();
        }

        /// <summary>
        /// Passes the text to the global translation lookup so every caption in this row uses the
        /// same source.
        /// </summary>
        private string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Gives outside code direct access to the data panel and its controls.
        /// </summary>
        public cMessageData MessageData
        {
            get { return m_cmData; }
        }

        /// <summary>
        /// Opens the choose dialog with every choose list of the currently selected system, the
        /// element name and the current data text. Only an OK result replaces the data text with
        /// the picked name; cancelling keeps the old text.
        /// </summary>
        private void ButtonChoose_Click(object sender, EventArgs e)
        {
            var form = new Forms.form_Choose(new ListBuilder().GetAllChooseLists(Globals.Active.SelectedSystem.SystemGuid), m_dtoElement.Name, MessageData.TextBoxData.Text);
            if (form.ShowDialog() == DialogResult.OK)
            {
                MessageData.TextBoxData.Text = form.SelectedName;
            }
        }

        /// <summary>
        /// Mirrors the send-message state onto the output panel and the data controls, so nothing
        /// can be edited while sending is off.
        /// </summary>
        private void CheckBoxSendMessage_CheckedChanged(object sender, EventArgs e)
        {
            this.m_cmOutput.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.TextBoxData.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.TextBoxMessage.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.ButtonChoose.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.CheckBoxLastError.Enabled = m_cmData.CheckBoxSendMessage.Checked;
            this.m_cmData.CheckBoxThisValue.Enabled = m_cmData.CheckBoxSendMessage.Checked;

            // When sending is switched on and none of alert, journal, chart or email is checked,
            // the journal is checked so at least one of these four outputs is active. Sound,
            // screenshot and notify do not count for this test.
            if (m_cmData.CheckBoxSendMessage.Checked == true && 
                m_cmOutput.CheckBoxAlert.Checked == false &&
                m_cmOutput.CheckBoxJournal.Checked == false &&
                m_cmOutput.CheckBoxChart.Checked == false &&
                m_cmOutput.CheckBoxEmail.Checked == false)
            {
                m_cmOutput.CheckBoxJournal.Checked = true;
            }
        }

        /// <summary>
        /// Fills the controls from the element's messages, looking each one up by its Type key.
        /// Only the first match per key is used, and a missing key leaves that control at its
        /// current value. Nothing is loaded when the element or its list is null.
        /// </summary>
        private void LoadData()
        {
            if (m_dtoElement != null && m_dtoElement.Messages != null)
            {
                dtoMessage message = null;

                // The send-message box is loaded first; its change event can enable the other
                // controls and may check the journal box before the journal value itself is read
                // below.
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmData.CheckBoxSendMessage");
                if (message != null) m_cmData.CheckBoxSendMessage.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmData.CheckBoxThisValue");
                if (message != null) m_cmData.CheckBoxThisValue.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmData.CheckBoxLastError");
                if (message != null) m_cmData.CheckBoxLastError.Checked = message.bEnabled;

                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmData.TextBoxData");
                if (message != null) m_cmData.TextBoxData.Text = message.MessageData;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmData.TextBoxMessage");
                if (message != null) m_cmData.TextBoxMessage.Text = message.MessageString;

                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.CheckBoxJournal");
                if (message != null) m_cmOutput.CheckBoxJournal.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.CheckBoxAlert");
                if (message != null) m_cmOutput.CheckBoxAlert.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.CheckBoxSound");
                if (message != null) m_cmOutput.CheckBoxSound.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.m_cbSoundFile");
                // This key uses the name m_cbSoundFile, not SoundFiles, and must stay the same as
                // the key Save writes. The trimmed text is matched against the upper-cased names
                // added in the constructor.
                if (message != null) m_cmOutput.SoundFiles.Text = message.MessageData.Trim();
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.CheckBoxEmail");
                if (message != null) m_cmOutput.CheckBoxEmail.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.SendCountEmail");
                if (message != null) m_cmOutput.SendCountEmail.Text = message.MessageData;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.CheckBoxScreenShot");
                if (message != null) m_cmOutput.CheckBoxScreenShot.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.CheckBoxChart");
                if (message != null) m_cmOutput.CheckBoxChart.Checked = message.bEnabled;

                // Both radio states are restored separately, so the last one applied decides which
                // radio ends up checked if both were stored as true.
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.RadioAdd");
                if (message != null) m_cmOutput.RadioAdd.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.RadioClear");
                if (message != null) m_cmOutput.RadioClear.Checked = message.bEnabled;

                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.CheckBoxNotify");
                if (message != null) m_cmOutput.CheckBoxNotify.Checked = message.bEnabled;
                message = m_dtoElement.Messages.FirstOrDefault(m => m.Type == "this.m_cmOutput.SendCountNotification");
                if (message != null) m_cmOutput.SendCountNotification.Text = message.MessageData.Trim();

            }
        }

        /// <summary>
        /// Writes each control's state as a dtoMessage with its Type key, the element's guid and a
        /// fixed MessageId. Check boxes fill bEnabled, and text fields fill MessageData or
        /// MessageString. A Messages list is created first if the element has none.
        /// </summary>
        public void Save()
        {
            if (m_dtoElement.Messages == null) m_dtoElement.Messages = new List<dtoMessage>();

            // The keys and the fields filled here must match the ones LoadData reads; for example,
            // the message text is saved in MessageString and read back from MessageString, not
            // from MessageData.
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmData.CheckBoxSendMessage", bEnabled = m_cmData.CheckBoxSendMessage.Checked,  ElementGuid = m_dtoElement.ElementGuid, MessageId = 100 });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmData.CheckBoxThisValue",  bEnabled = m_cmData.CheckBoxThisValue.Checked           , ElementGuid = m_dtoElement.ElementGuid, MessageId = 200 });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmData.CheckBoxLastError",  bEnabled = m_cmData.CheckBoxLastError.Checked           , ElementGuid = m_dtoElement.ElementGuid, MessageId = 300 });

            // The two text boxes are saved only when they hold text; an empty box deletes its
            // stored entry by key instead, so LoadData then leaves that box unchanged.
            if (string.IsNullOrEmpty(m_cmData.TextBoxData.Text) == false            ) m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmData.TextBoxData",                                  MessageData = m_cmData.TextBoxData.Text          , ElementGuid = m_dtoElement.ElementGuid, MessageId = 400 });
                                                                                     else m_dtoElement.MessageDelete("this.m_cmData.TextBoxData");
            if (string.IsNullOrEmpty(m_cmData.TextBoxMessage.Text) == false         ) m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmData.TextBoxMessage",                               MessageString = m_cmData.TextBoxMessage.Text     , ElementGuid = m_dtoElement.ElementGuid, MessageId = 500 });
                    else m_dtoElement.MessageDelete("this.m_cmData.TextBoxMessage");

            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.CheckBoxJournal",                               bEnabled = m_cmOutput.CheckBoxJournal.Checked     , ElementGuid = m_dtoElement.ElementGuid, MessageId = 600  });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.CheckBoxAlert",                                 bEnabled = m_cmOutput.CheckBoxAlert.Checked       , ElementGuid = m_dtoElement.ElementGuid, MessageId = 700  });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.CheckBoxSound",                                 bEnabled = m_cmOutput.CheckBoxSound.Checked       , ElementGuid = m_dtoElement.ElementGuid, MessageId = 800  });
            // The sound file name is saved even when the sound box is unchecked or the sound list
            // is hidden, so the current combo text is always stored.
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.m_cbSoundFile",               MessageData = m_cmOutput.SoundFiles.Text.Trim()       , ElementGuid = m_dtoElement.ElementGuid, MessageId = 810  });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.CheckBoxEmail",                                 bEnabled = m_cmOutput.CheckBoxEmail.Checked       , ElementGuid = m_dtoElement.ElementGuid, MessageId = 900  });
            // Counts are stored as trimmed text, not parsed numbers, so any text in these boxes is
            // saved as typed.
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.SendCountEmail",              MessageData = m_cmOutput.SendCountEmail.Text.Trim()     , ElementGuid = m_dtoElement.ElementGuid, MessageId = 910 });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.CheckBoxScreenShot",                            bEnabled = m_cmOutput.CheckBoxScreenShot.Checked  , ElementGuid = m_dtoElement.ElementGuid, MessageId = 1000 });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.CheckBoxChart",                                  bEnabled = m_cmOutput.CheckBoxChart.Checked       , ElementGuid = m_dtoElement.ElementGuid, MessageId = 1100 });

            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.RadioAdd",                                      bEnabled = m_cmOutput.RadioAdd.Checked            , ElementGuid = m_dtoElement.ElementGuid, MessageId = 1110 });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.RadioClear",                                    bEnabled = m_cmOutput.RadioClear.Checked          , ElementGuid = m_dtoElement.ElementGuid, MessageId = 1120 });

            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.CheckBoxNotify",                                bEnabled = m_cmOutput.CheckBoxNotify.Checked      , ElementGuid = m_dtoElement.ElementGuid, MessageId = 1200 });
            m_dtoElement.MessageAdd(new dtoMessage() { Type = "this.m_cmOutput.SendCountNotification",       MessageData = m_cmOutput.SendCountNotification.Text.Trim(), ElementGuid = m_dtoElement.ElementGuid, MessageId = 1210 });
        }

        /// <summary>
        /// Disposes the designer component container, if there is one, before the base control
        /// releases its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a table that fills the control, with about 67% and 33% wide columns. Row 0 is a
        /// thin top band, row 1 holds the data and output groupers, and row 2 is a fixed 37-pixel
        /// strip for the Add and Remove buttons. Layout is suspended while the children are added
        /// and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_btnAdd = new talvaRel.UX.Controls.cButtonRound();
            this.m_btnRemove = new talvaRel.UX.Controls.cButtonRound();
            this.nGrouper1 = new Nevron.UI.WinForm.Controls.NGrouper();
            this.m_cmData = new talvaRel.UX.Controls.cMessageData();
            this.nGrouper2 = new Nevron.UI.WinForm.Controls.NGrouper();
            this.m_cmOutput = new talvaRel.UX.Controls.cMessageSelect();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nGrouper1)).BeginInit();
            this.nGrouper1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nGrouper2)).BeginInit();
            this.nGrouper2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 67.10526F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 32.89474F));
            this.tableLayoutPanel1.Controls.Add(this.m_btnAdd, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_btnRemove, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.nGrouper1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.nGrouper2, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10.12146F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 89.87854F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(702, 312);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // m_btnAdd
            // 
            this.m_btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnAdd.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnAdd.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnAdd.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.VerticalCenter;
            this.m_btnAdd.Location = new System.Drawing.Point(3, 286);
            this.m_btnAdd.Name = "m_btnAdd";
            this.m_btnAdd.Size = new System.Drawing.Size(75, 23);
            this.m_btnAdd.StrokeInfo.Rounding = 2;
            this.m_btnAdd.TabIndex = 2;
            this.m_btnAdd.Text = "Add";
            // 
            // m_btnRemove
            // 
            this.m_btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_btnRemove.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Gradient;
            this.m_btnRemove.FillInfo.Gradient2 = System.Drawing.Color.AliceBlue;
            this.m_btnRemove.FillInfo.GradientStyle = Nevron.UI.WinForm.Controls.GradientStyle.VerticalCenter;
            this.m_btnRemove.Location = new System.Drawing.Point(624, 286);
            this.m_btnRemove.Name = "m_btnRemove";
            this.m_btnRemove.Size = new System.Drawing.Size(75, 23);
            this.m_btnRemove.StrokeInfo.Rounding = 2;
            this.m_btnRemove.TabIndex = 3;
            this.m_btnRemove.Text = "Remove";
            // 
            // nGrouper1
            // 
            this.nGrouper1.Controls.Add(this.m_cmData);
            this.nGrouper1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nGrouper1.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nGrouper1.FooterItem.Text = "";
            this.nGrouper1.HeaderItem.Text = "Data";
            this.nGrouper1.Location = new System.Drawing.Point(3, 30);
            this.nGrouper1.Name = "nGrouper1";
            this.nGrouper1.Size = new System.Drawing.Size(465, 241);
            this.nGrouper1.StrokeInfo.Rounding = 5;
            this.nGrouper1.TabIndex = 4;
            this.nGrouper1.Text = "nGrouper1";
            // 
            // m_cmData
            // 
            this.m_cmData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_cmData.Location = new System.Drawing.Point(3, 24);
            this.m_cmData.Name = "m_cmData";
            this.m_cmData.Size = new System.Drawing.Size(454, 209);
            this.m_cmData.TabIndex = 0;
            // 
            // nGrouper2
            // 
            this.nGrouper2.Controls.Add(this.m_cmOutput);
            this.nGrouper2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nGrouper2.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nGrouper2.FooterItem.Text = "";
            this.nGrouper2.HeaderItem.Text = "Output";
            this.nGrouper2.Location = new System.Drawing.Point(474, 30);
            this.nGrouper2.Name = "nGrouper2";
            this.nGrouper2.Size = new System.Drawing.Size(225, 241);
            this.nGrouper2.StrokeInfo.Rounding = 5;
            this.nGrouper2.TabIndex = 5;
            this.nGrouper2.Text = "nGrouper2";
            // 
            // m_cmOutput
            // 
            this.m_cmOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_cmOutput.Location = new System.Drawing.Point(3, 24);
            this.m_cmOutput.Name = "m_cmOutput";
            this.m_cmOutput.Size = new System.Drawing.Size(214, 209);
            this.m_cmOutput.TabIndex = 0;
            // 
            // cMessageRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "cMessageRow";
            this.Size = new System.Drawing.Size(702, 312);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_btnAdd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nGrouper1)).EndInit();
            this.nGrouper1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nGrouper2)).EndInit();
            this.nGrouper2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
