/*
 * Entity row for the Panels set of dalsafenConfiguration. Every column, including RichText and
 * PanelType, is a string except the nullable DisplayOrder.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Panel
    {
        public string ToolboxTag { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string ToolTip { get; set; }
        public string Tag { get; set; }
        public string RichText { get; set; }
        public string PanelType { get; set; }
        public string Lang { get; set; }
    }
}
