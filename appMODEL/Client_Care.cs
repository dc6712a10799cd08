/*
 * Holds the values of a Client_Care record in two shapes. Client_Care is a property bag that
 * carries the record with its display strings, search and date-filter text, selection lists,
 * lookup lists and risk values. Client_CareEF maps only six of those values onto the Client_Care
 * table. Every property is a plain get/set over a private field with no checks or side effects, so
 * values stay exactly as callers set them. Moving data between the two classes needs explicit
 * handling of the two dates, which are DateTime in one class and nullable DateTime in the other.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
namespace appMODEL
{
    /// <summary>
    /// No field has an initializer and no constructor sets one. Lists and strings therefore start
    /// as null, IDs and Private_Cover as 0, and both DateTime values as DateTime.MinValue.
    /// </summary>
    public class Client_Care
    {
        private long _EOC_ID;
        public long EOC_ID
        {
            get { return _EOC_ID; }
            set { _EOC_ID = value; }
        }

        private long _Name_ID;
        public long Name_ID
        {
            get { return _Name_ID; }
            set { _Name_ID = value; }
        }

        private string _Case_Manager;
        public string Case_Manager
        {
            get { return _Case_Manager; }
            set { _Case_Manager = value; }
        }

        private string _Nature_of_Care;
        public string Nature_of_Care
        {
            get { return _Nature_of_Care; }
            set { _Nature_of_Care = value; }
        }

        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue rather than null. Code that
        /// fills it from Client_CareEF has to decide what a missing date becomes.
        /// </summary>
        DateTime _First_Date_of_Episode;
        public DateTime First_Date_of_Episode
        {
            get { return _First_Date_of_Episode; }
            set { _First_Date_of_Episode = value; }
        }

        DateTime _Discharge_Date;
        public DateTime Discharge_Date
        {
            get { return _Discharge_Date; }
            set { _Discharge_Date = value; }
        }

        private string _GlobalSearchString;
        public string GlobalSearchString
        {
            get { return _GlobalSearchString; }
            set { _GlobalSearchString = value; }
        }

        /// <summary>
        /// The _Str properties are separate fields, not views over the typed ones. Setting
        /// Case_Manager or Discharge_Date leaves the matching _Str value unchanged, so whoever
        /// fills them must keep both in step.
        /// </summary>
        private string _Case_Manager_Str;
        public string Case_Manager_Str
        {
            get { return _Case_Manager_Str; }
            set { _Case_Manager_Str = value; }
        }

        private string _Nature_of_Care_Str;
        public string Nature_of_Care_Str
        {
            get { return _Nature_of_Care_Str; }
            set { _Nature_of_Care_Str = value; }
        }

        private string _First_Date_of_Episode_Str;
        public string First_Date_of_Episode_Str
        {
            get { return _First_Date_of_Episode_Str; }
            set { _First_Date_of_Episode_Str = value; }
        }

        private string _Discharge_Date_Str;
        public string Discharge_Date_Str
        {
            get { return _Discharge_Date_Str; }
            set { _Discharge_Date_Str = value; }
        }

        /// <summary>
        /// Held as text and stored as given, with no parsing, no format check and no check that it
        /// comes before Date_Bought_To.
        /// </summary>
        string _Date_Bought_From;
        public string Date_Bought_From
        {
            get
            {
                return _Date_Bought_From;
            }
            set
            {
                _Date_Bought_From = value;
            }
        }

        string _Date_Bought_To;
        public string Date_Bought_To
        {
            get
            {
                return _Date_Bought_To;
            }
            set
            {
                _Date_Bought_To = value;
            }
        }

        private string _Created_By;
        public string Created_By
        {
            get { return _Created_By; }
            set { _Created_By = value; }
        }

        /// <summary>
        /// Null until a caller assigns a list, so adding to it first needs a new List. Nothing
        /// links its entries to the positions in CheckBoxx.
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

        private string _Logoimg;
        public string Logoimg
        {
            get
            {
                return _Logoimg;
            }
            set
            {
                _Logoimg = value;
            }
        }

        private List<Client_CareType> _Client_CareTypes;
        public List<Client_CareType> Client_CareTypes
        {
            get { return _Client_CareTypes; }
            set { _Client_CareTypes = value; }
        }

        long _Document_ID;
        public long Document_ID
        {
            get { return _Document_ID; }
            set { _Document_ID = value; }
        }

        /// <summary>
        /// Risk_Level and Risk_Level_ID are stored independently, and neither is checked against
        /// the entries of RiskTypess.
        /// </summary>
        private string _Risk_Level;
        public string Risk_Level
        {
            get { return _Risk_Level; }
            set { _Risk_Level = value; }
        }

        long _Risk_Level_ID;
        public long Risk_Level_ID
        {
            get { return _Risk_Level_ID; }
            set { _Risk_Level_ID = value; }
        }

        private List<Client_CareRiskLevelList> _RiskTypess;
        public List<Client_CareRiskLevelList> RiskTypess
        {
            get { return _RiskTypess; }
            set { _RiskTypess = value; }
        }

        /// <summary>
        /// An int with no range check; it reads as 0 until set.
        /// </summary>
        int _Private_Cover;
        public int Private_Cover
        {
            get { return _Private_Cover; }
            set { _Private_Cover = value; }
        }

    }

    /// <summary>
    /// The Table attribute maps this class to the Client_Care table, and the Key attribute makes
    /// EOC_ID its key. Only these six values have a counterpart here.
    /// </summary>
    [Table("Client_Care")]
    public class Client_CareEF
    {
        private long _EOC_ID;
        [System.ComponentModel.DataAnnotations.Key]
        public long EOC_ID
        {
            get { return _EOC_ID; }
            set { _EOC_ID = value; }
        }

        private long _Name_ID;
        public long Name_ID
        {
            get { return _Name_ID; }
            set { _Name_ID = value; }
        }

        private string _Case_Manager;
        public string Case_Manager
        {
            get { return _Case_Manager; }
            set { _Case_Manager = value; }
        }

        private string _Nature_of_Care;
        public string Nature_of_Care
        {
            get { return _Nature_of_Care; }
            set { _Nature_of_Care = value; }
        }

        /// <summary>
        /// Nullable, so a row with no date comes back as null. Copying it into
        /// Client_Care.First_Date_of_Episode needs .Value, a cast or GetValueOrDefault, and the
        /// first two throw InvalidOperationException on null.
        /// </summary>
        DateTime? _First_Date_of_Episode;
        public DateTime? First_Date_of_Episode
        {
            get { return _First_Date_of_Episode; }
            set { _First_Date_of_Episode = value; }
        }

        DateTime? _Discharge_Date;
        public DateTime? Discharge_Date
        {
            get { return _Discharge_Date; }
            set { _Discharge_Date = value; }
        }
    }
}
