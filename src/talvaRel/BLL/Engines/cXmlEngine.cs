/*
 * Serialises a function's flow diagram to an indented XML fragment. GetXml loads the diagram
 * stored in the function's drawing bytes, writes a root and a function element carrying the
 * function's attributes, then XmlMapRecursive walks from the node captioned start. Each node is
 * written as its element, with a row element per table row and, under each row, its outgoing links
 * in numeric order with the destination node nested inside the link. Element details come from the
 * platform database, found by the guid held in each node's tag.
 */
#region Header UsingStatements
using MindFusion.Diagramming;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
#endregion //Header UsingStatements


namespace talvaRel.BLL.Engines
{
    public class cXmlEngine : EngineBase
    {

        #region Header Constructors


        public cXmlEngine(IProgress<BuildProgress> iProgress, int startStep, int endStep) : base(iProgress, startStep, endStep) { }

        #endregion //Header Constructors

        public string GetXml(dtoFunction dtoFunc)
        {
            Log(DateTime.Now, _T("Start XML") + ": " + dtoFunc.Name, false, false);

            Diagram lDiag = new Diagram();
            // The drawing bytes are decoded as ASCII before loading.
            lDiag.LoadFromString(Encoding.ASCII.GetString(dtoFunc.DrawingXml));

            StringBuilder xml = new StringBuilder();

            try
            {
                XmlWriterSettings set = new XmlWriterSettings();
                set.Indent = true;
                set.Encoding = Encoding.GetEncoding(@"ISO-8859-1");
                // With fragment conformance no XML declaration is written.
                set.ConformanceLevel = ConformanceLevel.Fragment;
                // Passed as null so the recursive walk finds the start node itself; the node it
                // finds does not flow back here.
                TableNode seed = null;
                using (XmlWriter writer = XmlWriter.Create(xml, set))
                {
                    writer.WriteStartElement(XML_DEFS.E_ROOT);
                    writer.WriteStartElement(XML_DEFS.FUNCTION);

                    // The function element's attributes come from the function data; WriteElement
                    // does not read the null node argument.
                    WriteElement(dtoFunc, seed, writer);
                    XmlMapRecursive(ref lDiag, seed, writer);

                    writer.WriteEndElement();
                    writer.WriteEndElement();

                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception e) { Log(e); throw; }

            // Errors are logged and rethrown, so this end entry is logged only on success.
            Log(DateTime.Now, _T("End Xml") + ": " + dtoFunc.Name, false, false);
      
            return xml.ToString();
        }

        /// <summary>
        /// Each call writes one element named after the element's Type; a destination reached by
        /// several links is written again under each of them.
        /// </summary>
        private void XmlMapRecursive(ref Diagram diagram, TableNode seed, XmlWriter writer)
        {
            dtoElement elem;
            if (seed == null)
            {
                foreach (var node in diagram.Nodes)
                {
                    // The caption match ignores case and surrounding spaces; the first such table
                    // node wins.
                    if (node is TableNode && (node as TableNode).CaptionPlainText.ToLower().Trim() == @"start")
                    {
                        seed = node as TableNode;
                        break;
                    }
                }
            }

            if (seed == null)
            {
                Log(@"Can not find start element on " + diagram.Tag.ToString());
                return;
            }

            //recurse code after loading element from tag or nulling out guid
            elem = null;
            using (var dal = new talvaRel.Model.PlatformDAL<talvaRel.Model.Element>())
            {
                // The tag holds either a TagType carrying the guid or a value whose text is the
                // guid.
                string guid = seed.Tag.ToString();
                if (seed.Tag is TagType)
                {
                    guid = (seed.Tag as TagType).ElementGuid;
                }
                var e = dal.Table.FirstOrDefault(el => el.ElementGuid == guid);
                if (e != null)
                {
                    elem = new dtoElement(e.ElementGuid).Set(e);
                }
            }

            // A node without a stored element is logged and skipped, together with everything
            // reachable only through it.
            if (elem == null) { Log(@"element not found:" + seed.Caption); return; }

            writer.WriteStartElement(elem.Type);

            WriteElement(elem, seed, writer);

            for (int rowCnt = 0; rowCnt < seed.RowCount; ++rowCnt)
            {
                writer.WriteStartElement(XML_DEFS.E_ROW);

                // The row name comes from the cell in column 2 of that row.
                writer.WriteAttributeString(XML_DEFS.ROWNAME, seed[2, rowCnt].Text);

                if (elem != null)
                {
                    // Only logic elements put their name on each row; other types write an empty
                    // logic-name attribute.
                    if (elem.Type.ToLower() == @"logic")
                    {
                        writer.WriteAttributeString(XML_DEFS.LOGICNAME, elem.Name);
                    }
                    else
                    {
                        writer.WriteAttributeString(XML_DEFS.LOGICNAME, string.Empty);
                    }
                }

                var links = seed.Rows[rowCnt].OutgoingLinks;
                links = SortLinks(links);
                foreach (DiagramLink link in links)
                {
                    writer.WriteStartElement(XML_DEFS.E_LINK);

                    writer.WriteAttributeString(XML_DEFS.LINKNUMBER, link.Text);
                    if (link.Destination != null && link.Destination is TableNode)
                    {
                        XmlMapRecursive(ref diagram, (TableNode)link.Destination, writer);
                    }

                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Orders links by the integer in their text, treating empty text as 1 and moving a taken
        /// number up to the next free one; e.g. texts 2, empty, 2 get keys 2, 1, 3 and come out as
        /// empty, first 2, second 2. Non-numeric text makes Convert.ToInt32 throw, which GetXml
        /// logs and rethrows.
        /// </summary>
        private DiagramLinkCollection SortLinks(DiagramLinkCollection links)
        {
            var byNumber = new System.Collections.SortedList();
            DiagramLinkCollection sorted = new DiagramLinkCollection();
            foreach (DiagramLink l in links)
            {
                int linkNumber = 1;
                if (!String.IsNullOrEmpty(l.Text))
                {
                    linkNumber = Convert.ToInt32(l.Text.Trim());
                }
                while (byNumber.ContainsKey(linkNumber))
                {
                    linkNumber++;
                }
                byNumber.Add(linkNumber, l);
            }
            for (int i = 0; i < byNumber.Count; i++)
            {
                sorted.Add((DiagramLink)byNumber.GetByIndex(i));
            }
            return sorted;
        }

        /// <summary>
        /// The node argument is not used; the attributes depend only on the element data.
        /// </summary>
        private void WriteElement(dtoElement dtoEle, TableNode node, XmlWriter writer)
        {
            foreach (NVP pair in GetAttributes(dtoEle, node))
            {
                writer.WriteAttributeString(pair.Name, pair.Value);
            }
        }

        /// <summary>
        /// Always the same five attributes in a fixed order, with the value attribute written
        /// empty.
        /// </summary>
        private List<NVP> GetAttributes(dtoElement dtoEle, TableNode node)
        {
            return new List<NVP>() {
                new NVP(XML_DEFS.NAME, dtoEle.Name),
                new NVP(XML_DEFS.VERSION, dtoEle.Version),
                new NVP(XML_DEFS.TYPE, dtoEle.Type),
                new NVP(XML_DEFS.GUID, dtoEle.ElementGuid),
                new NVP(XML_DEFS.VALUE, "")
        };
        }
    }
}
