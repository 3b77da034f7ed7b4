/*
 * Single optional child of an Element. Element.Set updates it only when one already exists.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Offset
    {
        public string Action { get; set; }
        public string OffsetValue { get; set; }
        public string Point { get; set; }
        public Nullable<int> bOffsetEnabled { get; set; }
        public string ElementGuid { get; set; }
        public virtual Element Element { get; set; }
    }
}
