using System;
using System.Collections.Generic;
using System.Linq;

namespace talvaRel.BLL.Engines.Mql4
{
    /// <summary>
    /// This class can be thought of as a file class.  Each system will have it's own Mql4Base object.
    /// All elements that need to be stored outside of the main function are processed into Mql4Base object.
    /// For example: when making a function call, if there are function dependecies, they need to be processed into
    /// separate Mql4Base objects (a separate MQL4 file for each indicator and EA).
    /// </summary>
    public class Mql4Base
    {
        private dtoElement m_baseElement = null;
        private string m_comment = "";
        private List<DependencyData> m_dependentData = new List<DependencyData>();

        protected List<Mql4Base> m_dependencies = new List<Mql4Base>();
        protected string m_generatedMql = "";

        /// <summary>
        /// Element and its Dependencies must be non-null; the comment is copied once, so later
        /// edits to the element are not seen.
        /// </summary>
        public Mql4Base(dtoElement element)
        {
            m_baseElement = element;
            m_comment = m_baseElement.Comment;

            // add the depenedency data
            foreach (var item in element.Dependencies)
            {
                DependentData.Add(new DependencyData(item));
            }
        }

        /// <summary>
        /// Returns null for unknown types after logging them, so callers must handle a null result.
        /// </summary>
        protected Mql4Base Convert(dtoElement element)
        {
            Mql4Base value = null;
            // This method is used when a dependency is found so the dependency is converted into an associated Mql4 Type
            // every dtoElement.Type should appear here

            switch (element.Type)
            {
                case "start":
                case "logic":
                    value = new Mql4Base(element);
                    break;
                case "variable":
                // An end element is converted as a variable, not as an Mql4End, so Mql4End.Call is
                // never reached through this path.
                case "end":
                    value = new Mql4Variable(element);
                    break;
                case "system":
                case "function":
                case "function-drawing":
                case "function-mql":
                case "function-platform":
                case "function-icustom":
                    value = new Mql4Function(element);
                    break;
                default:
                    Globals.Message.Log("unsupported element type: " + element.Type + " for guid: " + element.ElementGuid);
                    break;
            }

            return value;
        }

        public List<DependencyData> DependentData
        {
            get { return m_dependentData; }
        }

        public string Comment
        {
            get
            {
                return m_comment;
            }
            set
            {
                m_comment = value;
            }
        }

        public string AutoComment
        {
            get
            {
                return "//" + m_baseElement.Type + " " + m_baseElement.Name;
            }
        }

        /// <summary>
        /// translates strings in one language to another
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public string _T(string text)
        {
            return Globals.Text._T(text);
        }

        public string Name { get { return m_baseElement.Name; } }
        public string ElementType { get { return m_baseElement.Type; } }
        public string CodeType { get { return ""; } }
        public string Guid { get { return m_baseElement.ElementGuid; } }
        public string GeneratedMql { get { return m_generatedMql; } set { m_generatedMql = value; } }
    }

    /// <summary>
    /// Parses the dependency strings; Type has the form "element:datatype", and Data is a
    /// "|"-separated list of key=value pairs.
    /// </summary>
    public class DependencyData
    {
        public DependencyData(dtoDependency dtoDep)
        {
            ElementGuid = dtoDep.ElementGuid;
            DependencyGuid = dtoDep.DependencyGuid;
            Name = dtoDep.Name;

            if (!string.IsNullOrWhiteSpace(dtoDep.Type))
            {
                string sType = dtoDep.Type;
                var values = sType.Split(':');
                if (values.Count() >= 1) ElementType = values[0].Trim();
                if (values.Count() >= 2) DataType = values[1].Trim();
            }

            if (!string.IsNullOrWhiteSpace(dtoDep.Data))
            {
                var datas = dtoDep.Data.Split('|');
                foreach (string item in datas)
                {
                    // Keys are matched by prefix without case, so "values=3" also sets Value; a
                    // later item with the same key overwrites an earlier one.
                    if (item.ToLower().StartsWith("value"))
                    {
                        // Split on "=" keeps only the second part, so in "value=a=b" everything
                        // after the second "=" is lost.
                        string[] values = item.Split('=');
                        Value = values.Count() < 2 ? "" : values[1].Trim();
                    }
                    else if (item.ToLower().StartsWith("tag"))
                    {
                        string[] values = item.Split('=');
                        TagName = values.Count() < 2 ? "" : values[1].Trim();
                    }
                    else if (item.ToLower().StartsWith("template"))
                    {
                        string[] values = item.Split('=');
                        Template = values.Count() < 2 ? "" : values[1].Trim();
                    }
                    else if (item.ToLower().StartsWith("comment"))
                    {
                        string[] values = item.Split('=');
                        Comment = values.Count() < 2 ? "" : values[1].Trim();
                    }
                }
            }
        }

        public string ElementGuid { get; set; }
        public string DependencyGuid { get; set; }
        public string DataType { get; set; }
        public string ElementType { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
        public string Value { get; set; }
        public string TagName { get; set; }
        public string Template { get; set; }
        public string Comment { get; set; }

        public override string ToString()
        {
            return Name + ":" + Comment;
        }
    }
}
