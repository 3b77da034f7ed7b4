/*
 * Entity row for the WelcomeIcons set of dalsafenConfiguration. Every column is a string, and
 * ElementGuid has no navigation property to Element here.
 */
namespace talvaRel.Model
{
    public partial class WelcomeIcon
    {
        public string IconType { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Image { get; set; }
        public string IconText { get; set; }
        public string ToolTipCaption { get; set; }
        public string ToolTipText { get; set; }
        public string Position { get; set; }
        public string SystemType { get; set; }
        public string ElementGuid { get; set; }
        public string Lang { get; set; }
    }
}
