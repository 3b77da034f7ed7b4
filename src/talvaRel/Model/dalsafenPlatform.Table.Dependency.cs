/*
 * Child row of an Element. DependencyGuid is a separate string from the owning ElementGuid.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class Dependency
    {
        public string ElementGuid { get; set; }
        public string DependencyGuid { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
        public virtual Element Element { get; set; }
    }
}
