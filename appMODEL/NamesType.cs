/*
 * Pairs a numeric Names_Type_ID with NamesTypeName through plain get/set properties, unvalidated;
 * unset, they read as 0 and null.
 */
namespace appMODEL
{
    public class NamesType
    {
        private long _Names_Type_ID;
        public long Names_Type_ID
        {
            get { return _Names_Type_ID; }
            set { _Names_Type_ID = value; }
        }

        private string _NamesTypeName;
        public string NamesTypeName
        {
            get { return _NamesTypeName; }
            set { _NamesTypeName = value; }
        }
    }
}
