/*
 * Child row of an Element. DisplayOrder is required and the three icon indexes are nullable, and
 * InitDisplayInfo sets only the medium one.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class DisplayInfo
    {
        public string ElementGuid { get; set; }
        public string ToolBoxPaneName { get; set; }
        public string TreeviewName { get; set; }
        public string TreeviewMenuPath { get; set; }
        public int DisplayOrder { get; set; }
        public Nullable<int> IconIndexSmall { get; set; }
        public Nullable<int> IconIndexMedium { get; set; }
        public Nullable<int> IconIndexLarge { get; set; }
        public virtual Element Element { get; set; }
    }
}
