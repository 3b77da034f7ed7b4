/*
 * Function is the stored row for a function or drawing. It extends Element with a return type,
 * code, an entry-point flag, drawing XML and a collection of Variable parameters. Set copies a
 * dtoFunction into the row and also replaces the parameter rows. It deletes the Variable rows that
 * match the dto's parameters, builds new Variable objects from them and writes converted copies
 * back into the dto. The caller's dto therefore changes as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using talvaRel.BLL;

namespace talvaRel.Model
{
    #region Function Element
    /// <summary>
    /// Class used for Functions 
    /// </summary>
    /// <remarks>
    /// Includes Drawings
    /// </remarks>
    public class Function : Element, IComparable
    {
        #region Constructors

        /// <summary>
        /// Sets the defaults Save relies on: type "function", return type "int" and no entry point.
        /// </summary>
        public Function(string name, string guid, string systemName, string systemGuid)
            : base(name, guid, systemName, systemGuid)
        {
            Type = "function";
            ReturnType = "int";
            bEntryPoint = 0;
            InitDisplayInfo(systemName, "treeview-function", Globals.TreeviewMenuNames.FunctionMenu, 3);
            Parameters = new List<Variable>();
        }

        /// <summary>
        /// Copies the scalar fields first, then replaces the parameters, then passes the dto to the
        /// two-argument Set overload. Returns this so the call can be chained.
        /// </summary>
        public Function Set(dtoFunction function)
        {
            FunctionTypeType = function.FunctionTypeType;
            CodeType = function.CodeType;
            Code = function.Code;
            ReturnType = function.ReturnType;
            DrawingXml = function.DrawingXml;
            LibraryFunctionName = function.LibraryFunctionName;
            bEntryPoint = Utils.Convert(function.bEntryPoint);
            Category = function.Category;
            BuildNumber = function.BuildNumber;
            Configured = Utils.Convert(function.Configured);
            // Clean up variables no longer needed
            using (PlatformDAL<Variable> dal = new PlatformDAL<Variable>())
            {
                // Each Variable row whose guid matches an incoming parameter is removed in one
                // commit. Rows whose Author equals the single excluded value are kept.
                foreach (dtoVariable parameter in function.Parameters)
                {
                    Variable variable = dal.Table.Where(i => i.ElementGuid == parameter.ElementGuid).FirstOrDefault();
                    if (variable != null && variable.Author != "MetaQuotes")
                    {
                        dal.Table.Remove(variable);
                    }
                }
                dal.SaveChanges();
            }
            Parameters.Clear();
            // Each parameter becomes a new Variable created with newGuid set to true.
            Parameters = function.Parameters.ToList().ConvertAll(x => new Variable().Set(x, true));
            foreach (Variable parameter in Parameters)
            {
                // Every new parameter is tied to this function's guid and takes its author and
                // system from the dto.
                parameter.FunctionParameterGuid = function.ElementGuid;
                parameter.Author = function.Author;
                parameter.SystemGuid = function.SystemGuid;
                parameter.SystemName = function.SystemName;
            }
            // Update the function's parameters and make sure we point to the right destination in library when in a system
            function.Parameters.Clear();
            // The caller's dto gets a new list built from the new Variables. Save relies on this
            // when it calls UpdateParameters afterwards.
            function.Parameters = Parameters.ToList().ConvertAll(x => new dtoVariable(x, ""));
            // Resolves to the two-argument overload, not to this method.
            Set(function, false);
            return this;
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Returns 0 only for a Function with an equal Name, and 1 for anything else, including
        /// null. It never returns a negative value.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Function && (obj as Function).Name == Name)
                return 0;
            return 1;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Entry point flag set in the Function Wizard
        /// </summary>
        public bool EntryPoint
        {
            // A null flag, or zero, reads as false. Any positive value reads as true.
            get 
            {
                if (bEntryPoint != null && bEntryPoint > 0)
                    return true;
                return false;
            }
            set
            {
                // Writing the flag stores exactly 1 or 0.
                bEntryPoint = value ? 1 : 0;
            }
        }
        #endregion Properties

        /// <summary>
        /// Sets no field defaults other than an empty parameter set.
        /// </summary>
        public Function() 
        {
            Parameters = new HashSet<Variable>();
        }

        #region Function Properties
        /// <summary>
        /// This can be custom, library, or drawing
        /// </summary>
        public string FunctionTypeType { get; set; }
        public string CodeType { get; set; }
        public string ReturnType { get; set; }
        public byte[] DrawingXml { get; set; }
        public string LibraryFunctionName { get; set; }
        public decimal? bEntryPoint { get; set; }
        public string Category { get; set; }
        public decimal? Configured { get; set; }
        public int? BuildNumber { get; set; }
        public string Code { get; set; }
        public virtual ICollection<Variable> Parameters { get; set; }
        #endregion
    }
    #endregion Function Element
}
