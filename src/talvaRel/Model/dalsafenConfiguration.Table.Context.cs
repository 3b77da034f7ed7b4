/*
 * Entity row for the Contexts set of dalsafenConfiguration. RangeId, BeginGroup and DisplayOrder
 * are nullable ints, while Id always holds a value.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Context
    {
        public string GroupName { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public Nullable<int> RangeId { get; set; }
        public Nullable<int> BeginGroup { get; set; }
        public string Lang { get; set; }
        public int Id { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string Tag { get; set; }
    }
}
