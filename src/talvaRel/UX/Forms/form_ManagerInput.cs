/*
 * An input manager dialog built on the manager base frame. It adds a single "Configure" document
 * that hosts a cManagerInputEx built from the given function, manager and input variables. The
 * base class keeps that document from being closed.
 */
using System.Collections.Generic;

using System.Windows.Forms;

using talvaRel.BLL;
using talvaRel.UX.Controls;
using Nevron.UI.WinForm.Controls;
using Nevron.UI.WinForm.Docking;
using System.Drawing;

namespace talvaRel.UX.Forms
{
    public class form_ManagerInput : form_ManagerBase
    {
        private System.ComponentModel.IContainer components;

        public form_ManagerInput(dtoFunction system, dtoManager manager,List<dtoVariable> inputs):base(manager)
        {
            InitializeComponent();
            this.Text = _T("Input Manager");
            // Raises the height to 700, replacing the 500 set by the base constructor.
            this.Size = new System.Drawing.Size(this.Size.Width, 700);

            // The "configure" image is appended to the image list that the base constructor gave
            // the document style.
            m_DockManager.DocumentStyle.ImageList.Images.Add(Globals.Images.Get("configure"));
            NUIDocument doc = new NUIDocument(_T("Configure"), 0);
            // The client fills the document.
            var client = new cManagerInputEx(system, manager, inputs);
            client.Dock = DockStyle.Fill;
            doc.Client = client;
            m_DockManager.DocumentManager.AddDocument(doc);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "form_ManagerInput";
        }

        #endregion

    }
}
