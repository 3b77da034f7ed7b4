/*
 * Serializes an object to JSON once, at construction, with JavaScriptSerializer, and writes it out
 * as indented text. Save(filename) writes to a given path, while Save() builds the path from the
 * JsonFolder option and the object's type and name. Both Save methods log failures instead of
 * throwing. Load deserializes any JSON into a new T and leaves the stored object and text
 * unchanged. FormatJson indents the compact serializer output one character at a time.
 */
using System;
using System.IO;
using System.Web.Script.Serialization;
using System.Linq;

namespace talvaRel.BLL.Engines
{
    public class JsonEngine<T> where T : class, new()
    {
        private const string INDENT_STRING = "    ";
        //------------------------------------------------------------------------
        T m_type = null;
        string m_json = "";


        //------------------------------------------------------------------------
        public JsonEngine(T type)
        {
            m_type = type;
            // The JSON is a snapshot, so later changes to the object do not show up in Json,
            // PrettyJson or the saved files.
            m_json = new JavaScriptSerializer().Serialize(type);
        }

        //------------------------------------------------------------------------
        public T Load(string json)
        {
            return new JavaScriptSerializer().Deserialize<T>(json);
        }

        //------------------------------------------------------------------------
        public void Save(string filename)
        {
            try
            {
                File.WriteAllText(filename, PrettyJson);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }

        //------------------------------------------------------------------------
        public void Save()
        {
            try
            {
                // Objects that are neither functions nor variables go straight into JsonFolder as
                // noname.json.
                string element = ""; string name = "noname";
                if(m_type is dtoFunction)
                {
                    element = "functions";
                    name = (m_type as dtoFunction).Name;
                }
                else if(m_type is dtoVariable)
                {
                    element = "variables";
                    name = (m_type as dtoVariable).Name;
                }


                string folderJson = ((new Options()).Get("JsonFolder")).Value;
                string path = Path.Combine(folderJson, element );
                // e.g. a dtoFunction named Print goes to <JsonFolder>/functions/Print.json; no
                // folder is created here, so if it is missing the write throws and the exception
                // is only logged.
                string filePath = Path.Combine(path, name + ".json");
                File.WriteAllText(filePath, PrettyJson);
            }
            catch (Exception ex)
            {
                Globals.Message.Log(ex);
            }
        }
        //------------------------------------------------------------------------
        public string PrettyJson { 
            get {
                return FormatJson(m_json);
            }
        }
        //------------------------------------------------------------------------
        public string Json
        {
            get {
                return m_json;
            }
        }
        //------------------------------------------------------------------------
        private string FormatJson(string json)
        {
            // indentation and quoteCount are captured by the lambdas and changed as the sequence
            // is enumerated.
            int indentation = 0;
            int quoteCount = 0;

            // The Select chain is lazy, so each character passes through every stage before the
            // next one is read, and the shared counters stay in step only because of that order.
            var result = json
                .Select(ch => { 
                                    // An even count of quotes so far means the character lies
                                    // outside a string, so commas and brackets inside string
                                    // values are left alone.
                                    quoteCount = (ch == '"') ? quoteCount + 1 : quoteCount; 
                                    return new { ch, quotes = quoteCount }; 
                                })
                .Select(a => new
                {
                    a.ch,
                    a.quotes,
                    lineBreak = (a.ch == ',') && (a.quotes % 2 == 0) ? 
                                    string.Concat(a.ch.ToString(), Environment.NewLine, string.Concat(Enumerable.Repeat(INDENT_STRING, indentation))) : null
                })
                .Select(a => new
                {
                    a.ch,
                    a.lineBreak,
                    a.quotes,
                    openChar = (a.ch == '{' || a.ch == '[') && (a.quotes % 2 == 0) ? 
                            a.ch+Environment.NewLine+ string.Concat(Enumerable.Repeat(INDENT_STRING, ++indentation)) : a.ch .ToString()
                }).Select(a => new
                {
                    a.ch,
                    a.lineBreak,
                    a.openChar,
                    closeChar = (a.ch == '}' || a.ch == ']') && (a.quotes % 2 == 0) ?
                        Environment.NewLine + string.Concat(Enumerable.Repeat(INDENT_STRING, --indentation)) + a.ch : a.ch.ToString()
                })
                .Select(a => a.lineBreak == null ?    
                                ( a.openChar.Length > 1 ? a.openChar : a.closeChar ) : a.lineBreak);

            // The last stage prefers the comma break, then an expanded opener (longer than one
            // char), else the closer form, which is just the character when nothing applied; e.g.
            // {"a":1,"b":[2]} becomes "a":1 and "b":[ at one indent level, 2 at two levels, then ]
            // and } back at one and zero.
            return string.Concat(result);
        }
        //------------------------------------------------------------------------
    }
}
