/*
 * Pairs a risk level's numeric ID with its display name; Client_Care holds lists of these in
 * RiskTypess.
 */
namespace appMODEL
{
    public class Client_CareRiskLevelList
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
