/*
 * Entity Framework context holding only the Translations set. Like the other contexts, it throws
 * from OnModelCreating, so it works only against existing model metadata.
 */
using System.Data.Entity;
using System.Data.Entity.Infrastructure;

namespace talvaRel.Model
{
    public partial class dalsafenLanguage : DbContext
    {
        public dalsafenLanguage(string connectionString) : base(connectionString)
        {
        }

        public dalsafenLanguage() : base("name=dalsafenLanguage")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<Translation> Translations { get; set; }
    }
}
