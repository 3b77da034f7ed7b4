/*
 * Describes where one element, identified by its guid, appears in the toolbox: pane, tree view,
 * menu path, display order, and small, medium and large icon indices.
 */
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using talvaRel;
using talvaRel.UX.Forms;
using Nevron.Collections;
using Nevron.Pdf;
using Nevron.Pdf.DocumentModel;
using Nevron.Pdf.Graphics;

namespace talvaRel.Events
{
    public class ExportDisplayInfo
    {

        public string ElementGuid { get; set; }
        public string ToolBoxPaneName { get; set; }
        public string TreeviewName { get; set; }
        public string TreeviewMenuPath { get; set; }
        public int DisplayOrder { get; set; }
        public int IconIndexSmall { get; set; }
        public int IconIndexMedium { get; set; }
        public int IconIndexLarge { get; set; }
    }
}
