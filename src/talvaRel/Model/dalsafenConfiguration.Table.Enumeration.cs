/*
 * Entity row for the Enumerations set of dalsafenConfiguration. Every column is text except the
 * nullable DisplayOrder.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Enumeration
    {
        public string Platform { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string EnumType { get; set; }
        public Nullable<int> DisplayOrder { get; set; }
        public string UserValue { get; set; }
    }
}
