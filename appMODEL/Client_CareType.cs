/*
 * Pairs a numeric Client_Care_Type_ID with its name. Client_Care holds a list of these in
 * Client_CareTypes, and neither property is validated.
 */
namespace appMODEL
{
    public class Client_CareType
    {
        private long _Client_Care_Type_ID;
        public long Client_Care_Type_ID
        {
            get { return _Client_Care_Type_ID; }
            set { _Client_Care_Type_ID = value; }
        }

        private string _Client_CareTypeName;
        public string Client_CareTypeName
        {
            get { return _Client_CareTypeName; }
            set { _Client_CareTypeName = value; }
        }
    }
}
