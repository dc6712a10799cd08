/*
 * Maps six core ENTITYTABLE columns for Entity Framework through data annotations, binding the
 * class to the table named ENTITYTABLE with SECTOR_ID as its key.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace appMODEL
{
    [Table("ENTITYTABLE")]
    public class ENTITYTABLEEF
    {
		private Int64 _SECTOR_ID;
		private Int64 _PHY_ID;
		private string _SECTOR_NAME;
		private string _SECTOR_TYPE;
		private string _SECTOR_DESC;
		private DateTime? _SECTOR_BORN_DT;


		/// <summary>
		/// Makes SECTOR_ID the entity's primary key, so it identifies each row when EF tracks,
		/// updates or deletes it.
		/// </summary>
		[Key]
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
		/// <summary>
		/// Nullable here, unlike ENTITYTABLE.SECTOR_BORN_DT, so a NULL in the column loads as null.
		/// </summary>
		public DateTime? SECTOR_BORN_DT
		{
			get { return _SECTOR_BORN_DT; }
			set { _SECTOR_BORN_DT = value; }
		}
    }
}
