/*
 * Entity Framework context over the configuration tables, exposing one DbSet per row type. It
 * opens either a name or connection string given by the caller or, by default, the named
 * dalsafenConfiguration entry.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace talvaRel.Model
{
    public partial class dalsafenConfiguration : DbContext
    {
        public dalsafenConfiguration(string connectionString) : base(connectionString)
        {
        }

        public dalsafenConfiguration() : base("name=dalsafenConfiguration")
        {
        }

        /// <summary>
        /// OnModelCreating runs only when EF builds a Code First model. Throwing here makes the
        /// context fail unless its connection string carries the metadata of an existing model.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<Command> Commands { get; set; }
        public virtual DbSet<Context> Contexts { get; set; }
        public virtual DbSet<DrawingPadNode> DrawingPadNodes { get; set; }
        public virtual DbSet<Panel> Panels { get; set; }
        public virtual DbSet<ToolBox> ToolBoxes { get; set; }
        public virtual DbSet<TreeView> TreeViews { get; set; }
        public virtual DbSet<WelcomeIcon> WelcomeIcons { get; set; }
        public virtual DbSet<DrawingPadNodeRow> DrawingPadNodeRows { get; set; }
        public virtual DbSet<Enumeration> Enumerations { get; set; }
        public virtual DbSet<IdfTable> IdfTables { get; set; }
        public virtual DbSet<ReservedWord> ReservedWords { get; set; }
        public virtual DbSet<UserOption> UserOptions { get; set; }
        public virtual DbSet<Language> Languages { get; set; }
        public virtual DbSet<HowTo> HowToes { get; set; }
    }
}
