/*
 * Pairs a numeric risk level ID with its name through plain get/set properties; unset, the ID
 * reads 0 and the name null.
 */
namespace appMODEL
{
    public class NamesRiskLevelList
    {
        private long _RiskLevelID;
        public long RiskLevelID
        {
            get { return _RiskLevelID; }
            set { _RiskLevelID = value; }
        }

        private string _RiskLevelName;
        public string RiskLevelName
        {
            get { return _RiskLevelName; }
            set { _RiskLevelName = value; }
        }
    }
}
