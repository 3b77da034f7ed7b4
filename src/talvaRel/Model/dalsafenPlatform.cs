/*
 * Entity Framework context over the element tables and UserIcons. It opens a name or connection
 * string given by the caller or, by default, the dalsafenPlatform entry. Like the other contexts,
 * it throws from OnModelCreating, so it runs only with existing model metadata.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace talvaRel.Model
{
    public partial class dalsafenPlatform : DbContext
    {
        public dalsafenPlatform(string connectionString) : base(connectionString)
        {
        }

        public dalsafenPlatform() : base("name=dalsafenPlatform")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<Dependency> Dependencies { get; set; }
        public virtual DbSet<DisplayInfo> DisplayInfoes { get; set; }
        /// <summary>
        /// Elements is the root set, and every child set here carries an ElementGuid and an Element
        /// navigation back to it.
        /// </summary>
        public virtual DbSet<Element> Elements { get; set; }
        public virtual DbSet<Message> Messages { get; set; }
        public virtual DbSet<NVP> NVPs { get; set; }
        public virtual DbSet<Offset> Offsets { get; set; }
        public virtual DbSet<Tag> Tags { get; set; }
        public virtual DbSet<UserIcon> UserIcons { get; set; }
        public virtual DbSet<Manager> Managers { get; set; }
        public virtual DbSet<Condition> Conditions { get; set; }
    }
}
