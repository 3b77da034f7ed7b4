/*
 * Entity row mapped by the Commands set of dalsafenConfiguration. Id is a required int, while
 * DisplayOrder may be null.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Command
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Lang { get; set; }
        public int Id { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string Items { get; set; }
        public string Tag { get; set; }
        public string ToolTip { get; set; }
    }
}
