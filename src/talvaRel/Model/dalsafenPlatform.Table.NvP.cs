/*
 * Name and value pair attached to an Element by ElementGuid.
 */
namespace talvaRel.Model
{
    public partial class NVP
    {
        public string ElementGuid { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public virtual Element Element { get; set; }
    }
}
