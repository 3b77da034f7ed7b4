/*
 * Turns XML built from FUNCTION elements and their children into ITL lines, the colon-separated
 * records that ItlData parses. GetItlList streams the XML to find each FUNCTION element, and for
 * each GUID ReadXml loads the whole document again and walks the matching subtree depth-first.
 * Each element yields a BEGIN line before its children and a TERMINATE line after them, so the
 * output nests like brackets. A Hashtable keyed by GUID collects one ElementItl per element across
 * the whole call. Parse errors are logged, and the lines gathered so far are returned.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml;
using System.Collections.Generic;

namespace talvaRel.BLL.Engines
{
    //==========================================================================
    public class cItlEngine: EngineBase   
    {
        //--------------------------------------------------------------------
        public cItlEngine(IProgress<BuildProgress> progress,
                            int startStep, int endStep) : base(progress, startStep, endStep)
        {
        }

        //--------------------------------------------------------------------
        public List<string> GetItlList(string xml)
        {
            string  xmlError = string.Empty;
            string  xmlRoot = string.Empty;
            // Shared by every ReadXml call in this run, so an element already recorded under one
            // FUNCTION is not added again under another.
            Hashtable ecodeTable  = new Hashtable();
            List<string> itlRows = new List<string>();
            
            // Null or empty input returns an empty list without logging.
            if (string.IsNullOrEmpty(xml))
                return itlRows;

            try
            {
                using (TextReader sr = new StringReader(xml))
                {
                    XmlTextReader tr = new XmlTextReader(sr);
                    tr.WhitespaceHandling = WhitespaceHandling.None;
                    // A null resolver means no external DTD or entity is fetched while reading.
                    tr.XmlResolver = null;

                    // ReadToFollowing returns false at the end of input, which also sets EOF and
                    // ends the loop.
                    do
                    {
                        if (tr.ReadToFollowing(XML_DEFS.FUNCTION) && tr.NodeType == XmlNodeType.Element)
                        {
                            string guid = tr.GetAttribute(XML_DEFS.GUID);

                            // Errors inside ReadXml are caught and logged there, so they never
                            // reach the catch below and the reader keeps going.
                            ReadXml(xml, guid, ref ecodeTable, ref itlRows);
                        }
                    } while (!tr.EOF);
                    tr.Close();
                }
            }
            catch (Exception ex)
            {
                //--- Get the bad character position
                // Parsing Document Error: Invalid character in the given encoding. Line 18, position 204.

                int         badline = -1;
                int         position = -1;
                // Only this message form is searched for a line and position; any other exception
                // leaves both at -1 and badChar empty.
                if (ex.Message.StartsWith("Invalid character in the given encoding"))
                {
                    string find = "Line ";
                    int idx = ex.Message.IndexOf(find);
                    int next;
                    if(idx > 0)
                    {
                        idx += find.Length;
                        next = ex.Message.IndexOf( ',', idx);
                        if (next > 0)
                            badline = Convert.ToInt32(ex.Message.Substring(idx, next - idx ).Trim());
                    }

                    find = " position ";
                    idx = ex.Message.IndexOf(find);
                    if (idx > 0)
                    {
                        idx += find.Length;
                        next = ex.Message.IndexOf('.', idx);
                        if (next > 0)
                        {
                            position = Convert.ToInt32(ex.Message.Substring(idx, next - idx ).Trim());
                            // The message counts positions from 1 and string indexes count from 0,
                            // so 204 becomes index 203.
                            position--;
                        }
                    }
                }

                /// Let's retrieve the wrong character
                string badChar = string.Empty;
                if(badline >= 0 && position >= 0)
                {
                    TextReader tr =  new StreamReader(xml, true);
                    for(int l = 1; l <= badline; l++ )
                    {
                        string line = tr.ReadLine();
                        if(l == badline)
                        {
                            if(position >= line.Length)
                                break;

                            badChar = line[position].ToString();
                            break;
                        }
                    }
                    tr.Close();
                }

                Log(ex);
                // The whole XML is logged together with the bad character, which is empty when it
                // could not be located.
                Log(xml + Environment.NewLine + _T("Invalid character is") + "[" + badChar + "]");
            }
            return itlRows;
        }

        //--------------------------------------------------------------------
        private void ReadXml(string xml, string parentGuid, ref Hashtable ecodetable, ref List<string> lines)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);

                // Searches every FUNCTION element in the document, at any depth.
                foreach (XmlNode node in xmlDoc.GetElementsByTagName(XML_DEFS.FUNCTION))
                {
                    // Every FUNCTION carrying this GUID is walked, so a GUID that appears twice
                    // produces both subtrees.
                    if (GetGuid(node) == parentGuid)
                    {
                        ReadNodeRecursive(node, parentGuid, ref ecodetable, ref lines);
                    }
                }
            }
            catch(Exception ex)
            {
                Log(ex);
            }
        }

        //--------------------------------------------------------------------
        private void ReadNodeRecursive( XmlNode xmlnode, string parentGuid, 
                                        ref Hashtable ecodetable, ref List<string> lines )
        {
            string sline = string.Empty;
            string guid = GetGuid(xmlnode);

            // Only element nodes produce a line; other node kinds just pass the walk on to their
            // children.
            if (xmlnode.NodeType == XmlNodeType.Element)
            {
                // The entry flag is true for nodes carrying the FUNCTION's own GUID, which adds
                // ":entry" to their line.
                sline = GetItl(xmlnode, guid == parentGuid, ref ecodetable);
            }
            // e.g. the line "void:Print:X:entry" is emitted as "BEGIN:void:Print:X:entry", its
            // children follow, and "TERMINATE:void:Print:X:entry" closes it.
            if (!string.IsNullOrEmpty(sline))
                lines.Add(ITL_DEFS.BEGIN + ITL_DEFS.SEP + sline);

            // Loop
            foreach (XmlNode node in xmlnode.ChildNodes)
            {
                ReadNodeRecursive(node, parentGuid, ref ecodetable, ref lines);
            }

            // Closeing
            if (!string.IsNullOrEmpty(sline))
                lines.Add(ITL_DEFS.TERMINATE + ITL_DEFS.SEP + sline);
        }

        //--------------------------------------------------------------------
        private string GetItl(XmlNode xmlnode, bool entry, ref Hashtable ecodetable)
        {
            // BuildElementItl records the element in the table and returns NONAME, so the line
            // itself always comes from GetLine.
            string sline = BuildElementItl(xmlnode, ref ecodetable);
            if(sline == ITL_DEFS.NONAME)
                sline = GetLine(xmlnode, entry);

            return sline;
        }

        //--------------------------------------------------------------------
        private string GetLine(XmlNode xmlnode, bool entry)
        {
            string linkNumber = string.Empty;
            string type = string.Empty;
            string guid = string.Empty;

            foreach (XmlAttribute attr in xmlnode.Attributes)
            {
                // Both LINKNUMBER and NAME fill linkNumber, so when a node has both, the attribute
                // that comes later in the node wins.
                if (attr.Name == XML_DEFS.LINKNUMBER)
                    linkNumber = attr.Value;

                if (attr.Name == XML_DEFS.NAME)
                    linkNumber = attr.Value;

                if (attr.Name == XML_DEFS.TYPE)
                    type = attr.Value;

                if (attr.Name == XML_DEFS.GUID)
                {
                    guid = attr.Value;
                    if (entry)
                        guid += ":entry";
                }
            }

            // Nodes without a TYPE attribute use their tag name instead, e.g. LINK.
            if (string.IsNullOrEmpty(type))
                type = xmlnode.Name;

            // The output form is type:linkNumber:guid; e.g. NAME="Print" TYPE="void" GUID="X" on
            // an entry node gives "void:Print:X:entry", and a ROW with only TYPE="RUNMODE_SLEEP"
            // gives "RUNMODE_SLEEP::".
            if(!string.IsNullOrEmpty(type) || !string.IsNullOrEmpty(linkNumber))
                return  type +  ITL_DEFS.SEP +
                        linkNumber + ITL_DEFS.SEP +
                        guid;
            
            return string.Empty;
        }

        //--------------------------------------------------------------------
        string BuildElementItl( XmlNode node, ref Hashtable table)
        {
            string name     = string.Empty;
            string guid     = string.Empty;
            string value    = string.Empty;

            string type     = string.Empty;

            // The tag name, such as FUNCTION or VARIABLE, becomes the stored ElementItl name.
            if (!string.IsNullOrEmpty(node.Name))
                type = node.Name;

            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.Name == XML_DEFS.NAME)
                    name = attr.Value;
                if (attr.Name == XML_DEFS.GUID)
                    guid = attr.Value;
                if (attr.Name == XML_DEFS.VALUE)
                    value = attr.Value;

                if (attr.Name == XML_DEFS.GUID)
                    guid = attr.Value;

            }

            ElementItl tmp = null;

            // Nodes without a GUID are not recorded.
            if (!string.IsNullOrEmpty(guid))
            {
                // Checking Contains first keeps Add from throwing on a GUID that is already in the
                // Hashtable.
                if (table.Contains(guid))
                    tmp = (ElementItl)table[name];
                else
                {
                    tmp = new ElementItl(guid, value);
                    tmp.Guid = guid;
                    tmp.Name = type;
                    tmp.Value = value;

                    table.Add(guid, tmp);
                }
            }
            return ITL_DEFS.NONAME;
        }

        //--------------------------------------------------------------------
        private string GetGuid(XmlNode node)
        {
            string guid = string.Empty;
            // Returns the first GUID attribute's value, or an empty string when the node has none.
            foreach (XmlAttribute attr in node.Attributes)
            {
                if (attr.Name == XML_DEFS.GUID)
                {
                    guid = attr.Value;
                    break;
                }
            }
            return guid;
        }

        //--------------------------------------------------------------------
    }
}
