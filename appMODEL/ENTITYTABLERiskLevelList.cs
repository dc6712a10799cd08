/*
 * Pairs a numeric risk-level ID with its name; ENTITYTABLE holds a list of these in RiskTypess.
 */
using System;
using System.Web;
namespace appMODEL
{
    public class ENTITYTABLERiskLevelList
    {
		private Int64 _RiskLevelID;
		private string _RiskLevelName;


		public Int64 RiskLevelID
		{
			get { return _RiskLevelID; }
			set { _RiskLevelID = value; }
		}
		public string RiskLevelName
		{
			get { return _RiskLevelName; }
			set { _RiskLevelName = value; }
		}
    }
}
