using talvaRel.BLL;
using Globals;
using System;
using System.Collections.Generic;
using System.Linq;

namespace talvaRel.BLL.Engines.Mql4
{
    /// <summary>
    /// Wraps one function element and produces its MQL body, prototype and call text. Dependency
    /// tags in the body are expanded once, in the constructor.
    /// </summary>
    public class Mql4Function : Mql4Base, INativeCode
    {
        private string m_mql;  //holds the MQL for the Entire function
        private dtoFunction m_function;
        private string m_returnVariableName = "";

        public Mql4Function(dtoElement function, List<string> itlMql = null) : base(function)
        {
            m_function = function as dtoFunction;
            // A function returning void gets no return variable; any other return type stores its
            // result in the function name prefixed with '_', e.g. "GetSignal" becomes
            // "_GetSignal".
            m_returnVariableName = (string.IsNullOrEmpty(m_function.ReturnType) || m_function.ReturnType == "void") ? "" : "_" + m_function.Name;

            if (m_function.CodeType == "native-snippet")
                MQL = ""; //we'll handle this differently...
            else
                MQL = m_function.Code;  //store as is for now...


            //if functions are also sent in, build the MQL from the template and passed MQL
            if (itlMql != null)
            {
                // When body lines are passed in, they replace the stored code entirely: prototype,
                // opening brace, the lines joined by newlines, closing brace.
                MQL = Prototype + Environment.NewLine + "{" + Environment.NewLine;
                MQL += string.Join(Environment.NewLine, itlMql.ToArray());
                MQL += Environment.NewLine + "}" + Environment.NewLine;
            }

            // Runs after MQL is settled, so tags are replaced both in stored code and in a body
            // built from passed lines. A native snippet has an empty MQL and is skipped.
            InsertDependencyCalls();
        }


        #region Helpers
        public string LibraryFunctionName
        {
            get
            {
                return m_function.LibraryFunctionName;
            }
        }

        public Mql4Variable ReturnVariable
        {
            get
            {
                //wa create a '_' version of the variable.
                return (new Mql4Variable(new dtoVariable { Name = m_returnVariableName, DataType = string.IsNullOrEmpty(m_function.ReturnType) ? "void" : m_function.ReturnType }));
            }
        }

        public string Prototype
        {
            get
            {
                // An empty or null return type is written as void. Parameter types go through
                // Mql4Utils but the return type is written as stored.
                string _ret = string.IsNullOrEmpty(m_function.ReturnType) ? "void" : m_function.ReturnType;
                string _paramsList = "";
                foreach (dtoVariable v in m_function.Parameters.OrderBy(p => p.DisplayOrder))
                {
                    _paramsList += Mql4Utils.GetMql4DataType(v.DataType) + " " + v.Name + ",";
                }
                // Drops the trailing comma; a function with no parameters gets "()".
                if (_paramsList.Length > 0)
                    _paramsList = _paramsList.Substring(0, _paramsList.Length - 1);

                return _ret + " " + m_function.Name + "(" + _paramsList.Trim() + ")";
            }
        }

        #endregion
        #region INativeCode
        public string Declaration  //contains code like (int param_0) or double someFunctionName(int param_0)
        {
            //NOT used at this time...
            get { return ""; } 
        }

        public string Code //contains code like double someFunctionName(int param_0){ return param_0 + param_1}
        {
            get
            {
                return GeneratedMql;
            }
        }

        public string Call
        {
            get
            {
                // A native snippet's call is its stored code, emitted verbatim with no return
                // assignment.
                if (m_function.CodeType == "native-snippet")
                    return m_function.Code;

                string _return = (m_returnVariableName == "") ? "" : m_returnVariableName + " = ";

                //Set Defaults overwritten by passed values...
                List<dtoVariable> dVars = m_function.Parameters.Where(i => i.DataType == "double" && i.Name.StartsWith("d")).ToList();
                if (dVars != null)
                {
                    foreach (dtoVariable dVar in dVars)
                    {
                        string iName = dVar.Name.Remove(0, 1);
                        dtoVariable iVar = m_function.Parameters.Where(i => i.DataType == "int" && i.Name == iName).FirstOrDefault();
                        if (iVar != null)
                        {
                            if (dVar.Offset == null || !dVar.Offset.bOffsetEnabled) //we can't adjust the iVar if we are using an Offset
                            {
                                iVar.Value = dVar.Value; ;
                                dVar.Value = "0";
                            }
                        }
                    }
                }

                string _paramsList = "";
                // Arguments follow DisplayOrder, as the parameters in Prototype do.
                foreach (dtoVariable v in m_function.Parameters.OrderBy(p=>p.DisplayOrder))
                {
                    _paramsList += (new Mql4Variable(v)).Value + ",";
                }
                if (_paramsList.Length > 0)
                    _paramsList = _paramsList.Substring(0, _paramsList.Length - 1);

                // Calls the library function name when one is set, otherwise the function's own
                // name.
                return _return.Trim() + (string.IsNullOrEmpty(m_function.LibraryFunctionName) ? m_function.Name : m_function.LibraryFunctionName) + "(" + _paramsList.Trim() + ");";
            }

        }

        public string GeneratedMql
        {
            get
            {
                return MQL;
            }
            set
            {
                m_generatedMql = value;
            }
        }

        public string MQL
        {
            get
            {
                return m_mql;
            }
            set
            {
                m_mql = value;
            }
        }

        private string GetValue(dtoVariable dtoVar)
        {
            if (!string.IsNullOrWhiteSpace(dtoVar.Value))
                return dtoVar.Value;
            else
                return dtoVar.DefaultValue;
        }

        #endregion

        #region Properties
        public string CodeType
        {
            get
            {
                return m_function.CodeType;
            }
            set
            {
                m_function.CodeType = value;
            }
        }
        public bool IsEntry
        {
            get { return m_function.bEntryPoint; }
        }
        public string NativeCode
        {
            get { return m_function.Code; }
            set { m_function.Code = value; }
        }
        public List<dtoVariable> Parameters
        {
            get { return m_function.Parameters; }
        }

        #endregion

        #region HelperMethods for Code (which would normally be in the Managers/Engines)
        /// <summary>
        /// Function adds the code from the dependent functions to the calling function
        /// </summary>
        private void InsertDependencyCalls()
        {
            if (!string.IsNullOrEmpty(MQL))
            {
                foreach (DependencyData data in DependentData)
                {
                    if (!string.IsNullOrEmpty(data.TagName))
                    {
                        string _code = "";
                        // Without a template the tag is replaced by an empty string, which removes
                        // it from the body.
                        if (!string.IsNullOrWhiteSpace(data.Template)) //we have a template...
                        {
                            // Builds "Name ( a,b,c );" plus a newline. Each comma-separated
                            // template entry is resolved through GetValue(string).
                            _code = data.Name + " ( ";
                            foreach (string s in data.Template.Split(','))
                            {
                                _code += GetValue(s) + ",";
                            }

                            _code = _code.Substring(0, _code.Length - 1);
                            _code = _code + " );" + Environment.NewLine;
                        }

                        // Replaces every occurrence of the tag in the body.
                        MQL = MQL.Replace(data.TagName, _code);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the 'value' from the intended location: Options, or 'forced'...
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private string GetValue(string val)
        {
            // Prefix rules: "L:" is a literal, "O:" an Expert Advisor option, "V:" a built-in
            // name, anything else is used as is. Replace removes every occurrence of the prefix,
            // not just the leading one.
            if (val.StartsWith("L:")) //literal...
            {
                return val.Replace("L:", "");
            }
            else if (val.StartsWith("O:")) //Locate this option value in Options.cs (EA Options)
            {
                //called from internal EA functions need to compare custom params to external Expert Adviser Custom Input Parameters
                string key = val.Replace("O:", "");
                // A new Options instance is created for each "O:" entry, so every option lookup
                // reads the full option list again.
                Options _opts = new Options();

                // The option name match ignores case. An empty option value falls back to the
                // trimmed default. An unknown key is returned as its own text.
                dtoOption opt = _opts.GetAll().Where(i => i.Category == "Expert Advisor").ToList().Where(i => i.Name.ToLower() == key.ToLower()).FirstOrDefault();
                if (opt != null)
                    return string.IsNullOrWhiteSpace(opt.Value) ? opt.DefaultValue.Trim() : opt.Value.Trim();
                else  //assume the passed val is the literal...
                    return key;
            }
            else if (val.StartsWith("V:")) //it is a built-in param not custom
            {
                return val.Replace("V:", "");
            }
            else
            {
                return val; //what else could it be???
            }

        }

        #endregion
    }
}
