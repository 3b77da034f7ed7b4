/*
 * Root entity of the platform model. It holds scalar columns plus the child collections and the
 * single Offset and Tag navigations, whose rows point back to it by ElementGuid.
 */
namespace talvaRel.Model
{
    using System;
    using System.Collections.Generic;
    
    public partial class Element
    {
        /// <summary>
        /// EF uses this constructor when it materializes rows, and so does any caller of new
        /// Element(). It starts the collections as empty HashSets, while the four-argument
        /// constructor uses Lists instead. Neither constructor creates an Offset.
        /// </summary>
        public Element()
        {
            this.Dependencies = new HashSet<Dependency>();
            this.DisplayInfoes = new HashSet<DisplayInfo>();
            this.Messages = new HashSet<Message>();
            this.NVPs = new HashSet<NVP>();
            this.Managers = new HashSet<Manager>();
            this.Conditions = new HashSet<Condition>();
        }
    
        public string ElementGuid { get; set; }
        /// <summary>
        /// bReadOnly and bAllowClone are nullable ints read through the ReadOnly and AllowClone
        /// properties, where null, zero or a negative value reads as false.
        /// </summary>
        public Nullable<int> bReadOnly { get; set; }
        public string Comment { get; set; }
        public string TimeStamp { get; set; }
        public Nullable<int> bAllowClone { get; set; }
        public string Type { get; set; }
        public string ToolTip { get; set; }
        public string Author { get; set; }
        public string Name { get; set; }
        public string SystemName { get; set; }
        public string SystemGuid { get; set; }
        public string Version { get; set; }
        public string Platform { get; set; }
        public string HelpTopic { get; set; }
    
        public virtual ICollection<Dependency> Dependencies { get; set; }
        public virtual ICollection<DisplayInfo> DisplayInfoes { get; set; }
        public virtual ICollection<Message> Messages { get; set; }
        public virtual ICollection<NVP> NVPs { get; set; }
        public virtual Offset Offset { get; set; }
        public virtual Tag Tag { get; set; }
        public virtual ICollection<Manager> Managers { get; set; }
        public virtual ICollection<Condition> Conditions { get; set; }
    }
}
