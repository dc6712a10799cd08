/*
 * Business logic for Client_Mngt records: a filtered, sorted and paged search, single-record
 * lookup, validation, and add, update and delete through an Entity Framework context, plus raw
 * SqlCommand queries for a duplicate check and a worker list. Add and Update run FormatScriptData
 * and then ValidateScript before anything is saved. An .xls upload reads every sheet with NPOI and
 * inserts one record per row through InsertScriptPOI. The XLS and HTML exports call
 * Client_MngtSearch with pageSize -1 to get all rows, then turn them into a DataTable with
 * CreateDataTable. Methods report failure through out returnStatus and message parameters instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Linq;
using System.Linq.Dynamic;
using System.Data.Entity;
using NPOI.HSSF.UserModel;
using appMODEL;

namespace appBLL
{
    /// <summary>
    /// Holds no fields, so each call builds its own Entity Framework context or SqlConnection and
    /// an instance carries no state between calls.
    /// </summary>
    public class Client_MngtBLL
    {
		#region "Client_MngtSearch"
		/// <summary>
		/// Returns one page of rows for the EOC_ID in SearchValues, along with totalRows and
		/// totalPages for the pager. A pageSize of -1 returns every matching row. The sort column
		/// comes from the sortBy token, and the direction string is appended verbatim to a Dynamic
		/// LINQ ordering. Any exception, including an unparsable date filter, yields an empty list,
		/// zero totals and returnStatus false.
		/// </summary>
		public List<Client_Mngt> Client_MngtSearch(Client_Mngt SearchValues, long currentPageNumber, long pageSize, string sortBy, string sortAscendingDescending, out long totalRows, out long totalPages, out bool returnStatus, out string returnErrorMessage)
        {
			try
			{
				totalPages = 0;
				totalRows = 0;
				// Navigation properties will not load on access; only scalar columns are read,
				// through the projections below.
				Client_MngtEFDatabase ctx = new Client_MngtEFDatabase();
				ctx.Configuration.LazyLoadingEnabled = false;
				
				// Base for both the count and the page: it is scoped to the caller's EOC_ID, and
				// every search filter below narrows it further.
				var Client_MngtQueryCount = ctx.Client_Mngt
					.Select(s => s)
					.Where(c => c.EOC_ID == SearchValues.EOC_ID)
					;
				// Unscoped query used only when a specific CM_ID is requested; there it is
				// filtered by CM_ID and EOC_ID alone, skipping the text and date filters.
				var Client_MngtQuery = ctx.Client_Mngt
		            .Select(s => s)
					;

				// SearchForRecord
				{
					// A filter applies only when its search value is non-null. An empty string
					// still passes this test, and Contains with an empty trimmed value matches
					// every row. Both sides are upper-cased, so "pt" matches "PT" and "RAPT".
					if (SearchValues.Discipline != null)
					{
						Client_MngtQueryCount = Client_MngtQueryCount.Where(c => c.Discipline.ToUpper().Contains(SearchValues.Discipline.ToUpper().Trim()));
					}					
					if (SearchValues.Client_Status != null)
					{
						Client_MngtQueryCount = Client_MngtQueryCount.Where(c => c.Client_Status.ToUpper().Contains(SearchValues.Client_Status.ToUpper().Trim()));
					}
					// Date filters are inclusive lower bounds that keep rows on or after the given
					// date. Convert.ToDateTime throws on an unparsable string, which ends in the
					// catch with an empty result.
					if (SearchValues.First_Date_of_Contact_Str != null)
					{
						DateTime dateResult = Convert.ToDateTime(SearchValues.First_Date_of_Contact_Str);
						Client_MngtQueryCount = Client_MngtQueryCount.Where(c => c.First_Date_of_Contact >= dateResult);
					}
					if (SearchValues.Discharge_Date_Str != null)
					{
						DateTime dateResult = Convert.ToDateTime(SearchValues.Discharge_Date_Str);
						Client_MngtQueryCount = Client_MngtQueryCount.Where(c => c.Discharge_Date >= dateResult);
					}
				}

                // The count runs against the fully filtered query before any paging, so totalRows
                // reflects all matches rather than the current page.
                var totalQuery = Client_MngtQueryCount
                    .Select(c => new
                    {
                        c.CM_ID,
                        c.Client_Status,
                        c.Discipline,
                        c.First_Date_of_Contact,
                        c.Discharge_Date
                    })
                    ;
                // Executes a COUNT in the database now; the other queries stay deferred until they
                // are enumerated.
                int totalResults = totalQuery.Count();

				// Default for the pinned-record result; it is replaced, and only used, when CM_ID
				// is non-zero.
				var Client_MngtQueryResult = Client_MngtQueryCount
                    .Select(c => new 
                    {
						c.CM_ID,
						c.Client_Status,
						c.Discipline,
						c.First_Date_of_Contact,
						c.Discharge_Date
		            })
					;
				// A non-zero CM_ID marks a record that must appear on the page even if the filters
				// or the page window would exclude it.
				if (SearchValues.CM_ID != 0)
				{
					Client_MngtQuery = Client_MngtQuery.Where(c => c.CM_ID == SearchValues.CM_ID && c.EOC_ID == SearchValues.EOC_ID);
						Client_MngtQueryResult = Client_MngtQuery
							.Select(c => new 
							{
								c.CM_ID,
								c.Client_Status,
								c.Discipline,
								c.First_Date_of_Contact,
								c.Discharge_Date
							})
							;
				}
               
				//Sorting
                if (sortBy == "FirstCol")
                {
                    // The sortBy tokens map to columns: FirstCol is CM_ID, SecondCol is
                    // Discipline, ThirdCol is Client_Status, FourthCol is First_Date_of_Contact,
                    // and FifthCol and SixthCol are both Discharge_Date. Any other token sorts by
                    // Discipline. Because the direction is concatenated, "DESC" gives "CM_ID
                    // DESC", and an empty string leaves the default ascending order.
                    totalQuery = totalQuery.OrderBy("CM_ID " + sortAscendingDescending);

                }
                else if (sortBy == "SecondCol")
                {
                    totalQuery = totalQuery.OrderBy("Discipline " + sortAscendingDescending);

                }
                else if (sortBy == "ThirdCol")
                {
                    totalQuery = totalQuery.OrderBy("Client_Status " + sortAscendingDescending);

                }
                else if (sortBy == "FourthCol")
                {
                    totalQuery = totalQuery.OrderBy("First_Date_of_Contact " + sortAscendingDescending);

                }
                else if (sortBy == "FifthCol")
                {
                    totalQuery = totalQuery.OrderBy("Discharge_Date " + sortAscendingDescending);

                }
                else if (sortBy == "SixthCol")
                {
                    totalQuery = totalQuery.OrderBy("Discharge_Date " + sortAscendingDescending);

                }
				else
                {
                    totalQuery = totalQuery.OrderBy("Discipline " + sortAscendingDescending);
                }

				var query = totalQuery;
				// A pageSize of -1 disables paging, which is how the XLS and PDF exports obtain
				// all rows.
				if (pageSize == -1)
                {
                    query = totalQuery;
                }
                else
                {
					// With a pinned CM_ID, the page is unioned with that record. Union drops the
					// duplicate when the record already falls on the page, so the result holds
					// either pageSize or pageSize plus one rows.
					if (SearchValues.CM_ID != 0)
					{
						// Raising a zero count to 1 lets a pinned record that matches no filter
						// still yield one row and one page.
						if (totalResults == 0)
						{
							totalResults = 1;
						}
						query = Client_MngtQueryResult.Union(totalQuery.Skip((Convert.ToInt32(currentPageNumber) - 1) * Convert.ToInt32(pageSize)).Take(Convert.ToInt32(pageSize)));
					}
					else
					{
						// Page window: page 3 with pageSize 10 skips 20 rows and takes the next
						// 10. currentPageNumber is 1-based, and Convert.ToInt32 throws for values
						// outside the int range.
						query = totalQuery.Skip((Convert.ToInt32(currentPageNumber) - 1) * Convert.ToInt32(pageSize)).Take(Convert.ToInt32(pageSize));
					}
                }

				//Sorting
                        if (sortBy == "FirstCol")
                        {
                            totalQuery = totalQuery.OrderBy("CM_ID " + sortAscendingDescending);

                        }
                        else if (sortBy == "SecondCol")
                        {
                            totalQuery = totalQuery.OrderBy("Discipline " + sortAscendingDescending);

                        }
                        else if (sortBy == "ThirdCol")
                        {
                            totalQuery = totalQuery.OrderBy("Client_Status " + sortAscendingDescending);

                        }
                        else if (sortBy == "FourthCol")
                        {
                            totalQuery = totalQuery.OrderBy("First_Date_of_Contact " + sortAscendingDescending);

                        }
                        else if (sortBy == "FifthCol")
                        {
                            totalQuery = totalQuery.OrderBy("Discharge_Date " + sortAscendingDescending);

                        }
                        else if (sortBy == "SixthCol")
                        {
                            totalQuery = totalQuery.OrderBy("Discharge_Date " + sortAscendingDescending);

                        }
						else
						{
                            totalQuery = totalQuery.OrderBy("Discipline " + sortAscendingDescending);
						}


				long remainder;
				totalPages = 0;
				// Ceiling division: 23 rows at pageSize 10 leave remainder 3, so totalPages is 2 +
				// 1 = 3, while 20 rows give exactly 2. A pageSize of 0 throws
				// DivideByZeroException and lands in the catch. With pageSize -1 the quotient is
				// the negated row count, for example -23 for 23 rows.
				Math.DivRem(totalResults, pageSize, out remainder);
				if (remainder > 0) totalPages = Convert.ToInt64(totalResults / pageSize) + 1;
				else
					totalPages = Convert.ToInt64(totalResults / pageSize);
				totalRows = totalResults;

				List<Client_Mngt> Client_MngtList = new List<Client_Mngt>();
				// Enumerating query sends the SELECT. Each projected row is copied into a new
				// Client_Mngt, and EOC_ID and the _Str fields are not filled here.
				foreach (var row in query)
				{
					Client_Mngt appClient_Mngt = new Client_Mngt();
					{
						appClient_Mngt.CM_ID = row.CM_ID;
						appClient_Mngt.Discipline = row.Discipline;
						appClient_Mngt.Client_Status = row.Client_Status;
						// A null database date becomes 01/01/1858 instead of null. Day and month
						// are both 01, so the parse does not depend on the culture's date order.
						if (!row.First_Date_of_Contact.HasValue)
						{
							appClient_Mngt.First_Date_of_Contact = Convert.ToDateTime("01/01/1858");
						}
						else
						{
							appClient_Mngt.First_Date_of_Contact = Convert.ToDateTime(row.First_Date_of_Contact);
						}
						if (!row.Discharge_Date.HasValue)
						{
							appClient_Mngt.Discharge_Date = Convert.ToDateTime("01/01/1858");
						}
						else
						{
							appClient_Mngt.Discharge_Date = Convert.ToDateTime(row.Discharge_Date);
						}
					}
					Client_MngtList.Add(appClient_Mngt);
				}
				returnErrorMessage = "";
				returnStatus = true;
				return Client_MngtList;
			}
			catch (Exception ex)
			{
                // Failure leaves the totals at zero and returns an empty list rather than null, so
                // callers can bind the result without a null check.
                returnErrorMessage = ex.Message;
                returnStatus = false;
                totalPages = 0;
                totalRows = 0;
                List<Client_Mngt> Client_MngtList = new List<Client_Mngt>();
                return Client_MngtList;
            }
        }
		#endregion "Client_MngtSearch"

        #region "GetClient_MngtDetail"
        /// <summary>
        /// Loads one record by CM_ID into a Client_Mngt, including EOC_ID and the formatted _Str
        /// date strings. When no row matches, it still reports success and returns a new
        /// Client_Mngt with nothing copied into it. A thrown exception gives an empty Client_Mngt,
        /// an empty message list and returnStatus false.
        /// </summary>
        public Client_Mngt GetClient_MngtDetail(long PK_ID, out bool returnStatus, out string returnErrorMessage, out List<string> returnMessages)
        {
            try
            {
                Client_MngtEFDatabase ctx = new Client_MngtEFDatabase();
                ctx.Configuration.LazyLoadingEnabled = false;
				
				var Client_MngtQuery = ctx.Client_Mngt
		            .Select(s => s)
					.Where(c => c.CM_ID == PK_ID)
					;

                var query = Client_MngtQuery
		            .Select(c => new 
                    {
						c.CM_ID,
						c.EOC_ID,
						c.Client_Status,
						c.Discipline,
						c.First_Date_of_Contact,
						c.Discharge_Date
		            })
					;

                // Status and messages are set before the query runs; if enumeration throws, the
                // catch overwrites them with failure values. On success, returnErrorMessage holds
                // "done" rather than an empty string.
                List<string> returnMessagesLoc = new List<string>();
                returnMessagesLoc.Add("Client_Mngt Information Retrieved");
                returnStatus = true;
                returnMessages = returnMessagesLoc;
                returnErrorMessage = "done";
                Client_Mngt appClient_Mngt = new Client_Mngt();
                string strConvDate="";
                // Enumeration executes the query, and each row overwrites the same object, so if
                // several rows matched the last one would win.
                foreach (var row in query)
                {
                    appClient_Mngt.CM_ID = row.CM_ID;
                    appClient_Mngt.EOC_ID = row.EOC_ID;
                    appClient_Mngt.Discipline = row.Discipline;
                    // strConvDate holds a text form of the nullable date from
                    // UtilitiesBLL.ConvertToString. The DateTime property and its formatted _Str
                    // copy are set only when that text parses back as a date.
                    strConvDate = UtilitiesBLL.ConvertToString(row.First_Date_of_Contact);
				    appClient_Mngt.Client_Status = row.Client_Status;
                    strConvDate = UtilitiesBLL.ConvertToString(row.First_Date_of_Contact);
						// A null date gets the 01/01/1858 placeholder plus an empty display
						// string, so the _Str field is blank rather than showing the placeholder.
						if (!row.First_Date_of_Contact.HasValue)
						{
							appClient_Mngt.First_Date_of_Contact  = Convert.ToDateTime("01/01/1858");
							appClient_Mngt.First_Date_of_Contact_Str= "";
						}
						else
						{
                            DateTime dateResult;
                            if (DateTime.TryParse(strConvDate, out dateResult))
                            {
                                appClient_Mngt.First_Date_of_Contact = Convert.ToDateTime(row.First_Date_of_Contact);
                                appClient_Mngt.First_Date_of_Contact_Str = UtilitiesBLL.FormatDate(appClient_Mngt.First_Date_of_Contact);
                            }
                            else
                            {
                                // When the text does not parse, only the string is cleared; the
                                // DateTime property keeps whatever the new object already held.
                                appClient_Mngt.First_Date_of_Contact_Str = "";
                            }
						}
                    // Discharge_Date goes through the same null, parse and format steps as
                    // First_Date_of_Contact.
                    strConvDate = UtilitiesBLL.ConvertToString(row.Discharge_Date);
						if (!row.Discharge_Date.HasValue)
						{
							appClient_Mngt.Discharge_Date  = Convert.ToDateTime("01/01/1858");
							appClient_Mngt.Discharge_Date_Str= "";
						}
						else
						{
                            DateTime dateResult;
                            if (DateTime.TryParse(strConvDate, out dateResult))
                            {
                                appClient_Mngt.Discharge_Date = Convert.ToDateTime(row.Discharge_Date);
                                appClient_Mngt.Discharge_Date_Str = UtilitiesBLL.FormatDate(appClient_Mngt.Discharge_Date);
                            }
                            else
                            {
                                appClient_Mngt.Discharge_Date_Str = "";
                            }
						}
                }
                return appClient_Mngt;
            }
            catch (Exception ex)
            {
                List<string> returnMessagesLoc = new List<string>();
                returnStatus = false;
                returnErrorMessage = ex.Message;
                returnMessages = returnMessagesLoc;
                Client_Mngt appClient_Mngt = new Client_Mngt();
                return appClient_Mngt;
            }
        }
        #endregion

        #region "FormatScriptData"
        /// <summary>
        /// Replaces null Discipline and Client_Status with empty strings on the caller's object.
        /// Add and Update run it before ValidateScript, which still rejects those empty strings as
        /// missing.
        /// </summary>
        public void FormatScriptData(ref Client_Mngt scriptInformation, out bool returnStatus, out string returnErrorMessage)
        {

            try
            {
			//Null Variables
				if (scriptInformation.Discipline == null) scriptInformation.Discipline = "";
				if (scriptInformation.Client_Status == null) scriptInformation.Client_Status = "";
                returnErrorMessage = "";
                returnStatus = true;
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
            }
        }
        #endregion

        #region "ValidateScript"
        /// <summary>
        /// Checks every rule and collects all failures rather than stopping at the first, so one
        /// record can produce up to six messages. The return value is pass or fail. returnStatus is
        /// true whenever the checks ran and false only when one threw; in that case the method
        /// returns false with an empty message list.
        /// </summary>
        public bool ValidateScript(Client_Mngt scriptInformation, out List<string> Messages, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                bool returnValidated = true;
                List<string> messages = new List<string>();
			//Alphanumeric Fields
			if (scriptInformation.Discipline == null || scriptInformation.Discipline.Trim().Length == 0) { messages.Add("Discipline is required"); returnValidated = false; }
			if (scriptInformation.Client_Status == null || scriptInformation.Client_Status.Trim().Length == 0) { messages.Add("Client_Status is required"); returnValidated = false; }
			//Date Fields
				if (!UtilitiesBLL.IsValidDate(scriptInformation.First_Date_of_Contact_Str)) { messages.Add("First_Date_of_Contact is invalid"); returnValidated = false; }
				if (!UtilitiesBLL.IsDateSupplied(scriptInformation.First_Date_of_Contact_Str)) { messages.Add("First_Date_of_Contact is required."); returnValidated = false; }
				if (!UtilitiesBLL.IsValidDate(scriptInformation.Discharge_Date_Str)) { messages.Add("Discharge_Date is invalid"); returnValidated = false; }
				if (!UtilitiesBLL.IsDateSupplied(scriptInformation.Discharge_Date_Str)) { messages.Add("Discharge_Date is required."); returnValidated = false; }
                //Return Values
                Messages = messages;
                returnStatus = true;
                returnErrorMessage = "";
                return returnValidated;
            }
            catch (Exception ex)
            {
                List<string> messages = new List<string>();
                Messages = messages;
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return false;
            }
        }
        #endregion "ValidateScript"

        #region "DuplicateVehicle"
        /// <summary>
        /// Reports whether a Client_Mngt row already has a Discipline equal to vehicleName, using a
        /// parameterized SQL query. A positive vehicleID excludes that row, so a record being
        /// edited does not count as its own duplicate; 0 or less checks every row. False is also
        /// returned on failure, so callers must read returnStatus before treating false as "no
        /// duplicate".
        /// </summary>
        public Boolean DuplicateVehicle(long vehicleID, string vehicleName, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                sb.Append("SELECT CM_ID FROM Client_Mngt ");
                sb.Append(" WHERE Discipline = @Name ");
                if (vehicleID > 0)
                {
                    sb.Append(" AND CM_ID <> @VEHICLE_ID");
                }

                string sqlSelectString = sb.ToString();

                UtilitiesBLL utilities = new UtilitiesBLL();
                // CreateConnectionRMSPROD also writes returnStatus and returnErrorMessage; both
                // are overwritten before the method returns.
                SqlConnection cnnNewConnection = utilities.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);

                SqlCommand cmdSqlQuery = new SqlCommand();

                cmdSqlQuery.CommandType = CommandType.Text;
                cmdSqlQuery.Connection = cnnNewConnection;
                cmdSqlQuery.CommandText = sqlSelectString;

                // Values are passed as parameters rather than concatenated, and @VEHICLE_ID is
                // added only when the SQL text contains it.
                SqlParameter parameterVEHICLE_Name = new SqlParameter("@Name", SqlDbType.VarChar);
                parameterVEHICLE_Name.Value = vehicleName;
                cmdSqlQuery.Parameters.Add(parameterVEHICLE_Name);
                if (vehicleID > 0)
                {
                    SqlParameter parameterVEHICLE_ID = new SqlParameter("@VEHICLE_ID", SqlDbType.BigInt);
                    parameterVEHICLE_ID.Value = vehicleID;
                    cmdSqlQuery.Parameters.Add(parameterVEHICLE_ID);
                }

                Boolean output = false;

                IDataReader reader = cmdSqlQuery.ExecuteReader();

                // Only the existence of a first row matters; its CM_ID is never read.
                if (reader.Read())
                {
                    output = true;
                }
                cnnNewConnection.Close();

                returnStatus = true;
                returnErrorMessage = "";
                return output;
            }
            catch (Exception ex)
            {
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return false;
            }
        }
        #endregion "DuplicateVehicle"

        #region "AddClient_Mngt"
        /// <summary>
        /// Normalizes, validates and inserts a new record through Entity Framework. It returns the
        /// same object, with CM_ID set to the new key, or -1 when validation or saving failed.
        /// returnPageNumber and returnRowNumber are -1 and -2 on every path.
        /// </summary>
        public Client_Mngt AddClient_Mngt(Client_Mngt scriptInformation, out long returnPageNumber, out long returnRowNumber, out List<string> returnMessages, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();
                // ValidateScript then overwrites returnStatus and returnErrorMessage from this
                // call, so only the validation outcome survives.
                FormatScriptData(ref scriptInformation, out returnStatus, out returnErrorMessage);
                bool validated =  ValidateScript(scriptInformation, out returnMessages, out returnStatus, out returnErrorMessage);
                // On failure, returnMessages holds the validation messages and nothing is written
                // to the database.
                if (!validated)
                {
                    returnStatus = false;
                    scriptInformation.CM_ID = -1;
                    return scriptInformation;
                }
                Client_MngtEFDatabase ctx = new Client_MngtEFDatabase();
                Client_MngtEF client_MngtEF = new Client_MngtEF();
				client_MngtEF.Discipline = scriptInformation.Discipline;
				client_MngtEF.Client_Status = scriptInformation.Client_Status;
				// Stored dates come from the DateTime properties, while validation checked the
				// _Str strings, so callers must set both to matching values.
				client_MngtEF.First_Date_of_Contact = scriptInformation.First_Date_of_Contact;
				client_MngtEF.Discharge_Date = scriptInformation.Discharge_Date;
				client_MngtEF.EOC_ID = scriptInformation.EOC_ID;

                ctx.Client_Mngt.Add(client_MngtEF);
                // SaveChanges issues the INSERT; afterwards the entity carries the CM_ID set by
                // the save, which is copied back to the caller's object.
                ctx.SaveChanges();

                scriptInformation.CM_ID = client_MngtEF.CM_ID;

                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add("Client_Mngt has been added.");
                returnStatus = true;
                returnErrorMessage = "";
                returnMessages = returnMessagesToAdd;
                return scriptInformation;
            }
            catch (Exception ex)
            {
                // The exception message goes into both returnMessages and returnErrorMessage, and
                // CM_ID is set to -1, as on validation failure.
                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add(ex.Message);
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                returnErrorMessage = ex.Message;
                returnMessages = returnMessagesToAdd;
                scriptInformation.CM_ID = -1;


                return scriptInformation;
            }



        }
        #endregion "AddClient_Mngt"

        #region "UpdateClient_Mngt"
        /// <summary>
        /// Runs the same normalize-and-validate steps as AddClient_Mngt, then loads the existing
        /// row by CM_ID and overwrites Discipline, Client_Status and both dates; EOC_ID is left
        /// unchanged. It has no out error message: failures appear as an entry in returnMessages,
        /// with returnStatus false.
        /// </summary>
        public Client_Mngt UpdateClient_Mngt(Client_Mngt scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();
                string returnErrorMessage;
                FormatScriptData(ref scriptInformation, out returnStatus, out returnErrorMessage);
                bool validated = ValidateScript(scriptInformation, out returnMessages, out returnStatus, out returnErrorMessage);
                // returnStatus false here means ValidateScript threw, not that the data failed;
                // its error message is appended to the otherwise empty message list.
                if (!returnStatus)
                {
                    returnStatus = false;
                    returnMessages.Add(returnErrorMessage);
                    return scriptInformation;
                }
                if (!validated)
                {
                    returnStatus = false;
                    return scriptInformation;
                }
                Client_MngtEFDatabase ctx = new Client_MngtEFDatabase();

                // Find returns a tracked entity, so changing its properties is enough for
                // SaveChanges to issue an UPDATE. If no row has this CM_ID, Find yields null, the
                // next assignment throws, and the catch reports it.
                Client_MngtEF client_MngtEF = ctx.Client_Mngt.Find(scriptInformation.CM_ID);
				client_MngtEF.Discipline = scriptInformation.Discipline;
				client_MngtEF.Client_Status = scriptInformation.Client_Status;
				client_MngtEF.First_Date_of_Contact = scriptInformation.First_Date_of_Contact;
				client_MngtEF.Discharge_Date = scriptInformation.Discharge_Date;

                ctx.SaveChanges();

                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add("Client_Mngt has been updated.");
                returnStatus = true;
				returnErrorMessage = "";
                returnMessages = returnMessagesToAdd;
                return scriptInformation;
            }
            catch (Exception ex)
            {
                List<string> returnMessagesToAdd = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;

                returnStatus = false;
                returnMessagesToAdd.Add(ex.Message);
                returnMessages = returnMessagesToAdd;
                return scriptInformation;
            }



        }
        #endregion "UpdateClient_Mngt"

        #region "DelClient_Mngt"
        /// <summary>
        /// Deletes the row whose key equals scriptInformation.CM_ID. Only CM_ID is read from the
        /// argument, which is returned unchanged. A key with no row ends in the catch, because
        /// Remove then receives null from Find.
        /// </summary>
        public Client_Mngt DelClient_Mngt(Client_Mngt scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();

                Client_MngtEFDatabase ctx = new Client_MngtEFDatabase();

                Client_MngtEF client_MngtEF = ctx.Client_Mngt.Find(scriptInformation.CM_ID);
                ctx.Client_Mngt.Remove(client_MngtEF);
                ctx.SaveChanges();

                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add("Client_Mngt has been deleted.");
                returnStatus = true;
                returnMessages = returnMessagesToAdd;
                return scriptInformation;
            }
            catch (Exception ex)
            {
                List<string> returnMessagesToAdd = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;

                returnStatus = false;
                returnMessagesToAdd.Add(ex.Message);
                returnMessages = returnMessagesToAdd;

                return scriptInformation;
            }



        }
        #endregion "DelClient_Mngt"

        #region "DelClient_MngtALL"
        /// <summary>
        /// Bulk delete driven by two parallel arrays: PK_IDD holds the keys and CheckBoxx holds the
        /// matching checkbox values, with index i of each describing the same row. Only entries
        /// whose checkbox text is exactly "on" are removed; for example, keys {5, 8} with boxes
        /// {"on", ""} delete only key 5.
        /// </summary>
        public Client_Mngt DelClient_MngtALL(Client_Mngt scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();

                string sqlDelString = sb.ToString();

                int i = 0;
                Client_MngtEFDatabase ctx = new Client_MngtEFDatabase();
                // The key is read by index i, which keeps CheckBoxx and PK_IDD in step. If
                // CheckBoxx is shorter than PK_IDD, the index exception ends in the catch before
                // anything is saved.
                foreach (long PK_ID in scriptInformation.PK_IDD)
                {
                    string strCheckBox = scriptInformation.CheckBoxx[i];
                    if (strCheckBox == "on")
                    {

                        Client_MngtEF client_MngtEF = ctx.Client_Mngt.Find(scriptInformation.PK_IDD[i]);
                        ctx.Client_Mngt.Remove(client_MngtEF);
                        sqlDelString = "";
                        sb = new StringBuilder();
                    }
                    i++;
                }
                // All removals are sent in one SaveChanges, which Entity Framework runs in a
                // single transaction, so a failure on any row leaves every row in place.
                ctx.SaveChanges();

                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add("Client_Mngt/s has been deleted.");
                returnStatus = true;
                returnMessages = returnMessagesToAdd;
                return scriptInformation;
            }
            catch (Exception ex)
            {
                List<string> returnMessagesToAdd = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;

                returnStatus = false;
                returnMessagesToAdd.Add(ex.Message);
                returnMessages = returnMessagesToAdd;

                return scriptInformation;
            }

        }
        #endregion "DelClient_MngtALL"

        #region "GetRiskLevels"
        /// <summary>
        /// Fills Client_MngtRiskLevelList items from the WORKER table, ordered by LastName:
        /// Worker_ID goes to RiskLevelID and LastName to RiskLevelName. Any failure returns an
        /// empty list with returnStatus false.
        /// </summary>
        public List<Client_MngtRiskLevelList> GetRiskLevels(out bool returnStatus, out string returnErrorMessage)
        {

            try
            {
                StringBuilder script = new StringBuilder();
                string cmdText = "";
                script.Append("SELECT Worker_ID, LastName FROM WORKER ORDER BY LastName");
                cmdText = script.ToString();
                UtilitiesBLL utilities = new UtilitiesBLL();
                SqlConnection cnnNewConnection = utilities.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);
                SqlCommand cmdScript = new SqlCommand();
                cmdScript.CommandType = CommandType.Text;
                cmdScript.Connection = cnnNewConnection;
                cmdScript.CommandText = cmdText;
                List<Client_MngtRiskLevelList> riskLevels = new List<Client_MngtRiskLevelList>();
                IDataReader resultsScript = cmdScript.ExecuteReader();
                while (resultsScript.Read())
                {
                    Client_MngtRiskLevelList riskLevel = new Client_MngtRiskLevelList();
                    // Convert.ToInt64 throws on a DBNull Worker_ID, while Convert.ToString turns a
                    // DBNull LastName into an empty string.
                    riskLevel.RiskLevelID = Convert.ToInt64(resultsScript["Worker_ID"]);
                    riskLevel.RiskLevelName = Convert.ToString(resultsScript["LastName"]);
                    riskLevels.Add(riskLevel);
                }
                cnnNewConnection.Close();
                returnStatus = true;
                returnErrorMessage = "";

                return riskLevels;
            }
            catch (Exception ex)
            {
                List<Client_MngtRiskLevelList> riskLevels = new List<Client_MngtRiskLevelList>();

                returnStatus = false;
                returnErrorMessage = ex.Message;

                return riskLevels;
            }


        }
        #endregion

        #region "UploadXLS"

        /// <summary>
        /// Imports the .xls file at pathin, which must already exist, as Client_Mngt rows for the
        /// given EOC_ID. It returns "OK" whenever the reader returns, even after a failed row, so
        /// the outcome must be read from returnStatus and returnErrorMessage.
        /// </summary>
        public string UploadXLS(string pathin, string mimetype, long EOC_ID, out bool returnStatus, out string returnErrorMessage)
        {

            returnStatus = true;
            string returnMessage = "";

            try
            {
                ReadxlsSheetPOI(pathin, mimetype, EOC_ID, out returnStatus, out returnMessage);
                returnErrorMessage = returnMessage;
                return "OK";

            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
                return returnErrorMessage;
            }
        }
        #region "ReadxlsSheetPOI"
        /// <summary>
        /// Reads every sheet of the workbook with NPOI's HSSF classes and copies each row's first
        /// 20 cells into a DataTable. It then turns the first four cells of each row into
        /// Discipline, Client_Status, First_Date_of_Contact and Discharge_Date and inserts them one
        /// row at a time. No row is skipped, so a heading row would be inserted like any other.
        /// </summary>
        private void ReadxlsSheetPOI(string pathin, string mimetype, long EOC_ID, out bool returnStatus, out string returnErrorMessage)
        {

            string tdp = "";
            string colum1 = "";
            string colum2 = "";
            string colum3 = "";
            string colum4 = "";
            bool returnedStatus = true;
            string returnedErrorMessage = "";
            int i = 0;

            try
            {

                int no_rows = 0;

                DataTable dt;
                // FileMode.Open requires the file to exist. The using block keeps the stream open
                // for the whole import and closes it afterwards, including when an exception
                // escapes.
                using (FileStream stream = new FileStream(pathin, FileMode.Open, FileAccess.Read))
                {
                    // HSSFWorkbook reads only the binary .xls format; an .xlsx file fails here and
                    // is reported through the catch.
                    HSSFWorkbook workbook = new HSSFWorkbook(stream);
                    HSSFFormulaEvaluator evaluator = new HSSFFormulaEvaluator(workbook);
                    NPOI.SS.UserModel.IDataFormat fmt = workbook.CreateDataFormat();
                    //for reading Sheet
                    dt = new DataTable();
                    int sCount = workbook.NumberOfSheets;
                    for (int i1 = 0; i1 < sCount; i1++)
                    {
                        NPOI.SS.UserModel.ISheet sheet = workbook.GetSheetAt(i1);
                        tdp = sheet.SheetName;
                        System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
                        dt = new DataTable();
                        int c;
                        // Columns are named A through T (character codes 65 to 84); cells past the
                        // twentieth in a row are ignored.
                        int columCount = 20;
                        for (c = 0; c < columCount; c++)
                        {
                            dt.Columns.Add(Convert.ToChar(65 + c).ToString());
                        }
                        System.Data.DataSet dsReturn = new System.Data.DataSet();
                        no_rows = 0;
                        while (rows.MoveNext())
                        {
                            NPOI.SS.UserModel.IRow row = (HSSFRow)rows.Current;
                            DataRow dr = dt.NewRow();

                            // LastCellNum is one past the last cell index, so cells up to it are
                            // filled. Columns beyond it stay DBNull, which ToString later reads as
                            // an empty string.
                            for (int j = 0; j < row.LastCellNum && j < columCount; j++)
                            {
                                NPOI.SS.UserModel.ICell cell = row.GetCell(j);
                                if (cell == null)
                                {
                                    dr[j] = "";
                                }
                                else
                                {
                                    // Each cell is stored by type: date-formatted numbers as
                                    // DateTime, other numbers as their string form, and a missing
                                    // or blank cell as an empty string. EvaluateInCell replaces a
                                    // formula in the in-memory workbook with its computed value.
                                    switch (cell.CellType)
                                    {
                                        case NPOI.SS.UserModel.CellType.Blank:
                                            dr[j] = "";
                                            break;
                                        case NPOI.SS.UserModel.CellType.Boolean:
                                            dr[j] = cell.BooleanCellValue;
                                            break;
                                        case NPOI.SS.UserModel.CellType.Numeric:
                                            if (NPOI.SS.UserModel.DateUtil.IsCellDateFormatted(cell))
                                            {
                                                dr[j] = cell.DateCellValue;
                                            }
                                            else
                                            {
                                                dr[j] = cell.NumericCellValue.ToString();
                                            }
                                            break;
                                        case NPOI.SS.UserModel.CellType.String:
                                            dr[j] = cell.StringCellValue;
                                            break;
                                        case NPOI.SS.UserModel.CellType.Error:
                                            dr[j] = cell.ErrorCellValue;
                                            break;
                                        case NPOI.SS.UserModel.CellType.Formula:
                                            dr[j] = evaluator.EvaluateInCell(cell).ToString();
                                            break;
                                        // Any other cell type is written as "=" followed by its
                                        // formula text.
                                        default:
                                            dr[j] = "=" + cell.CellFormula;
                                            break;

                                    }

                                }
                            }
                            dt.Rows.Add(dr);
                            no_rows++;
                        }
                        dsReturn.Tables.Add(dt);

                        // Second pass over the sheet's table: each row's first four values become
                        // the strings passed to InsertScriptPOI.
                        foreach (DataRow dro in dt.Rows)
                        {
                            int p = 0;
                            i = 0;
                            foreach (object o in dro.ItemArray)
                            {

                                if (p == 0)
                                {
                                    colum1 = o.ToString();
                                }
                                if (p == 1)
                                {
                                    colum2 = o.ToString();
                                }
                                if (p == 2)
                                {
                                    colum3 = o.ToString();
                                    // A third cell that fails IsValidDate, or is empty, becomes
                                    // the 01/01/1858 placeholder text; a valid one is reparsed and
                                    // rewritten in the current culture's format. A blank date cell
                                    // is therefore stored as that placeholder date, not as null,
                                    // because InsertScriptPOI can parse it.
                                    if (!UtilitiesBLL.IsValidDate(colum3))
                                    {
                                        colum3 = Convert.ToDateTime("01/01/1858").ToString();
                                    }
                                    else
                                    {
                                        if (colum3 != "")
                                        {
                                            colum3 = Convert.ToDateTime(colum3).ToString();
                                        }
                                        else
                                        {
                                            colum3 = Convert.ToDateTime("01/01/1858").ToString();
                                        }
                                    }
                                }
                                // The fourth cell, Discharge_Date, gets the same date handling as
                                // the third.
                                if (p == 3)
                                {
                                    colum4 = o.ToString();
                                    if (!UtilitiesBLL.IsValidDate(colum4))
                                    {
                                        colum4 = Convert.ToDateTime("01/01/1858").ToString();
                                    }
                                    else
                                    {
                                        if (colum4 != "")
                                        {
                                            colum4 = Convert.ToDateTime(colum4).ToString();
                                        }
                                        else
                                        {
                                            colum4 = Convert.ToDateTime("01/01/1858").ToString();
                                        }
                                    }
                                }
                                p++;
                                i++;
                                if (i > columCount)
                                {
                                    break;
                                }
                            }

                            // Each row is saved on its own, so rows inserted before a failing one
                            // stay in the database.
                            InsertScriptPOI(EOC_ID, colum1, colum2, colum3, colum4, out returnedStatus, out returnedErrorMessage);

                            // The first failed insert stops this sheet, and the check after the
                            // row loop stops the remaining sheets too; returnStatus and the
                            // message then describe that failure.
                            if (!returnedStatus)
                            {
                                break;
                            }
                        }
                        if (!returnedStatus)
                        {
                            break;
                        }
                    }
                }

                // With no failure, these come from the last inserted row; a workbook with no rows
                // keeps the initial true and an empty message.
                returnStatus = returnedStatus;
                returnErrorMessage = returnedErrorMessage;
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
            }
        }
        #endregion

        #region "InsertScriptPOI"
        /// <summary>
        /// Inserts one imported row through its own Entity Framework context and SaveChanges. Text
        /// that does not parse as a date is stored as null, so an empty string gives null, while
        /// the placeholder text from ReadxlsSheetPOI parses and is stored as that date.
        /// </summary>
        private void InsertScriptPOI(long EOC_ID, string col1, string col2, string col3, string col4, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                DateTime dateResult;
                Client_MngtEFDatabase ctx = new Client_MngtEFDatabase();

                Client_MngtEF client_MngtEF = new Client_MngtEF();
                client_MngtEF.Discipline = col1;
                client_MngtEF.Client_Status = col2;
                client_MngtEF.EOC_ID = EOC_ID;
                if (DateTime.TryParse(col3, out dateResult))
                {
                    client_MngtEF.First_Date_of_Contact = Convert.ToDateTime(col3);
                }
                else
                {
                    client_MngtEF.First_Date_of_Contact = null;
                }
                if (DateTime.TryParse(col4, out dateResult))
                {
                    client_MngtEF.Discharge_Date = Convert.ToDateTime(col4);
                }
                else
                {
                    client_MngtEF.Discharge_Date = null;
                }


                ctx.Client_Mngt.Add(client_MngtEF);
                ctx.SaveChanges();


                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add("Client_Mngt has been added.");
                returnStatus = true;
                returnErrorMessage = "";
            }
            catch (Exception ex)
            {
                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add(ex.Message);

                returnStatus = false;
                returnErrorMessage = ex.Message;

            }
        }
        #endregion


        #region "InsertScriptPOIADO"
        /// <summary>
        /// Inserts Discipline, Client_Status and both dates with a parameterized SQL INSERT on a
        /// connection from UtilitiesBLL; unlike InsertScriptPOI, it sets no EOC_ID. The date
        /// strings go into DateTime parameters, so text that cannot be converted fails when the
        /// command executes and is reported through the catch.
        /// </summary>
        private void InsertScriptPOIADO(string col1, string col2, string col3, string col4, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                UtilitiesBLL utilities = new UtilitiesBLL();
                SqlConnection cnnNewConnection = utilities.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);
                sb.Append("INSERT INTO Client_Mngt ( ");
                
                sb.Append(" Discipline, Client_Status, ");
                sb.Append(" First_Date_of_Contact, Discharge_Date) VALUES (");
                sb.Append(" @Colum1, @Colum2, ");
                sb.Append(" @Colum3, @Colum4)");
                string sqlInsStr = sb.ToString();
                SqlCommand cmdClient_Mngt = new SqlCommand();
                cmdClient_Mngt.CommandType = CommandType.Text;
                cmdClient_Mngt.Connection = cnnNewConnection;
                cmdClient_Mngt.CommandText = sqlInsStr;

                SqlParameter parameterColum1 = new SqlParameter("@Colum1", SqlDbType.VarChar);
                parameterColum1.Value = col1;
                cmdClient_Mngt.Parameters.Add(parameterColum1);
                SqlParameter parameterColum2 = new SqlParameter("@Colum2", SqlDbType.VarChar);
                parameterColum2.Value = col2;
                cmdClient_Mngt.Parameters.Add(parameterColum2);
                SqlParameter parameterColum3 = new SqlParameter("@Colum3", SqlDbType.DateTime);
                parameterColum3.Value = col3;
                cmdClient_Mngt.Parameters.Add(parameterColum3);
                SqlParameter parameterColum4 = new SqlParameter("@Colum4", SqlDbType.DateTime);
                parameterColum4.Value = col4;
                cmdClient_Mngt.Parameters.Add(parameterColum4);

                cmdClient_Mngt.ExecuteNonQuery();
                cnnNewConnection.Close();


                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add("Script has been added.");
                returnStatus = true;
                returnErrorMessage = "";
            }
            catch (Exception ex)
            {
                List<string> returnMessagesToAdd = new List<string>();
                returnMessagesToAdd.Add(ex.Message);

                returnStatus = false;
                returnErrorMessage = ex.Message;

            }
        }
        #endregion
        #endregion

        #region "Client_MngtSearchXLS"
        /// <summary>
        /// Runs Client_MngtSearch with pageSize -1 to get every matching row in the requested
        /// order, then converts the list to a DataTable by reflection. UtilitiesBLL.TableToXLSms
        /// builds the spreadsheet stream from that table. displayColumns and displayNames pair by
        /// position, so the sheet headings repeat the property names. A failed search returns an
        /// empty stream with the search's status and message.
        /// </summary>
        public MemoryStream Client_MngtSearchXLS(Client_Mngt SearchValues, string sortBy, string sortAscendingDescending, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
            long currentPageNumber = 1;
            long pageSize = -1;
            long totalRows;
		    long totalPages;
                totalPages = 0;
                totalRows = 0;
                MemoryStream mStreamReturn = new MemoryStream();

                List<Client_Mngt> Client_MngtList = Client_MngtSearch(SearchValues, currentPageNumber, pageSize, sortBy, sortAscendingDescending, out totalRows, out totalPages, out returnStatus, out returnErrorMessage);
                if (!returnStatus)
                {
                    return mStreamReturn;
                }
                // An empty result makes CreateDataTable return null, and that null is passed on to
                // TableToXLSms.
                DataTable dt = this.CreateDataTable(Client_MngtList);

                UtilitiesBLL utilities = new UtilitiesBLL();
                string[] displayColumns = { "CM_ID", "Discipline", "Client_Status", "First_Date_of_Contact", "Discharge_Date" };
                string[] displayNames = { "CM_ID", "Discipline", "Client_Status", "First_Date_of_Contact", "Discharge_Date" };


                mStreamReturn = utilities.TableToXLSms(dt, displayColumns, displayNames, true, "c:/AP/Client_MngtList.xls");
                returnErrorMessage = "";
                returnStatus = true;
                return mStreamReturn;
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
                MemoryStream memoryReturn = new MemoryStream();
                return memoryReturn;
            }
        }
        #endregion "Client_MngtSearchXLS"

        #region "Client_MngtSearchPDF"
        /// <summary>
        /// Builds an HTML string of all matching rows, split into page-sized tables; the pageSize
        /// argument becomes the number of rows per page while the search itself runs unpaged.
        /// Errors, including a failed search, come back as an HTML error box with returnStatus
        /// false instead of an exception.
        /// </summary>
        public string Client_MngtSearchPDF(Client_Mngt SearchValues, long currentPageNumber, long pageSize, string sortBy, string sortAscendingDescending, out long totalRows, out long totalPages, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                totalPages = 0;
                totalRows = 0;
                long total = -1;
                long linesPerPage = pageSize;
                // Setting pageSize to -1 before the call makes Client_MngtSearch return every row,
                // so currentPageNumber has no effect on the result.
                pageSize = -1;
                string returnvalue = "";
                string bgcol = "#D3DCE5";
                string logourl = SearchValues.Logoimg;

                List<Client_Mngt> Client_MngtList = Client_MngtSearch(SearchValues, currentPageNumber, pageSize, sortBy, sortAscendingDescending, out totalRows, out totalPages, out returnStatus, out returnErrorMessage);
                if (!returnStatus)
                {
                    throw new Exception(returnErrorMessage);
                }
                DataTable dt = this.CreateDataTable(Client_MngtList);
                // An empty result adds a notice box, but the header table below is still emitted.
                if (totalRows == 0)
                {
                    returnvalue += " <div align='center' style='font-family: Arial; font-size: 12px; color: #0000FF; border: 1px solid #000000;'> ";
                    returnvalue += " No Data found.";
                    returnvalue += " </div> ";
                }
                returnvalue += "<TABLE border='0'>";
                returnvalue += "<tr bgcolor='#DCEDEA' >";
                returnvalue += "<td width='12%' align='left'> ";
                returnvalue += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                returnvalue += " CM_ID";
                returnvalue += " </div> ";
                returnvalue += "</td>";
                returnvalue += "<td width='22%' align='left'> ";
                returnvalue += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                returnvalue += " Discipline";
                returnvalue += " </div> ";
                returnvalue += "</td>";
                returnvalue += "<td width='22%' align='left'> ";
                returnvalue += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                returnvalue += " Client_Status";
                returnvalue += " </div> ";
                returnvalue += "</td>";
                returnvalue += "<td width='21%' align='center'> ";
                returnvalue += " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                returnvalue += " First_Date_of_Contact";
                returnvalue += " </div> ";
                returnvalue += "</td>";
                returnvalue += "<td width='23%' align='center'> ";
                returnvalue += " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                returnvalue += " Discharge_Date";
                returnvalue += " </div> ";
                returnvalue += "</td>";
                returnvalue += "</tr>";
                returnvalue += "</table>";
                returnvalue += "<TABLE border='0'>";

                // dt is null when the list is empty, and this guard skips the loop in that case.
                for (int i = 0; dt != null && i < dt.Rows.Count; i++)
                {
                    // Even indexes get the darker background and odd ones the lighter, giving
                    // alternating row stripes.
                    if (i % 2 == 0)
                    {
                        bgcol = "#D3DCE5";
                    }
                    else
                    {
                        bgcol = "#ebeff2";
                    }

                    //FIELDS
                    Client_Mngt appClient_Mngt = new Client_Mngt();
                    // Values are read back out of the DataTable into a fresh Client_Mngt; DBNull
                    // becomes 0, an empty string or DateTime.MinValue.
                    appClient_Mngt.CM_ID = dt.Rows[i]["CM_ID"] != DBNull.Value ? Convert.ToInt64(dt.Rows[i]["CM_ID"]) : 0;
                    appClient_Mngt.Discipline = dt.Rows[i]["Discipline"] != DBNull.Value ? (dt.Rows[i]["Discipline"]).ToString() : String.Empty;
                    appClient_Mngt.Client_Status = dt.Rows[i]["Client_Status"] != DBNull.Value ? (dt.Rows[i]["Client_Status"]).ToString() : String.Empty;
					if (dt.Rows[i]["First_Date_of_Contact"] == DBNull.Value) { appClient_Mngt.First_Date_of_Contact =  DateTime.MinValue; } else { appClient_Mngt.First_Date_of_Contact = Convert.ToDateTime(dt.Rows[i]["First_Date_of_Contact"]); }
					if (dt.Rows[i]["Discharge_Date"] == DBNull.Value) { appClient_Mngt.Discharge_Date =  DateTime.MinValue; } else { appClient_Mngt.Discharge_Date = Convert.ToDateTime(dt.Rows[i]["Discharge_Date"]); }
                    //FIELDS
                    total++;
                    // total starts at -1 and increments before this test, so with linesPerPage 3
                    // the breaks come before the 4th, 7th and 10th rows, giving 3 rows per page.
                    // At each break the table is closed, an <np /> marker is written, and the
                    // header row repeats.
                    if (total == linesPerPage)
                    {
                        returnvalue += "</table>";
                        returnvalue += "<np />";
                        returnvalue += "<TABLE border='0'>";
                        returnvalue += "<tr bgcolor='#DCEDEA' >";
                        returnvalue += "<td width='12%' align='left'> ";
                        returnvalue += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        returnvalue += " CM_ID";
                        returnvalue += " </div> ";
                        returnvalue += "</td>";
                        returnvalue += "<td width='22%' align='left'> ";
                        returnvalue += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        returnvalue += " Discipline";
                        returnvalue += " </div> ";
                        returnvalue += "</td>";
                        returnvalue += "<td width='22%' align='left'> ";
                        returnvalue += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        returnvalue += " Client_Status";
                        returnvalue += " </div> ";
                        returnvalue += "</td>";
                        returnvalue += "<td width='21%' align='center'> ";
                        returnvalue += " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        returnvalue += " First_Date_of_Contact";
                        returnvalue += " </div> ";
                        returnvalue += "</td>";
                        returnvalue += "<td width='23%' align='center'> ";
                        returnvalue += " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        returnvalue += " Discharge_Date";
                        returnvalue += " </div> ";
                        returnvalue += "</td>";
                        returnvalue += "</tr>";
                        returnvalue += "</table>";
                        returnvalue += "<TABLE border='0'>";
                        total = 0;
                    }                    
                    returnvalue += "<tr bgcolor='" + bgcol + "' >";
                    returnvalue += "<td width='12%' align='left'> ";
                    returnvalue += " <div align='left' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
						returnvalue += appClient_Mngt.CM_ID;
                    returnvalue += " </div> ";
                    returnvalue += "</td>";
                    returnvalue += "<td width='22%' align='left'> ";
                    returnvalue += " <div align='left' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
						// Text fields are HTML-encoded so that markup in the data shows as text;
						// CM_ID is numeric, and the dates go through UtilitiesBLL.FormatDate.
						returnvalue += WebUtility.HtmlEncode(appClient_Mngt.Discipline);
                    returnvalue += " </div> ";
                    returnvalue += "</td>";
                    returnvalue += "<td width='22%' align='left'> ";
                    returnvalue += " <div align='left' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
						returnvalue += WebUtility.HtmlEncode(appClient_Mngt.Client_Status);
                    returnvalue += " </div> ";
                    returnvalue += "</td>";
                    returnvalue += "<td width='21%' align='center'> ";
                    returnvalue += " <div align='center' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
						returnvalue += UtilitiesBLL.FormatDate(appClient_Mngt.First_Date_of_Contact);
                    returnvalue += " </div> ";
                    returnvalue += "</td>";
                    returnvalue += "<td width='23%' align='center'> ";
                    returnvalue += " <div align='center' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
						returnvalue += UtilitiesBLL.FormatDate(appClient_Mngt.Discharge_Date);
                    returnvalue += " </div> ";
                    returnvalue += "</td>";
                    returnvalue += "</tr>";
                }
                returnvalue += "</table>";
                returnErrorMessage = "";
                returnStatus = true;
                return returnvalue;
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
                totalPages = 0;
                totalRows = 0;

                string returnvalueout = "";
                returnvalueout += " <div align='center' style='font-family: Arial; font-size: 12px; color: #0000FF; border: 1px solid #000000;'> ";
                // The exception message is encoded before it is placed in the error box.
                returnvalueout += " Error Found: " + WebUtility.HtmlEncode(returnErrorMessage);
                returnvalueout += " </div> ";
                return returnvalueout;
            }
        }
        #endregion "Client_MngtSearchPDF"

        #region "Checking type of field"
        //Create a function to check for a valid int:

        private bool IsNumeric(object value)
        {
            // Treats any value Convert.ToInt64 accepts as numeric. "42" passes, and "4.2" throws
            // FormatException and fails. A boxed double 4.2 is rounded and passes, and null
            // converts to 0 and passes.
            bool isNum = false;
            try
            {
                long n = Convert.ToInt64(value);
                isNum = true;
            }
            catch
            {
            }
            return isNum;

        }

        //Create a function to check for a valid Double:

        private bool IsDouble(object value)
        {
            bool isDouble = false;
            try
            {
                double n = Convert.ToDouble(value);
                isDouble = true;
            }
            catch
            {
            }
            return isDouble;
        }

        //Create a function to check for a valid Decimal:

        private bool IsDecimal(object value)
        {
            // Same test with Convert.ToDecimal; a value outside decimal's range, such as a very
            // large double, throws OverflowException and gives false.
            bool isDecimal = false;
            try
            {
                decimal n = Convert.ToDecimal(value);
                isDecimal = true;
            }
            catch
            {
            }
            return isDecimal;
        }


        #endregion

        #region "Convert List to Datatable"
        /// <summary>
        /// Wraps a table built the same way as in CreateDataTable in a new DataSet. It returns null
        /// for a null or empty list, or for a type with no public properties.
        /// </summary>
        public DataSet CreateDataSet<T>(List<T> list)
        {

            //checking type of object....
            if (list == null || list.Count == 0)
            {
                return null;
            }

            // Column names and types come from the first item's runtime type, and each row is
            // filled by position from the item's own properties, so all items must share that type
            // for values to line up with columns.
            Type objtype = list[0].GetType();

            PropertyInfo[] setProperties = objtype.GetProperties();

            if (setProperties.Length == 0)
            {
                return null;
            }

            //Creating DataTable and DataSet
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            //Creating columns based on property.
            DataColumn[] dColumns = new DataColumn[setProperties.Length];

            for (int i = 0; i < setProperties.Length; i++)
            {
                dColumns[i] = new DataColumn(setProperties[i].Name, setProperties[i].PropertyType);
            }

            dt.Columns.AddRange(dColumns);

            foreach (T item in list)
            {
                DataRow drow = dt.NewRow();
                PropertyInfo[] pList = item.GetType().GetProperties();

                for (int i = 0; i < pList.Length; i++)
                {
                    drow[i] = pList[i].GetValue(item, null);
                }
                dt.Rows.Add(drow);

            }
            ds.Tables.Add(dt);

            return ds;
        }
        /// <summary>
        /// Converts a list into a DataTable with one column per public property and one row per
        /// item; both exports use it. A null or empty list gives null rather than an empty table.
        /// </summary>
        public DataTable CreateDataTable<T>(List<T> list)
        {

            //checking type of object....
            if (list == null || list.Count == 0)
            {
                return null;
            }

            Type objtype = list[0].GetType();

            PropertyInfo[] setProperties = objtype.GetProperties();

            if (setProperties.Length == 0)
            {
                return null;
            }

            //Creating DataTable and DataSet
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            //Creating columns based on property.
            DataColumn[] dColumns = new DataColumn[setProperties.Length];

            for (int i = 0; i < setProperties.Length; i++)
            {
                // Column order follows the GetProperties order, which is also the order used to
                // fill each row below.
                dColumns[i] = new DataColumn(setProperties[i].Name, setProperties[i].PropertyType);
            }

            dt.Columns.AddRange(dColumns);

            foreach (T item in list)
            {
                DataRow drow = dt.NewRow();
                PropertyInfo[] pList = item.GetType().GetProperties();

                for (int i = 0; i < pList.Length; i++)
                {
                    // drow[i] relies on pList having the same order as the columns, which holds
                    // when every item has the first item's runtime type.
                    drow[i] = pList[i].GetValue(item, null);
                }
                dt.Rows.Add(drow);

            }
            return dt;
        }
        #endregion "Convert List to Datatable"
    }
}
