/*
 * Entity row for the HowToes set of dalsafenConfiguration. Unlike most configuration rows, its
 * DisplayOrder is a required int rather than a nullable one.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class HowTo
    {
        public string Title { get; set; }
        public string Tag { get; set; }
        public string ToolTip { get; set; }
        public string Type { get; set; }
        public string Link { get; set; }
        public string HelpLink { get; set; }
        public int DisplayOrder { get; set; }
        public string Image { get; set; }
        public string Lang { get; set; }
    }
}
