/*
 * Wraps a native Access data layer behind the common cursor interface. MSACursor holds one
 * MSACommand and forwards row movement, result-set switching, error text and release to it. Its
 * column methods each fetch a Column record through GetColumn and copy one field out only when
 * that lookup returns 0. RenverelMSA declares the native entry points as static P/Invoke methods
 * over raw handle pointers. MSAConnectionString stores the provider name, the default vendor
 * client library and the blob size as connection settings.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Data.MSAccess
{
    public partial class MSACursor : Elrevia.Data.Common.ISQLCursor
	{
		/// <summary>
		/// Every forwarding method dereferences this field. The constructor sets it once, so a null
		/// command passed in fails with NullReferenceException on the first call, not at
		/// construction.
		/// </summary>
		private MSACommand m_MSAComm;

		private void Init()
		{
			m_MSAComm = null;
		}

        public MSACursor (MSACommand MSAComm)
		{
			Init();
			m_MSAComm = MSAComm;
		}

		/// <summary>
		/// The command writes the count through the ref argument; the return value is only the
		/// status.
		/// </summary>
		public int GetRowsAffected(ref Int32 lRowsAffected)
		{
			return m_MSAComm.GetRowsAffected(ref lRowsAffected);
		}
		
		public int Next()
		{
			return m_MSAComm.Next();
		}

		/// <summary>
		/// The new cursor comes back through the out parameter and its column count through
		/// nResultCols, both filled by the command.
		/// </summary>
		public int GetNextResult(out  Elrevia.Data.Common.ISQLCursor SQLCur,  ref Int16 nResultCols)
		{
			return m_MSAComm.GetNextCursor(out SQLCur, ref nResultCols);
		}

		/// <summary>
		/// Releasing the cursor closes the underlying command, not just this wrapper, so later
		/// calls on this cursor go to a closed command.
		/// </summary>
		public int Release()
		{
			return m_MSAComm.Close();
		}

		public Int16 GetColumnCount()
		{
			return m_MSAComm.GetColumnCount();
		}

		/// <summary>
		/// If the status is nonzero or no Column comes back, szColName keeps whatever the caller
		/// passed in. Callers must test the return code rather than the output; the other column
		/// getters follow the same rule.
		/// </summary>
		public int GetColumnName(Int16 uCol, ref String szColName)
		{
			int iRet = 0;
			Column pCol = null;
			iRet = m_MSAComm.GetColumn(uCol, out pCol);
			if (iRet == 0 && pCol != null)
			{
				szColName = pCol.szColName;
			}
			return iRet;
		}

		public int GetColumnTypeName(Int16 uCol, ref String szTypeName)
		{
			int iRet = 0;
			Column pCol = null;
			iRet = m_MSAComm.GetColumn(uCol, out pCol);
			if (iRet == 0 && pCol != null)
			{
				szTypeName = pCol.szColTypeName;
			}
			return iRet;
		}

		/// <summary>
		/// Both type and subtype come from the logical fields of one Column lookup, so they are
		/// either both updated or both left untouched.
		/// </summary>
		public int GetColumnType(Int16 uCol, ref Int16 uType, ref Int16 uSubType)
		{
			int iRet = 0;
			Column pCol = null;
			iRet = m_MSAComm.GetColumn(uCol, out pCol);
			if (iRet == 0 && pCol != null)
			{
				uType = pCol.uLogType;
				uSubType = pCol.uLogSubType;
			}
			return iRet;
		}

		/// <summary>
		/// The logical length is cast to Int32 to match the interface signature.
		/// </summary>
		public int GetColumnLength(Int16 uCol, ref Int32 ulLength)
		{
			int iRet = 0;
			Column pCol = null;
			iRet = m_MSAComm.GetColumn(uCol, out pCol);
			if (iRet == 0 && pCol != null)
			{
				ulLength = (Int32)pCol.uLogLength;
			}
			return iRet;

		}

		public int GetErrorMessage(ref System.Text.StringBuilder ErrorMessage)
		{
			return m_MSAComm.GetErrorMessage(ref ErrorMessage);
		}

		public int GetByte(Int16 uColumn, ref Byte Data, ref Int32 iInd)
		{
			return 0;
		}

		public int GetChar(Int16 uColumn, ref Char Data, ref Int32 iInd)
		{
			return 0;
		}

		/// <summary>
		/// The buffer is sized from the column's uLength, not uLogLength. For example, a column
		/// with uLength 20 gets a builder of capacity 20. The builder is then filled by the
		/// StringBuilder overload of GetString. Data is replaced only when that call returns 0 and
		/// iInd is not -1; otherwise Data stays as passed in.
		/// </summary>
		public int GetString(Int16 uColumn, ref String Data, ref Int32 iInd)
		{
			int iRet = 0;
			Column pCol = null;
			iRet = m_MSAComm.GetColumn(uColumn, out pCol);
			if (iRet == 0 && pCol != null)
			{
				System.Text.StringBuilder MyData = new System.Text.StringBuilder((int)pCol.uLength);
				iRet = this.GetString(uColumn, ref MyData, ref iInd);
				if (iRet == 0 && iInd != -1)
				{
					Data = MyData.ToString();
				}
			}
			return iRet;
		}
	}

	/// <summary>
	/// Each declaration binds to an export of bdpmsa15.dll. The pointer signatures need unsafe
	/// code, and callers must pass pinned or stack addresses for every out pointer.
	/// </summary>
	public class RenverelMSA
	{
		/// <summary>
		/// SQLInit takes the vendor library and resource names and is paired with SQLExit.
		/// </summary>
		[DllImport("bdpmsa15.dll")]
		public static extern int SQLInit(string szVendorLib, string szResource);

		[DllImport("bdpmsa15.dll")]
		public static extern int SQLExit();

		//-----------------SQLConnectionR ------------------------
		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLAllocConnection(void** pphdbc);

		/// <summary>
		/// phdbc is the handle written through SQLAllocConnection's void** argument. SQLDisConnect,
		/// SQLFreeConnection and the option calls take that same handle.
		/// </summary>
		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLGetConnection(void* phdbc, 
			string szDatabase, string szUser, string szPasswd);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLDisConnect(void* phdbc);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLFreeConnection(void* phdbc);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLGetConnectionOption(void* phdbc, 
			int eOption, int* piLen, int* piValue);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLSetConnectionOption(void* phdbc, 
			int eOption, int iValue);

		/// <summary>
		/// This overload shares its export name with the int version and differs only in
		/// marshalling Value as a string.
		/// </summary>
		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLSetConnectionOption(void* phdbc, 
			int eOption, string Value);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLTransact(void* phdbc, int eTCmd);

		/// <summary>
		/// The statement handle is written through pphstmt, and each statement-level call below
		/// takes it as phstmt.
		/// </summary>
		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLGetStatement(void* phdbc, void** pphstmt);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLFreeStatement(void* phstmt, int STMTFreeType);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLGetStatementOption(void* phstmt, 
			int eOption, 
			int* piLen, 
			int* piValue);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLSetStatementOption(void* phstmt,
			int eOption, 
			int iValue);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLPrepare(void* phstmt,
			string szSQL, 
			int ParamCount);
		
		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLExecute(void* phstmt, short* piResultCols);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLRowsAffected(void* phstmt, 
			int* plRowsAffected);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLGetNextCursor(void* phstmt, short* piResultCols);

		/// <summary>
		/// Both handles are passed, and the marshalled text buffer takes its size from the
		/// StringBuilder's capacity. piLen receives the returned length.
		/// </summary>
		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLGetError(void* phdbc, void* phstmt, System.Text.StringBuilder szNativeError, int lErrBuffSize, short* piLen);

		//-----------------Intenal API begin-----------------------
		[DllImport("bdpmsa15.dll", EntryPoint = "SQLCopyData")]
		unsafe public static extern int SQLCopyString(void* phstmt, short uColumn, short uPhyType, 
			System.Text.StringBuilder pDest, int iLen, int* pInd);

		/// <summary>
		/// SQLCopyString above binds to this same SQLCopyData export through EntryPoint,
		/// marshalling the destination as a StringBuilder instead of a raw pointer.
		/// </summary>
		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLCopyData(void* phstmt, short uColumn, short uPhyType, 
			void* pDest, int iLen, int* pInd);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLCopyParamData(void* phstmt, short uColumn, short uPhyType, 
			void* pDest, int iLen, int* pInd);

		/// <summary>
		/// Like SQLCopyString, this is a string-marshalling alias of SQLCopyParamData.
		/// </summary>
		[DllImport("bdpmsa15.dll", EntryPoint = "SQLCopyParamData")]
		unsafe public static extern int SQLCopyParamString(void* phstmt, short uColumn, short uPhyType, 
			System.Text.StringBuilder pDest, int iLen, int* pInd);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLGetRecord(void* phstmt);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLGetBlobLength(void* phstmt, short uColumn, 
			short uPhyType, int* pulLength, int* pInd);

		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLPutTimeStamp(void* pSrc, void* pParamBuffer);

		/// <summary>
		/// The two StringBuilders carry the column and table names, with iColNameLen giving the
		/// name buffer size. Every other attribute is written through its pointer.
		/// </summary>
		[DllImport("bdpmsa15.dll")]
		unsafe public static extern int SQLDescribeCol(
			void * 	phstmt, 
			short 	uColumn,
			System.Text.StringBuilder	szColName, 
			short 	iColNameLen, 
			short*	piColNameLen,
			short*	puPHYType, 
			short* 	puSubType, 
			short* 	puLength,
			short* 	piPrecision, 
			short* 	piScale, 
			short* 	piNullable, 
			System.Text.StringBuilder	szTblName );
		
	[DllImport("bdpmsa15.dll")]
	unsafe public static extern int SQLBindCol(void* phstmt, 
		short uColumn, 
		short uPHYType, 
		void* pBuff, 
		int iLength, 
		void* piLength);

	/// <summary>
	/// Unlike the copy functions, which take int* indicators, the indicator here is a short*.
	/// </summary>
	[DllImport("bdpmsa15.dll")]
	unsafe public static extern int SQLSetParameter(void* phstmt, 
		short uColumn,
		string szName, 
		short uPhyType, 
		short uSubType, 
		int uPrecision, 
		short iScale, 
		uint ulLength, 
		uint uOffset,	
		uint uParamBufferSize, 
		void* pData, 
		short* piInd,
		int  STMTParamType);
	
	
	//-----------------MetaData API begin-----------------------
	[DllImport("bdpmsa15.dll", EntryPoint = "SQLObjGetTables")]
	unsafe public static extern int SQLGetTables(void* phstmt, 
		string szCatalogName,
		string szOwnerName, 
		string szTableName, 
		int uType, 
		short* piResultCols);

	/// <summary>
	/// The metadata calls are exposed under shorter managed names, bound through EntryPoint to
	/// SQLObj-prefixed exports. Each takes a short* result-column count, as SQLExecute does.
	/// </summary>
	[DllImport("bdpmsa15.dll", EntryPoint = "SQLObjGetColumns")]
	unsafe public static extern int SQLGetColumns(void* phstmt, 
		string szCatalogName,
		string szOwnerName,
		string szTableName,
		string szColumnName,
		short* piResultCols);

	[DllImport("bdpmsa15.dll", EntryPoint = "SQLObjGetProc")]
	unsafe public static extern int SQLGetProc(void* phstmt,
		string szCatalogName,
		string szOwnerName, 
		string szTableName, 
		short* piResultCols );

	[DllImport("bdpmsa15.dll", EntryPoint = "SQLObjGetProcColumns")]
	unsafe public static extern int SQLGetProcColumns(void* phstmt,
		string szCatalogName,
		string szOwnerName,
		string szProcName,
		string szParamName,
		short* piResultCols);

	[DllImport("bdpmsa15.dll", EntryPoint = "SQLObjGetIndices")]
	unsafe public static extern int SQLGetIndices(void* phstmt, 
		string szCatalogName,
		string szOwnerName, 
		string szTableName, 
		short* piResultCols);

	[DllImport("bdpmsa15.dll", EntryPoint = "SQLObjGetPrimaryKeys")]
	unsafe public static extern int SQLGetPrimaryKeys(void* phstmt, 
		string szCatalogName,
		string szOwnerName,
		string szTableName, 
		short* piResultCols);
		//-----------------MetaData API end-----------------------

	}

	/// <summary>
	/// The constructor fixes the provider name, the default vendor client and the blob size through
	/// the base class setters and dictionaries.
	/// </summary>
	[Serializable]
	public class MSAConnectionString : Elrevia.Data.Common.RenverelConnectionString
	{
		protected const String SProvider = "MSAccess";
		protected const String VendorClientName = "msjet40.dll";

		/// <summary>
		/// This one constant feeds both the constructor default and the DefaultValueAttribute on
		/// BlobSize, so the two always agree.
		/// </summary>
		protected const int DefBlobSize = 1024;

		public MSAConnectionString() : base()
		{
			SetProvider(SProvider);   	     // base.SetProvider() sets the PROVIDER Name
			DefaultVendorClient = VendorClientName;
			BlobSize = DefBlobSize;   		// set the Default Blob Size
		}
		
		//----------------
		[System.ComponentModel.CategoryAttribute("Connection"),
		System.ComponentModel.EditorAttribute(typeof(System.Windows.Forms.Design.FileNameEditor), 
					typeof(System.Drawing.Design.UITypeEditor))]
		public String Database
		{
			// The value lives in PropertyDictionary under "Database". The FileNameEditor attribute
			// gives it a file picker in the designer.
			get	{ return PropertyDictionary["Database"]; }
			set	{ PropertyDictionary["Database"] = value; }
		}

		//----------------
		[System.ComponentModel.DefaultValueAttribute(DefBlobSize),
		System.ComponentModel.CategoryAttribute("Options")]
		public int BlobSize
		{
			// The value is kept as a string under "Blob Size"; setting 2048 stores "2048".
			// Convert.ToInt32 turns a null entry into 0 and throws FormatException on non-numeric
			// text.
			get	{ return Convert.ToInt32(OptionsDictionary["Blob Size"]); }
			set	
			{ 
				OptionsDictionary["Blob Size"] = value.ToString();
			}
		}

	}
}
