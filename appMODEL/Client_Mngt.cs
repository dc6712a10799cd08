/*
 * Carries a Client_Mngt record as a property bag: its CM_ID and EOC_ID numbers, discipline and
 * status, contact and discharge dates with their string forms, search and date-filter text,
 * selection lists, lookup lists and risk values. Each property is a plain get/set over a private
 * field, so nothing is computed, converted or validated on the way in or out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
namespace appMODEL
{
    /// <summary>
    /// Fields have no initializers, so lists and strings start as null, IDs and Private_Cover as 0,
    /// and the two DateTime values as DateTime.MinValue.
    /// </summary>
    public class Client_Mngt
    {
        private long _CM_ID;
        public long CM_ID
        {
            get { return _CM_ID; }
            set { _CM_ID = value; }
        }

        /// <summary>
        /// Shares its name with the key of Client_CareEF. Nothing here checks that the value
        /// matches an existing Client_Care record.
        /// </summary>
        private long _EOC_ID;
        public long EOC_ID
        {
            get { return _EOC_ID; }
            set { _EOC_ID = value; }
        }

        private string _Discipline;
        public string Discipline
        {
            get { return _Discipline; }
            set { _Discipline = value; }
        }

        private string _Client_Status;
        public string Client_Status
        {
            get { return _Client_Status; }
            set { _Client_Status = value; }
        }

        /// <summary>
        /// Non-nullable, so a record with no contact date or no discharge date cannot hold null. An
        /// unset value reads as DateTime.MinValue.
        /// </summary>
        DateTime _First_Date_of_Contact;
        public DateTime First_Date_of_Contact
        {
            get { return _First_Date_of_Contact; }
            set { _First_Date_of_Contact = value; }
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
        /// Independent of Discipline, because the two are separate fields and updating one does not
        /// refresh the other. The same holds for each _Str property.
        /// </summary>
        private string _Discipline_Str;
        public string Discipline_Str
        {
            get { return _Discipline_Str; }
            set { _Discipline_Str = value; }
        }

        private string _Client_Status_Str;
        public string Client_Status_Str
        {
            get { return _Client_Status_Str; }
            set { _Client_Status_Str = value; }
        }

        private string _First_Date_of_Contact_Str;
        public string First_Date_of_Contact_Str
        {
            get { return _First_Date_of_Contact_Str; }
            set { _First_Date_of_Contact_Str = value; }
        }

        private string _Discharge_Date_Str;
        public string Discharge_Date_Str
        {
            get { return _Discharge_Date_Str; }
            set { _Discharge_Date_Str = value; }
        }

        /// <summary>
        /// Stored as raw text, with no parsing and no check that it falls before Date_Bought_To.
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
        /// Null until a caller assigns a list. PK_IDD and CheckBoxx are separate lists with no
        /// enforced link in length or order.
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

        private List<Client_MngtType> _Client_MngtTypes;
        public List<Client_MngtType> Client_MngtTypes
        {
            get { return _Client_MngtTypes; }
            set { _Client_MngtTypes = value; }
        }

        long _Document_ID;
        public long Document_ID
        {
            get { return _Document_ID; }
            set { _Document_ID = value; }
        }

        private string _Risk_Level;
        public string Risk_Level
        {
            get { return _Risk_Level; }
            set { _Risk_Level = value; }
        }

        /// <summary>
        /// Kept apart from Risk_Level and from RiskTypess, so the ID, the name and the list of
        /// choices can disagree unless the caller keeps them aligned.
        /// </summary>
        long _Risk_Level_ID;
        public long Risk_Level_ID
        {
            get { return _Risk_Level_ID; }
            set { _Risk_Level_ID = value; }
        }

        private List<Client_MngtRiskLevelList> _RiskTypess;
        public List<Client_MngtRiskLevelList> RiskTypess
        {
            get { return _RiskTypess; }
            set { _RiskTypess = value; }
        }

        int _Private_Cover;
        public int Private_Cover
        {
            get { return _Private_Cover; }
            set { _Private_Cover = value; }
        }
    }
}
