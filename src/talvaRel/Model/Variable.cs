/*
 * Variable is the stored row for a data variable or function parameter, built on Element. The
 * named constructor fills defaults for new rows. Set copies a dtoVariable into the row before
 * handing the shared fields to the base Set.
 */
using System;
using talvaRel.BLL;

namespace talvaRel.Model
{
    #region Variable Element
    /// <summary>
    /// Used for standard data Variables
    /// </summary>
    public class Variable : Element
    {
        #region Constructors

        /// <summary>
        /// Defaults for a new row: a double with value "0", VarType "system" and
        /// FunctionParameterGuid "0". Save relies on the "system" default when it decides which
        /// rows count as parameters.
        /// </summary>
        public Variable(string name, string guid, string systemName, string systemGuid)
            : base(name, guid, systemName, systemGuid)
        {
            Type = "variable";
            DataType = "double";
            VarType = "system";
            DefaultValue = "0";
            Value = "0";
            Category = "";
            bOnOpenTradeList = "";
            bOnInputList = "";
            EnumName = "";
            DisplayOrder = 0;
            FunctionParameterGuid = "0";
            InitDisplayInfo(systemName, "treeview-variable", Globals.TreeviewMenuNames.VariableMenu, 4);
        }

        /// <summary>
        /// Copies the variable-specific fields first, then calls base.Set with newGuid. Returns
        /// this so calls can be chained, as in Function.Set.
        /// </summary>
        public Variable Set(dtoVariable variable, bool newGuid = false)
        {
            DataType = variable.DataType;
            VarType = variable.VarType;
            DefaultValue = variable.DefaultValue;
            Value = variable.Value;
            // A null category becomes an empty string. Otherwise its ToString text is stored.
            Category = variable.ParmCategory == null ? "" : variable.ParmCategory.ToString();
            // Both list flags are stored as the ToString text of the dto values.
            bOnOpenTradeList = variable.bOnOpenTradeList.ToString();
            bOnInputList = variable.bOnInputList.ToString();
            EnumName = variable.EnumName;
            DisplayOrder = variable.DisplayOrder;
            // A null parameter guid is stored as "0", the same value as the named constructor's
            // default.
            FunctionParameterGuid = variable.FunctionParameterGuid == null ? "0" : variable.FunctionParameterGuid;
            // When the source has an Offset, a new Offset is constructed rather than copying the
            // source's object.
            if (variable.Offset != null)
            {
                Offset = new Offset();
            }
            base.Set(variable, newGuid);
            return this;
        }

        #endregion

        /// <summary>
        /// Unlike the named constructor, this one sets FunctionParameterGuid to "2" and no other
        /// defaults.
        /// </summary>
        public Variable()
        {
            FunctionParameterGuid = "2";
        }

        #region Properties

        // Mapped
        public string DataType { get; set; }
        public string VarType { get; set; }
        public string DefaultValue { get; set; }
        public string Value { get; set; }
        public string bOnOpenTradeList { get; set; }
        public string bOnInputList { get; set; }
        public string EnumName { get; set; }
        public int? DisplayOrder { get; set; }
        public string FunctionParameterGuid { get; set; }
        public string Category { get; set; }
        public string UserControl { get; set; }

        public virtual Function Function { get; set; }

        #endregion

    }
    #endregion Variable Element
}
