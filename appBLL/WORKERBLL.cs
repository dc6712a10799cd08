/*
 * Defines an Entity Framework context over WORKEREF rows and a business class that searches them
 * for one page of results. WORKERSearch filters by last name, projects three columns, counts the
 * matches, sorts by a column key and then reads only the requested page. It returns the rows and
 * reports totals and success through out parameters, so callers check returnStatus rather than
 * catching exceptions. The remaining helpers turn a list of objects into a DataSet or DataTable
 * through reflection, or test whether a value converts to a number.
 */
using appMODEL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using System.Data.Entity;
using System.Data;
using System.Reflection;

namespace appBLL
{


    /// <summary>
    /// Data Access Setup
    /// </summary>
    public class WORKEREFDatabase : DbContext
    {
        /// <summary>
        /// Uses the same "RMS-PROD" name as NamesEFDatabase, so both contexts reach the same
        /// database.
        /// </summary>
        public WORKEREFDatabase()
            : base("RMS-PROD")
        {
        }

        private DbSet<WORKEREF> _WORKER;
        public DbSet<WORKEREF> WORKER
        {
            get { return _WORKER; }
            set { _WORKER = value; }
        }
    }

    public class WORKERBLL
    {
        /// <summary>
        /// Page numbers start at 1. Any exception, such as a null SearchValues or a zero pageSize,
        /// sends control to the catch, which returns an empty list with returnStatus false.
        /// </summary>
        public List<WORKER> WORKERSearch(WORKER SearchValues
            , long currentPageNumber
            , long pageSize
            , string sortBy
            , string sortAscendingDescending
            , out long totalRows
            , out long totalPages
            , out bool returnStatus
            , out string returnErrorMessage
        )
        {

            try
            {

                totalPages = 0;
                totalRows = 0;

                WORKEREFDatabase db = new WORKEREFDatabase();

                // Lazy loading is off, so reading a WORKEREF does not trigger further queries for
                // related data.
                db.Configuration.LazyLoadingEnabled = false;
                var query = (from s in db.WORKER select s);

                // The match ignores case because both sides are upper-cased, and the search text
                // is trimmed. An empty string matches every row, and a null search string skips
                // the filter.
                if (SearchValues.GlobalSearchString != null)
                {
                    query = query.Where(c => 
                           c.LastName.ToUpper().Contains(SearchValues.GlobalSearchString.ToUpper().Trim())
                        );
                }

                var workers = (from c in query select new { c.WORKER_ID, c.FirstName, c.LastName});

                // Counts the filtered rows before paging, so totalRows and totalPages cover all
                // matches, not just one page.
                int count = workers.Count();

                // Any text starting with "DESC", ignoring case and surrounding spaces, gives
                // descending order; null or any other value gives ascending.
                string sortDirection = (sortAscendingDescending ?? "").Trim().ToUpper().StartsWith("DESC") ? "DESC" : "ASC";

                // Dynamic LINQ builds the ordering from a string. Unknown or null keys fall back
                // to LastName.
                if (sortBy == "FirstCol")
                    workers = workers.OrderBy("WORKER_ID " + sortDirection);

                else  if (sortBy == "SecondCol")
                    workers = workers.OrderBy("LastName " + sortDirection);

                else if (sortBy == "ThirdCol")
                    workers = workers.OrderBy("FirstName " + sortDirection);
                else
                    workers = workers.OrderBy("LastName " + sortDirection);


                totalPages = 0;


                long totalPagesRemainder = 0;
                // Rounds the page count up. With 25 rows and pageSize 10 the remainder is 5, so
                // totalPages is 3; 20 rows give 2 and 0 rows give 0.
                Math.DivRem(count, pageSize, out totalPagesRemainder);


                if (totalPagesRemainder > 0)
                    totalPages = Convert.ToInt64(count / pageSize) + 1;
                else
                    totalPages = Convert.ToInt64(count / pageSize);


                totalRows = count;

                // Page 3 with pageSize 10 skips 20 rows and takes 10. Values outside int range
                // make Convert.ToInt32 throw, which ends in the catch.
                List<WORKER> returnRows = new List<WORKER>();

                // Enumerating the requested page of workers runs the sorted query against the database.
                foreach (var s in workers.Skip((Convert.ToInt32(currentPageNumber) - 1) * Convert.ToInt32(pageSize)).Take(Convert.ToInt32(pageSize)))
                {
                    // Copies the three projected fields into a WORKER model, and all other WORKER
                    // properties keep their defaults.
                    WORKER item = new WORKER
                    {
                        WORKER_ID = s.WORKER_ID, LastName = s.LastName,FirstName = s.FirstName
                    };


                    returnRows.Add(item);
                }

                returnErrorMessage = "";
                returnStatus = true;
                return returnRows;

            }
            catch (Exception e)
            {
                // The error path resets every out value, so callers always get a non-null list and
                // zero totals.
                returnErrorMessage = e.Message;
                returnStatus = false;
                totalPages = 0;
                totalRows = 0;

                List<WORKER> returnRows = new List<WORKER>();
                return returnRows;
            }
        }


        /// <summary>
        /// Returns true when Convert.ToInt64 succeeds. A null value converts to 0 and passes, 12.7
        /// rounds and passes, and the string "12.5" fails.
        /// </summary>
        private bool IsNumeric(object value)
        {
            bool isNumeric = false;

            try
            {
                long s2 = Convert.ToInt64(value);
                isNumeric = true;
            }
            catch
            {
            }

            return isNumeric;
        }

        private bool IsDouble(object value)
        {
            bool isDouble = false;

            try
            {
                Double s2 = Convert.ToDouble(value);
                isDouble = true;
            }
            catch
            {
            }

            return isDouble;
        }

        /// <summary>
        /// Same test with Convert.ToDecimal; values outside decimal range, such as 1e30, return
        /// false.
        /// </summary>
        private bool IsDecimal(object value)
        {
            bool isDecimal = false;

            try
            {
                Decimal s2 = Convert.ToDecimal(value);
                isDecimal = true;

            }
            catch
            {
            }

            return isDecimal;
        }

        /// <summary>
        /// Columns come from the first element's runtime type, and each row is filled by property
        /// position. Every element should therefore share that type. Returns null for a null or
        /// empty list, or when the type has no public properties.
        /// </summary>
        public DataSet CreateDataSet<T>(List<T> list)
        {
            //list is nothing or has nothing, return nothing
            if (list == null || list.Count == 0)
            {
                return null;
            }

            //get the type of item in the list 
            Type type = list[0].GetType();

            //get all the properties 
            PropertyInfo[] props = type.GetProperties();

            //if its an emptylist with no columns, return nothing
            if (props.Length == 0)
            {
                return null;
            }
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            //create the columns based on the props 
            DataColumn[] cols = new DataColumn[props.Length];
            for (int i = 0; i < props.Length; i++)
            {
                // Each column takes its property's name and type.
                cols[i] = new DataColumn(props[i].Name, props[i].PropertyType);
            }
            //add columns to table 
            dt.Columns.AddRange(cols);
            //add the rows to the table 
            foreach (T t in list)
            {
                DataRow row = dt.NewRow();
                PropertyInfo[] p = t.GetType().GetProperties();

                for (int i = 0; i < p.Length; i++)
                {
                    row[i] = p[i].GetValue(t, null);
                }

                dt.Rows.Add(row);
            }
            ds.Tables.Add(dt);
            return ds;
        }

        /// <summary>
        /// Builds the table exactly as CreateDataSet does but returns the DataTable itself rather
        /// than a DataSet wrapping it.
        /// </summary>
        public DataTable CreateDataTable<T>(List<T> list)
        {
            if (list == null || list.Count == 0)
            {
                return null;
            }

            Type type = list[0].GetType();
            PropertyInfo[] props = type.GetProperties();

            if (props.Length == 0)
            {
                return null;
            }
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            DataColumn[] cols = new DataColumn[props.Length];
            for (int i = 0; i < props.Length; i++)
            {
                cols[i] = new DataColumn(props[i].Name, props[i].PropertyType);
            }
            dt.Columns.AddRange(cols);

            foreach (T t in list)
            {
                DataRow row = dt.NewRow();
                PropertyInfo[] p = t.GetType().GetProperties();

                for (int i = 0; i < p.Length; i++)
                {
                    row[i] = p[i].GetValue(t, null);
                }

                dt.Rows.Add(row);
            }
            return dt;
        }

    }

}
