/*
 * Entity row for the TreeViews set of dalsafenConfiguration. System.Windows.Forms also has a
 * TreeView type, so code outside talvaRel.Model that imports both must qualify the name.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class TreeView
    {
        public string GroupName { get; set; }
        public string MenuNames { get; set; }
        public string ImageName { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string ToolTip { get; set; }
        public string Lang { get; set; }
        public string NonDisplayName { get; set; }
    }
}
