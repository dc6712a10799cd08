/*
 * Business-layer operations on the Names table. They cover a filtered, sorted and paged search, a
 * single-record read, input normalising and validation, insert, update, single and bulk delete, an
 * .xls import, and an .xls and HTML export. Entity Framework work uses a fresh NamesEFDatabase
 * context for each call. The duplicate check, the worker lookup and one insert path instead run
 * SqlClient commands on a connection from UtilitiesBLL. AddNames and UpdateNames run
 * FormatScriptData and then ValidateScript before touching the database. NamesSearchXLS and
 * NamesSearchPDF call NamesSearch with page size -1 to get every matching row, then flatten the
 * result with CreateDataTable. The search, read, write, import and export methods catch their own
 * exceptions and report them through out status and message parameters.
 */
using appMODEL;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;
using System.Linq.Dynamic;

namespace appBLL
{
    /// <summary>
    /// Declares no fields, so calls share no state and need no particular order; every method
    /// builds its own context, connection or helper objects.
    /// </summary>
    public class NamesBLL
    {
        /// <summary>
        /// Returns one page of matching rows as Names objects. totalRows gets the filtered count
        /// and totalPages the page count for pageSize. The query is built in stages (filter,
        /// project, count, sort, page) and only runs when the count is taken and when the final
        /// loop enumerates it. Any failure, such as a bad date string or a page number too large
        /// for Int32, leaves an empty list, zero totals, returnStatus false and the exception
        /// message.
        /// </summary>
        public List<Names> NamesSearch(Names SearchValues, long currentPageNumber, long pageSize,
             string sortBy, string sortAscendingDescending,
             out long totalRows, out long totalPages, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                // totalRows is reused further down as the DivRem remainder before it receives the
                // record count.
                totalPages = 0;
                totalRows = 0;

                NamesEFDatabase dbContext;
                dbContext = new NamesEFDatabase();
                // With lazy loading off, entities read through this context fetch no related data
                // on access; only the projected scalar columns below are read.
                dbContext.Configuration.LazyLoadingEnabled = false;

                // q collects the search filters. q2 is a second, unfiltered query on the same
                // table, kept for the pinned Name_ID record below.
                var q = from s in dbContext.Names select s;
                var q2 = from s in dbContext.Names select s;

                bool blnGlobal = false;

                // Any non-null GlobalSearchString, even an empty one, switches to global mode and
                // the per-field filters below are then ignored.
                if (SearchValues.GlobalSearchString != null)
                {
                    blnGlobal = true;
                    // Case-insensitive substring match against either name column. Both sides are
                    // upper-cased and the search text is trimmed, so " smi " matches a Lastname of
                    // "Smith" or a Firstname of "SMITHY".
                    q = q.Where(c => c.Lastname.ToUpper().Contains(SearchValues.GlobalSearchString.ToUpper().Trim()) || c.Firstname.ToUpper().Contains(SearchValues.GlobalSearchString.ToUpper().Trim()));
                }

                if (!blnGlobal)
                {
                    // Each non-null field adds its own Where, so the field filters combine with
                    // AND. For example, a Lastname and a Firstname given together must both match
                    // the same row.
                    if (SearchValues.Lastname != null)
                    {
                        q = q.Where(c => c.Lastname.ToUpper().Contains(SearchValues.Lastname.ToUpper().Trim()));
                    }
                    if (SearchValues.Firstname != null)
                    {
                        q = q.Where(c => c.Firstname.ToUpper().Contains(SearchValues.Firstname.ToUpper().Trim()));
                    }
                    if (SearchValues.Date_of_Birth_Str != null)
                    {
                        // Convert.ToDateTime throws FormatException on unparseable text. The catch
                        // block then turns that into an empty result with returnStatus false.
                        DateTime dateResult = Convert.ToDateTime(SearchValues.Date_of_Birth_Str);
                        // The date acts as an inclusive lower bound: a search value of 1990-01-01
                        // keeps rows born on or after that day.
                        q = q.Where(c => c.Date_of_Birth >= dateResult);
                    }
                    if (SearchValues.Update_Date_Str != null)
                    {
                        DateTime dateResult = Convert.ToDateTime(SearchValues.Update_Date_Str);
                        q = q.Where(c => c.Update_Date >= dateResult);
                    }
                }


                // Projects only the five listed columns, which both the count and the paged result
                // are read from.
                var p = q.Select(c => new
                { c.Name_ID, c.Firstname, c.Lastname, c.Date_of_Birth, c.Update_Date }
                );


                // Count runs a query now and counts the filtered rows only, before paging and
                // without the pinned record.
                int iTotalRecords = p.Count();
                var p2 = q.Select(c => new
                { c.Name_ID, c.Firstname, c.Lastname, c.Date_of_Birth, c.Update_Date }
                );

                // A non-zero Name_ID pins that record into the page. The lookup goes through the
                // unfiltered q2, so the record is included even if it fails the search filters.
                if (SearchValues.Name_ID != 0L)
                {
                    q2 = q2.Where(c => c.Name_ID == SearchValues.Name_ID);
                    p2 = q2.Select(c => new
                    { c.Name_ID, c.Firstname, c.Lastname, c.Date_of_Birth, c.Update_Date }
                );

                }

                // Maps the grid's column keys to property names for Dynamic LINQ. Any other key,
                // including null, falls through to Lastname.
                if (sortBy == "FirstCol")
                {
                    // The direction text is appended after a space, giving for example "Name_ID
                    // DESC". An empty direction leaves the default ascending order.
                    p = p.OrderBy("Name_ID " + sortAscendingDescending);
                }
                else if (sortBy == "SecondCol")
                {
                    p = p.OrderBy("Lastname " + sortAscendingDescending);
                }
                else if (sortBy == "ThirdCol")
                {
                    p = p.OrderBy("Firstname " + sortAscendingDescending);
                }
                else if (sortBy == "FourthCol")
                {
                    p = p.OrderBy("Date_of_Birth " + sortAscendingDescending);
                }
                else if (sortBy == "FifthCol")
                {
                    // FifthCol and SixthCol both sort by Update_Date.
                    p = p.OrderBy("Update_Date " + sortAscendingDescending);
                }
                else if (sortBy == "SixthCol")
                {
                    p = p.OrderBy("Update_Date " + sortAscendingDescending);
                }
                else
                {
                    p = p.OrderBy("Lastname " + sortAscendingDescending);
                }



                var k = p;
                // A pageSize of -1 returns the whole sorted result with no Skip or Take; the
                // export methods rely on this.
                if (pageSize == -1)
                {
                    k = p;
                }
                else
                {

                    if (SearchValues.Name_ID != 0L)
                    {
                        // Raises a zero count to 1 so the pinned record, which bypasses the
                        // filters, still yields one page.
                        if (iTotalRecords == 0)
                        {
                            iTotalRecords = 1;
                        }
                        // Unions the pinned record with the current page, so up to pageSize + 1
                        // rows come back. If the pinned record is already on the page, Union keeps
                        // only one copy.
                        k = p2.Union(p.Skip((Convert.ToInt32(currentPageNumber) - 1) * Convert.ToInt32(pageSize))
                                                .Take(Convert.ToInt32(pageSize)));

                    }
                    else
                    {
                        // Standard offset paging with a 1-based page number: page 3 with size 10
                        // skips 20 rows and takes rows 21 to 30. Convert.ToInt32 throws
                        // OverflowException if either value exceeds Int32.
                        k = p.Skip((Convert.ToInt32(currentPageNumber) - 1) * Convert.ToInt32(pageSize))
                                                .Take(Convert.ToInt32(pageSize));
                    }

                }



                if (sortBy == "FirstCol")
                {
                    p = p.OrderBy("Name_ID " + sortAscendingDescending);
                }
                else if (sortBy == "SecondCol")
                {
                    p = p.OrderBy("Lastname " + sortAscendingDescending);
                }
                else if (sortBy == "ThirdCol")
                {
                    p = p.OrderBy("Firstname " + sortAscendingDescending);
                }
                else if (sortBy == "FourthCol")
                {
                    p = p.OrderBy("Date_of_Birth " + sortAscendingDescending);
                }
                else if (sortBy == "FifthCol")
                {
                    p = p.OrderBy("Update_Date " + sortAscendingDescending);
                }
                else if (sortBy == "SixthCol")
                {
                    p = p.OrderBy("Update_Date " + sortAscendingDescending);
                }
                else
                {
                    p = p.OrderBy("Lastname " + sortAscendingDescending);
                }

                totalPages = 0;
                // Ceiling division done by hand. With 23 records and size 10, DivRem leaves
                // remainder 3, so totalPages = 23/10 + 1 = 3. With 20 records the remainder is 0,
                // so totalPages = 2.
                Math.DivRem(iTotalRecords, pageSize, out totalRows);
                if (totalRows > 0)
                    totalPages = Convert.ToInt64(iTotalRecords / pageSize) + 1;
                else
                    totalPages = Convert.ToInt64(iTotalRecords / pageSize);
                totalRows = 0;
                // totalRows ends up holding the filtered record count, adjusted to 1 when a pinned
                // record stood alone.
                totalRows = iTotalRecords;

                List<Names> NamesSearchListx = new List<Names>();
                Names NamesSearchx;
                // Enumerating k is what executes the paged query against the database.
                foreach (var item in k)
                {
                    NamesSearchx = new Names();
                    NamesSearchx.Name_ID = item.Name_ID;
                    NamesSearchx.Lastname = item.Lastname;
                    NamesSearchx.Firstname = item.Firstname;

                    // A null date from the database is replaced by the fixed fallback date, so
                    // Names always carries a DateTime value.
                    if (item.Date_of_Birth == null)
                    {
                        NamesSearchx.Date_of_Birth = Convert.ToDateTime("01/01/1858");
                    }
                    else
                    {
                        NamesSearchx.Date_of_Birth = Convert.ToDateTime(item.Date_of_Birth);
                    }

                    if (item.Update_Date == null)
                    {
                        NamesSearchx.Update_Date = Convert.ToDateTime("01/01/1858");
                    }
                    else
                    {
                        NamesSearchx.Update_Date = Convert.ToDateTime(item.Update_Date);
                    }

                    NamesSearchListx.Add(NamesSearchx);
                }

                returnErrorMessage = "";
                returnStatus = true;

                return NamesSearchListx;
            }
            catch (Exception ex)
            {
                // The catch block assigns every out parameter, because an exception can occur
                // before some of them were set.
                returnErrorMessage = ex.Message;
                returnStatus = false;
                totalPages = 0; totalRows = 0;

                List<Names> NamesSearchListx = new List<Names>();
                return NamesSearchListx;
            }
        }
        /// <summary>
        /// Reads one record by primary key into a Names object, filling both the DateTime fields
        /// and their formatted string forms. If no row has that key, it returns an empty Names with
        /// returnStatus still true and the "retrieved" message. Exceptions give an empty Names, an
        /// empty message list and returnStatus false.
        /// </summary>
        public Names GetNamesDetail(long PK_ID, out bool returnStatus, out string returnErrorMessage, out List<string> returnMessages)
        {

            try
            {
                NamesEFDatabase dbContext;
                dbContext = new NamesEFDatabase();
                dbContext.Configuration.LazyLoadingEnabled = false;

                var q = from s in dbContext.Names select s;
                // The key filter leaves at most one row, so the loop below runs once or not at
                // all.
                q = q.Where(c => c.Name_ID == PK_ID);
                var p = q.Select(c => new
                { c.Name_ID, c.Firstname, c.Lastname, c.Date_of_Birth, c.Update_Date }
                );

                // Success outputs are set before the query runs. A failure during enumeration is
                // handled by the catch block, which overwrites them.
                returnMessages = new List<string>();
                returnMessages.Add("Names Information Retrieved");
                returnStatus = true;
                returnErrorMessage = "done";

                Names item = new Names();

                string strDate = "";
                foreach (var itemIn in p)
                {
                    item.Name_ID = itemIn.Name_ID;
                    item.Lastname = itemIn.Lastname;
                    // strDate is the string form of the date from UtilitiesBLL.ConvertToString.
                    // The TryParse below checks it to decide whether the date gets a formatted
                    // string.
                    strDate = UtilitiesBLL.ConvertToString(itemIn.Date_of_Birth);

                    item.Firstname = itemIn.Firstname;
                    strDate = UtilitiesBLL.ConvertToString(itemIn.Date_of_Birth);

                    // A null date gets the fallback DateTime and an empty display string, so
                    // screens show a blank instead of the fallback value.
                    if (itemIn.Date_of_Birth == null)
                    {
                        item.Date_of_Birth = Convert.ToDateTime("01/01/1858");
                        item.Date_of_Birth_Str = "";
                    }
                    else
                    {
                        DateTime dtResultDate;
                        // Only when the converted text parses as a date are the DateTime and its
                        // UtilitiesBLL.FormatDate string set. Otherwise the display string is left
                        // empty.
                        if (DateTime.TryParse(strDate, out dtResultDate))
                        {
                            item.Date_of_Birth = Convert.ToDateTime(itemIn.Date_of_Birth);
                            item.Date_of_Birth_Str = UtilitiesBLL.FormatDate(item.Date_of_Birth);
                        }
                        else
                            item.Date_of_Birth_Str = "";
                    }

                    strDate = UtilitiesBLL.ConvertToString(itemIn.Update_Date);

                    if (itemIn.Update_Date == null)
                    {
                        item.Update_Date = Convert.ToDateTime("01/01/1858");
                        item.Update_Date_Str = "";
                    }
                    else
                    {
                        DateTime dtResultDate;
                        if (DateTime.TryParse(strDate, out dtResultDate))
                        {
                            item.Update_Date = Convert.ToDateTime(itemIn.Update_Date);
                            item.Update_Date_Str = UtilitiesBLL.FormatDate(item.Update_Date);
                        }
                        else
                            item.Update_Date_Str = "";
                    }

                }

                // With no matching row this is the freshly constructed Names with default values.
                return item;
            }

            catch (Exception ex)
            {
                returnMessages = new List<string>();
                returnStatus = false;
                returnErrorMessage = ex.Message;
                Names scriptInformation = new Names();
                return scriptInformation;
            }
        }
        /// <summary>
        /// Replaces null Lastname and Firstname with empty strings so that later string operations
        /// on them do not hit null. It works on the caller's object through ref and leaves the date
        /// fields untouched.
        /// </summary>
        public void FormatScriptData(ref Names scriptInformation, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                if (scriptInformation.Lastname == null)
                    scriptInformation.Lastname = "";
                if (scriptInformation.Firstname == null)
                    scriptInformation.Firstname = "";



                returnErrorMessage = "";
                returnStatus = true;
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
            }
        }
        /// <summary>
        /// Checks all rules and collects every failing message instead of stopping at the first.
        /// The return value says whether the data passed. returnStatus only says whether validation
        /// itself ran without an exception, so true status with a false result means invalid input.
        /// </summary>
        public bool ValidateScript(Names scriptInformation, out List<string> Messages, out bool returnStatus, out string returnErrorMessage)
        {

            try
            {
                bool blnFound = true;
                Messages = new List<string>();

                // A name made only of spaces counts as missing, because it is trimmed before the
                // length check.
                if (scriptInformation.Lastname == null || scriptInformation.Lastname.Trim().Length == 0)
                {
                    Messages.Add("Lastname is required");
                    blnFound = false;
                }
                if (scriptInformation.Firstname == null || scriptInformation.Firstname.Trim().Length == 0)
                {
                    Messages.Add("Firstname is required");
                    blnFound = false;
                }


                // The date strings are judged by UtilitiesBLL helpers. Validity and presence are
                // checked separately, so one bad date field can add one or both messages.
                if (UtilitiesBLL.IsValidDate(scriptInformation.Date_of_Birth_Str) == false)
                {
                    Messages.Add("Date_of_Birth is invalid");
                    blnFound = false;
                }
                if (UtilitiesBLL.IsDateSupplied(scriptInformation.Date_of_Birth_Str) == false)
                {
                    Messages.Add("Date_of_Birth is required.");
                    blnFound = false;
                }
                if (UtilitiesBLL.IsValidDate(scriptInformation.Update_Date_Str) == false)
                {
                    Messages.Add("Update_Date is invalid");
                    blnFound = false;
                }
                if (UtilitiesBLL.IsDateSupplied(scriptInformation.Update_Date_Str) == false)
                {
                    Messages.Add("Update_Date is required.");
                    blnFound = false;
                }

                // returnStatus is true whenever the checks completed, whatever blnFound is.
                returnStatus = true;
                returnErrorMessage = "";
                return blnFound;
            }
            catch (Exception ex)
            {
                Messages = new List<string>();
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// Reports whether another Names row already has the given Lastname. For example, vehicleID
        /// 7 with "Lee" looks for any row named Lee other than row 7, while vehicleID 0 or less
        /// counts every Lee. Any failure returns false with returnStatus false.
        /// </summary>
        public bool DuplicateVehicle(long vehicleID, string vehicleName, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT Name_ID FROM Names ");
                sb.Append(" WHERE Lastname = @Name ");
                // Rows are excluded by ID only for a positive ID. The @VEHICLE_ID parameter is
                // added under the same condition, so the SQL text and the parameter list stay in
                // step.
                if (vehicleID > 0)
                {
                    sb.Append(" AND Name_ID <> @VEHICLE_ID");
                }
                string sqlSelectString = sb.ToString();

                UtilitiesBLL utilitiesBLL = new UtilitiesBLL();
                System.Data.SqlClient.SqlConnection cnnNewConnection = utilitiesBLL.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);

                System.Data.SqlClient.SqlCommand cmdSqlQuery = new System.Data.SqlClient.SqlCommand();
                cmdSqlQuery.CommandType = System.Data.CommandType.Text;
                cmdSqlQuery.Connection = cnnNewConnection;
                cmdSqlQuery.CommandText = sqlSelectString;

                // The name goes in as a parameter, not concatenated into the SQL. Equality then
                // follows the database column's collation.
                System.Data.SqlClient.SqlParameter scQueryParameter1 = new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.VarChar);
                scQueryParameter1.Value = vehicleName;
                cmdSqlQuery.Parameters.Add(scQueryParameter1);

                System.Data.SqlClient.SqlParameter scQueryParameter2;
                if (vehicleID > 0)
                {
                    scQueryParameter2 = new System.Data.SqlClient.SqlParameter("@VEHICLE_ID", System.Data.SqlDbType.BigInt);
                    scQueryParameter2.Value = vehicleID;
                    cmdSqlQuery.Parameters.Add(scQueryParameter2);
                }

                Boolean blnDuplicate = false;
                System.Data.IDataReader reader = cmdSqlQuery.ExecuteReader();
                // One row read is enough to decide; the actual Name_ID values are not examined.
                if (reader.Read())
                {
                    blnDuplicate = true;
                }
                cnnNewConnection.Close();
                returnStatus = true;
                returnErrorMessage = "";
                return blnDuplicate;
            }
            catch (Exception ex)
            {
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// Normalises, validates and then inserts a new record, returning the same Names object
        /// with Name_ID set. On validation failure or an exception, Name_ID is set to -1 and
        /// returnMessages carries the reasons. returnPageNumber and returnRowNumber are always -1
        /// and -2.
        /// </summary>
        public Names AddNames(Names scriptInformation, out long returnPageNumber, out long returnRowNumber, out List<string> returnMessages, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();

                // Must run before ValidateScript so that null names are already empty strings when
                // they are trimmed.
                FormatScriptData(ref scriptInformation, out returnStatus, out returnErrorMessage);

                List<string> Messages;
                Boolean blnContinue = ValidateScript(scriptInformation, out Messages, out returnStatus, out returnErrorMessage);
                // This covers both invalid data and an exception inside ValidateScript, because
                // ValidateScript returns false in both cases.
                if (blnContinue == false)
                {
                    returnStatus = false;
                    returnMessages = Messages;
                    scriptInformation.Name_ID = -1;
                    return scriptInformation;
                }


                NamesEFDatabase dbContext;
                dbContext = new NamesEFDatabase();

                NamesEF namesEF = new NamesEF();

                namesEF.Lastname = scriptInformation.Lastname;
                namesEF.Firstname = scriptInformation.Firstname;
                namesEF.Date_of_Birth = scriptInformation.Date_of_Birth;
                namesEF.Update_Date = scriptInformation.Update_Date;

                // The entity is added to a new context and written by SaveChanges. A database
                // error there, such as a constraint violation, lands in the catch block.
                dbContext.Names.Add(namesEF);

                dbContext.SaveChanges();

                // After SaveChanges, Entity Framework has filled in the store-generated key on the
                // entity, and that key is copied back to the caller's object.
                scriptInformation.Name_ID = namesEF.Name_ID;

                Messages = new List<string>();
                Messages.Add("Names has been added.");
                returnStatus = true;
                returnErrorMessage = "";
                returnMessages = Messages;
                return scriptInformation;

            }

            catch (Exception ex)
            {
                List<string> Messages = new List<string>();
                Messages.Add(ex.Message);
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                returnErrorMessage = ex.Message;
                returnMessages = Messages;
                scriptInformation.Name_ID = -1;
                return scriptInformation;
            }

        }
        /// <summary>
        /// Normalises and validates, then overwrites the four editable columns of the row whose key
        /// is scriptInformation.Name_ID. Unlike AddNames, errors reach the caller only as entries
        /// in returnMessages, because there is no error-message out parameter.
        /// </summary>
        public Names UpdateNames(Names scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();
                string returnErrorMessage;



                FormatScriptData(ref scriptInformation, out returnStatus, out returnErrorMessage);

                List<string> Messages;
                bool blnContinue = ValidateScript(scriptInformation, out Messages, out returnStatus, out returnErrorMessage);
                // An exception inside ValidateScript shows as returnStatus false. Its message is
                // appended to the list so the caller sees why validation could not run.
                if (returnStatus == false)
                {
                    returnStatus = false;
                    Messages.Add(returnErrorMessage);
                    returnMessages = Messages;
                    return scriptInformation;
                }
                // Ordinary validation failures return the collected messages without touching the
                // database.
                if (blnContinue == false)
                {
                    returnStatus = false;
                    returnMessages = Messages;
                    return scriptInformation;
                }


                NamesEFDatabase dbContext;
                dbContext = new NamesEFDatabase();

                // Find loads the tracked entity by key and returns null if no row has that key.
                // The following assignment then throws, and the catch block reports the exception
                // message.
                NamesEF namesEF = dbContext.Names.Find(scriptInformation.Name_ID);

                namesEF.Lastname = scriptInformation.Lastname;
                namesEF.Firstname = scriptInformation.Firstname;
                namesEF.Date_of_Birth = scriptInformation.Date_of_Birth;
                namesEF.Update_Date = scriptInformation.Update_Date;

                // Only the changed properties of the tracked entity are written, in one
                // SaveChanges call.
                dbContext.SaveChanges();


                Messages = new List<string>();

                Messages.Add("Names has been updated.");
                returnStatus = true;
                returnErrorMessage = "";
                returnMessages = Messages;
                return scriptInformation;

            }

            catch (Exception ex)
            {
                // Page and row outputs are assigned again here because the exception may come
                // before the first assignment.
                List<string> Messages = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                Messages.Add(ex.Message);
                returnMessages = Messages;
                return scriptInformation;
            }

        }
        /// <summary>
        /// Deletes the row whose key is scriptInformation.Name_ID and returns the input object
        /// unchanged. A missing key makes Find return null and Remove throw, which is reported
        /// through returnMessages with returnStatus false.
        /// </summary>
        public Names DelNames(Names scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();



                NamesEFDatabase dbContext;
                dbContext = new NamesEFDatabase();

                NamesEF namesEF = dbContext.Names.Find(scriptInformation.Name_ID);

                dbContext.Names.Remove(namesEF);

                dbContext.SaveChanges();


                List<string> Messages = new List<string>();
                Messages.Add("Names has been deleted.");
                returnStatus = true;
                returnMessages = Messages;
                return scriptInformation;

            }

            catch (Exception ex)
            {
                List<string> Messages = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                Messages.Add(ex.Message);
                returnMessages = Messages;
                return scriptInformation;
            }

        }
        /// <summary>
        /// Bulk delete driven by two parallel arrays: PK_IDD holds keys and CheckBoxx holds the
        /// checkbox value at the same index. For example, keys [5, 8, 9] with values ["on", "",
        /// "on"] remove rows 5 and 9.
        /// </summary>
        public Names DelNamesALL(Names scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();


                string sqlDelString = sb.ToString();
                int ii = 0;



                NamesEFDatabase dbContext;
                dbContext = new NamesEFDatabase();

                // The foreach variable is not used; indexing goes through ii into both arrays. A
                // CheckBoxx shorter than PK_IDD throws IndexOutOfRangeException.
                foreach (long PK_ID in scriptInformation.PK_IDD)
                {
                    string strCheckBox = scriptInformation.CheckBoxx[ii];
                    // Only the exact string "on" marks a row, so case or other truthy text does
                    // not count.
                    if (strCheckBox == "on")
                    {
                        NamesEF namesEF = dbContext.Names.Find(scriptInformation.PK_IDD[ii]);

                        dbContext.Names.Remove(namesEF);

                        sqlDelString = "";
                        sb = new StringBuilder();
                    }
                    ii++;
                }

                // All removals are saved by a single SaveChanges. Entity Framework runs them in
                // one transaction, so an error leaves none of the rows deleted.
                dbContext.SaveChanges();
                List<string> Messages = new List<string>();
                Messages.Add("Names/s has been deleted.");
                returnStatus = true;
                returnMessages = Messages;
                return scriptInformation;

            }

            catch (Exception ex)
            {
                List<string> Messages = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                Messages.Add(ex.Message);
                returnMessages = Messages;
                return scriptInformation;
            }

        }
        /// <summary>
        /// Loads (Worker_ID, LastName) pairs from the WORKER table, ordered by last name, as
        /// RiskLevelID and RiskLevelName entries, typically for a drop-down. Errors give an empty
        /// list with returnStatus false.
        /// </summary>
        public List<NamesRiskLevelList> GetRiskLevels(out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT Worker_ID, LastName FROM WORKER ORDER BY LastName");
                string sqlSelectString = sb.ToString();

                UtilitiesBLL utilitiesBLL = new UtilitiesBLL();
                System.Data.SqlClient.SqlConnection cnnNewConnection = utilitiesBLL.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);

                System.Data.SqlClient.SqlCommand cmdSqlQuery = new System.Data.SqlClient.SqlCommand();
                cmdSqlQuery.CommandType = System.Data.CommandType.Text;
                cmdSqlQuery.Connection = cnnNewConnection;
                cmdSqlQuery.CommandText = sqlSelectString;

                List<NamesRiskLevelList> RiskLevelLists = new List<NamesRiskLevelList>();
                NamesRiskLevelList RiskLevelList;

                System.Data.SqlClient.SqlDataReader myReader = cmdSqlQuery.ExecuteReader();
                while (myReader.Read())
                {
                    RiskLevelList = new NamesRiskLevelList();

                    // Convert.ToString of a database null gives an empty name. A null Worker_ID
                    // would make Convert.ToInt64 throw and end in the catch block.
                    RiskLevelList.RiskLevelID = System.Convert.ToInt64(myReader["Worker_ID"]);
                    RiskLevelList.RiskLevelName = System.Convert.ToString(myReader["LastName"]);

                    RiskLevelLists.Add(RiskLevelList);
                }
                cnnNewConnection.Close();
                returnStatus = true;
                returnErrorMessage = "";
                return RiskLevelLists;
            }
            catch (Exception ex)
            {
                List<NamesRiskLevelList> RiskLevelLists = new List<NamesRiskLevelList>();
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return RiskLevelLists;
            }

        }
        /// <summary>
        /// Imports an .xls workbook at pathin by delegating to ReadxlsSheetPOI. The import result
        /// is passed through the out parameters, and the return value is "OK" unless an exception
        /// escapes the reader.
        /// </summary>
        public string UploadXLS(string pathin, string mimetype, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                //====================================
                // NPOI  Code
                //====================================

                bool blnStat = true;
                string strMsg = "";
                ReadxlsSheetPOI(pathin, mimetype, out blnStat, out strMsg);
                returnErrorMessage = strMsg;
                returnStatus = blnStat;
                // "OK" is returned even when the reader reported failure, so callers must look at
                // returnStatus, not the return string.
                return "OK";
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
                return returnErrorMessage;
            }

        }

        /// <summary>
        /// Reads every sheet of an .xls workbook with NPOI into a 20-column DataTable named "A" to
        /// "T". Then, row by row, it sends the first four columns (last name, first name, and two
        /// dates) to InsertScriptPOI. It stops at the first failed insert; rows inserted before
        /// that stay saved, because each insert commits by itself.
        /// </summary>
        private void ReadxlsSheetPOI(string pathin, string mimetype, out bool returnStatus, out string returnErrorMessage)
        {


            //======================================
            // POI Code
            //======================================

            string strCol1 = "";
            string strCol2 = "";
            string strCol3 = "";
            string strCol4 = "";
            bool blnStatus = true;
            string strErr = "";

            try
            {
                int iCol1 = 0;
                int iCols = 1;

                DataTable dataTable;
                NPOI.HSSF.UserModel.HSSFWorkbook workbook;

                // The stream is closed as soon as the workbook is loaded into memory. HSSFWorkbook
                // reads only the older binary .xls format, so other files throw and come back as a
                // failure.
                using (FileStream stream = new FileStream(pathin, FileMode.Open, FileAccess.Read))
                {
                    workbook = new NPOI.HSSF.UserModel.HSSFWorkbook(stream);
                }


                // Built once per workbook and used to compute formula cells to values.
                NPOI.SS.UserModel.IFormulaEvaluator evaluator = new NPOI.HSSF.UserModel.HSSFFormulaEvaluator(workbook);

                NPOI.SS.UserModel.IDataFormat dfs = workbook.CreateDataFormat();


                dataTable = new DataTable();
                int NumberSheets = workbook.NumberOfSheets;

                string strSheetName = "";

                //==================
                // Load All Worksheets
                //==================
                for (int iiSheet = 0; iiSheet < NumberSheets; iiSheet++)
                {



                    NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(iiSheet);
                    strSheetName = sheet.SheetName;



                    System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
                    // A fresh table per sheet means rows from one sheet are never mixed with the
                    // next.
                    dataTable = new DataTable();

                    int iCols2 = 20;
                    // Convert.ToChar(65 + n) gives "A" for n = 0 through "T" for n = 19, so
                    // columns match Excel's letters.
                    for (iCols = 0; iCols < iCols2; iCols++)
                    {
                        dataTable.Columns.Add(Convert.ToChar(65 + iCols).ToString());


                    }
                    DataSet ds = new DataSet();

                    int rowCtr = 0;

                    // The row enumerator yields only rows that physically exist in the sheet, so
                    // fully empty rows are not visited.
                    while (rows.MoveNext())
                    {
                        NPOI.HSSF.UserModel.HSSFRow rowx = (NPOI.HSSF.UserModel.HSSFRow)rows.Current;
                        DataRow dataRow = dataTable.NewRow();

                        // LastCellNum is one past the last used cell index. Cells at index 20 or
                        // beyond are dropped, and trailing cells that are not read stay DBNull.
                        for (int iCell = 0; iCell < rowx.LastCellNum && iCell < iCols2; iCell++)
                        {
                            NPOI.SS.UserModel.ICell cell = rowx.GetCell(iCell);
                            // Missing and blank cells both become an empty string.
                            if (cell == null)
                            {
                                dataRow[iCell] = "";

                            }
                            else
                            {

                                switch (cell.CellType)
                                {

                                    case NPOI.SS.UserModel.CellType.Blank:
                                        dataRow[iCell] = "";
                                        break;
                                    case NPOI.SS.UserModel.CellType.Boolean:
                                        dataRow[iCell] = cell.BooleanCellValue;
                                        break;
                                    case NPOI.SS.UserModel.CellType.Numeric:
                                        // Excel stores dates as numbers, so a date-formatted
                                        // numeric cell becomes a DateTime and any other number
                                        // becomes its text.
                                        if (NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(cell))
                                        {
                                            dataRow[iCell] = cell.DateCellValue;
                                        }
                                        else
                                        {
                                            dataRow[iCell] = cell.NumericCellValue.ToString();
                                        }
                                        break;

                                    case NPOI.SS.UserModel.CellType.String:
                                        dataRow[iCell] = cell.StringCellValue;
                                        break;

                                    // An error cell stores the raw error code value as read, not
                                    // any error text.
                                    case NPOI.SS.UserModel.CellType.Error:
                                        dataRow[iCell] = cell.ErrorCellValue;
                                        break;

                                    case NPOI.SS.UserModel.CellType.Formula:
                                        // EvaluateInCell replaces the formula in the in-memory
                                        // cell with its computed value, and the cell's text form
                                        // is stored.
                                        dataRow[iCell] = evaluator.EvaluateInCell(cell).ToString();
                                        break;

                                    default:
                                        // Any remaining cell type is stored as "=" followed by the
                                        // formula text.
                                        dataRow[iCell] = "=" + cell.CellFormula;
                                        break;

                                }
                            }


                        }

                        dataTable.Rows.Add(dataRow);
                        rowCtr++;
                    }


                    ds.Tables.Add(dataTable);


                    int iCtr;
                    // Each row is sent to the insert as is, from the sheet's first row on.
                    foreach (DataRow row1 in dataTable.Rows)
                    {
                        iCtr = 0;
                        iCol1 = 0;
                        foreach (var cellx in row1.ItemArray)
                        {

                            // Only positions 0 to 3 are used: Lastname, Firstname, Date_of_Birth
                            // and Update_Date in that order. The other sixteen columns are read
                            // but ignored.
                            if (iCtr == 0)
                            {
                                strCol1 = cellx.ToString();
                                

                            }
                            if (iCtr == 1)
                            {
                                strCol2 = cellx.ToString();
                       
                            }
                            if (iCtr == 2)
                            {
                                strCol3 = cellx.ToString();
                                // A value the helper rejects becomes the fallback date. A DBNull
                                // cell turns into "" through ToString, and the inner branch also
                                // maps "" to the fallback date, so the insert always gets a
                                // parseable date string.
                                if (!UtilitiesBLL.IsValidDate(strCol3))
                                {
                                    strCol3 = Convert.ToDateTime("01/01/1858").ToString();

                                }
                                else
                                {
                                    if (strCol3 != "")
                                    {
                                        strCol3 = Convert.ToDateTime(strCol3).ToString();
                                    }
                                    else
                                    {
                                        strCol3 = Convert.ToDateTime("01/01/1858").ToString();


                                    }
                                }
                            }
                            if (iCtr == 3)
                            {
                                strCol4 = cellx.ToString();
                                if (!UtilitiesBLL.IsValidDate(strCol4))
                                {
                                    strCol4 = Convert.ToDateTime("01/01/1858").ToString();

                                }
                                else
                                {
                                    if (strCol4 != "")
                                    {
                                        strCol4 = Convert.ToDateTime(strCol4).ToString();
                                    }
                                    else
                                    {
                                        strCol4 = Convert.ToDateTime("01/01/1858").ToString();


                                    }
                                }
                            }

                            iCtr++;
                        
                        iCol1++;
                        if (iCol1 > iCols2)
                        {
                            break;
                        }

                    }

                        // Called once per row after the column loop, with the four strings built
                        // for this row.
                        InsertScriptPOI(strCol1, strCol2, strCol3, strCol4, out blnStatus, out strErr);

                        // The first failing insert stops this sheet's loop, and the check after it
                        // stops the sheet loop, so its message becomes the import result.
                        if (blnStatus == false)
                        {
                            blnStatus = false;
                            break;
                        }

                    }   // each row in 1 database table
                    if (blnStatus == false)
                    {
                        break;
                    }


                }

                // If every row succeeded this reports true with an empty message. Otherwise it
                // carries the first insert's error.
                returnStatus = blnStatus;
                returnErrorMessage = strErr;
                return;
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
                return;
            }

        }

        //========================================
        // Insert Record read by POI
        //========================================
        private void InsertScriptPOI(string col1, string col2, string col3, string col4, out bool returnStatus, out string returnErrorMessage)
        {
            // Inserts one spreadsheet row through Entity Framework, mapping col1 to Lastname and
            // col2 to Firstname. A date string that does not parse is stored as null instead of
            // failing the row. Each call creates its own context and commits at once.
            try
            {
                StringBuilder sb = new StringBuilder();

                List<string> Messages;



                NamesEFDatabase dbContext;
                dbContext = new NamesEFDatabase();

                NamesEF namesEF = new NamesEF();

                namesEF.Lastname = col1;
                namesEF.Firstname = col2;

                DateTime dtResultDate;
                // TryParse only decides whether a value is present; the stored value comes from a
                // second Convert.ToDateTime call on the same text.
                if (DateTime.TryParse(col3, out dtResultDate))
                    namesEF.Date_of_Birth = Convert.ToDateTime(col3);
                else
                    namesEF.Date_of_Birth = null;

                if (DateTime.TryParse(col4, out dtResultDate))
                    namesEF.Update_Date = Convert.ToDateTime(col4);
                else
                    namesEF.Update_Date = null;

                dbContext.Names.Add(namesEF);

                // Saving per row means a later failure does not undo rows already written.
                dbContext.SaveChanges();



                Messages = new List<string>();
                Messages.Add("Names has been added.");
                returnStatus = true;
                returnErrorMessage = "";


                return;

            }
            catch (Exception ex)
            {
                List<string> Messages = new List<string>();
                Messages.Add(ex.Message);
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return;
            }

        }

        /// <summary>
        /// Inserts one spreadsheet row with a parameterised SqlClient INSERT instead of Entity
        /// Framework. The two date strings go into DateTime-typed parameters, so the provider
        /// converts them when the command runs, and text it cannot convert raises an error that
        /// lands in the catch block.
        /// </summary>
        private void InsertScriptPOIADO(string col1, string col2, string col3, string col4, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                UtilitiesBLL utilitiesBLL = new UtilitiesBLL();
                // The connection comes from UtilitiesBLL, and its status outputs are overwritten
                // at the end of this method.
                System.Data.SqlClient.SqlConnection cnnNewConnection = utilitiesBLL.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);

                sb.Append("INSERT INTO Names ( ");
                sb.Append(" Lastname, Firstname, ");
                sb.Append(" Date_of_Birth, Update_Date) VALUES (");
                sb.Append(" @Colum1, @Colum2, ");
                sb.Append(" @Colum3, @Colum4)");
                string sqlInsStr = sb.ToString();

                System.Data.SqlClient.SqlCommand cmdNames = new System.Data.SqlClient.SqlCommand();

                cmdNames.CommandType = System.Data.CommandType.Text;
                cmdNames.Connection = cnnNewConnection;
                cmdNames.CommandText = sqlInsStr;


                System.Data.SqlClient.SqlParameter scQueryParameter1 = new System.Data.SqlClient.SqlParameter("@Colum1", System.Data.SqlDbType.VarChar);
                scQueryParameter1.Value = col1;
                cmdNames.Parameters.Add(scQueryParameter1);

                System.Data.SqlClient.SqlParameter scQueryParameter2 = new System.Data.SqlClient.SqlParameter("@Colum2", System.Data.SqlDbType.VarChar);
                scQueryParameter2.Value = col2;
                cmdNames.Parameters.Add(scQueryParameter2);

                System.Data.SqlClient.SqlParameter scQueryParameter3 = new System.Data.SqlClient.SqlParameter("@Colum3", System.Data.SqlDbType.DateTime);
                scQueryParameter3.Value = col3;
                cmdNames.Parameters.Add(scQueryParameter3);

                System.Data.SqlClient.SqlParameter scQueryParameter4 = new System.Data.SqlClient.SqlParameter("@Colum4", System.Data.SqlDbType.DateTime);
                scQueryParameter4.Value = col4;
                cmdNames.Parameters.Add(scQueryParameter4);




                // Runs the insert as a single statement, then closes the connection on the success
                // path.
                cmdNames.ExecuteNonQuery();
                cnnNewConnection.Close();


                List<string> Messages = new List<string>();
                Messages.Add("Script has been added.");
                returnStatus = true;
                returnErrorMessage = "";


                return;

            }
            catch (Exception ex)
            {
                List<string> Messages = new List<string>();
                Messages.Add(ex.Message);
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return;
            }

        }

        /// <summary>
        /// Exports all rows matching the search, in the requested order, as an .xls file in a
        /// MemoryStream. A search failure returns an empty stream with the search's status and
        /// message. Other exceptions return an empty stream with returnStatus false.
        /// </summary>
        public System.IO.MemoryStream NamesSearchXLS(Names SearchValues,
              string sortBy, string sortAscendingDescending,
              out bool returnStatus, out string returnErrorMessage)
        {


            try
            {
                long totalpages = 0;

                long pageNumber = 1;

                // Page size -1 makes NamesSearch skip paging and return every matching row; page
                // number 1 is then irrelevant.
                long newpageSize = -1;

                System.IO.MemoryStream ms = new System.IO.MemoryStream();

                long recordTotal;
                List<Names> Lists = NamesSearch(SearchValues, pageNumber, newpageSize,
                 sortBy, sortAscendingDescending,
                 out recordTotal, out totalpages, out returnStatus, out returnErrorMessage);
                if (returnStatus == false)
                {
                    return ms;
                }


                DataTable dtShowUploadedFile;
                // Turns the Names list into a table with one column per public property. With no
                // matching rows CreateDataTable returns null, and that null is what is passed on.
                dtShowUploadedFile = CreateDataTable(Lists);


                var utilitiesBLL = new UtilitiesBLL();

                string[] arrColumns = new string[5] { "Name_ID", "Lastname"
                        , "Firstname", "Date_of_Birth", "Update_Date"};
                string[] arrHeaders = new string[5] { "Name_ID", "Lastname"
                        , "Firstname", "Date_of_Birth", "Update_Date" };


                // arrColumns picks the table columns to write and arrHeaders supplies their
                // heading text. The two arrays match here, so headings equal the property names.
                ms = utilitiesBLL.TableToXLSms(dtShowUploadedFile, arrColumns, arrHeaders, true, "c:/AP/NamesList.xls");

                returnErrorMessage = "";
                returnStatus = true;
                return ms;
            }
            catch (Exception ex)
            {

                returnErrorMessage = ex.Message;
                returnStatus = false;
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                return ms;
            }

        }

        /// <summary>
        /// Builds an HTML report of all matching rows for a PDF renderer: a heading table, then
        /// data rows in alternating colours. Before every linesPerPage rows after the first block,
        /// it inserts a "&lt;np /&gt;" marker and repeats the header. On error it returns an HTML
        /// notice holding the encoded exception message.
        /// </summary>
        public string NamesSearchPDF(Names SearchValues, long currentPageNumber, long pageSize,
                 string sortBy, string sortAscendingDescending,
                 out long totalRows, out long totalPages, out bool returnStatus, out string returnErrorMessage)
        {
            long total = -1;
            // linesPerPage keeps the caller's page size, because pageSize itself is overwritten
            // with -1 just below.
            long linesPerPage = pageSize;
            try
            {
                totalPages = 0; totalRows = 0;
                // With -1, NamesSearch returns every matching row and ignores currentPageNumber.
                pageSize = -1;

                string pHTML = "";
                string strDefault = "#D3DCE5";
                string sLogo = SearchValues.Logoimg;

                List<Names> Lists = NamesSearch(SearchValues, currentPageNumber, pageSize,
                    sortBy, sortAscendingDescending,
                    out totalRows, out totalPages, out returnStatus, out returnErrorMessage);
                if (!returnStatus)
                {
                    // Search failures are rethrown so the catch block renders them as the HTML
                    // error notice.
                    throw new Exception(returnErrorMessage);
                }

                DataTable dtShowUploadedFile;
                dtShowUploadedFile = CreateDataTable(Lists);

                string strHeaderCell = " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                string strHeaderCellCenter = " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";

                string strHeader = "";
                strHeader += "<TABLE border='0'>";
                strHeader += "<tr bgcolor='#DCEDEA' >";
                strHeader += "<td width='12%' align='left'> ";
                strHeader += strHeaderCell;
                strHeader += " Name_ID";
                strHeader += " </div> ";
                strHeader += "</td>";
                strHeader += "<td width='22%' align='left'> ";
                strHeader += strHeaderCell;
                strHeader += " Lastname";
                strHeader += " </div> ";
                strHeader += "</td>";
                strHeader += "<td width='22%' align='left'> ";
                strHeader += strHeaderCell;
                strHeader += " Firstname";
                strHeader += " </div> ";
                strHeader += "</td>";
                strHeader += "<td width='21%' align='center'> ";
                strHeader += strHeaderCellCenter;
                strHeader += " Date_of_Birth";
                strHeader += " </div> ";
                strHeader += "</td>";
                strHeader += "<td width='23%' align='center'> ";
                strHeader += strHeaderCellCenter;
                strHeader += " Update_Date";
                strHeader += " </div> ";
                strHeader += "</td>";
                strHeader += "</tr>";
                strHeader += "</table>";
                // The header leaves a second table open, and the data rows go into it. It is
                // closed at each page break and after the last row.
                strHeader += "<TABLE border='0'>";

                // totalRows is the search count. When it is zero a "No Data found." notice comes
                // first, and the empty header still follows.
                if (totalRows == 0)
                {
                    pHTML += " <div align='center' style='font-family: Arial; font-size: 12px; color: #0000FF; border: 1px solid #000000;'> ";
                    pHTML += " No Data found.";
                    pHTML += " </div> ";
                }
                pHTML += strHeader;

                string strCellLeft = " <div align='left' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
                string strCellCenter = " <div align='center' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";

                // CreateDataTable returns null for an empty list, so a null table counts as zero
                // rows.
                int rowCount = dtShowUploadedFile == null ? 0 : dtShowUploadedFile.Rows.Count;
                for (int recCtr = 0; recCtr < rowCount; recCtr++)
                {
                    // Even rows (0, 2, ...) get the darker shade and odd rows the lighter one.
                    if (recCtr % 2 == 0)
                    {
                        strDefault = "#D3DCE5";
                    }
                    else
                    {
                        strDefault = "#ebeff2";
                    }

                    DataRow dataRow = dtShowUploadedFile.Rows[recCtr];
                    Names item = new Names();
                    item.Name_ID = dataRow["Name_ID"] != DBNull.Value ? Convert.ToInt64(dataRow["Name_ID"]) : 0;
                    item.Lastname = dataRow["Lastname"] != DBNull.Value ? dataRow["Lastname"].ToString() : "";
                    item.Firstname = dataRow["Firstname"] != DBNull.Value ? dataRow["Firstname"].ToString() : "";
                    // A database null becomes DateTime.MinValue here, and the text shown for it
                    // depends on UtilitiesBLL.FormatDate.
                    if (dataRow["Date_of_Birth"] == DBNull.Value)
                    {
                        item.Date_of_Birth = DateTime.MinValue;
                    }
                    else
                    {
                        item.Date_of_Birth = Convert.ToDateTime(dataRow["Date_of_Birth"]);
                    }
                    if (dataRow["Update_Date"] == DBNull.Value)
                    {
                        item.Update_Date = DateTime.MinValue;
                    }
                    else
                    {
                        item.Update_Date = Convert.ToDateTime(dataRow["Update_Date"]);
                    }

                    // total starts at -1, so with linesPerPage 10 the first break comes before row
                    // 11 and rows 1 to 10 share the first header. After the reset to 0, the next
                    // break comes before row 21, so each later page also holds 10 rows.
                    total++;
                    if (total == linesPerPage)
                    {
                        pHTML += "</table>";
                        pHTML += "<np />";
                        pHTML += strHeader;
                        total = 0;
                    }

                    pHTML += "<tr bgcolor='" + strDefault + "' >";

                    pHTML += "<td width='12%' align='left'> ";
                    pHTML += strCellLeft;
                    pHTML += item.Name_ID;
                    pHTML += " </div> ";
                    pHTML += "</td>";

                    pHTML += "<td width='22%' align='left'> ";
                    pHTML += strCellLeft;
                    // Names are HTML-encoded so characters such as < or & in the data cannot break
                    // the report markup.
                    pHTML += System.Net.WebUtility.HtmlEncode(item.Lastname);
                    pHTML += " </div> ";
                    pHTML += "</td>";

                    pHTML += "<td width='22%' align='left'> ";
                    pHTML += strCellLeft;
                    pHTML += System.Net.WebUtility.HtmlEncode(item.Firstname);
                    pHTML += " </div> ";
                    pHTML += "</td>";

                    pHTML += "<td width='21%' align='center'> ";
                    pHTML += strCellCenter;
                    pHTML += UtilitiesBLL.FormatDate(item.Date_of_Birth);
                    pHTML += " </div> ";
                    pHTML += "</td>";

                    pHTML += "<td width='23%' align='center'> ";
                    pHTML += strCellCenter;
                    pHTML += UtilitiesBLL.FormatDate(item.Update_Date);
                    pHTML += " </div> ";
                    pHTML += "</td>";

                    pHTML += "</tr>";
                }
                pHTML += "</table>";
                returnErrorMessage = "";
                returnStatus = true;

                return pHTML;
            }
            catch (Exception ex)
            {
                // The error message is encoded before being placed in the notice for the same
                // reason.
                returnErrorMessage = ex.Message;
                returnStatus = false;
                totalPages = 0; totalRows = 0;

                string pHTML = "";
                pHTML += " <div align='center' style='font-family: Arial; font-size: 12px; color: #0000FF; border: 1px solid #000000;'> ";
                pHTML += " Error Found: " + System.Net.WebUtility.HtmlEncode(returnErrorMessage);
                pHTML += " </div> ";

                return pHTML;
            }
        }

        //==========================================
        //  Other
        //==========================================



        //===================
        //  Verify Numeric
        //===================
        private bool IsNumeric(object value)
        {
            // Reports whether Convert.ToInt64 accepts the value without throwing. Convert returns
            // 0 for null, so null counts as numeric, and text such as "12.5" throws and gives
            // false.
            bool blnResult = false;
            try
            {
                long lngAmount = Convert.ToInt64(value);
                blnResult = true;
            }
            catch
            {
                //Required Due to code return types
            }
            return blnResult;
        }
        //================
        //  Verify Double
        //================
        private bool IsDouble(object value)
        {
            bool blnResult = false;
            try
            {
                double dblVal = Convert.ToDouble(value);
                blnResult = true;
            }
            catch
            {
                //Required Due to code return types
            }
            return blnResult;
        }
        //==================
        //  Verify Decimal
        //=================
        private bool IsDecimal(object value)
        {
            // Same approach with Convert.ToDecimal: any conversion failure, including overflow,
            // gives false.
            bool blnResult = false;
            try
            {
                decimal dblVal = Convert.ToDecimal(value);
                blnResult = true;
            }
            catch
            {
                //Required Due to code return types
            }
            return blnResult;
        }
        /// <summary>
        /// Wraps a list in a DataSet holding one table with a column per public property, named and
        /// typed after the property. A null or empty list, or an element type with no public
        /// properties, gives null instead of an empty DataSet.
        /// </summary>
        public System.Data.DataSet CreateDataSet<T>(List<T> list)
        {
            if (list == null || list.Count == 0)
            {
                return null;
            }

            // The columns come from the runtime type of the first element, not from T.
            Type type = list[0].GetType();
            System.Reflection.PropertyInfo[] myPropertyInfo = type.GetProperties();
            if (myPropertyInfo.Length == 0)
            {
                return null;
            }
            DataSet dataSet = new DataSet();
            DataTable dtReturn = new DataTable();

            //创建属性的列
            DataColumn[] myColumn = new DataColumn[myPropertyInfo.Length];
            for (int i = 0; i < myPropertyInfo.Length; i++)
            {
                myColumn[i] = new DataColumn(
                    myPropertyInfo[i].Name, myPropertyInfo[i].PropertyType);
            }
            dtReturn.Columns.AddRange(myColumn);

            foreach (T t in list)
            {
                DataRow dr = dtReturn.NewRow();
                // Values are placed by position, so each element is expected to expose the same
                // properties in the same order as the first one.
                System.Reflection.PropertyInfo[] propertyInfo = t.GetType().GetProperties();
                for (int i = 0; i < propertyInfo.Length; i++)
                {
                    //赋值
                    dr[i] = propertyInfo[i].GetValue(t, null);
                }
                dtReturn.Rows.Add(dr);
            }
            dataSet.Tables.Add(dtReturn);
            // The DataSet holds exactly one table, built the same way as in CreateDataTable.
            return dataSet;
        }
        /// <summary>
        /// Builds the same single table as CreateDataSet and returns it without the wrapping
        /// DataSet. It returns null for a null or empty list, or when the element type has no
        /// public properties. NamesSearchXLS and NamesSearchPDF read the resulting columns by the
        /// Names property names.
        /// </summary>
        public System.Data.DataTable CreateDataTable<T>(List<T> list)
        {
            if (list == null || list.Count == 0)
            {
                return null;
            }

            // Column names and types follow the first element's public properties; for Names these
            // include Name_ID, Lastname, Firstname, Date_of_Birth and Update_Date.
            Type type = list[0].GetType();
            System.Reflection.PropertyInfo[] myPropertyInfo = type.GetProperties();
            if (myPropertyInfo.Length == 0)
            {
                return null;
            }
            // This DataSet is created but the table is never added to it, so the returned table
            // has no parent DataSet.
            DataSet dataSet = new DataSet();
            DataTable dtReturn = new DataTable();

            //创建属性的列
            DataColumn[] myColumn = new DataColumn[myPropertyInfo.Length];
            for (int i = 0; i < myPropertyInfo.Length; i++)
            {
                myColumn[i] = new DataColumn(
                    myPropertyInfo[i].Name, myPropertyInfo[i].PropertyType);
            }
            dtReturn.Columns.AddRange(myColumn);

            foreach (T t in list)
            {
                DataRow dr = dtReturn.NewRow();
                System.Reflection.PropertyInfo[] propertyInfo = t.GetType().GetProperties();
                for (int i = 0; i < propertyInfo.Length; i++)
                {
                    //赋值
                    dr[i] = propertyInfo[i].GetValue(t, null);
                }
                dtReturn.Rows.Add(dr);
            }

            // Row order matches the list order, so the sort applied by NamesSearch carries through
            // to the exports.
            return dtReturn;
        }
    }
}
