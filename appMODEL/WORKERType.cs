/*
 * Pairs a numeric WORKER_Type_ID with WORKERTypeName through plain get/set properties, unchecked;
 * unset values read as 0 and null.
 */
namespace appMODEL
{
    public class WORKERType
    {
        private long _WORKER_Type_ID;
        public long WORKER_Type_ID
        {
            get { return _WORKER_Type_ID; }
            set { _WORKER_Type_ID = value; }
        }

        private string _WORKERTypeName;
        public string WORKERTypeName
        {
            get { return _WORKERTypeName; }
            set { _WORKERTypeName = value; }
        }
    }
}
