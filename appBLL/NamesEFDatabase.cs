/*
 * Entity Framework context exposing NamesEF rows as the Names set, opened with the name or
 * connection string "RMS-PROD".
 */
using appMODEL;
using System.Data.Entity;
using System.Security.Principal;


using System.Linq.Dynamic;
using NPOI.HSSF.UserModel;

namespace appBLL
{
    /// <summary>
    /// Data Access Setup
    /// </summary>
    public class NamesEFDatabase : DbContext
    {
        public NamesEFDatabase()
            : base("RMS-PROD")
        {
        }

        /// <summary>
        /// Backing field for Names, which Entity Framework assigns when it initializes the context.
        /// </summary>
        private DbSet<NamesEF> _names;
        public DbSet<NamesEF> Names
        {
            get { return _names; }
            set { _names = value; }
        }
    }

}
