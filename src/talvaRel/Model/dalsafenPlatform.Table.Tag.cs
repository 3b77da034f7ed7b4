/*
 * Single child of an Element, created by the four-argument Element constructor. Its ToString
 * returns ElementGuid.
 */
namespace talvaRel.Model
{
    public partial class Tag
    {
        public string ElementGuid { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public virtual Element Element { get; set; }
    }
}
