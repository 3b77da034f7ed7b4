/*
 * Child row of an Element holding one ManagerTypeType string.
 */
namespace talvaRel.Model
{
    public partial class Manager
    {
        public string ElementGuid { get; set; }
        public string ManagerTypeType { get; set; }
        public virtual Element Element { get; set; }
    }
}
