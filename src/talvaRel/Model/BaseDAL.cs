/*
 * Generic data-access base that wraps one Entity Framework DbContext and exposes the DbSet for a
 * single entity type. Derived constructors must assign _context, because the base constructor
 * leaves it null and every member reads it. AddAndSave and Update both go through SaveChanges,
 * which restamps modified Element rows before committing everything pending in the context. Each
 * method catches exceptions and passes them to Globals.Message.Log instead of rethrowing, so
 * callers get no signal that a save failed.
 */
using System;
using System.Data;
using System.Linq;
using System.Data.Entity;

namespace talvaRel.Model
{
    public class BaseDAL<DalType, DataType> : IDisposable where DalType : DbContext, new() where DataType : class
    {
        protected DalType _context;
        public DalType Context { get { return _context; }}

        public DbSet<DataType> Table
        {
            get { return _context.Set<DataType>(); }
        }

        #region Constructor
        public BaseDAL()
        {
        }
        #endregion

        #region Instance Methods

        /// <summary>
        /// Adds the row and commits at once, so any other changes already pending in the same
        /// context are saved together with it.
        /// </summary>
        public void AddAndSave(DataType row)
        {
            try
            {
                Table.Add(row);

                SaveChanges();
            }
            catch (Exception e)
            {
                Globals.Message.Log(e);
            }
        }

        public void Update(DataType row)
        {
            try
            {
                var changed  = _context.ChangeTracker.Entries().Where(t => t.State == EntityState.Modified).ToList();
                var added    = _context.ChangeTracker.Entries().Where(t => t.State == EntityState.Added).ToList();
                var deleted  = _context.ChangeTracker.Entries().Where(t => t.State == EntityState.Deleted).ToList();

                SaveChanges();
            }
            catch (Exception e)
            {
                Globals.Message.Log(e);
            }
        }


        public void SaveChanges()
        {
            try
            {
                var added = _context.ChangeTracker.Entries().Where(t => t.State == EntityState.Added).ToList();
                var modified    = _context.ChangeTracker.Entries().Where(t => t.State == EntityState.Modified).ToList();
                var deleted = _context.ChangeTracker.Entries().Where(t => t.State == EntityState.Deleted).ToList();

                // Only Modified entries are restamped, and Added rows keep the TimeStamp they were
                // created with. The stamp is a local-time string in the current culture's format.
                foreach ( var row in modified)
                {
                    if ( row.Entity is Element)
                    {
                        (row.Entity as Element).TimeStamp = DateTime.Now.ToString();

                        // Variable is tested only inside the Element branch, so it is handled only
                        // when the entity is also an Element. A null FunctionParameterGuid is
                        // given a fixed string before the commit.
                        if ( row.Entity is Variable)
                        {
                            var a = row.Entity as Variable;
                            if ( a.FunctionParameterGuid == null )
                                a.FunctionParameterGuid = "_666_";
                        }
                    }
                }

                _context.SaveChanges();
            }
            catch (Exception e)
            {
                Globals.Message.Log(e);
            }
        }


        public void Dispose()
        {
        }

        #endregion
    }

}
