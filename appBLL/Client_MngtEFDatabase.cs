/*
 * Entity Framework context exposing Client_MngtEF entities through one DbSet, Client_Mngt.
 */
using System.Data.Entity;
using appMODEL;
using System.Data.SqlClient;
using System.Transactions;


namespace appBLL
{
    public class Client_MngtEFDatabase : DbContext
    {
        /// <summary>
        /// DbContext treats "RMS-PROD" as a configured connection-string name or as a connection
        /// string.
        /// </summary>
        public Client_MngtEFDatabase()
            : base("RMS-PROD")
        { }

        public DbSet<Client_MngtEF> Client_Mngt { get; set; }
    }
}
