/*
 * Static helpers turn values and dates into text, check date strings from forms, and copy property
 * values between records by reflection. Two instance methods open the configured SQL Server
 * connection, reporting failure through out parameters instead of throwing, and render chosen
 * DataTable columns into an in-memory .xls workbook with NPOI.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace appBLL
{
    /// <summary>
    /// Date, copy, connection and spreadsheet helpers shared by the BLLs and view models.
    /// </summary>
    public class UtilitiesBLL
    {
        public static string ConvertToString(object value)
        {
            return value == null ? "" : Convert.ToString(value);
        }

        public static string FormatDate(DateTime value)
        {
            // Uses the current culture's short date pattern, so the output depends on the server's
            // locale.
            return value.ToShortDateString();
        }

        /// <summary>
        /// A blank date counts as valid; IsDateSupplied says whether one was given.
        /// </summary>
        public static bool IsValidDate(string value)
        {
            DateTime dateResult;
            // Example: null, "" or "  " give true without parsing, "2019-03-04" parses and gives
            // true, and "someday" gives false; parsing follows the current culture.
            return !IsDateSupplied(value) || DateTime.TryParse(value, out dateResult);
        }

        public static bool IsDateSupplied(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        public static void SetProperties(PropertyInfo[] fromFields, object fromRecord, object toRecord)
        {
            // Each property is read from fromRecord and written to toRecord, so both must be
            // instances of the type the array came from, or of a type derived from it, or GetValue
            // or SetValue throws; read-only and write-only properties are passed over.
            foreach (PropertyInfo field in fromFields)
            {
                if (field.CanRead && field.CanWrite)
                    field.SetValue(toRecord, field.GetValue(fromRecord, null), null);
            }
        }

        /// <summary>
        /// Returns the opened connection named "RMS-PROD-SQL" in the config.
        /// </summary>
        public SqlConnection CreateConnectionRMSPROD(out bool returnStatus, out string returnErrorMessage)
        {
            // Callers must test returnStatus, not null: a missing config entry fails before
            // assignment and returns null, while a failed Open returns the unopened connection.
            // The caller owns closing it.
            SqlConnection connection = null;
            try
            {
                connection = new SqlConnection(ConfigurationManager.ConnectionStrings["RMS-PROD-SQL"].ConnectionString);
                connection.Open();
                returnStatus = true;
                returnErrorMessage = "";
            }
            catch (Exception ex)
            {
                returnStatus = false;
                returnErrorMessage = ex.Message;
            }
            return connection;
        }

        /// <summary>
        /// Builds an .xls workbook of the named columns, with a header row when showHeader is set.
        /// A null table gives the header row alone; nothing is written to filePath.
        /// </summary>
        public MemoryStream TableToXLSms(DataTable table, string[] columns, string[] headers, bool showHeader, string filePath)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Sheet1");
            ICellStyle dateStyle = workbook.CreateCellStyle();
            dateStyle.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-mm-dd");

            int rowNumber = 0;
            // When shown, the header takes row 0, so data rows start at 1; otherwise they start at
            // 0. headers and columns are indexed separately, so their lengths need not match.
            if (showHeader)
            {
                IRow headerRow = sheet.CreateRow(rowNumber++);
                for (int i = 0; i < headers.Length; i++)
                    headerRow.CreateCell(i).SetCellValue(headers[i]);
            }

            if (table != null)
            {
                foreach (DataRow dataRow in table.Rows)
                {
                    IRow row = sheet.CreateRow(rowNumber++);
                    for (int i = 0; i < columns.Length; i++)
                    {
                        // A name that is not in the table throws. Only long, int, double and
                        // decimal become numeric cells; other numbers, such as short or float,
                        // become text, and DBNull leaves the cell blank.
                        object value = dataRow[columns[i]];
                        ICell cell = row.CreateCell(i);
                        // DateTime.MinValue, for example, fails the 1900 test and is written as
                        // short-date text.
                        if (value is DateTime && ((DateTime)value).Year >= 1900)
                        {
                            cell.SetCellValue((DateTime)value);
                            cell.CellStyle = dateStyle;
                        }
                        else if (value is DateTime)
                            cell.SetCellValue(FormatDate((DateTime)value)); // before Excel's first date
                        else if (value is long || value is int || value is double || value is decimal)
                            cell.SetCellValue(Convert.ToDouble(value));
                        else if (value != DBNull.Value)
                            cell.SetCellValue(Convert.ToString(value));
                    }
                }
            }

            MemoryStream stream = new MemoryStream();
            // The stream is returned without rewinding; ToArray still gives the whole workbook.
            workbook.Write(stream);
            return stream;
        }
    }
}
