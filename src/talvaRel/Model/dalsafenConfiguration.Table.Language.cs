/*
 * Entity row for the Languages set of dalsafenConfiguration, with an optional DisplayOrder.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Language
    {
        public string Name { get; set; }
        public string Icon { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string Lang { get; set; }
    }
}
