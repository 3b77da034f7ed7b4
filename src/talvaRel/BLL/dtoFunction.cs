/*
 * Extends the element DTO with a function's code, return type, drawing data and parameter list,
 * converting to and from the Function model. The loading constructor copies a model, re-keys the
 * function and its parameters to the chosen guid, then parses the prototype through
 * Mql4FunctionCode. The named constructor instead fills defaults and display info for a new
 * function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using talvaRel.Model;
using talvaRel.BLL.Engines.Mql4;
using Newtonsoft.Json;
using Function = talvaRel.Model.Function;

namespace talvaRel.BLL
{
    [Serializable]
    public class dtoFunction : dtoElement, IModel<Function, dtoFunction>
    {
        /// <summary>
        /// Parameters stays null after this constructor until Set creates it; the Model getter
        /// allows for that.
        /// </summary>
        public dtoFunction() : base()
        {
        }

        /// <summary>
        /// Gives a new function a generated name and defaults; display info files it under the
        /// function menu with icon 3, next to the system name.
        /// </summary>
        public dtoFunction(string guid, string systemName)
            : base(guid)
        {
            Name = Utils.GetNextName("function");
            SystemName = systemName;
            Parameters = new List<dtoVariable>();
            ReturnType = "int";
            Type = "function";
            FunctionTypeType = "function-drawing";
            ToolTip = Name + ":" + FunctionTypeType;
            Platform = "mt4";
            HelpTopic = "function";

            SetDisplayInfo(systemName, "treeview-function", Globals.TreeviewMenuNames.FunctionMenu, 3);
        }

       
        public bool Configured;
        public int BuildNumber;
        public string FunctionTypeType;
        public string CodeType;
        public string Code;
        public string ReturnType;
        public byte[] DrawingXml;
        public string LibraryFunctionName;
        public bool bEntryPoint;
        public string Category;
        public List<dtoVariable> Parameters;

		/// <summary>
		/// Loads the function 'shell', setting up the parameters
		/// </summary>
		/// <param name="function"></param>
		/// <param name="guid"></param>
        public dtoFunction(talvaRel.Model.Function function, string guid = "")
            : base((guid == "") ? Guid.NewGuid().ToString() : guid)
        {
            // The resolved guid is saved first because Set copies the model's ElementGuid over it.
            // UpdateGuid then restores it across the element, its children and parameters, and
            // only after that is the prototype parsed.
            guid = ElementGuid;
            Set(function);
            UpdateGuid(guid);
            ParseFunctionPrototype();
        }

        /// <summary>
        /// This hides rather than overrides the base method, so calls through a dtoElement
        /// reference, such as SaveAsToSystem, skip the parameter step. Each parameter is tied to
        /// the function through FunctionParameterGuid.
        /// </summary>
        public void UpdateGuid(string guid)
        {

            //--- Parameters ---
            if (Parameters != null)
            {
                Parameters.All(e => { e.FunctionParameterGuid = guid; return true; });

                // This one also needs a new guid to save it against a new element
                foreach (var param in Parameters)
                {
                    param.ElementGuid = Guid.NewGuid().ToString();
                }
            }

            base.UpdateGuid(guid);
        }

        [ScriptIgnore]
        public new Function Model
        {
            // Each read builds a new Function, and there is no setter. Parameters are added only
            // when the list exists, and the placeholder Tag is replaced by Tag.Model further down.
            get
            {
                var rtnVal = new Function() {Tag = new Tag()};                
                rtnVal.Configured = Utils.Convert(Configured);
                rtnVal.BuildNumber = BuildNumber;
                rtnVal.FunctionTypeType = FunctionTypeType;
                rtnVal.CodeType = CodeType;
                rtnVal.Code = Code;
                rtnVal.ReturnType = ReturnType;
                rtnVal.DrawingXml = DrawingXml;
                rtnVal.LibraryFunctionName = LibraryFunctionName;
                rtnVal.bEntryPoint = Utils.Convert(bEntryPoint);
                rtnVal.Category = Category;

                if (Parameters != null)
                {
                    foreach (var param in Parameters)
                    {
                        rtnVal.Parameters.Add(param.Model);
                    }
                }


                rtnVal.ElementGuid = ElementGuid;
                rtnVal.bReadOnly = Utils.Convert(bReadOnly);
                rtnVal.Comment = Comment;
                rtnVal.TimeStamp = TimeStamp;
                rtnVal.bAllowClone = Utils.Convert(bAllowClone);
                rtnVal.Type = Type;
                rtnVal.ToolTip = ToolTip;
                rtnVal.Author = Author;
                rtnVal.Name = Name;
                rtnVal.SystemName = SystemName;
                rtnVal.SystemGuid = SystemGuid;
                rtnVal.Version = Version;
                rtnVal.Platform = Platform;
                rtnVal.Dependencies = Dependencies.ToList().ConvertAll(x => x.Model);
                rtnVal.DisplayInfoes = DisplayInfoes.ToList().ConvertAll(x => x.Model);
                rtnVal.Messages = Messages.ToList().ConvertAll(x => x.Model);
                rtnVal.NVPs = NVPs.ToList().ConvertAll(x => x.Model);
                rtnVal.Offset = Offset.Model;
                rtnVal.Tag = Tag.Model;
                rtnVal.Managers = Managers.ToList().ConvertAll(x => x.Model);

                return rtnVal;
            }
        }

		public dtoFunction Set(talvaRel.Model.Function function)
		{
            // A null BuildNumber becomes 0. Parameters are appended to any list already held
            // rather than replacing it. base.Set then copies the shared element fields and
            // collections, including the model's ElementGuid.
            BuildNumber = function.BuildNumber.GetValueOrDefault();
            Configured = Utils.Convert(function.Configured);
            FunctionTypeType = function.FunctionTypeType;
            CodeType = function.CodeType;
            Code = function.Code;
            ReturnType = function.ReturnType;
            DrawingXml = function.DrawingXml;
            LibraryFunctionName = function.LibraryFunctionName;
            bEntryPoint = Utils.Convert(function.bEntryPoint);
            Category = function.Category;

            if (Parameters == null)
            {
                Parameters = new List<dtoVariable>();
            }

            foreach (var param in function.Parameters)
            {
                // GUID for params and the actual function
                Parameters.Add(new dtoVariable(param));
            }

            base.Set(function);

            return this;
		}

        public void ParseFunctionPrototype()
        {
            // Passes the whole DTO to Mql4FunctionCode.ParseFunctionPrototype.
            Mql4FunctionCode.ParseFunctionPrototype(this);
           
        }
    }
}
