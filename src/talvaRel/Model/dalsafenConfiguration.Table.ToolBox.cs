/*
 * Entity row for the ToolBoxes set of dalsafenConfiguration. The property here is spelled Tooltip,
 * not ToolTip as in the other rows.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class ToolBox
    {
        public string Name { get; set; }
        public string Tooltip { get; set; }
        public string Tag { get; set; }
        public string Image { get; set; }
        public string Type { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string Lang { get; set; }
    }
}
