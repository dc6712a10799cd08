/*
 * Two shapes of a worker record are defined here, following the same pattern as the Names classes.
 * WORKER carries the id, names, a search string, date-range strings, id and checkbox lists and a
 * list of related types. WORKEREF is mapped through data-annotation attributes to the "WORKER"
 * table with only the id and the two names. No conversion between the two classes is shown.
 */
using System.Collections.Generic;

namespace appMODEL
{
    /// <summary>
    /// Unlike Names, this class has no dates, so the date-range strings are its only date-related
    /// data. They are kept as raw text.
    /// </summary>
    public class WORKER
    {
        private long _WORKER_ID;
        public long WORKER_ID
        {
            get { return _WORKER_ID; }
            set { _WORKER_ID = value; }
        }

        private string _LastName;
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        private string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        private string _GlobalSearchString;
        public string GlobalSearchString
        {
            get { return _GlobalSearchString; }
            set { _GlobalSearchString = value; }
        }


        private string _Date_Bought_From;
        public string Date_Bought_From
        {
            get { return _Date_Bought_From; }
            set { _Date_Bought_From = value; }
        }

        private string _Date_Bought_To;
        public string Date_Bought_To
        {
            get { return _Date_Bought_To; }
            set { _Date_Bought_To = value; }
        }

        private string _Created_By;
        public string Created_By
        {
            get { return _Created_By; }
            set { _Created_By = value; }
        }

        /// <summary>
        /// Both lists start null because the empty constructor sets nothing.
        /// </summary>
        private List<long> _PK_IDD;
        public List<long> PK_IDD
        {
            get { return _PK_IDD; }
            set { _PK_IDD = value; }
        }

        private List<string> _CheckBoxx;
        public List<string> CheckBoxx
        {
            get { return _CheckBoxx; }
            set { _CheckBoxx = value; }
        }

        private List<WORKERType> _WORKERTypes;
        public List<WORKERType> WORKERTypes
        {
            get { return _WORKERTypes; }
            set { _WORKERTypes = value; }
        }
        public WORKER() { }
    }

    /// <summary>
    /// Only three columns are mapped. Search, range, list and created-by data exist only on WORKER.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("WORKER")]
    public class WORKEREF
    {
        private long _WORKER_ID;
        /// <summary>
        /// The Key attribute marks WORKER_ID as the primary key for this table mapping.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key()]
        public long WORKER_ID
        {
            get { return _WORKER_ID; }
            set { _WORKER_ID = value; }
        }

        private string _LastName;
        public string LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        private string _FirstName;
        public string FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        public WORKEREF() { }
    }


}
