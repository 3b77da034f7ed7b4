/*
 * Builds and edits the parameter panels for one function's parameters of a single category. The
 * constructor calls LoadData, which asks FactoryParameter for one panel per variable (plus a
 * possible combined multi-parameter panel), numbers the parameter panels and docks them in order.
 * Save copies each panel's values back into the matching dtoVariable. UpdateControl rebuilds the
 * category's panels whenever the panel set no longer matches the function's parameters.
 * InsertParameter and RemoveParameter add or drop custom-indicator inputs at run time, keeping
 * m_parmControls, the docked controls and the variables' DisplayOrder in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using talvaRel.BLL;
using talvaRel.UX.Factories;
using talvaRel.UX.Forms;

namespace talvaRel.UX.Controls
{
    public partial class cFunctionConfigure : cChangeEventBase, IControlConfiguration
  {
        #region vars

        /// <summary>
        /// The function being configured; Save, InsertParameter and RemoveParameter change its
        /// Parameters list in place.
        /// </summary>
        private dtoFunction m_function;
        /// <summary>
        /// Panels in display order; may also hold panels of other categories, which is why several
        /// loops skip entries whose PCategory differs from m_category.
        /// </summary>
        List<cParameterBase> m_parmControls = new List<cParameterBase>();
        /// <summary>
        /// Only variables whose ParmCategory equals this value get panels in LoadData.
        /// </summary>
        string m_category;
        IListBuilder m_listBuilder;
        form_ConfigureBase m_parent;
        /// <summary>
        /// Starts at 1, goes up once per InsertParameter and down once per removed panel; it seeds
        /// the suffix of new input names.
        /// </summary>
        int m_customIndicatorParameterCount = 1;
        bool m_admin;

        #endregion

        #region Constructors

        /// <summary>
        /// Panels are built immediately, so parent, listBuilder and category must be set before
        /// LoadData runs.
        /// </summary>
        public cFunctionConfigure(form_ConfigureBase parent, dtoFunction function, string category, IListBuilder listBuilder, bool admin = false)
        {
            InitializeComponent();
            m_parent = parent;
            m_function = function;
            m_category = category;
            m_listBuilder = listBuilder;
            m_admin = admin;
            LoadData(function, admin);
        }

        #endregion

        #region Public Methods
        public void UpdateControl()
        {
            // Rebuilds the panels of the "parameter" category.
            UpdateControl("parameter");
        }

        public void UpdateControl(string category)
        {
            // Nothing is rebuilt unless Changed reports a mismatch; otherwise the existing panels
            // and their edits stay.
            if (Changed)
            {
                //remove m controls of category
                List<cParameterBase> rlist = new List<cParameterBase>();
                // Removal is collected first and applied after the loop because m_parmControls
                // cannot be changed while it is being enumerated.
                foreach (var p in m_parmControls)
                {
                    if( p.PCategory == category)
                    {
                        this.Controls.Remove(p);
                        rlist.Add(p);
                    }
                }
                //remove from parameter list
                foreach( var r in rlist)
                {
                    m_parmControls.Remove(r);
                }
                //reload controls
                LoadData(m_function, m_admin);
            }
        }

        public string FunctionName
        {
            get
            {
                return m_function.Name;
            }
        }

        public List<cParameterBase> ParmControls
        {
            get
            {
                return m_parmControls;
            }
        }
        /// <summary>
        /// Copies every panel into the variable of the same name and always returns true; variables
        /// with no panel are left untouched.
        /// </summary>
        public bool Save()
        {
            foreach (cParameterBase p in m_parmControls)
            {
                p.Save();
                // PName carries a trailing ":" added in LoadData, so it is stripped to match the
                // variable name; a panel with no matching variable is only saved, not copied.
                dtoVariable dtoVar = m_function.Parameters.Where(v => v.Name == p.PName.Replace(":","")).FirstOrDefault();
                if (dtoVar != null)
                {
                    dtoVar.Value = p.PValue;
                    dtoVar.DefaultValue = p.PDefaultValue;
                    // A panel's Point flag turns the offset on with "*" as both action and point;
                    // clearing it only disables the offset and keeps its old action and point.
                    if (p.Point)
                    {
                        dtoVar.Offset.bOffsetEnabled = true;
                        dtoVar.Offset.Action = "*";
                        dtoVar.Offset.Point = "*";
                    }
                    else
                    {
                        dtoVar.Offset.bOffsetEnabled = false;
                    }
                    dtoVar.EnumName = p.EnumName;
                }
            }

            return true;
        }

        /// <summary>
        /// For an unknown parmName nothing changes; the result is always true.
        /// </summary>
        private bool SetOrderSelectionValue(string parmName, string used, string parmValue)
        {
            dtoVariable dvText = m_function.Parameters.Where(i => i.Name == parmName).FirstOrDefault();
            if (dvText != null)
            {
                // "false" in any letter case clears the value: string variables get a literal pair
                // of quote characters, other types get "-1".
                if (used.ToLower() == "false")
                {
                    if (dvText.DataType == "string")
                    {
                        dvText.Value = "\"\"";
                    }
                    else
                    {
                        dvText.Value = "-1";
                    }
                }
                else
                {
                    dvText.Value = parmValue;
                }
            }

            return true;
        }

        /// <summary>
        /// Built as Name followed by the panels' values in brackets, e.g. Name "MA" with values 14
        /// and 0 gives "MA(14,0)", and with no panels "MA()"; the setter ignores what it is given.
        /// </summary>
        public string Title
        {
            get
            {
                string result = string.Empty;
          
                if (!string.IsNullOrEmpty(m_function.Name))
                {
                    result = m_function.Name + "(";
                }
                else
                {
                    result = m_function.Name + "(";
                }
                foreach (cParameterBase p in m_parmControls)
                {
                    result = result + p.PValue + ",";
                }

                // Drops the comma left after the last value.
                if (result.EndsWith(","))
                {
                    result = result.Remove(result.Length - 1);
                }
                result += ")";

                return result;
            }
            set
            {
                ;
            }
        }

        public bool IsValid
        {
            get
            {
                // No check is made; always true.
                return true;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Errors are logged rather than thrown, so a failure can leave only some panels built; the
        /// old cursor is restored in finally either way.
        /// </summary>
        private void LoadData(dtoFunction function, bool admin = false)
        {
            int parameterCount = 0;
            cParameterBase pBase = null;
            Cursor oldCursor = Cursor.Current;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Variables of this category sorted by DisplayOrder, so panels are created in
                // display order.
                var listFunctionsForCategory = function.Parameters.Where(p => p.ParmCategory == m_category).OrderBy(p => p.DisplayOrder).ToList();
                // A non-null result means one combined panel covers the returned variable names;
                // it counts as one parameter and those names get no panel of their own below.
                List<string> multiParameters = FactoryParameter.GetMultiParameterControl(m_parent, this, m_function, m_listBuilder, m_category);
                if(multiParameters != null)
                {
                    parameterCount++;
                }
                foreach (dtoVariable dtoVar in listFunctionsForCategory)
                {
                    if (dtoVar.ParmCategory != m_category)
                    {
                        continue;
                    }
                    if(multiParameters != null && multiParameters.Contains(dtoVar.Name))
                    {
                        continue;
                    }
                    // Each variable is stamped with the selected system, or empty strings when
                    // none is selected.
                    dtoVar.SystemGuid = Globals.Active.SelectedSystem == null ? "" : Globals.Active.SelectedSystem.SystemGuid;
                    dtoVar.SystemName = Globals.Active.SelectedSystem == null ? "" : Globals.Active.SelectedSystem.Name;
                    pBase = FactoryParameter.GetParameterControl(m_parent, this, m_function, dtoVar, m_listBuilder, admin);
                    if (pBase != null)
                    {
                        pBase.PName = dtoVar.Name + ":";
                        pBase.PValue = GetValue(dtoVar);
                        pBase.Dock = DockStyle.Top;
                        pBase.ReadOnly = dtoVar.bReadOnly;
                        // Only panels with IsParm count toward the "of N" total in their PType.
                        if (pBase.IsParm)
                        {
                            parameterCount++;
                        }
                        m_parmControls.Add(pBase);
                        m_parent.AddValidatorException(pBase.ValueTextBox, ValidationException.EMPTY_ONLY);
                        pBase.Point = dtoVar.Offset.bOffsetEnabled;
                    }
                }

                // Numbers the parameter panels 1..parameterCount, e.g. with three IsParm panels
                // the second reads "<function> Parameter 2 of 3"; LibraryFunctionName is preferred
                // over Name when set.
                int parameter = 1;
                foreach (cParameterBase p in m_parmControls.Where(c => c.IsParm))
                {
                    if (p.PCategory != m_category)
                    {
                        continue;
                    }
                    string functionName = string.IsNullOrEmpty(function.LibraryFunctionName) ? function.Name : function.LibraryFunctionName;

                    p.PType = functionName + _T(" Parameter ") + parameter++ + _T(" of ") + parameterCount;
                }
                // Added in reverse because with DockStyle.Top the last control added docks at the
                // very top, so the first list entry ends up uppermost.
                for (int i = m_parmControls.Count - 1; i >= 0; i--)
                {
                    cParameterBase pc = m_parmControls[i];
                    if (pc.PCategory != m_category)
                    {
                        continue;
                    } 
                    pc.Dock = DockStyle.Top;
                    pc.TabStop = false;
                    this.Controls.Add(pc);
                }


            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Variables with an EnumName keep their stored Value as is, even if empty.
        /// </summary>
        private string GetValue(dtoVariable dtoVar)
        {
            if (!string.IsNullOrEmpty(dtoVar.EnumName))
            {
                return dtoVar.Value;
            }
            // Otherwise falls back from Value to DefaultValue to the data type's default, treating
            // whitespace as empty at each step.
            string value = string.IsNullOrWhiteSpace(dtoVar.Value) ? dtoVar.DefaultValue : dtoVar.Value;
            value = string.IsNullOrWhiteSpace(value) ? Utils.DefaultValue(dtoVar.DataType) : value;

            return value;
        }
        /// <summary>
        /// The custom indicator's own inputs (the clones of its ci_add_parameter) from this
        /// DisplayOrder on.
        /// </summary>
        private List<dtoVariable> InputsFrom(int displayOrder)
        {
            return m_function.Parameters.Where(v => v.DisplayOrder >= displayOrder && v.GetNvpValue("icustom") == "ci_add_parameter").ToList();
        }

        /// <summary>
        /// index must lie in 0..Count; Insert throws otherwise and the exception is only logged.
        /// All controls are re-added so the new one shows at its list position. The variable
        /// joins the function's parameters at that place (DisplayOrder index + 1), and the inputs
        /// from there on move one down.
        /// </summary>
        public void InsertParameter(dtoVariable variable, int index)
        {
          // The counter advances on every call, and the suffix is raised further while a panel
          // already has that exact PName.
          int suffix = m_customIndicatorParameterCount++;
          while (m_parmControls.Any(c => c.PName == "Paramter" + suffix)) suffix++;
          variable.Name = "Paramter" + suffix;
            try
            {
                variable.DisplayOrder = index + 1;
                // Queried before the new variable is added, so only the existing inputs from that
                // order on are shifted, not the new one.
                foreach (dtoVariable input in InputsFrom(variable.DisplayOrder))
                    input.DisplayOrder++;
                m_function.Parameters.Add(variable);

                cParameterCustomIndicator pBase =
                    new cParameterCustomIndicator( variable, m_listBuilder, index, true, false) {ParentControl = this};
                pBase.PName = variable.Name + ":";
                pBase.PValue = variable.Value;
                pBase.Dock = DockStyle.Top;
                pBase.ReadOnly = variable.bReadOnly;
                // its value and type are checked as the factory's panels are
                m_parent.AddValidatorException(pBase.CBValue, ValidationException.EMPTY_ONLY);
                m_parent.AddValidatorException(pBase.CBType, ValidationException.EMPTY_ONLY);
                // Every panel is detached so the full list can be re-added in its new order below.
                foreach (var p in m_parmControls)
                {
                    this.Controls.Remove(p);
                }
                m_parmControls.Insert(index, pBase);

                int parameter = 1;
                foreach (cParameterBase p in m_parmControls.Where(c => c.IsParm))
                {
                    string functionName = string.IsNullOrEmpty(m_function.LibraryFunctionName) ? m_function.Name : m_function.LibraryFunctionName;
                    p.PType = functionName + _T(" Parameter ") + parameter++ + _T(" of ") + m_parmControls.Count;
                    // parameter has already been raised here, so e.g. with 8 panels the 4th, 5th
                    // and 6th IsParm panels also get "(Name Parameter 1 of 3)", "2 of 3" and "3 of
                    // 3", while the 7th gets none because 8 is not below 8.
                    if (parameter > 4 && parameter < m_parmControls.Count)
                    {
                        cParameterBase pcontrol = (cParameterBase)p;
                        p.PType = pcontrol.PType + "   (" + m_function.Name + _T(" Parameter ") + (parameter - 4) + _T(" of ") + (m_parmControls.Count - 5) + ")";
                    }
                }
                for (int i = m_parmControls.Count - 1; i >= 0; i--)
                {
                    cParameterBase pc = m_parmControls[i];
                    pc.Dock = DockStyle.Top;
                    pc.TabStop = false;
                    this.Controls.Add(pc);
                }
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        /// <summary>
        /// An index at or past Count does nothing at all; otherwise the panel list is renumbered
        /// even if the stored entry is null.
        /// </summary>
        public void RemoveParameter(int index)
        {
            if (m_parmControls.Count() > index)
            {
                cParameterBase p = m_parmControls[index];
                if (p != null)
                {
                    // the mirror of InsertParameter: the input at this place goes, the ones after
                    // it move one up
                    List<dtoVariable> inputs = InputsFrom(index + 1);
                    // If no input has DisplayOrder index + 1, nothing is removed from the
                    // parameters.
                    m_function.Parameters.Remove(inputs.FirstOrDefault(v => v.DisplayOrder == index + 1));
                    foreach (dtoVariable input in inputs)
                        input.DisplayOrder--;
                    this.Controls.Remove(p);
                    m_parmControls.Remove(p);
                    m_customIndicatorParameterCount--;
                }
                int parameter = 1;
                foreach (cParameterBase pb in m_parmControls.Where(c => c.IsParm))
                {
                    string functionName = string.IsNullOrEmpty(m_function.LibraryFunctionName) ? m_function.Name : m_function.LibraryFunctionName;
                    pb.PType = functionName + _T(" Parameter ") + parameter++ + _T(" of ") + m_parmControls.Count;
                    if (parameter > 4 && parameter < m_parmControls.Count)
                    {
                        cParameterBase pcontrol = (cParameterBase)pb;
                        pb.PType = pcontrol.PType + "   (" + m_function.Name + _T(" Parameter ") + (parameter - 4) + _T(" of ") + (m_parmControls.Count - 5) + ")";
                    }
                }
            }
        }

        /// <summary>
        /// True when the parameter and panel counts differ, or when any panel has no parameter
        /// whose Name equals its PName and whose DataType equals its PDataType.
        /// </summary>
        public bool Changed
        {
            get
            {
                if (m_function.Parameters.Count != m_parmControls.Count)
                {
                    return true;
                }
                foreach (var p in m_parmControls)
                {
                    if (m_function.Parameters.Where(v => v.Name == p.PName && v.DataType == p.PDataType).FirstOrDefault() == null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region global text

        string _T(string text)
        {
            return Globals.Text._T(text);
        }

        /// <summary>
        /// Write-only; passes the flag to each panel in the list.
        /// </summary>
        public bool ReadOnly
        {
            set
            {
                foreach(cParameterBase p in m_parmControls)
                {
                    p.ReadOnly = value;
                }
            }
        }

        public int DisplayOrder
        {
            get
            {
                // Fixed at 10, while cFunctionConfigureCode reports 2.
                return 10;
            }
        }

        /// <summary>
        /// The current counter used to name new inputs in InsertParameter.
        /// </summary>
        public int CustomIndicatorParameterCount
        {
            get
            {
                return m_customIndicatorParameterCount;
            }
        }
        #endregion


    }
}
