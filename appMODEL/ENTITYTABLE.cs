/*
 * Carries a wide, flat set of values in one mutable object with no behaviour of its own. Each
 * public property simply reads or writes a private field of the same name with a leading
 * underscore. The values fall into groups: sector and related numeric IDs, and the sector's name,
 * type, description and born date alongside string versions of them. Two lists of ENTITYTABLEType
 * and ENTITYTABLERiskLevelList items travel with a record. There are also sets of name/type string
 * slots for a table, its child, the child's child and a combo, followed by dbname, servername,
 * dbuser and dbpass. Nothing enforces an order of assignment or any link between groups.
 */
using System;
using System.Collections.Generic;
using System.Web;
namespace appMODEL
{
    /// <summary>
    /// Every setter stores the given value unchanged and every getter returns it unchanged, so
    /// nulls, empty strings, zero IDs and mismatched pairs are all accepted; any validation has to
    /// happen in the code that fills or reads the object.
    /// </summary>
    public class ENTITYTABLE
    {
		/// <summary>
		/// Numeric fields start at 0 until assigned, so a SECTOR_ID of 0 reads the same as one
		/// never set.
		/// </summary>
		private Int64 _SECTOR_ID;
		private Int64 _PHY_ID;
		private string _SECTOR_NAME;
		private string _SECTOR_TYPE;
		private string _SECTOR_DESC;
		/// <summary>
		/// Non-nullable, so an unset value reads as DateTime.MinValue rather than null;
		/// ENTITYTABLEEF uses DateTime? under the same name, so copying from that class needs a
		/// choice for its null case, e.g. GetValueOrDefault() yields MinValue.
		/// </summary>
		private DateTime _SECTOR_BORN_DT;
		private string _GlobalSearchString;
		/// <summary>
		/// These string fields sit beside SECTOR_NAME, SECTOR_TYPE, SECTOR_DESC and SECTOR_BORN_DT
		/// but are separate storage: setting SECTOR_BORN_DT leaves SECTOR_BORN_DT_Str untouched and
		/// the reverse, so any conversion between them is the caller's job.
		/// </summary>
		private string _SECTOR_NAME_Str;
		private string _SECTOR_TYPE_Str;
		private string _SECTOR_DESC_Str;
		private string _SECTOR_BORN_DT_Str;
		/// <summary>
		/// Kept as raw strings, not dates: nothing here parses them or checks that From comes
		/// before To, so either may be null, empty or in any format.
		/// </summary>
		private string _Date_Bought_From;
		private string _Date_Bought_To;
		private string _Created_By;
		/// <summary>
		/// Both lists have no initializer and stay null until a caller assigns one, so calling
		/// PK_IDD.Add on a fresh object throws NullReferenceException; duplicate entries are
		/// allowed, as List&lt;T&gt; permits them.
		/// </summary>
		private List<Int64> _PK_IDD;
		private List<string> _CheckBoxx;
		private string _Logoimg;
		/// <summary>
		/// Holds ENTITYTABLEType items, each an ID/name pair; null until assigned, like the other
		/// lists here.
		/// </summary>
		private List<ENTITYTABLEType> _ENTITYTABLETypes;
		private Int64 _Document_ID;
		/// <summary>
		/// Risk_Level and Risk_Level_ID are independent of each other and of RiskTypess, so nothing
		/// guarantees the ID matches a RiskLevelID in that list or that the name agrees.
		/// </summary>
		private string _Risk_Level;
		private Int64 _Risk_Level_ID;
		private List<ENTITYTABLERiskLevelList> _RiskTypess;
		private Int32 _Private_Cover;
		private string _PHY_NAME;
		private string _PHY_DESC;
		private string _PHY_NOTE;
		private Int64 _KNG_ID;
		/// <summary>
		/// Three ID pairs, each a record ID with its parent's ID; they hold bare numbers only, so
		/// nothing checks that a parent exists or differs from the child.
		/// </summary>
		private Int64 _SECTOR_TOPINNER_ID;
		private Int64 _PARENT_SECTOR_TOPINNER_ID;
		private Int64 _SECTOR_INNER_ID;
		private Int64 _PARENT_SECTOR_INNER_ID;
		private Int64 _SECTOR_COMBO_ID;
		private Int64 _PARENT_SECTOR_COMBO_ID;
		private Int64 _PROP_ID;
		private string _sectortype;
		private string _propnote;
		private string _projname;
		/// <summary>
		/// tablename and primarykey head six fixed column slots, each name followed by its type
		/// string; the pairing exists only through field names, so a seventh column means adding
		/// both a field and a property.
		/// </summary>
		private string _tablename;
		private string _primarykey;
		private string _column1;
		private string _column1type;
		private string _column2;
		private string _column2type;
		private string _column3;
		private string _column3type;
		private string _column4;
		private string _column4type;
		private string _column5;
		private string _column5type;
		private string _column6;
		private string _column6type;
		/// <summary>
		/// The child group has four column slots: names go in child1column1 to child1column4 while
		/// their types go in childcolumn1type to childcolumn4type, so the two sets must be matched
		/// by number.
		/// </summary>
		private string _child1clicked;
		private string _childprog1;
		private string _child1primarykey;
		private string _child1column1;
		private string _childcolumn1type;
		private string _child1column2;
		private string _childcolumn2type;
		private string _child1column3;
		private string _childcolumn3type;
		private string _child1column4;
		private string _childcolumn4type;
		/// <summary>
		/// The childchild group repeats the child layout: four names in childchild1columnN with
		/// types in childchildcolumnNtype.
		/// </summary>
		private string _childchildclicked;
		private string _childchildprog1;
		private string _childchild1primarykey;
		private string _childchild1column1;
		private string _childchildcolumn1type;
		private string _childchild1column2;
		private string _childchildcolumn2type;
		private string _childchild1column3;
		private string _childchildcolumn3type;
		private string _childchild1column4;
		private string _childchildcolumn4type;
		/// <summary>
		/// The combo group is smaller, with only two column name/type slots beside its own primary
		/// key and prog value.
		/// </summary>
		private string _comboclicked;
		private string _comboprog;
		private string _comboprimarykey;
		private string _combocolumn1;
		private string _combocolumn1type;
		private string _combocolumn2;
		private string _combocolumn2type;
		private string _aspxrazorcombo;
		private string _adoefcombo;
		private string _vscombo;
		/// <summary>
		/// A separate field from childprog1; setting one leaves the other unchanged.
		/// </summary>
		private string _childprog2;
		/// <summary>
		/// dbname, servername, dbuser and dbpass are stored and returned exactly as given, with no
		/// trimming, checks or defaults applied here.
		/// </summary>
		private string _dbname;
		private string _servername;
		private string _dbuser;
		private string _dbpass;
		private string _UserName;
		private string _webconfigcombo;


		public Int64 SECTOR_ID
		{
			get { return _SECTOR_ID; }
			set { _SECTOR_ID = value; }
		}
		public Int64 PHY_ID
		{
			get { return _PHY_ID; }
			set { _PHY_ID = value; }
		}
		public string SECTOR_NAME
		{
			get { return _SECTOR_NAME; }
			set { _SECTOR_NAME = value; }
		}
		public string SECTOR_TYPE
		{
			get { return _SECTOR_TYPE; }
			set { _SECTOR_TYPE = value; }
		}
		public string SECTOR_DESC
		{
			get { return _SECTOR_DESC; }
			set { _SECTOR_DESC = value; }
		}
		public DateTime SECTOR_BORN_DT
		{
			get { return _SECTOR_BORN_DT; }
			set { _SECTOR_BORN_DT = value; }
		}
		public string GlobalSearchString
		{
			get { return _GlobalSearchString; }
			set { _GlobalSearchString = value; }
		}
		public string SECTOR_NAME_Str
		{
			get { return _SECTOR_NAME_Str; }
			set { _SECTOR_NAME_Str = value; }
		}
		public string SECTOR_TYPE_Str
		{
			get { return _SECTOR_TYPE_Str; }
			set { _SECTOR_TYPE_Str = value; }
		}
		public string SECTOR_DESC_Str
		{
			get { return _SECTOR_DESC_Str; }
			set { _SECTOR_DESC_Str = value; }
		}
		public string SECTOR_BORN_DT_Str
		{
			get { return _SECTOR_BORN_DT_Str; }
			set { _SECTOR_BORN_DT_Str = value; }
		}
		public string Date_Bought_From
		{
			get { return _Date_Bought_From; }
			set { _Date_Bought_From = value; }
		}
		public string Date_Bought_To
		{
			get { return _Date_Bought_To; }
			set { _Date_Bought_To = value; }
		}
		public string Created_By
		{
			get { return _Created_By; }
			set { _Created_By = value; }
		}
		/// <summary>
		/// The getter returns the stored list itself, not a copy, so a caller that adds or removes
		/// IDs through it changes this object's list; assigning a new list replaces the reference
		/// wholesale.
		/// </summary>
		public List<Int64> PK_IDD
		{
			get { return _PK_IDD; }
			set { _PK_IDD = value; }
		}
		public List<string> CheckBoxx
		{
			get { return _CheckBoxx; }
			set { _CheckBoxx = value; }
		}
		public string Logoimg
		{
			get { return _Logoimg; }
			set { _Logoimg = value; }
		}
		/// <summary>
		/// Returns null unless a list was assigned, so callers iterating it should check first.
		/// </summary>
		public List<ENTITYTABLEType> ENTITYTABLETypes
		{
			get { return _ENTITYTABLETypes; }
			set { _ENTITYTABLETypes = value; }
		}
		public Int64 Document_ID
		{
			get { return _Document_ID; }
			set { _Document_ID = value; }
		}
		public string Risk_Level
		{
			get { return _Risk_Level; }
			set { _Risk_Level = value; }
		}
		public Int64 Risk_Level_ID
		{
			get { return _Risk_Level_ID; }
			set { _Risk_Level_ID = value; }
		}
		/// <summary>
		/// Same behaviour as the other lists: the shared reference, null by default.
		/// </summary>
		public List<ENTITYTABLERiskLevelList> RiskTypess
		{
			get { return _RiskTypess; }
			set { _RiskTypess = value; }
		}
		public Int32 Private_Cover
		{
			get { return _Private_Cover; }
			set { _Private_Cover = value; }
		}
		public string PHY_NAME
		{
			get { return _PHY_NAME; }
			set { _PHY_NAME = value; }
		}
		public string PHY_DESC
		{
			get { return _PHY_DESC; }
			set { _PHY_DESC = value; }
		}
		public string PHY_NOTE
		{
			get { return _PHY_NOTE; }
			set { _PHY_NOTE = value; }
		}
		public Int64 KNG_ID
		{
			get { return _KNG_ID; }
			set { _KNG_ID = value; }
		}
		public Int64 SECTOR_TOPINNER_ID
		{
			get { return _SECTOR_TOPINNER_ID; }
			set { _SECTOR_TOPINNER_ID = value; }
		}
		public Int64 PARENT_SECTOR_TOPINNER_ID
		{
			get { return _PARENT_SECTOR_TOPINNER_ID; }
			set { _PARENT_SECTOR_TOPINNER_ID = value; }
		}
		public Int64 SECTOR_INNER_ID
		{
			get { return _SECTOR_INNER_ID; }
			set { _SECTOR_INNER_ID = value; }
		}
		public Int64 PARENT_SECTOR_INNER_ID
		{
			get { return _PARENT_SECTOR_INNER_ID; }
			set { _PARENT_SECTOR_INNER_ID = value; }
		}
		public Int64 SECTOR_COMBO_ID
		{
			get { return _SECTOR_COMBO_ID; }
			set { _SECTOR_COMBO_ID = value; }
		}
		public Int64 PARENT_SECTOR_COMBO_ID
		{
			get { return _PARENT_SECTOR_COMBO_ID; }
			set { _PARENT_SECTOR_COMBO_ID = value; }
		}
		public Int64 PROP_ID
		{
			get { return _PROP_ID; }
			set { _PROP_ID = value; }
		}
		public string sectortype
		{
			get { return _sectortype; }
			set { _sectortype = value; }
		}
		public string propnote
		{
			get { return _propnote; }
			set { _propnote = value; }
		}
		public string projname
		{
			get { return _projname; }
			set { _projname = value; }
		}
		public string tablename
		{
			get { return _tablename; }
			set { _tablename = value; }
		}
		public string primarykey
		{
			get { return _primarykey; }
			set { _primarykey = value; }
		}
		/// <summary>
		/// Neither setter of a columnN/columnNtype pair touches the other, so a name can be stored
		/// without a type.
		/// </summary>
		public string column1
		{
			get { return _column1; }
			set { _column1 = value; }
		}
		public string column1type
		{
			get { return _column1type; }
			set { _column1type = value; }
		}
		public string column2
		{
			get { return _column2; }
			set { _column2 = value; }
		}
		public string column2type
		{
			get { return _column2type; }
			set { _column2type = value; }
		}
		public string column3
		{
			get { return _column3; }
			set { _column3 = value; }
		}
		public string column3type
		{
			get { return _column3type; }
			set { _column3type = value; }
		}
		public string column4
		{
			get { return _column4; }
			set { _column4 = value; }
		}
		public string column4type
		{
			get { return _column4type; }
			set { _column4type = value; }
		}
		public string column5
		{
			get { return _column5; }
			set { _column5 = value; }
		}
		public string column5type
		{
			get { return _column5type; }
			set { _column5type = value; }
		}
		public string column6
		{
			get { return _column6; }
			set { _column6 = value; }
		}
		public string column6type
		{
			get { return _column6type; }
			set { _column6type = value; }
		}
		/// <summary>
		/// The clicked values are plain strings, not booleans, so any flag meaning depends on the
		/// text callers store.
		/// </summary>
		public string child1clicked
		{
			get { return _child1clicked; }
			set { _child1clicked = value; }
		}
		public string childprog1
		{
			get { return _childprog1; }
			set { _childprog1 = value; }
		}
		public string child1primarykey
		{
			get { return _child1primarykey; }
			set { _child1primarykey = value; }
		}
		public string child1column1
		{
			get { return _child1column1; }
			set { _child1column1 = value; }
		}
		public string childcolumn1type
		{
			get { return _childcolumn1type; }
			set { _childcolumn1type = value; }
		}
		public string child1column2
		{
			get { return _child1column2; }
			set { _child1column2 = value; }
		}
		public string childcolumn2type
		{
			get { return _childcolumn2type; }
			set { _childcolumn2type = value; }
		}
		public string child1column3
		{
			get { return _child1column3; }
			set { _child1column3 = value; }
		}
		public string childcolumn3type
		{
			get { return _childcolumn3type; }
			set { _childcolumn3type = value; }
		}
		public string child1column4
		{
			get { return _child1column4; }
			set { _child1column4 = value; }
		}
		public string childcolumn4type
		{
			get { return _childcolumn4type; }
			set { _childcolumn4type = value; }
		}
		public string childchildclicked
		{
			get { return _childchildclicked; }
			set { _childchildclicked = value; }
		}
		public string childchildprog1
		{
			get { return _childchildprog1; }
			set { _childchildprog1 = value; }
		}
		public string childchild1primarykey
		{
			get { return _childchild1primarykey; }
			set { _childchild1primarykey = value; }
		}
		public string childchild1column1
		{
			get { return _childchild1column1; }
			set { _childchild1column1 = value; }
		}
		public string childchildcolumn1type
		{
			get { return _childchildcolumn1type; }
			set { _childchildcolumn1type = value; }
		}
		public string childchild1column2
		{
			get { return _childchild1column2; }
			set { _childchild1column2 = value; }
		}
		public string childchildcolumn2type
		{
			get { return _childchildcolumn2type; }
			set { _childchildcolumn2type = value; }
		}
		public string childchild1column3
		{
			get { return _childchild1column3; }
			set { _childchild1column3 = value; }
		}
		public string childchildcolumn3type
		{
			get { return _childchildcolumn3type; }
			set { _childchildcolumn3type = value; }
		}
		public string childchild1column4
		{
			get { return _childchild1column4; }
			set { _childchild1column4 = value; }
		}
		public string childchildcolumn4type
		{
			get { return _childchildcolumn4type; }
			set { _childchildcolumn4type = value; }
		}
		public string comboclicked
		{
			get { return _comboclicked; }
			set { _comboclicked = value; }
		}
		public string comboprog
		{
			get { return _comboprog; }
			set { _comboprog = value; }
		}
		public string comboprimarykey
		{
			get { return _comboprimarykey; }
			set { _comboprimarykey = value; }
		}
		public string combocolumn1
		{
			get { return _combocolumn1; }
			set { _combocolumn1 = value; }
		}
		public string combocolumn1type
		{
			get { return _combocolumn1type; }
			set { _combocolumn1type = value; }
		}
		public string combocolumn2
		{
			get { return _combocolumn2; }
			set { _combocolumn2 = value; }
		}
		public string combocolumn2type
		{
			get { return _combocolumn2type; }
			set { _combocolumn2type = value; }
		}
		public string aspxrazorcombo
		{
			get { return _aspxrazorcombo; }
			set { _aspxrazorcombo = value; }
		}
		public string adoefcombo
		{
			get { return _adoefcombo; }
			set { _adoefcombo = value; }
		}
		public string vscombo
		{
			get { return _vscombo; }
			set { _vscombo = value; }
		}
		public string childprog2
		{
			get { return _childprog2; }
			set { _childprog2 = value; }
		}
		public string dbname
		{
			get { return _dbname; }
			set { _dbname = value; }
		}
		public string servername
		{
			get { return _servername; }
			set { _servername = value; }
		}
		public string dbuser
		{
			get { return _dbuser; }
			set { _dbuser = value; }
		}
		public string dbpass
		{
			get { return _dbpass; }
			set { _dbpass = value; }
		}
		public string UserName
		{
			get { return _UserName; }
			set { _UserName = value; }
		}
		/// <summary>
		/// Follows the same pattern as every other property: no default, so it reads null until
		/// set.
		/// </summary>
		public string webconfigcombo
		{
			get { return _webconfigcombo; }
			set { _webconfigcombo = value; }
		}
    }
}
