/*
 * Maps one class to the Client_Mngt table through data-annotation attributes and declares two
 * plain ID-and-name classes without table mapping.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace appMODEL {
    [Table("Client_Mngt")]
    public class Client_MngtEF {

        /// <summary>
        /// CM_ID is the primary key, while EOC_ID carries no key or foreign-key attribute.
        /// </summary>
        [Key]
        public long CM_ID { get; set; }
        public long EOC_ID       { get; set; }
        public string Discipline   { get; set; }
        public string Client_Status  { get; set; }
        /// <summary>
        /// Both dates are nullable, so a record may lack them.
        /// </summary>
        public DateTime? First_Date_of_Contact  { get; set; }
        public DateTime? Discharge_Date{ get; set; }
    }
    public class Client_MngtType {

        public long Client_Mngt_Type_ID { get; set; }
        public string Client_MngtTypeName      { get; set; }
    }
    public class Client_MngtRiskLevelList {

        public long RiskLevelID { get; set; }
        public string RiskLevelName      { get; set; }
    }
}
