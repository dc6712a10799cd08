/*
 * Manages Client_Care records for one Name_ID through Entity Framework and plain SqlClient
 * commands: filtered, sorted and paged searching, loading one record, adding, updating and
 * deleting, importing rows from an .xls workbook, and exporting search results. Client_CareSearch
 * is the shared read path; Client_CareSearchXLS and Client_CareSearchPDF call it with a page size
 * of -1 to get every filtered row and turn the list into a DataTable with CreateDataTable. Add and
 * update both run FormatScriptData and then ValidateScript before touching the database. Apart
 * from the reflection helpers, each public method catches its own exceptions and reports through
 * returnStatus plus an error message or message list. Methods that use the database each create
 * their own context or connection, so nothing is shared between calls.
 */
namespace appBLL
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Data;
    using System.Text;
    using System.Linq.Dynamic;
    using System.Linq;
    using System.Data.Entity;
    using System.Data.Entity.Validation;
    using appMODEL;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using NPOI;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using System.Reflection;
    using System.IO;

    /// <summary>
    /// Has no fields, so an instance carries no state between calls; all data comes in through
    /// parameters and goes out through return values and out parameters.
    /// </summary>
    public class Client_CareBLL
    {

        /// <summary>
        /// Builds one IQueryable, filters it, counts it, sorts it, pages it and copies the rows
        /// into model objects. totalRows is the filtered count and totalPages is derived from it
        /// and pageSize. A pageSize of -1 returns every row, and a nonzero SearchValues.EOC_ID
        /// pulls that record onto the page. Any failure, including an unparseable date string or a
        /// page size of 0, returns an empty list with returnStatus false.
        /// </summary>
        public List<appMODEL.Client_Care> Client_CareSearch(appMODEL.Client_Care SearchValues, long currentPageNumber, long pageSize, string sortBy, string sortAscendingDescending, out long totalRows, out long totalPages, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                Boolean globalSearch = false;
                totalPages = 0;
                totalRows = 0;
                DateTime dateResult;
                Client_CareEFDatabase context = new Client_CareEFDatabase();
                // Lazy loading is off, so enumerating the results below never fetches related data
                // on demand.
                context.Configuration.LazyLoadingEnabled = false;
                IQueryable<appMODEL.Client_CareEF> filterclient_care = context.Client_Care.Select(s => s);
                // Every result is restricted to the caller's Name_ID before any optional filter is
                // added. The Where calls only compose the query; nothing runs until Count or
                // enumeration.
                filterclient_care = filterclient_care.Where(c => c.Name_ID == SearchValues.Name_ID);
                // A second query, left without the text and date filters, used only to fetch the
                // record named by SearchValues.EOC_ID so that record can appear even when those
                // filters would exclude it.
                IQueryable<appMODEL.Client_CareEF> query = context.Client_Care.Select(s => s);
                // globalSearch is set to false just above, so this block always runs; each filter
                // inside is added only when its search value is non-null.
                if (globalSearch == false)
                {
                    if (SearchValues.Case_Manager != null)
                    {
                        // This is a case-insensitive substring match: both sides are upper-cased
                        // and only the search text is trimmed, so a search for ' care ' matches a
                        // stored 'Daycare Team'.
                        filterclient_care = filterclient_care.Where(c => c.Case_Manager.ToUpper().Contains(SearchValues.Case_Manager.ToUpper().Trim()));
                    }
                    if (SearchValues.Nature_of_Care != null)
                    {
                        filterclient_care = filterclient_care.Where(c => c.Nature_of_Care.ToUpper().Contains(SearchValues.Nature_of_Care.ToUpper().Trim()));
                    }
                    if (SearchValues.First_Date_of_Episode_Str != null)
                    {
                        // Convert.ToDateTime throws on text it cannot parse, including an empty
                        // string, and the catch then ends the search. The filter keeps episodes
                        // that start on or after the given date.
                        DateTime episodeDateResult = Convert.ToDateTime(SearchValues.First_Date_of_Episode_Str);
                        filterclient_care = filterclient_care.Where(c => c.First_Date_of_Episode >= episodeDateResult);
                    }
                    if (SearchValues.Discharge_Date_Str != null)
                    {
                        dateResult = Convert.ToDateTime(SearchValues.Discharge_Date_Str);
                        // This keeps records discharged on or after the given date. Because the
                        // comparison runs in SQL, rows whose Discharge_Date is null do not satisfy
                        // it and drop out.
                        filterclient_care = filterclient_care.Where(c => c.Discharge_Date >= dateResult);
                    }
                }
                var tempclient_care = filterclient_care.Select(
                    c => new
                    {
                        c.EOC_ID,
                        c.Nature_of_Care,
                        c.Case_Manager,
                        c.First_Date_of_Episode,
                        c.Discharge_Date
                    });
                // Count runs against the database here, before sorting and paging, so totalRows
                // reflects every filtered row and not just the returned page. tempclient_care and
                // allFilteredclient_care carry the same five-column projection.
                var countclient_care = tempclient_care.Count();
                var allFilteredclient_care = filterclient_care.Select(
                    c => new
                    {
                        c.EOC_ID,
                        c.Nature_of_Care,
                        c.Case_Manager,
                        c.First_Date_of_Episode,
                        c.Discharge_Date
                    });
                var selectedclient_care = allFilteredclient_care;
                // When an EOC_ID is given, selectedclient_care becomes that single record, matched
                // on both EOC_ID and Name_ID and ignoring the text and date filters. Otherwise it
                // is read only in a branch that also requires a nonzero EOC_ID.
                if (SearchValues.EOC_ID != 0)
                {
                    query = query.Where(c => c.EOC_ID == SearchValues.EOC_ID && c.Name_ID == SearchValues.Name_ID);
                    selectedclient_care = query.Select(
                        c => new
                        {
                            c.EOC_ID,
                            c.Nature_of_Care,
                            c.Case_Manager,
                            c.First_Date_of_Episode,
                            c.Discharge_Date
                        });
                }
                // sortBy names a grid column. Each branch maps it to a field and hands Dynamic
                // LINQ a string such as 'EOC_ID desc'. SixthCol sorts by Discharge_Date exactly as
                // FifthCol does, and any other value, including null, sorts by Case_Manager. A
                // direction the Dynamic LINQ parser does not accept throws and is reported through
                // the catch.
                if (sortBy == "FirstCol")
                {
                    allFilteredclient_care = allFilteredclient_care.OrderBy("EOC_ID " + sortAscendingDescending);
                }
                else if (sortBy == "SecondCol")
                {
                    allFilteredclient_care = allFilteredclient_care.OrderBy("Case_Manager " + sortAscendingDescending);
                }
                else if (sortBy == "ThirdCol")
                {
                    allFilteredclient_care = allFilteredclient_care.OrderBy("Nature_of_Care " + sortAscendingDescending);
                }
                else if (sortBy == "FourthCol")
                {
                    allFilteredclient_care = allFilteredclient_care.OrderBy("First_Date_of_Episode " + sortAscendingDescending);
                }
                else if (sortBy == "FifthCol")
                {
                    allFilteredclient_care = allFilteredclient_care.OrderBy("Discharge_Date " + sortAscendingDescending);
                }
                else if (sortBy == "SixthCol")
                {
                    allFilteredclient_care = allFilteredclient_care.OrderBy("Discharge_Date " + sortAscendingDescending);
                }
                else
                {
                    allFilteredclient_care = allFilteredclient_care.OrderBy("Case_Manager " + sortAscendingDescending);
                }
                var finalclient_care = allFilteredclient_care;
                // A pageSize of -1 skips paging, so the whole sorted filtered set is returned; the
                // export methods rely on this. The selected-record union below is not applied in
                // that case.
                if (pageSize == -1)
                {
                    finalclient_care = allFilteredclient_care;
                }
                else
                {
                    if (SearchValues.EOC_ID != 0)
                    {
                        // When a record is selected, the row count is raised to at least 1, so the
                        // page count computed below is not zero even if the filters match nothing.
                        if (countclient_care == 0)
                        {
                            countclient_care = 1;
                        }
                        // Union merges the selected record with the requested page and removes
                        // exact duplicates, so a record already on the page appears only once. The
                        // page slice uses the same Skip/Take arithmetic as the else branch.
                        finalclient_care = selectedclient_care.Union(allFilteredclient_care.Skip((Convert.ToInt32(currentPageNumber) - 1) * Convert.ToInt32(pageSize)).Take(Convert.ToInt32(pageSize)));
                    }
                    else
                    {
                        // Page numbers are one-based: page 3 with a page size of 10 skips 20 rows
                        // and takes rows 21 to 30. Values that do not fit in an int make
                        // Convert.ToInt32 throw.
                        finalclient_care = allFilteredclient_care.Skip((Convert.ToInt32(currentPageNumber) - 1) * Convert.ToInt32(pageSize)).Take(Convert.ToInt32(pageSize));
                    }
                }
                totalPages = 0;
                long rem = 0;
                // This is ceiling division. 23 rows with a pageSize of 10 leave a remainder of 3,
                // so totalPages is 2 + 1 = 3, while 20 rows give exactly 2. With a pageSize of -1
                // the remainder is 0 and totalPages comes out as the negated row count. A pageSize
                // of 0 throws DivideByZeroException, and the catch returns an empty list.
                Math.DivRem(Convert.ToInt64(countclient_care), pageSize, out rem);
                if (rem > 0)
                    totalPages = (Convert.ToInt64(countclient_care / pageSize) + 1);
                else
                    totalPages = (Convert.ToInt64(countclient_care / pageSize));

                totalRows = countclient_care;
                // Enumerating finalclient_care executes the query. Each row is copied into a new
                // model, and a null date is replaced with a fixed fallback date parsed from a
                // literal, so each returned model has both dates set.
                List<appMODEL.Client_Care> listclient_carePage = new List<appMODEL.Client_Care>();
                foreach (var Client_Care in finalclient_care)
                {
                    appMODEL.Client_Care sc = new appMODEL.Client_Care();
                    sc.EOC_ID = Client_Care.EOC_ID;
                    sc.Case_Manager = Client_Care.Case_Manager;
                    sc.Nature_of_Care = Client_Care.Nature_of_Care;
                    if (Client_Care.First_Date_of_Episode == null)
                    {
                        sc.First_Date_of_Episode = Convert.ToDateTime("01/01/1858");
                    }
                    else
                    {
                        sc.First_Date_of_Episode = Convert.ToDateTime(Client_Care.First_Date_of_Episode);
                    }
                    if (Client_Care.Discharge_Date == null)
                    {
                        sc.Discharge_Date = Convert.ToDateTime("01/01/1858");
                    }
                    else
                    {
                        sc.Discharge_Date = Convert.ToDateTime(Client_Care.Discharge_Date);
                    }
                    listclient_carePage.Add(sc);
                }
                returnErrorMessage = "";
                returnStatus = true;
                return listclient_carePage;
            }
            catch (Exception ex)
            {
                // On failure the counts are zeroed and an empty list is returned, so callers must
                // check returnStatus to tell an error from an empty result.
                returnErrorMessage = ex.Message;
                returnStatus = false;
                totalPages = 0;
                totalRows = 0;
                var listclient_carePage = new List<appMODEL.Client_Care>();
                return listclient_carePage;
            }
        }

        /// <summary>
        /// Loads the record whose EOC_ID equals PK_ID and copies it into a model, filling both the
        /// DateTime fields and the formatted *_Str fields. If no row matches, it still returns
        /// returnStatus true with a blank model whose EOC_ID is left at its default, so callers
        /// detect absence from the model and not from the status.
        /// </summary>
        public appMODEL.Client_Care GetClient_CareDetail(long PK_ID, out bool returnStatus, out string returnErrorMessage, out List<string> returnMessages)
        {
            try
            {
                Client_CareEFDatabase context = new Client_CareEFDatabase();
                context.Configuration.LazyLoadingEnabled = false;
                var selectClient_Care = context.Client_Care.Select(s => s);
                selectClient_Care = selectClient_Care.Where(c => c.EOC_ID == PK_ID);
                var filterClient_Care = selectClient_Care.Select(
                           c => new
                           {
                               c.EOC_ID,
                               c.Name_ID,
                               c.Nature_of_Care,
                               c.Case_Manager,
                               c.First_Date_of_Episode,
                               c.Discharge_Date
                           });
                // The success status and messages are set before the query runs. An exception
                // while enumerating still reaches the catch, which overwrites them with failure
                // values.
                returnMessages = new List<string>();
                returnMessages.Add("Client_Care Information Retrieved");
                returnStatus = true;
                returnErrorMessage = "done";
                appMODEL.Client_Care returnClient_Care = new appMODEL.Client_Care();
                String tempDateString = "";
                // The loop is what runs the query. If more than one row matched, later rows
                // overwrite earlier ones, so the last row wins.
                foreach (var Client_Care in filterClient_Care)
                {
                    returnClient_Care.EOC_ID = Client_Care.EOC_ID;
                    returnClient_Care.Name_ID = Client_Care.Name_ID;
                    returnClient_Care.Case_Manager = Client_Care.Case_Manager;
                    tempDateString = UtilitiesBLL.ConvertToString(Client_Care.First_Date_of_Episode);

                    returnClient_Care.Nature_of_Care = Client_Care.Nature_of_Care;
                    // tempDateString is recomputed from the same field, so it still holds the
                    // First_Date_of_Episode text that the TryParse below tests.
                    tempDateString = UtilitiesBLL.ConvertToString(Client_Care.First_Date_of_Episode);

                    if (Client_Care.First_Date_of_Episode == null)
                    {
                        returnClient_Care.First_Date_of_Episode = Convert.ToDateTime("01/01/1858");
                        returnClient_Care.First_Date_of_Episode_Str = "";
                    }
                    else
                    {
                        DateTime dateResult;
                        // The DateTime value is copied only when the text form of the stored date
                        // parses. Otherwise the display string is blanked, and the DateTime
                        // property keeps whatever value the new model started with.
                        if (DateTime.TryParse(tempDateString, out dateResult))
                        {
                            returnClient_Care.First_Date_of_Episode = Convert.ToDateTime(Client_Care.First_Date_of_Episode);
                            returnClient_Care.First_Date_of_Episode_Str = UtilitiesBLL.FormatDate(returnClient_Care.First_Date_of_Episode);
                        }
                        else
                        {
                            returnClient_Care.First_Date_of_Episode_Str = "";
                        }
                    }

                    tempDateString = UtilitiesBLL.ConvertToString(Client_Care.Discharge_Date);
                    // Discharge_Date follows the same rule. A null value gives the fallback date
                    // and an empty string; a parseable value gives both the DateTime and the
                    // UtilitiesBLL.FormatDate text.
                    if (Client_Care.Discharge_Date == null)
                    {
                        returnClient_Care.Discharge_Date = Convert.ToDateTime("01/01/1858");
                        returnClient_Care.Discharge_Date_Str = "";
                    }
                    else
                    {
                        DateTime dateResult;
                        if (DateTime.TryParse(tempDateString, out dateResult))
                        {
                            returnClient_Care.Discharge_Date = Convert.ToDateTime(Client_Care.Discharge_Date);
                            returnClient_Care.Discharge_Date_Str = UtilitiesBLL.FormatDate(returnClient_Care.Discharge_Date);
                        }
                        else
                        {
                            returnClient_Care.Discharge_Date_Str = "";
                        }
                    }

                }
                return returnClient_Care;
            }
            catch (Exception ex)
            {
                returnMessages = new List<string>();
                returnStatus = false;
                returnErrorMessage = ex.Message;
                var returnClient_Care = new appMODEL.Client_Care();
                return returnClient_Care;
            }
        }

        /// <summary>
        /// Turns a null Case_Manager or Nature_of_Care into an empty string in place, through the
        /// ref parameter. ValidateScript then reports those fields as required instead of failing
        /// on null. Dates are not touched.
        /// </summary>
        public void FormatScriptData(ref appMODEL.Client_Care scriptInformation, out bool returnStatus, out string returnErrorMessage)
        {
            // clean up the incoming data
            try
            {
                if (scriptInformation.Case_Manager == null) scriptInformation.Case_Manager = "";
                if (scriptInformation.Nature_of_Care == null) scriptInformation.Nature_of_Care = "";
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
        /// Runs every check instead of stopping at the first, so one call can return several
        /// messages. The bool result says whether the data passed. returnStatus says only whether
        /// validation itself ran without an exception; after an exception the result is false and
        /// the message list is empty.
        /// </summary>
        public bool ValidateScript(appMODEL.Client_Care scriptInformation, out List<string> Messages, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                bool returnValue = true;
                List<string> messagesValue = new List<string>();

                // Whitespace-only text counts as missing, because the value is trimmed before its
                // length is checked.
                if (scriptInformation.Case_Manager == null || scriptInformation.Case_Manager.Trim().Length == 0)
                {
                    messagesValue.Add("Case_Manager is required");
                    returnValue = false;
                }
                if (scriptInformation.Nature_of_Care == null || scriptInformation.Nature_of_Care.Trim().Length == 0)
                {
                    messagesValue.Add("Nature_of_Care is required");
                    returnValue = false;
                }

                // Each date string goes through two separate UtilitiesBLL checks, one for validity
                // and one for presence, so a single date field can add one message or two,
                // depending on what those helpers return.
                if (!UtilitiesBLL.IsValidDate(scriptInformation.First_Date_of_Episode_Str))
                {
                    messagesValue.Add("First_Date_of_Episode is invalid");
                    returnValue = false;
                }
                if (!UtilitiesBLL.IsDateSupplied(scriptInformation.First_Date_of_Episode_Str))
                {
                    messagesValue.Add("First_Date_of_Episode is required.");
                    returnValue = false;
                }
                if (!UtilitiesBLL.IsValidDate(scriptInformation.Discharge_Date_Str))
                {
                    messagesValue.Add("Discharge_Date is invalid");
                    returnValue = false;
                }
                if (!UtilitiesBLL.IsDateSupplied(scriptInformation.Discharge_Date_Str))
                {
                    messagesValue.Add("Discharge_Date is required.");
                    returnValue = false;
                }

                Messages = messagesValue;
                returnStatus = true;
                returnErrorMessage = "";
                return returnValue;
            }
            catch (Exception ex)
            {
                List<string> messagesValue = new List<string>();
                Messages = messagesValue;
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Reports whether any Client_Care row already has a Case_Manager equal to vehicleName.
        /// When vehicleID is positive, the row with that EOC_ID is excluded, so an update does not
        /// match itself; with 0 or a negative id, every row is checked. The result is false both
        /// when no match exists and when the query fails, so only returnStatus separates the two.
        /// </summary>
        public Boolean DuplicateVehicle(Int64 vehicleID, string vehicleName, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT EOC_ID FROM Client_Care ");
                sb.Append(" WHERE Case_Manager = @Name ");
                // The extra condition and its @VEHICLE_ID parameter are both added under the same
                // vehicleID > 0 test. Changing one test without the other leaves the command with
                // an unmatched or extra parameter.
                if (vehicleID > 0)
                {
                    sb.Append(" AND EOC_ID <> @VEHICLE_ID");
                }

                string commandText = sb.ToString();
                UtilitiesBLL utilitiesBLL = new UtilitiesBLL();
                // The status outputs from the connection helper are overwritten by the success
                // assignments after the query, so only an exception from the command itself shows
                // a connection problem.
                SqlConnection sqlConnection = utilitiesBLL.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConnection;
                sqlComm.CommandText = commandText;
                System.Data.SqlClient.SqlParameter SqlParam_Name = new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.VarChar);
                SqlParam_Name.Value = vehicleName;
                sqlComm.Parameters.Add(SqlParam_Name);
                if (vehicleID > 0)
                {
                    System.Data.SqlClient.SqlParameter SqlParam_vehicleID = new System.Data.SqlClient.SqlParameter("@VEHICLE_ID", System.Data.SqlDbType.BigInt);
                    SqlParam_vehicleID.Value = vehicleID;
                    sqlComm.Parameters.Add(SqlParam_vehicleID);
                }
                Boolean foundRecords = false;
                // Only the first Read matters, because one matching row is enough to report a
                // duplicate.
                IDataReader reader = sqlComm.ExecuteReader();
                if (reader.Read())
                {
                    foundRecords = true;
                }
                sqlConnection.Close();
                returnStatus = true;
                returnErrorMessage = "";
                return foundRecords;
            }
            catch (Exception ex)
            {
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Normalises and validates scriptInformation, then inserts a new entity and returns the
        /// same model with EOC_ID copied from the saved entity. After a validation failure or an
        /// exception, EOC_ID is set to -1 and the messages give the reason. returnPageNumber and
        /// returnRowNumber are always -1 and -2.
        /// </summary>
        public appMODEL.Client_Care AddClient_Care(appMODEL.Client_Care scriptInformation, out long returnPageNumber, out long returnRowNumber, out List<string> returnMessages, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();
                // FormatScriptData must run first, so that null text fields become empty strings
                // before ValidateScript checks them. Both calls write returnStatus and
                // returnErrorMessage, but only the validation result decides whether to go on.
                FormatScriptData(ref scriptInformation, out returnStatus, out returnErrorMessage);
                List<string> validateMessages;
                bool validateData = ValidateScript(scriptInformation, out validateMessages, out returnStatus, out returnErrorMessage);
                // On invalid data the returned model carries EOC_ID -1, and returnErrorMessage
                // keeps whatever ValidateScript set.
                if (!validateData)
                {
                    returnStatus = false;
                    returnMessages = validateMessages;
                    scriptInformation.EOC_ID = -1;
                    return scriptInformation;
                }
                Client_CareEFDatabase context = new Client_CareEFDatabase();
                appMODEL.Client_CareEF client_CareEF = new appMODEL.Client_CareEF();
                client_CareEF.Case_Manager = scriptInformation.Case_Manager;
                client_CareEF.Nature_of_Care = scriptInformation.Nature_of_Care;
                // Validation looks at First_Date_of_Episode_Str and Discharge_Date_Str, but the
                // entity is filled from the DateTime properties, which this method does not derive
                // from those strings.
                client_CareEF.First_Date_of_Episode = scriptInformation.First_Date_of_Episode;
                client_CareEF.Discharge_Date = scriptInformation.Discharge_Date;
                client_CareEF.Name_ID = scriptInformation.Name_ID;
                context.Client_Care.Add(client_CareEF);
                context.SaveChanges();
                // After SaveChanges, the entity's EOC_ID holds the key as it stands after saving,
                // and it is copied back so the caller can identify the new row.
                scriptInformation.EOC_ID = client_CareEF.EOC_ID;
                var returnMessagesList = new List<string>();
                returnMessagesList.Add("Client_Care has been added.");
                returnStatus = true;
                returnErrorMessage = "";
                returnMessages = returnMessagesList;
                return scriptInformation;
            }
            catch (Exception ex)
            {
                var returnMessagesList = new List<string>();
                returnMessagesList.Add(ex.Message);
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                returnErrorMessage = ex.Message;
                returnMessages = returnMessagesList;
                scriptInformation.EOC_ID = -1;
                return scriptInformation;
            }
        }

        /// <summary>
        /// Validates the same way as AddClient_Care, then loads the entity by EOC_ID and overwrites
        /// its four editable fields; Name_ID is left unchanged. It has no error-message output, so
        /// every failure reason goes into returnMessages.
        /// </summary>
        public appMODEL.Client_Care UpdateClient_Care(appMODEL.Client_Care scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();
                string returnErrorMessage;
                FormatScriptData(ref scriptInformation, out returnStatus, out returnErrorMessage);
                List<string> validateMessages;
                bool validateData = ValidateScript(scriptInformation, out validateMessages, out returnStatus, out returnErrorMessage);
                // A false returnStatus here means ValidateScript itself threw, and its exception
                // text is added to that method's empty message list. A normal validation failure
                // is handled by the next check.
                if (!returnStatus)
                {
                    returnStatus = false;
                    validateMessages.Add(returnErrorMessage);
                    returnMessages = validateMessages;
                    return scriptInformation;
                }
                if (!validateData)
                {
                    returnStatus = false;
                    returnMessages = validateMessages;
                    return scriptInformation;
                }
                Client_CareEFDatabase context = new Client_CareEFDatabase();
                // Find returns null when no row has this EOC_ID, so the next assignment throws and
                // the catch reports that exception's message.
                appMODEL.Client_CareEF client_CareEF = context.Client_Care.Find(scriptInformation.EOC_ID);
                client_CareEF.Case_Manager = scriptInformation.Case_Manager;
                client_CareEF.Nature_of_Care = scriptInformation.Nature_of_Care;
                client_CareEF.First_Date_of_Episode = scriptInformation.First_Date_of_Episode;
                client_CareEF.Discharge_Date = scriptInformation.Discharge_Date;
                context.SaveChanges();
                var returnMessagesList = new List<string>();
                returnMessagesList.Add("Client_Care has been updated.");
                returnStatus = true;
                returnErrorMessage = "";
                returnMessages = returnMessagesList;
                return scriptInformation;
            }
            catch (Exception ex)
            {
                var returnMessagesList = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                returnMessagesList.Add(ex.Message);
                returnMessages = returnMessagesList;
                return scriptInformation;
            }
        }

        /// <summary>
        /// Deletes the row whose EOC_ID matches scriptInformation.EOC_ID and returns the model
        /// unchanged. If the row is missing, Find returns null and Remove throws, which is reported
        /// as returnStatus false with the exception message.
        /// </summary>
        public appMODEL.Client_Care DelClient_Care(appMODEL.Client_Care scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();
                Client_CareEFDatabase context = new Client_CareEFDatabase();
                appMODEL.Client_CareEF client_CareEF = context.Client_Care.Find(scriptInformation.EOC_ID);
                context.Client_Care.Remove(client_CareEF);
                context.SaveChanges();
                var returnMessagesList = new List<string>();
                returnMessagesList.Add("Client_Care has been deleted.");
                returnStatus = true;
                returnMessages = returnMessagesList;
                return scriptInformation;
            }
            catch (Exception ex)
            {
                var returnMessagesList = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                returnMessagesList.Add(ex.Message);
                returnMessages = returnMessagesList;
                return scriptInformation;
            }
        }

        /// <summary>
        /// Deletes, in one SaveChanges call, each row whose PK_IDD entry is paired with a CheckBoxx
        /// value of "on" at the same index. For PK_IDD = [5, 8, 9] and CheckBoxx = ["on", "",
        /// "on"], rows 5 and 9 are removed.
        /// </summary>
        public appMODEL.Client_Care DelClient_CareALL(appMODEL.Client_Care scriptInformation, out long returnPageNumber, out long returnRowNumber, out bool returnStatus, out List<string> returnMessages)
        {
            try
            {
                returnPageNumber = -1;
                returnRowNumber = -2;
                StringBuilder sb = new StringBuilder();
                string returnErrorMessage = sb.ToString();
                int i = 0;
                Client_CareEFDatabase context = new Client_CareEFDatabase();
                // PK_IDD and CheckBoxx are read as parallel lists indexed by i. If CheckBoxx is
                // shorter, or a checked id is not found, the loop throws before SaveChanges and
                // nothing is deleted.
                foreach (var PK_ID in scriptInformation.PK_IDD)
                {
                    string didchecked = scriptInformation.CheckBoxx[i];
                    if (didchecked == "on")
                    {
                        appMODEL.Client_CareEF client_CareEF = context.Client_Care.Find(scriptInformation.PK_IDD[i]);
                        context.Client_Care.Remove(client_CareEF);
                        returnErrorMessage = "";
                        sb = new StringBuilder();
                    }
                    i++;
                }
                // The loop only marks removals in the context; this single call sends all of them
                // to the database.
                context.SaveChanges();
                var returnMessagesList = new List<string>();
                returnMessagesList.Add("Client_Care/s has been deleted.");
                returnStatus = true;
                returnErrorMessage = "";
                returnMessages = returnMessagesList;
                return scriptInformation;
            }
            catch (Exception ex)
            {
                var returnMessagesList = new List<string>();
                returnPageNumber = -1;
                returnRowNumber = -2;
                returnStatus = false;
                returnMessagesList.Add(ex.Message);
                returnMessages = returnMessagesList;
                return scriptInformation;
            }
        }

        /// <summary>
        /// Fills the list from the WORKER table, ordered by LastName: Worker_ID becomes RiskLevelID
        /// and LastName becomes RiskLevelName. On failure the list is empty and returnStatus is
        /// false.
        /// </summary>
        public List<appMODEL.Client_CareRiskLevelList> GetRiskLevels(out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("SELECT Worker_ID, LastName FROM WORKER ORDER BY LastName");
                string commandText = sb.ToString();
                UtilitiesBLL utilitiesBLL = new UtilitiesBLL();
                SqlConnection sqlConnection = utilitiesBLL.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConnection;
                sqlComm.CommandText = commandText;
                List<appMODEL.Client_CareRiskLevelList> riskLevels = new List<Client_CareRiskLevelList>();
                SqlDataReader reader = sqlComm.ExecuteReader();
                while (reader.Read())
                {
                    appMODEL.Client_CareRiskLevelList riskLevel = new appMODEL.Client_CareRiskLevelList();
                    // Convert.ToInt64 throws on a DBNull Worker_ID, ending the whole read through
                    // the catch. Convert.ToString turns a DBNull LastName into an empty string.
                    riskLevel.RiskLevelID = Convert.ToInt64(reader["Worker_ID"]);
                    riskLevel.RiskLevelName = Convert.ToString(reader["LastName"]);
                    riskLevels.Add(riskLevel);
                }
                sqlConnection.Close();
                returnStatus = true;
                returnErrorMessage = "";

                return riskLevels;
            }
            catch (Exception ex)
            {
                List<appMODEL.Client_CareRiskLevelList> riskLevels = new List<Client_CareRiskLevelList>();
                returnStatus = false;
                returnErrorMessage = ex.Message;
                return riskLevels;
            }
        }

        /// <summary>
        /// Hands the file to ReadxlsSheetPOI and copies its status and message. It returns "OK"
        /// whenever ReadxlsSheetPOI returns, even if the import failed, so callers must read
        /// returnStatus; the returned string carries error text only when an exception reaches this
        /// catch.
        /// </summary>
        public String UploadXLS(String pathin, string mimetype, long Name_ID, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                bool myreturnStatus = true;
                string myreturnErrorMessage = "";

                ReadxlsSheetPOI(pathin, mimetype, Name_ID, out myreturnStatus, out myreturnErrorMessage);
                returnErrorMessage = myreturnErrorMessage;
                returnStatus = myreturnStatus;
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
        /// Imports each sheet of a binary .xls workbook in two passes: it first copies the sheet
        /// into a 20-column text DataTable, then inserts one Client_Care record for Name_ID per
        /// table row. Columns A to D map to Case_Manager, Nature_of_Care, First_Date_of_Episode and
        /// Discharge_Date; the later columns are read but ignored. Each row NPOI enumerates,
        /// including any header row, is inserted. The import stops at the first failed insert, and
        /// rows already saved stay in the database.
        /// </summary>
        private void ReadxlsSheetPOI(string pathin, string mimetype, long Name_ID, out bool returnStatus, out string returnErrorMessage)
        {
            string col1 = "";
            string col2 = "";
            string col3 = "";
            string col4 = "";
            bool myreturnStatus = true;
            string myreturnErrorMessage = "";
            int column = 0;
            int i = 0;
            try
            {
                DataTable dtTable;
                HSSFWorkbook workbook;
                // The workbook is loaded fully into memory inside the using block, so the file is
                // closed before any row is processed.
                using (var fs = new FileStream(pathin, FileMode.Open, FileAccess.Read))
                {
                    workbook = new HSSFWorkbook(fs);
                }
                HSSFFormulaEvaluator evaluator = new HSSFFormulaEvaluator(workbook);

                // read the entire workbook
                int sheetCount = workbook.NumberOfSheets;
                for (int iSheet = 0; iSheet < sheetCount; iSheet++)
                {
                    ISheet sheet = workbook.GetSheetAt(iSheet);

                    IEnumerator rows = sheet.GetRowEnumerator();
                    dtTable = new DataTable();
                    int jx = 0;
                    // Columns are named A to T, from character codes 65 to 84. Because they are
                    // added by name only, they are string columns, so every cell value is stored
                    // as text.
                    for (jx = 0; jx <= 19; jx++)
                    {
                        dtTable.Columns.Add(Convert.ToChar(65 + jx).ToString());
                    }

                    while (rows.MoveNext())
                    {
                        // Rows that are physically absent from the sheet are not enumerated, so
                        // they produce no DataRow; each enumerated row gets exactly one.
                        var row = (NPOI.HSSF.UserModel.HSSFRow)rows.Current;
                        DataRow dataRow = dtTable.NewRow();
                        // read each column in that row
                        for (i = 0; i < row.LastCellNum && i < dtTable.Columns.Count; i++)
                        {
                            // The enclosing loop stops at row.LastCellNum, which is one past the
                            // last used cell, and at the 20 table columns, so cells beyond column
                            // T are dropped. Missing cells become empty strings.
                            var cell = row.GetCell(i);
                            if (cell == null)
                            {
                                dataRow[i] = "";
                                continue;
                            }
                            switch (cell.CellType)
                            {
                                case CellType.Blank:
                                    dataRow[i] = "";
                                    break;
                                case CellType.Boolean:
                                    dataRow[i] = cell.BooleanCellValue;
                                    break;
                                // A numeric cell with a date format is stored as its DateTime
                                // value. Other numbers keep the text of the double, so 42 becomes
                                // "42".
                                case CellType.Numeric:
                                    if (DateUtil.IsCellDateFormatted(cell))
                                    {
                                        dataRow[i] = cell.DateCellValue;
                                    }
                                    else
                                    {
                                        dataRow[i] = cell.NumericCellValue.ToString();
                                    }
                                    break;
                                case CellType.String:
                                    dataRow[i] = cell.StringCellValue;
                                    break;
                                case CellType.Error:
                                    dataRow[i] = cell.ErrorCellValue;
                                    break;
                                // EvaluateInCell replaces the formula in the loaded workbook with
                                // its computed value and returns the cell, and the cell's text
                                // form is what gets stored.
                                case CellType.Formula:
                                    dataRow[i] = evaluator.EvaluateInCell(cell).ToString();
                                    break;
                                // Reached only for cell types not listed above; for those, the
                                // formula text is stored with a leading '='.
                                default:
                                    dataRow[i] = "=" + cell.CellFormula;
                                    break;
                            }
                        }

                        dtTable.Rows.Add(dataRow);
                    }

                    // Second pass. Each stored row is reduced to four strings and inserted at
                    // once. col1 to col4 are reassigned for every row, because each ItemArray
                    // holds all 20 columns, and unset cells are DBNull, whose text is empty.
                    foreach (DataRow dataRow in dtTable.Rows)
                    {
                        int foundcol = 0;
                        column = 0;
                        foreach (var cellValue in dataRow.ItemArray)
                        {
                            if (column == 0)
                                col1 = cellValue.ToString();
                            if (column == 1)
                                col2 = cellValue.ToString();
                            // For date columns C and D, text that UtilitiesBLL.IsValidDate
                            // rejects, and empty text, are replaced with the fixed fallback date.
                            // Any other text is parsed and rewritten with DateTime.ToString in the
                            // current culture before it reaches InsertScriptPOI.
                            if (column == 2)
                            {
                                col3 = cellValue.ToString();
                                if (!UtilitiesBLL.IsValidDate(col3))
                                {
                                    col3 = Convert.ToDateTime("01/01/1858").ToString();
                                }
                                else
                                {
                                    if (col3 != "")
                                    {
                                        col3 = Convert.ToDateTime(col3).ToString();
                                    }
                                    else
                                    {
                                        col3 = Convert.ToDateTime("01/01/1858").ToString();
                                    }
                                }
                            }
                            if (column == 3)
                            {
                                col4 = cellValue.ToString();
                                if (!UtilitiesBLL.IsValidDate(col4))
                                {
                                    col4 = Convert.ToDateTime("01/01/1858").ToString();
                                }
                                else
                                {
                                    if (col4 != "")
                                    {
                                        col4 = Convert.ToDateTime(col4).ToString();
                                    }
                                    else
                                    {
                                        col4 = Convert.ToDateTime("01/01/1858").ToString();
                                    }
                                }
                            }

                            column = column + 1;
                            foundcol = foundcol + 1;
                            if (foundcol > 20)
                            {
                                break;
                            }
                        }

                        // Each row is saved by its own call and context. The inner break stops
                        // this sheet at the first failure, and the check after the loop skips the
                        // remaining sheets.
                        InsertScriptPOI(Name_ID, col1, col2, col3, col4, out myreturnStatus, out myreturnErrorMessage);
                        if (!myreturnStatus)
                        {
                            break;
                        }
                    }
                    if (!myreturnStatus)
                    {
                        break;
                    }
                }
                returnStatus = myreturnStatus;
                returnErrorMessage = myreturnErrorMessage;
                return;
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
                return;
            }
        }

        /// <summary>
        /// Saves one imported row as a new Client_Care entity for Name_ID. A date that
        /// DateTime.TryParse accepts is stored; anything else becomes null. When called from
        /// ReadxlsSheetPOI, blank or invalid cells arrive as the fallback date text, so they are
        /// stored as that date rather than as null.
        /// </summary>
        private void InsertScriptPOI(long Name_ID, string col1, string col2, string col3, string col4, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                // A new context for each row means each SaveChanges commits only this row.
                Client_CareEFDatabase context = new Client_CareEFDatabase();
                appMODEL.Client_CareEF client_CareEF = new appMODEL.Client_CareEF();
                client_CareEF.Case_Manager = col1;
                client_CareEF.Nature_of_Care = col2;
                client_CareEF.Name_ID = Name_ID;
                DateTime dateResult;
                if (DateTime.TryParse(col3, out dateResult))
                {
                    client_CareEF.First_Date_of_Episode = Convert.ToDateTime(col3);
                }
                else
                {
                    client_CareEF.First_Date_of_Episode = null;
                }
                if (DateTime.TryParse(col4, out dateResult))
                {
                    client_CareEF.Discharge_Date = Convert.ToDateTime(col4);
                }
                else
                {
                    client_CareEF.Discharge_Date = null;
                }

                context.Client_Care.Add(client_CareEF);
                context.SaveChanges();
                var returnMessagesList = new List<string>();
                returnMessagesList.Add("Client_Care has been added.");
                returnStatus = true;
                returnErrorMessage = "";
            }
            catch (Exception ex)
            {
                var returnMessagesList = new List<string>();
                returnMessagesList.Add(ex.Message);
                returnStatus = false;
                returnErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Inserts the four values with a parameterised SQL INSERT instead of Entity Framework;
        /// Name_ID is not part of the statement. The date parameters are typed DateTime but are
        /// given strings, which SqlClient converts when the command runs, so unparseable text fails
        /// there and is reported through the catch.
        /// </summary>
        private void InsertScriptPOIADO(string col1, string col2, string col3, string col4, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                UtilitiesBLL utilitiesBLL = new UtilitiesBLL();
                SqlConnection sqlConnection = utilitiesBLL.CreateConnectionRMSPROD(out returnStatus, out returnErrorMessage);
                sb.Append("INSERT INTO Client_Care ( ");
                sb.Append(" Case_Manager, Nature_of_Care, ");
                sb.Append(" First_Date_of_Episode, Discharge_Date) VALUES (");
                sb.Append(" @Colum1, @Colum2, ");
                sb.Append(" @Colum3, @Colum4)");
                string commandText = sb.ToString();
                SqlCommand sqlComm = new SqlCommand();
                sqlComm.CommandType = CommandType.Text;
                sqlComm.Connection = sqlConnection;
                sqlComm.CommandText = commandText;
                System.Data.SqlClient.SqlParameter SqlParam_Colum1 = new System.Data.SqlClient.SqlParameter("@Colum1", System.Data.SqlDbType.VarChar);
                SqlParam_Colum1.Value = col1;
                sqlComm.Parameters.Add(SqlParam_Colum1);
                System.Data.SqlClient.SqlParameter SqlParam_Colum2 = new System.Data.SqlClient.SqlParameter("@Colum2", System.Data.SqlDbType.VarChar);
                SqlParam_Colum2.Value = col2;
                sqlComm.Parameters.Add(SqlParam_Colum2);
                System.Data.SqlClient.SqlParameter SqlParam_Colum3 = new System.Data.SqlClient.SqlParameter("@Colum3", System.Data.SqlDbType.DateTime);
                SqlParam_Colum3.Value = col3;
                sqlComm.Parameters.Add(SqlParam_Colum3);
                System.Data.SqlClient.SqlParameter SqlParam_Colum4 = new System.Data.SqlClient.SqlParameter("@Colum4", System.Data.SqlDbType.DateTime);
                SqlParam_Colum4.Value = col4;
                sqlComm.Parameters.Add(SqlParam_Colum4);
                sqlComm.ExecuteNonQuery();
                sqlConnection.Close();
                var returnMessagesList = new List<string>();
                returnMessagesList.Add("Script has been added.");
                returnStatus = true;
                returnErrorMessage = "";
            }
            catch (Exception ex)
            {
                var returnMessagesList = new List<string>();
                returnMessagesList.Add(ex.Message);
                returnStatus = false;
                returnErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Runs Client_CareSearch for page 1 with a pageSize of -1, so every filtered and sorted
        /// row is exported. It converts the list to a DataTable and has UtilitiesBLL.TableToXLSms
        /// produce the spreadsheet bytes. The same five names serve as source columns and as header
        /// labels. A failed search returns an empty stream with the search's status and message.
        /// </summary>
        public System.IO.MemoryStream Client_CareSearchXLS(appMODEL.Client_Care SearchValues, string sortBy, string sortAscendingDescending, out bool returnStatus, out string returnErrorMessage)
        {
            try
            {
                long currentPageNumber = 1;
                long pageSize = -1;
                long totalPages = 0;
                long totalRows = 0;
                System.IO.MemoryStream mymemoryStream = new System.IO.MemoryStream();
                List<appMODEL.Client_Care> Client_CarePage = Client_CareSearch(SearchValues
                    , currentPageNumber
                    , pageSize
                    , sortBy
                    , sortAscendingDescending
                    , out totalRows
                    , out totalPages
                    , out returnStatus
                    , out returnErrorMessage);
                if (!returnStatus)
                {
                    return mymemoryStream;
                }
                // CreateDataTable returns null when the search found no rows, and that null is
                // passed on to TableToXLSms as it is.
                var dt = this.CreateDataTable(Client_CarePage);
                UtilitiesBLL myutilitiesBLL = new UtilitiesBLL();
                string[] displayColumns = { "EOC_ID", "Case_Manager", "Nature_of_Care", "First_Date_of_Episode", "Discharge_Date" };
                string[] displayNames = { "EOC_ID", "Case_Manager", "Nature_of_Care", "First_Date_of_Episode", "Discharge_Date" };
                bool showExcelHeader = true;
                string newFilePath = "c:/AP/Client_CareList.xls";
                mymemoryStream = myutilitiesBLL.TableToXLSms(dt, displayColumns, displayNames, showExcelHeader, newFilePath);
                returnErrorMessage = "";
                returnStatus = true;
                return mymemoryStream;
            }
            catch (Exception ex)
            {
                returnErrorMessage = ex.Message;
                returnStatus = false;
                System.IO.MemoryStream mymemoryStream = new System.IO.MemoryStream();
                return mymemoryStream;
            }
        }

        /*
         * ************************  pdf report **************************
         */

        public String Client_CareSearchPDF(appMODEL.Client_Care SearchValues, long currentPageNumber, long pageSize, string sortBy, string sortAscendingDescending, out long totalRows, out long totalPages, out bool returnStatus, out string returnErrorMessage)
        {
            // Builds the report as HTML markup: a header table, then one table of data rows with
            // alternating colours. total starts at -1 and is incremented before it is compared
            // with linesPerPage. With 10 lines per page, the 11th row closes the table, emits <np
            // />, repeats the header and resets total to 0, and each later block also holds 10
            // rows.
            long total = -1;
            // linesPerPage keeps the caller's page size, because pageSize is set to -1 below so
            // that one search fetches every row.
            long linesPerPage = pageSize;
            try
            {
                totalPages = 0;
                totalRows = 0;
                pageSize = -1;
                String PDFinformation = "";
                String AltColorRow = "#D3DCE5";
                String Logoimg = SearchValues.Logoimg;
                List<appMODEL.Client_Care> Client_CarePage = Client_CareSearch(SearchValues
                                                , currentPageNumber
                                                , pageSize
                                                , sortBy
                                                , sortAscendingDescending
                                                , out totalRows
                                                , out totalPages
                                                , out returnStatus
                                                , out returnErrorMessage);
                // A failed search is turned into an exception so that the catch builds the error
                // markup.
                if (!returnStatus)
                {
                    throw new Exception(returnErrorMessage);
                }

                var dt = this.CreateDataTable(Client_CarePage);

                // With no rows, a notice is emitted but the header table still follows, and dt is
                // null, so the row loop does nothing.
                if (totalRows == 0)
                {
                    PDFinformation += " <div align='center' style='font-family: Arial; font-size: 12px; color: #0000FF; border: 1px solid #000000;'> ";
                    PDFinformation = PDFinformation + " No Data found.";
                    PDFinformation += " </div> ";
                }
                PDFinformation += "<TABLE border='0'>";
                // Table header row
                PDFinformation += "<tr bgcolor='#DCEDEA' >";

                PDFinformation += "<td width='12%' align='left'> ";
                PDFinformation += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                PDFinformation = PDFinformation + " EOC_ID";
                PDFinformation += " </div> ";
                PDFinformation += "</td>";

                PDFinformation += "<td width='22%' align='left'> ";
                PDFinformation += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                PDFinformation = PDFinformation + " Case_Manager";
                PDFinformation += " </div> ";
                PDFinformation += "</td>";

                PDFinformation += "<td width='22%' align='left'> ";
                PDFinformation += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                PDFinformation = PDFinformation + " Nature_of_Care";
                PDFinformation += " </div> ";
                PDFinformation += "</td>";

                PDFinformation += "<td width='21%' align='center'> ";
                PDFinformation += " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                PDFinformation = PDFinformation + " First_Date_of_Episode";
                PDFinformation += " </div> ";
                PDFinformation += "</td>";

                PDFinformation += "<td width='23%' align='center'> ";
                PDFinformation += " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                PDFinformation = PDFinformation + " Discharge_Date";
                PDFinformation += " </div> ";
                PDFinformation += "</td>";

                PDFinformation += "</tr>";

                PDFinformation += "</table>";

                PDFinformation += "<TABLE border='0'>";

                for (int i = 0; dt != null && i < dt.Rows.Count; i++)
                {
                    // Even row indexes use the first colour and odd ones the second, which gives
                    // striped rows.
                    if (i % 2 == 0)
                    {
                        AltColorRow = "#D3DCE5";
                    }
                    else
                    {
                        AltColorRow = "#ebeff2";

                    }
                    appMODEL.Client_Care item = new appMODEL.Client_Care();
                    // Each value is read from the DataTable by column name, with DBNull mapped to
                    // 0, an empty string or DateTime.MinValue.
                    item.EOC_ID = (dt.Rows[i]["EOC_ID"] != DBNull.Value ? Convert.ToInt64(dt.Rows[i]["EOC_ID"]) : 0);
                    item.Case_Manager = (dt.Rows[i]["Case_Manager"] != DBNull.Value ? dt.Rows[i]["Case_Manager"].ToString() : "");
                    item.Nature_of_Care = (dt.Rows[i]["Nature_of_Care"] != DBNull.Value ? dt.Rows[i]["Nature_of_Care"].ToString() : "");
                    if (dt.Rows[i]["First_Date_of_Episode"] == DBNull.Value)
                    {
                        item.First_Date_of_Episode = DateTime.MinValue;
                    }
                    else
                    {
                        item.First_Date_of_Episode = Convert.ToDateTime(dt.Rows[i]["First_Date_of_Episode"]);
                    }
                    if (dt.Rows[i]["Discharge_Date"] == DBNull.Value)
                    {
                        item.Discharge_Date = DateTime.MinValue;
                    }
                    else
                    {
                        item.Discharge_Date = Convert.ToDateTime(dt.Rows[i]["Discharge_Date"]);
                    }
                    total++;
                    // When the running count reaches linesPerPage, the header is repeated in a new
                    // table and the count restarts at 0 for the row about to be written.
                    if (total == linesPerPage)
                    {
                        PDFinformation += "</table>";
                        PDFinformation += "<np />";
                        PDFinformation += "<TABLE border='0'>";
                        // Table header row
                        PDFinformation += "<tr bgcolor='#DCEDEA' >";

                        PDFinformation += "<td width='12%' align='left'> ";
                        PDFinformation += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        PDFinformation = PDFinformation + " EOC_ID";
                        PDFinformation += " </div> ";
                        PDFinformation += "</td>";

                        PDFinformation += "<td width='22%' align='left'> ";
                        PDFinformation += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        PDFinformation = PDFinformation + " Case_Manager";
                        PDFinformation += " </div> ";
                        PDFinformation += "</td>";

                        PDFinformation += "<td width='22%' align='left'> ";
                        PDFinformation += " <div align='left' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        PDFinformation = PDFinformation + " Nature_of_Care";
                        PDFinformation += " </div> ";
                        PDFinformation += "</td>";

                        PDFinformation += "<td width='21%' align='center'> ";
                        PDFinformation += " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        PDFinformation = PDFinformation + " First_Date_of_Episode";
                        PDFinformation += " </div> ";
                        PDFinformation += "</td>";

                        PDFinformation += "<td width='23%' align='center'> ";
                        PDFinformation += " <div align='center' style='font-family: Arial; font-weight: bold; font-size: 8px; color: #000000;'> ";
                        PDFinformation = PDFinformation + " Discharge_Date";
                        PDFinformation += " </div> ";
                        PDFinformation += "</td>";

                        PDFinformation += "</tr>";

                        PDFinformation += "</table>";

                        PDFinformation += "<TABLE border='0'>";
                        total = 0;
                    }
                    // Table cell



                    PDFinformation += "<tr bgcolor='" + AltColorRow + "' >";




                    PDFinformation += "<td width='12%' align='left'> ";
                    PDFinformation += " <div align='left' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
                    PDFinformation = PDFinformation + item.EOC_ID;
                    PDFinformation += " </div> ";
                    PDFinformation += "</td>";

                    PDFinformation += "<td width='22%' align='left'> ";
                    PDFinformation += " <div align='left' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
                    // Text fields are HTML-encoded so that characters such as < or & cannot alter
                    // the markup. The numeric EOC_ID and the FormatDate output are appended as
                    // they are.
                    PDFinformation += System.Net.WebUtility.HtmlEncode(item.Case_Manager);
                    PDFinformation += " </div> ";
                    PDFinformation += "</td>";

                    PDFinformation += "<td width='22%' align='left'> ";
                    PDFinformation += " <div align='left' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
                    PDFinformation += System.Net.WebUtility.HtmlEncode(item.Nature_of_Care);
                    PDFinformation += " </div> ";
                    PDFinformation += "</td>";

                    PDFinformation += "<td width='21%' align='center'> ";
                    PDFinformation += " <div align='center' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
                    // FormatDate is also applied to fallback or MinValue dates, so a missing date
                    // prints whatever FormatDate makes of that value.
                    PDFinformation += UtilitiesBLL.FormatDate(item.First_Date_of_Episode);
                    PDFinformation += " </div> ";
                    PDFinformation += "</td>";

                    PDFinformation += "<td width='23%' align='center'> ";
                    PDFinformation += " <div align='center' style='font-weight: normal; font-family: Arial; font-size: 8px;'> ";
                    PDFinformation += UtilitiesBLL.FormatDate(item.Discharge_Date);
                    PDFinformation += " </div> ";
                    PDFinformation += "</td>";

                    PDFinformation += "</tr>";

                }

                PDFinformation += "</table>";
                returnErrorMessage = "";

                returnStatus = true;
                return PDFinformation;

            }
            catch (Exception ex)
            {
                // The error text is HTML-encoded into a notice box, so the caller gets displayable
                // markup even on failure, along with returnStatus false.
                returnErrorMessage = ex.Message;
                returnStatus = false;
                totalPages = 0;
                totalRows = 0;
                String PDFinformation = "";
                PDFinformation += " <div align='center' style='font-family: Arial; font-size: 12px; color: #0000FF; border: 1px solid #000000;'> ";
                PDFinformation = PDFinformation + " Error Found: " + System.Net.WebUtility.HtmlEncode(returnErrorMessage);
                PDFinformation += " </div> ";
                return PDFinformation;
            }
        }


#region "Utilities"


        /// <summary>
        /// Returns true when Convert.ToInt64 accepts the value. The string "1.5" fails, but the
        /// double 1.5 is rounded and passes, and null converts to 0 and so also passes.
        /// </summary>
        bool IsNumeric(object value)
        {
            bool returnValue = false;
            try
            {
                Int64 val1 = Convert.ToInt64(value);
                returnValue = true;
            }
            catch
            {
            }
            return returnValue;
        }

        bool IsDouble(object value)
        {
            bool returnValue = false;
            try
            {
                double val1 = Convert.ToDouble(value);
                returnValue = true;
            }
            catch
            {
            }
            return returnValue;
        }

        /// <summary>
        /// Uses the same pattern with Convert.ToDecimal; a double outside decimal's range throws,
        /// so it returns false.
        /// </summary>
        bool IsDecimal(object value)
        {
            bool returnValue = false;
            try
            {
                Decimal val1 = Convert.ToDecimal(value);
                returnValue = true;
            }
            catch
            {
            }
            return returnValue;
        }

        /// <summary>
        /// Builds a one-table DataSet whose columns are the public properties of the first
        /// element's runtime type, each typed to match, with one row per element. It returns null
        /// for a null or empty list, or for a type with no public properties. Values are placed by
        /// position, so each element is expected to expose the same properties in the same order as
        /// the first.
        /// </summary>
        public DataSet CreateDataSet<T>(List<T> list)
        {
            if (list == null || (list.Count == 0))
                return null;
            Type elementType = list[0].GetType();
            PropertyInfo[] properties = elementType.GetProperties();
            if (properties.Length == 0)
                return null;
            DataSet dataSet = new DataSet();
            // add columns
            DataTable table = new DataTable();
            DataColumn[] columns = new DataColumn[properties.Length];
            // DataColumn does not accept Nullable<T> as a column type, so a nullable property on
            // the element type makes this line throw.
            for (int i = 0; i < properties.Length; i++)
                columns[i] = new DataColumn(properties[i].Name, properties[i].PropertyType);
            table.Columns.AddRange(columns);
            // add rows to the DataTable
            foreach (T element in list)
            {
                DataRow row = table.NewRow();
                PropertyInfo[] elementProperties = element.GetType().GetProperties();
                for (int i = 0; i < elementProperties.Length; i++)
                    row[i] = elementProperties[i].GetValue(element, null);
                table.Rows.Add(row);
            }
            dataSet.Tables.Add(table);
            return dataSet;
        }

        /// <summary>
        /// Does the same reflection mapping as CreateDataSet but returns the DataTable itself. The
        /// PDF report reads its rows by the Client_Care property names, such as EOC_ID and
        /// Case_Manager, so the column names must keep matching those properties.
        /// </summary>
        public DataTable CreateDataTable<T>(List<T> list)
        {
            if (list == null || (list.Count == 0))
                return null;
            Type elementType = list[0].GetType();
            PropertyInfo[] properties = elementType.GetProperties();
            if (properties.Length == 0)
                return null;
            DataSet dataSet = new DataSet();
            // add columns
            DataTable table = new DataTable();
            DataColumn[] columns = new DataColumn[properties.Length];
            for (int i = 0; i < properties.Length; i++)
                columns[i] = new DataColumn(properties[i].Name, properties[i].PropertyType);
            table.Columns.AddRange(columns);
            // add rows to the DataTable
            foreach (T element in list)
            {
                DataRow row = table.NewRow();
                PropertyInfo[] elementProperties = element.GetType().GetProperties();
                for (int i = 0; i < elementProperties.Length; i++)
                    row[i] = elementProperties[i].GetValue(element, null);
                table.Rows.Add(row);
            }
            return table;
        }

#endregion
    }
}
