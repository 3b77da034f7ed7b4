/*
 * Parses one ITL line into a command, type, name and GUID, then loads the matching element from
 * the database and turns it into a dto object. The string constructor splits on ITL_DEFS.CSEP and
 * calls SetDtoElement. SetDtoElement reads the element's type and dependencies through PlatformDAL
 * and picks the dto class according to that type. Function elements flagged as entry points take
 * their name, signature and dependencies from a shared entry-point function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using talvaRel.Model;

namespace talvaRel.BLL.Engines
{
    public class ItlData
    {
        //----------------------------------------------------------------------
        public string       Command = "none";
        public string       Type = "none";
        public string       Name = string.Empty;
        public string       Guid = string.Empty;
        public string       Value = string.Empty;
        public bool         Entry = false;

        public dtoElement   Element = null;

        //-- Type specific filed
        public string       RowType = "none";
        public string       LinkName = string.Empty;

        //----------------------------------------------------------------------
        private static List<dtoElement> m_predefinedFunctions;

        private string      ElementType = "";
        /// <summary>
        /// Filled by SetDtoElement, which only adds to it, so calling it twice for the same GUID
        /// lists each dependency twice.
        /// </summary>
        public List<dtoElement> Dependecies = new List<dtoElement>();

        //----------------------------------------------------------------------
        public ItlData()
        {
            // The static list is created on the first parameterless construction and is then
            // shared by every instance.
            if (m_predefinedFunctions == null)
                m_predefinedFunctions = new List<dtoElement>();
        }

        //----------------------------------------------------------------------
        public ItlData(string itlLine)
        {
            // Expected shape is command:type[:name:guid[:entry]]; e.g. "BEGIN:void:Print:X:entry"
            // gives Command "begin", Type "element", Name "Print", Guid "X" and Entry true.
            string[] itlElements = itlLine.Split(ITL_DEFS.CSEP);

            // Lines with fewer than two fields keep the defaults "none", and no database lookup is
            // made.
            if (itlElements.Count() >= 2)
            {
                Command = itlElements[0].Trim().ToLower();
                Type = itlElements[1].Trim().ToLower();

                // Any other type, such as "void" or "int", is folded into "element"; SetDtoElement
                // then relies on the type stored in the database.
                if (Type != "none" && Type != "row" && Type != "link")
                    Type = "element";

                if (Type == "row")
                {
                    // The row kind is optional; without a third field RowType stays "none".
                    if (itlElements.Count() > 2)
                        RowType = itlElements[2].Trim().ToLower();
                }
                else if (Type == "link")
                {
                    LinkName = itlElements[1].Trim().ToLower();
                }
                else
                {
                    // Name and GUID are read only together, so a line with exactly three fields
                    // leaves both empty and SetDtoElement skips the lookup.
                    if (itlElements.Count() >= 4)
                    {
                        Name = itlElements[2].Trim();
                        Guid = itlElements[3].Trim();
                    }
                    // The fifth field is compared after lowercasing, so "entry" and "ENTRY" both
                    // set Entry.
                    if (itlElements.Count() >= 5 && itlElements[4].ToLower().Trim() == "entry")
                    {
                        Entry = true;
                    }
                }

                SetDtoElement();
            }
        }
        //----------------------------------------------------------------------
        public ItlData SetDtoElement(string guid = "")
        {
            // A non-empty argument replaces Guid, which lets an existing instance be pointed at
            // another element.
            if (!string.IsNullOrEmpty(guid))
                Guid = guid;

            // With an empty GUID nothing is loaded and Element stays null.
            if (!string.IsNullOrEmpty(Guid))
            {
                using (PlatformDAL<Model.Element> CTX = new PlatformDAL<Element>())
                {
                    // Only the first row with this GUID is used.
                    Model.Element element = CTX.Table.Where(el => el.ElementGuid == Guid).FirstOrDefault();
                    if (element != null)
                    {
                        ElementType = element.Type;

                        foreach (Model.Dependency dependency in element.Dependencies)
                        {
                            // Dependencies whose GUID has no Element row are left out without any
                            // log entry.
                            Model.Element dependecyElement = CTX.Table.Where(el => el.ElementGuid == dependency.DependencyGuid).FirstOrDefault();
                            if (dependecyElement != null)
                            {
                                dtoElement dto = new dtoElement("");
                                dto.Set(dependecyElement);
                                Dependecies.Add(dto);
                            }
                        }
                    }
                }

                // If no element row was found, ElementType stays empty and the default case logs
                // it as unsupported.
                switch (ElementType)
                {
                    case "start":
                    case "logic":
                        {
                            // Each table gets its own context, and the element row is read again
                            // here instead of being reused from the query above.
                            using (PlatformDAL<Model.Element> CTX = new PlatformDAL<Element>())
                            {
                                Model.Element element = CTX.Table.Where(el => el.ElementGuid == Guid).FirstOrDefault();
                                if (element != null)
                                {
                                    Element = new dtoElement("");
                                    Element.Set(element);
                                }
                            }
                        }
                        break;

                    case "variable":
                    case "end":
                        {
                            using (PlatformDAL<Model.Variable> CTX = new PlatformDAL<Variable>())
                            {
                                Model.Variable variable = CTX.Table.Where(el => el.ElementGuid == Guid).FirstOrDefault();
                                if (variable != null)
                                {
                                    // Variables and end elements come from the Variable table
                                    // under the same GUID; if no row is found, Element stays null.
                                    Element = new dtoVariable(variable,variable.ElementGuid);
                                }
                            }
                        }
                        break;

                    case "system":
                    case "function":
                    case "function-drawing":
                    case "function-mql":
                    case "function-platform":
                    case "function-icustom":
                        {
                            dtoFunction dto = null;
                            using (PlatformDAL<Model.Function> CTX = new PlatformDAL<Function>())
                            {
                                Model.Function function = CTX.Table.Where(el => el.ElementGuid == Guid).FirstOrDefault();
                                if (function != null)
                                {
                                    dto = new dtoFunction(function, function.ElementGuid);

                                    // For entry points, the first function whose bEntryPoint is
                                    // above zero and whose Author is not "user" overwrites the
                                    // fields set below; the dto is still built from the element's
                                    // own function row.
                                    if (function.EntryPoint == true)
                                    {
                                        Model.Function entryPoint = CTX.Table.Where(el=>el.bEntryPoint >0 && el.Author != "user").FirstOrDefault();
                                        if(entryPoint != null)
                                        {
                                            // ---------------
                                            // Set from ENTRY POINT ONLY...
                                            //
                                            dto.Name = entryPoint.Name;
                                            dto.ReturnType = entryPoint.ReturnType;
                                            dto.CodeType = entryPoint.CodeType;
                                            if (entryPoint.Parameters != null && entryPoint.Parameters.Count > 0)
                                            {
                                                //--- Parameters
                                                dto.Parameters = entryPoint.Parameters.ToList<Model.Variable>().ConvertAll(x => new dtoVariable(x, ""));
                                            }
                                            if (entryPoint.Dependencies != null && entryPoint.Dependencies.Count > 0)
                                            {
                                                foreach (Dependency dependency in entryPoint.Dependencies)
                                                {
                                                    // The entry point's dependencies are added after
                                                    // whatever the dto already holds.
                                                    dto.Dependencies.Add(new dtoDependency().Set(dependency));
                                                }
                                            }
                                        }
                                    }
                                    Element = dto;
                                }
                            }
                        }
                        break;

                    default:
                        // Element stays null for unsupported types; only this log line records the
                        // case.
                        Globals.Message.Log("unsupported element type: " + ElementType + " for guid: " + Guid);
                        break;
                }
            }
            // Returns the same instance so calls can be chained.
            return this;
        }
        //----------------------------------------------------------------------
    }
}
