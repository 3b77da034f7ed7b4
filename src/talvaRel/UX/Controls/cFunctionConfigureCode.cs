/*
 * Shows a function's source text in a multiline box, with a choice between snippet and function
 * code. In admin mode the choice is hidden and forced to function, and Push/Pull buttons appear.
 * Pull replaces the text with code generated by Mql4Engine, while Push stores the text, parses its
 * prototype and shows the resulting name in the parent form. Save then writes the name from the
 * parent form, the code and the code type back into the function.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using talvaRel.BLL;
using talvaRel.BLL.Engines;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls
{
    public partial class cFunctionConfigureCode : cChangeEventBase, IControlConfiguration
  {
        #region vars

        private dtoFunction m_function;
        private bool m_admin;
        form_ConfigureFunction m_parent;
        List<cParameterBase> m_parmControls = new List<cParameterBase>();

        #endregion

        #region Constructors

        public cFunctionConfigureCode(form_ConfigureFunction parent, dtoFunction function, string category, bool admin = false)
        {
            InitializeComponent();
            m_admin = admin;
            m_parent = parent;
            m_rbSnippet.Text = _T("Code Snippet");
            m_rbFunction.Text = _T("Function");
            // Keeps the designer's font family and changes only the size to 12.
            m_tbCode.Font = new System.Drawing.Font(m_tbCode.Font.FontFamily, 12 );

            m_function = function;
            // Snippet is the default; admin mode and a stored CodeType in LoadData can override
            // it, in that order.
            m_rbSnippet.Checked = true;

            if (admin)
            {
                m_btnPull.Visible = true;
                m_btnPush.Visible = true;
                m_rbSnippet.Visible = false;
                m_rbFunction.Visible = false;
                m_rbFunction.Checked = true;
                m_btnPush.Click += M_btnPush_Click;
                m_btnPull.Click += M_btnPull_Click;
                ReadOnly = false;
            }
            else
            {
                m_btnPull.Visible = false;
                m_btnPush.Visible = false;
            }
            // Runs after the admin setup, so a stored CodeType wins over the forced function
            // choice.
            LoadData(function);

        }

        private void M_btnPull_Click(object sender, EventArgs e)
        {
            // Generated code gets a trailing ";" and replaces anything typed.
            m_tbCode.Text = Mql4Engine.GetCode(m_function) + ";";
        }

        private void M_btnPush_Click(object sender, EventArgs e)
        {
            // Code must be set before ParseFunctionPrototype runs; the parent's name field then
            // shows LibraryFunctionName when present, else Name.
            m_function.Code = CodeTextBox.Text.Trim();
            m_function.ParseFunctionPrototype();
            m_parent.ValueText = string.IsNullOrEmpty(m_function.LibraryFunctionName)
                ? m_function.Name
                : m_function.LibraryFunctionName;
        }

        #endregion

        #region Public Methods

        public TextBox CodeTextBox
        {
            get
            {
                return m_tbCode;
            }
        }

        public void UpdateControl()
        {
        }
        public bool Save()
        {
            // The name comes from the parent form's field, so a Push followed by Save stores the
            // parsed name.
            m_function.Name = m_parent.ValueText;
            m_function.Code = m_tbCode.Text;
            m_function.CodeType = m_rbFunction.Checked ? "native-function" : "native-snippet";
            if (!string.IsNullOrEmpty(m_function.LibraryFunctionName))
            {
                // Clone permission is only ever set here, never cleared; Configured is set only in
                // admin mode.
                m_function.bAllowClone = true;
            }
            if (m_admin)
            {
                m_function.Configured = true;
            }
            return true;
           
        }

        public string Title
        {
            get
            {
                string result = string.Empty;

                if (!string.IsNullOrEmpty(m_function.Name))
                {
                    result = m_function.Name;
                }

                return result;
            }
            set
            {
                ;
            }
        }

        #endregion

        #region Private Methods

        private void LoadData(dtoFunction function)
        {
            // Blank code leaves the box as it is, and an empty CodeType keeps the radio choice
            // made in the constructor.
            if (!string.IsNullOrWhiteSpace(function.Code))
            {
                m_tbCode.Text = function.Code;
            }
            if (!string.IsNullOrEmpty(m_function.CodeType))
            {
                m_rbFunction.Checked = (m_function.CodeType == "native-function" );
             }

        }

        public bool IsValid
        {
            get
            {
                return true;
            }
        }
        
        public bool ReadOnly
        {
            set
            {
                m_tbCode.Enabled = !value;
                m_rbFunction.Enabled = !value;
                m_rbSnippet.Enabled = !value;
            }
        }

        public int DisplayOrder
        {
            get
            {
                return 2;
            }
        }

        #endregion

        #region global text

        string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Nothing in this class adds to this list, so it stays empty unless filled from outside.
        /// </summary>
        public List<cParameterBase> ParmControls
        {
            get
            {
                return m_parmControls;
            }
        }

        #endregion
    }

}
