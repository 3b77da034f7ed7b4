/*
 * Entity row mapped by the UserIcons set of dalsafenPlatform, not by dalsafenConfiguration.
 */
namespace talvaRel.Model
{
    using System;
    
    public partial class UserIcon
    {
        public string Guid { get; set; }
        public string IconType { get; set; }
        public string Filename { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
    }
}
