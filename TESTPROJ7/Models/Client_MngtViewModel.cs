/*
 * Extends the client record with the grid's paging, sorting, status and export fields, so one
 * object binds a whole request and serializes a whole response.
 */
using appMODEL;
using appBLL;
using System.Collections.Generic;
using System.Data.Entity;
using System.Reflection;

namespace TESTPROJ7.Models
{
    public class Client_MngtViewModel : Client_Mngt
    {
        public long CurrentPageNumber { get; set; }
        public long CurrentRowNumber { get; set; }
        public long PageSize { get; set; }
        public long TotalPages { get; set; }
        public long TotalRows { get; set; }
        public List<string> ReturnMessage { get; set; }
        public bool ReturnStatus { get; set; }
        public string SortBy { get; set; }
        public string SortAscendingDescending { get; set; }
        public long PreviframeWidth { get; set; }
        public long PreviframeHeight { get; set; }
        /// <summary>
        /// The ...2 fields hold the sort and page size that the export actions copy over the grid's
        /// values.
        /// </summary>
        public string SortBy2 { get; set; }
        public string SortAscendingDescending2 { get; set; }
        public long PageSize2 { get; set; }
        public string download_token_value { get; set; }


        /// <summary>
        /// Copies the listed properties of a record onto this instance through
        /// UtilitiesBLL.SetProperties.
        /// </summary>
        public void UpdateViewModel(object fromRecord, PropertyInfo[] fromFields)
        {
            UtilitiesBLL.SetProperties(fromFields, fromRecord, this);
        }

    }
}
