/*
 * Reads the MQL prototype stored in a function's Code and writes what it finds back onto the
 * function before saving it. It records the return type, the library function name, a platform
 * marker for prototypes ending in ';', and one parameter per "type name" item. An optional first
 * line holding a "//depend:" list becomes dependency records through name lookup. The parameter
 * list is rebuilt only when the parsed set differs from the stored one, and the user's earlier
 * values are then carried over by name or by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace talvaRel.BLL.Engines.Mql4
{
    public class Mql4FunctionCode
    {
        private dtoFunction m_function = null;
        /// <summary>
        /// Marker that, on the first line of the code, introduces a comma-separated list of
        /// function names to depend on.
        /// </summary>
        private static string _depend = "//depend:";
        
        // prepare the resulting variables here also
        public string ReturnType = "";
        public List<dtoVariable> Parameter = new List<dtoVariable>();

        public Mql4FunctionCode(dtoFunction function)
        {
            m_function = function;
        }

        /// <summary>
        /// Takes a dtoFunction, parses its Prototype and places the result into the dtoFunction
        /// </summary>
        /// <param name="dtoFunc"></param>
        public static void ParseFunctionPrototype(dtoFunction dtoFunc)
        {
            string ReturnType = "void";

            //basic initialization
            if (!string.IsNullOrEmpty(dtoFunc.Code))
            {
                // this should be the only function type available to the user with code in the PrototypeEditor
                dtoFunc.DisplayInfoes.Last().IconIndexMedium = (int)Globals.Images.TreeviewImageIndex.Mql;

                List<dtoVariable> prototypeParameter = new List<dtoVariable>();
                string prototype = dtoFunc.Code.Trim();
                string[] lines = prototype.Split(System.Environment.NewLine.ToCharArray());

                // Only the first line can carry the marker; later lines are not checked for it.
                if (lines.Count() > 0 && lines[0].Contains(_depend))
                {
                    CreateDependency(dtoFunc, lines[0]);
                    lines = lines.Skip(1).ToArray();
                }

                if (lines.Count() > 0)
                    prototype = string.Join("\n", lines).Trim();
                else
                    prototype = string.Empty;

                // Code holding nothing but the dependency line returns here, before the save at
                // the end.
                if (string.IsNullOrWhiteSpace(prototype))
                    return;

                // The return type is the text before the first space; a leading dependency
                // line has already been removed from the prototype.
                string[] values = prototype.Split(' ');
                if (values.Count() > 0)
                {
                    ReturnType = values[0].Trim();
                    int ileft = prototype.IndexOf('(');
                    int irite = prototype.IndexOf(')');

                    if (irite > ileft)
                    {
                        if (prototype.Trim().EndsWith(";")) // the prototype has been setup from the library
                        {
                            // this detail is needed for mql code generation
                            dtoFunc.DisplayInfoes.Last().IconIndexMedium = (int)Globals.Images.TreeviewImageIndex.Function;
                            dtoFunc.FunctionTypeType = "function-platform";
                        }

                        // Example: "double MyCalc(int period, double level=0.5);" gives ReturnType
                        // "double", LibraryFunctionName "MyCalc" and, because it ends in ';', the
                        // platform type. The name comes from removing the return type text from
                        // everything before the first '('.
                        dtoFunc.LibraryFunctionName = prototype.Substring(0, ileft).Replace(ReturnType, "").Trim();
                        // The text between the first '(' and the first ')' is split on commas. An
                        // item with fewer than two words, as in "()", adds no parameter.
                        string[] anames = prototype.Substring(ileft + 1, (irite - (ileft + 1))).Split(',');

                        int displayOrder = 1;
                        foreach (string pname in anames)
                        {
                            string name = pname.Trim();
                            string defval = string.Empty;
                            int iequal = name.IndexOf('=');

                            // A default follows '='. For "double level=0.5", defval is "0.5", and
                            // such parameters are later marked "advanced" with that default.
                            if (iequal > 0)
                            {
                                defval = name.Substring(iequal + 1).Trim();
                                name = name.Substring(0, iequal).Trim();
                            }

                            string[] sides = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            // Parameters are written as "type name"; qualifiers and a reference
                            // mark, as in "const int x" or "int &x", stay with the type.
                            if (sides.Length >= 2)
                            {
                                string t = string.Join(" ", sides.Take(sides.Length - 1)).Trim();
                                string pn = sides[sides.Length - 1].Trim();
                                if (pn.StartsWith("&"))
                                {
                                    t += "&";
                                    pn = pn.Substring(1);
                                }

                                // get the enum for this parameter
                                var parm = dtoFunc.Parameters.Where(v => v.Name == pn).FirstOrDefault();

                                string author;
                                if (Globals.Active.SelectedSystem == null)
                                    author="";
                                else
                                    author=Globals.Active.SelectedSystem.Name;
               
                                // Parsed parameters are numbered from 1 in prototype order, which
                                // the positional carry-over below relies on. EnumName is copied
                                // from a stored parameter of the same name.
                                var p = new dtoVariable(
                                    Guid.NewGuid().ToString(), author, pn)
                                {
                                    FunctionParameterGuid = dtoFunc.ElementGuid,
                                    DataType = t,
                                    Value = defval,
                                    EnumName = parm != null ? parm.EnumName : "",
                                    VarType = "parameter",
                                    DisplayOrder = displayOrder++,
                                    ParmCategory = "parameter",
                                    Author = "MetaQuotes"
                                };

                                // defval must also be passed for mql code generation
                                if (!string.IsNullOrEmpty(defval))
                                {
                                    p.DefaultValue = defval;
                                    p.ParmCategory = "advanced";
                                }

                                prototypeParameter.Add(p);
                            }
                        }
                    }

                    // The return type is stored even when no parentheses were found.
                    dtoFunc.ReturnType = ReturnType;
                    // The stored list is replaced when the counts differ or when a parsed
                    // parameter's name, category or default value matches that of no stored
                    // parameter. Each attribute is checked against the whole list, not against the
                    // parameter with the same name. Otherwise stored parameters and their values
                    // are left as they are.
                    if (
                        prototypeParameter.Count() != dtoFunc.Parameters.Count ||
                        prototypeParameter.Any(p => dtoFunc.Parameters.All(p2 => p2.Name != p.Name)) ||
                        prototypeParameter.Any(p => dtoFunc.Parameters.All(p2 => p2.ParmCategory != p.ParmCategory)) ||
                        prototypeParameter.Any(p => dtoFunc.Parameters.All(p2 => p2.DefaultValue != p.DefaultValue))
                        )
                    {
                        List<dtoVariable> prevParameters = new List<dtoVariable>();

                        // store the previous
                        foreach (var item in dtoFunc.Parameters)
                        {
                            prevParameters.Add(item);
                        }
                        dtoFunc.Parameters.Clear();

                        // add all the parameters from the prototype
                        foreach (var item in prototypeParameter)
                        {
                            dtoFunc.Parameters.Add(item);
                        }

                        // apply the previous values
                        foreach (var p in dtoFunc.Parameters)
                        {
                            // A value is carried over by name first; otherwise it is taken from
                            // an old parameter at the same position whose name no longer exists,
                            // when that holds a value, else the parsed default is kept.
                            string val = prevParameters
                                .Where(i => i.Name == p.Name)
                                .Select(i => i.Value)
                                .FirstOrDefault();

                            if (!string.IsNullOrWhiteSpace(val))
                                p.Value = val;
                            else
                            {
                                // Example: a stored "period" at position 1 holding "14" and a new
                                // prototype "int length" give length the value "14", since no new
                                // parameter is named period.
                                string posVal = prevParameters
                                    .Where(i => i.DisplayOrder == p.DisplayOrder && dtoFunc.Parameters.All(n => n.Name != i.Name))
                                    .Select(i => i.Value)
                                    .FirstOrDefault();
                                if (!string.IsNullOrWhiteSpace(posVal))
                                    p.Value = posVal;
                            }
                        }
                    }
                }
            }

            // save the results
            Utils.Save(dtoFunc);
        }

        /// <summary>
        /// Resolves each comma-separated name against functions of any system, by library name or
        /// by name, and skips names that match nothing. It adds one "function" dependency per found
        /// function unless that pair already exists, so repeats are added once.
        /// </summary>
        private static void CreateDependency(dtoFunction function, string line)
        {
            var lines = line.Replace(_depend, "").Replace(System.Environment.NewLine, "").Split(',');

            List<string> guids = new List<string>();
            foreach (string dep in lines)
            {
                using (talvaRel.Model.PlatformDAL<talvaRel.Model.Function> dal = new talvaRel.Model.PlatformDAL<talvaRel.Model.Function>())
                {
                    string guid = dal.Table
                        .Where(f => f.LibraryFunctionName == dep || f.Name == dep)
                        .Select(f => f.ElementGuid)
                        .FirstOrDefault();

                    if (!string.IsNullOrEmpty(guid))
                        guids.Add(guid);
                }
            }

            foreach (var guid in guids)
            {
                if (!function.Dependencies.Any(d => d.ElementGuid == function.ElementGuid && d.DependencyGuid == guid))
                {
                    var dep = new dtoDependency
                    {
                        ElementGuid = function.ElementGuid,
                        DependencyGuid = guid,
                        Type = "function",
                        Name = "mql code dep"
                    };

                    function.Dependencies.Add(dep);
                }
            }
        }
    }
}
