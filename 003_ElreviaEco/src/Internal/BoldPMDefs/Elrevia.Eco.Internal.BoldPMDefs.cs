/*
 * Declares persistence names and types: id and type column names, table names carrying a
 * "<Prefix>" tag, mapping table column names, and short aliases for System.Data DbType values.
 */
using System;
using System.Data;

namespace Elrevia.Eco.Internal.BoldPMDefs
{
	
	public class Unit
	{
		/// <summary>
		/// NO_CLASS and INTERNALNULLKEY share the value -1 as SByte, so the value alone does not
		/// tell them apart.
		/// </summary>
		public const SByte NO_CLASS = -1;
		
		public const SByte INTERNALNULLKEY = -1;
		
		public const String IDCOLUMN_NAME = "BOLD_ID";
		
		public const String TYPECOLUMN_NAME = "BOLD_TYPE";
		
		public static readonly String DEFAULTTABLEPREFIX = "Bold";
		
		/// <summary>
		/// Each table name holds the "&lt;Prefix&gt;" tag; with the tag replaced by
		/// DEFAULTTABLEPREFIX, this one reads "Bold_OBJECT".
		/// </summary>
		public static readonly String OBJECTTABLE_NAME = "<Prefix>_OBJECT";
		
		public static readonly String TYPETABLE_NAME = "<Prefix>_TYPE";
		
		public static readonly String IDTABLE_NAME = "<Prefix>_ID";
		
		public static readonly String TABLETABLE_NAME = "<Prefix>_TABLES";
		
		public static readonly String TIMESTAMPTABLE_NAME = "<Prefix>_TIMESTAMP";
		
		public static readonly String CLOCKLOGTABLE_NAME = "<Prefix>_CLOCKLOG";
		
		public static readonly String LASTCLOCKTABLE_NAME = "<Prefix>_LASTCLOCK";
		
		public static readonly String MemberMappingTable_NAME = "<Prefix>_MEMBERMAPPING";
		
		/// <summary>
		/// Several groups reuse the text "CLASSNAME" and "TABLENAME", so these fields are equal
		/// strings under different names.
		/// </summary>
		public static readonly String MMT_CLASSNAME_COLUMN = "CLASSNAME";
		
		public static readonly String MMT_MEMBERNAME_COLUMN = "MEMBERNAME";
		
		public static readonly String MMT_TABLENAME_COLUMN = "TABLENAME";
		
		public static readonly String MMT_COLUMNS_COLUMN = "COLUMNS";
		
		public static readonly String MMT_MAPPERNAME_COLUMN = "MAPPERNAME";
		
		public static readonly String AllInstancesMappingTable_NAME = "<Prefix>_R_CLSMAP";
		
		public static readonly String AID_CLASSNAME_COLUMN = "CLASSNAME";
		
		public static readonly String AID_TABLENAME_COLUMN = "TABLENAME";
		
		public static readonly String AID_CLASSIDREQUIRED_COLUMN = "CLASSIDREQUIRED";
		
		public static readonly String ObjectStorageMappingTable_NAME = "<Prefix>_W_CLSMAP";
		
		public static readonly String ST_CLASSNAME_COLUMN = "CLASSNAME";
		
		public static readonly String ST_TABLENAME_COLUMN = "TABLENAME";
		
		public const String TABLEPREFIXTAG = "<Prefix>";
		
		public const String TABLEPREFIXTAG_UPPERCASE = "<PREFIX>";
		
		/// <summary>
		/// Equals the length of both "&lt;Prefix&gt;" and "&lt;PREFIX&gt;", eight characters, and
		/// must change if the tags change.
		/// </summary>
		public const Byte TABLEPREFIXTAG_Length = 8;
		
		public static readonly String CLASSNAMECOLUMN_NAME = "CLASSNAME";
		
		public static readonly String TABLENAMECOLUMN_NAME = "TABLENAME";
		
		public static readonly String READONLYCOLUMN_NAME = "READ_ONLY";
		
		public static readonly String TIMESTAMPCOLUMN_NAME = "BOLD_TIME_STAMP";
		
		public static readonly String GLOBALIDCOLUMN_NAME = "EXTERNAL_ID";
		
		public static readonly String TIMESTAMPSTARTCOLUMNNAME = "TIMESTAMPSTART";
		
		public static readonly String TIMESTAMPSTOPCOLUMNNAME = "TIMESTAMPSTOP";
		
		public static readonly String LASTTIMESTAMPCOLUMN_NAME = "LASTTIMESTAMP";
		
		/// <summary>
		/// Each alias maps to a DbType; ftDate and ftDateTime both map to DbType.DateTime.
		/// </summary>
		public const DbType ftBlob = DbType.Binary;
		
		public const DbType ftInteger = DbType.Int32;
		
		public const DbType ftSmallInt = DbType.Int16;
		
		public const DbType ftFloat = DbType.Double;
		
		public const DbType ftDate = DbType.DateTime;
		
		public const DbType ftTime = DbType.Time;
		
		public const DbType ftDateTime = DbType.DateTime;
		
		public const DbType ftBoolean = DbType.Boolean;
		
		public const DbType ftString = DbType.String;
		
		/// <summary>
		/// These column names are static readonly, so changed values take effect without rebuilding
		/// callers, unlike the const names above.
		/// </summary>
		public static readonly String THISTIMESTAMPCOLUMN_NAME = "THISTIMESTAMP";
		
		public static readonly String LASTCLOCKCOLUMN_NAME = "LASTCLOCKTIME";
		
		public static readonly String THISCLOCKCOLUMN_NAME = "THISCLOCKTIME";
		
		public static readonly String MODELVERSIONCOLUMN_NAME = "MODEL_VERSION";
    }
}
