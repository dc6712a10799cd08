/*
 * Pairs a numeric type ID with its name; ENTITYTABLE carries a list of these in ENTITYTABLETypes,
 * with nothing checking that IDs are unique.
 */
using System;
using System.Web;
namespace appMODEL
{
    public class ENTITYTABLEType
    {
		private Int64 _ENTITYTABLE_Type_ID;
		private string _ENTITYTABLETypeName;


		public Int64 ENTITYTABLE_Type_ID
		{
			get { return _ENTITYTABLE_Type_ID; }
			set { _ENTITYTABLE_Type_ID = value; }
		}
		public string ENTITYTABLETypeName
		{
			get { return _ENTITYTABLETypeName; }
			set { _ENTITYTABLETypeName = value; }
		}
    }
}
