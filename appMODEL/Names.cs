/*
 * Two shapes of a person record are defined here. Names is a wide in-memory carrier: typed values,
 * text copies of the dates, search and date-range strings, id and checkbox lists, and lists of
 * related types. NamesEF is a narrow class mapped through data-annotation attributes to the
 * "Names" table, holding only the id, both names and two nullable dates. Nothing here copies
 * values between the two classes, so whatever moves data from one to the other decides which
 * fields carry over.
 */
using System;
using System.Collections.Generic; 

namespace appMODEL
{
    /// <summary>
    /// Every property is a plain get/set over its backing field, with no validation and no links
    /// between properties. The empty constructor leaves strings and lists null, numbers 0 and dates
    /// at DateTime.MinValue.
    /// </summary>
    public class Names  
    {
        private long _Name_ID;
        public long Name_ID
        {
            get { return _Name_ID; }
            set { _Name_ID = value; }
        }

        private string _Lastname;
        public string Lastname
        {
            get { return _Lastname; }
            set { _Lastname = value; }
        }

        private string _Firstname;
        public string Firstname
        {
            get { return _Firstname; }
            set { _Firstname = value; }
        }

        /// <summary>
        /// Non-nullable here but nullable in NamesEF, so copying a null database date into this
        /// property needs an explicit substitute value.
        /// </summary>
        private DateTime _Date_of_Birth;
        public DateTime Date_of_Birth
        {
            get { return _Date_of_Birth; }
            set { _Date_of_Birth = value; }
        }

        private DateTime _Update_Date;
        public DateTime Update_Date
        {
            get { return _Update_Date; }
            set { _Update_Date = value; }
        }

        private string _GlobalSearchString;
        public string GlobalSearchString
        {
            get { return _GlobalSearchString; }
            set { _GlobalSearchString = value; }
        }

        /// <summary>
        /// The _Str properties are separate fields; setting Date_of_Birth does not change
        /// Date_of_Birth_Str or the other way round, so both must be filled where both are read.
        /// </summary>
        private string _Lastname_Str;
        public string Lastname_Str
        {
            get { return _Lastname_Str; }
            set { _Lastname_Str = value; }
        }

        private string _Firstname_Str;
        public string Firstname_Str
        {
            get { return _Firstname_Str; }
            set { _Firstname_Str = value; }
        }

        private string _Date_of_Birth_Str;
        public string Date_of_Birth_Str
        {
            get { return _Date_of_Birth_Str; }
            set { _Date_of_Birth_Str = value; }
        }

        private string _Update_Date_Str;
        public string Update_Date_Str
        {
            get { return _Update_Date_Str; }
            set { _Update_Date_Str = value; }
        }

        /// <summary>
        /// Both range bounds are stored as raw strings; no parsing or ordering check happens in
        /// this class.
        /// </summary>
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
        /// PK_IDD and CheckBoxx stay null until a caller assigns a list, so calling Add on a fresh
        /// instance throws.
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
            get { return _Logoimg; }
            set { _Logoimg = value; }
        }

        private List<NamesType> _NamesTypes;
        public List<NamesType> NamesTypes
        {
            get { return _NamesTypes; }
            set { _NamesTypes = value; }
        }

        private long _Document_ID;
        public long Document_ID
        {
            get { return _Document_ID; }
            set { _Document_ID = value; }
        }

        /// <summary>
        /// The text level and its numeric id are independent fields; nothing keeps them consistent.
        /// </summary>
        private string _Risk_Level;
        public string Risk_Level
        {
            get { return _Risk_Level; }
            set { _Risk_Level = value; }
        }

        private long _Risk_Level_ID;
        public long Risk_Level_ID
        {
            get { return _Risk_Level_ID; }
            set { _Risk_Level_ID = value; }
        }

        private List<NamesRiskLevelList> _RiskTypess;
        public List<NamesRiskLevelList> RiskTypess
        {
            get { return _RiskTypess; }
            set { _RiskTypess = value; }
        }

        /// <summary>
        /// Stored as int and 0 when never set.
        /// </summary>
        private int _Private_Cover;
        public int Private_Cover
        {
            get { return _Private_Cover; }
            set { _Private_Cover = value; }
        }

        public Names() { }
    }

    /// <summary>
    /// Only five columns are mapped: id, last name, first name, date of birth and update date.
    /// Every other Names field has no counterpart here.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.Table("Names")]
    public class NamesEF
    {
        private long _Name_ID;
        /// <summary>
        /// The Key attribute marks Name_ID as the table's primary key for the mapping.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Key()]
        public long Name_ID
        {
            get { return _Name_ID; }
            set { _Name_ID = value; }
        }

        private string _Lastname;
        public string Lastname
        {
            get { return _Lastname; }
            set { _Lastname = value; }
        }

        private string _Firstname;
        public string Firstname
        {
            get { return _Firstname; }
            set { _Firstname = value; }
        }

        /// <summary>
        /// Nullable so that a row with no stored date maps to null instead of DateTime.MinValue.
        /// </summary>
        private DateTime? _Date_of_Birth;
        public DateTime? Date_of_Birth
        {
            get { return _Date_of_Birth; }
            set { _Date_of_Birth = value; }
        }

        private DateTime? _Update_Date;
        public DateTime? Update_Date
        {
            get { return _Update_Date; }
            set { _Update_Date = value; }
        }

        public NamesEF() { }
    }


}
