/*
 * Entity Framework context exposing Client_CareEF records as one queryable, saveable set.
 */
using System.Data.Entity;
using appMODEL;

namespace appBLL
{   
    public class Client_CareEFDatabase : DbContext
    {
        /// <summary>
        /// "RMS-PROD" names a configured connection string, or otherwise the database.
        /// </summary>
        public Client_CareEFDatabase()
            : base("RMS-PROD")
        {
        }

        public DbSet<appMODEL.Client_CareEF> Client_Care { get; set; }
    }
}
