/*
 * Loads the in-process data-access COM server, creates its objects through a class factory, and
 * converts data packets between managed byte arrays and unmanaged byte SafeArrays.
 * CreateDbClientObject calls EnsureMidasLoaded, which finds the server library once under a lock
 * and then stores the DllGetClassObject entry point in ClassFactoryProc. RegisterMidasLib can set
 * that delegate in advance, so the load path is skipped. The static constructor must run
 * CreateSyncRoot before any loading, and Finalization frees the lock object. The packet helpers
 * use IntPtr.Zero and Null variants to mean "no packet", so each conversion passes an empty input
 * through unchanged.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl.Windows;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Types;
using Elrevia.Vcl.ActiveX;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.MidConst;
using Elrevia.Vcl.WinUtils;

namespace Elrevia.Vcl.DSIntf
{
	/// <summary>
	/// Holds the server's constants and the shared loader state. Every member is static, so all
	/// callers in the process share one class factory and one lock.
	/// </summary>
	public class Unit
	{
		public static readonly string CLSID_DSBase;
		public static readonly string CLSID_DSCursor;
		public static readonly string CLSID_DSWriter;
		public const string GUID_DSBASE = "9E8D2FA2-591C-11D0-BF52-0020AF32BD64";
		public const string GUID_DSCursor = "9E8D2FA4-591C-11D0-BF52-0020AF32BD64";
		public const string GUID_DSWriter = "9E8D2FA6-591C-11D0-BF52-0020AF32BD64";
		public const byte dsRecUnmodified = 0;
		public const byte dsRecOrg = 1;
		public const byte dsRecDeleted = 0x2;
		public const byte dsRecNew = 0x4;
		public const byte dsRecModified = 0x8;
		public const byte dsUnused = 0x20;
		public const byte dsDetUpd = 0x40;
		/// <summary>
		/// Combines dsRecOrg, dsRecDeleted and dsUnused: 0x01 | 0x02 | 0x20 = 0x23.
		/// </summary>
		public const byte dsIsNotVisible = 0x23;
		/// <summary>
		/// The bitwise complement of dsIsNotVisible: ~0x23 is -0x24 as a signed byte.
		/// </summary>
		public const sbyte dsIsVisible = -0x24;
		public const byte fldAttrHIDDEN = 1;
		public const byte fldAttrREADONLY = 0x2;
		public const byte fldAttrREQUIRED = 0x4;
		public const byte fldAttrLINK = 0x8;
		public const byte BLANK_NULL = 1;
		public const byte BLANK_NOTCHANGED = 0x2;
		public const byte MAXKEYFIELDS = 0x10;
		public const byte mdCASCADEDEL = 0x4;
		public const byte mdCASCADEMOD = 0x8;
		public const byte mdALLOWLINKCHANGE = 0x10;
		public const ushort MIDASPATHLEN = 0x105;
		public const byte MIDASNAMELEN = 0x20;
		public const byte dscbrSKIP = 1;
		public const byte dscbrABORT = 0x2;
		public const byte dscbrMERGE = 0x3;
		public const byte dscbrAPPLY = 0x4;
		public const byte dscbrIGNORE = 0x5;
		public const byte dscbrCORRECT = 0x4;
		public const byte dscbrCANCEL = 0x5;
		public const byte dscbrREFRESH = 0x6;
		public const byte xmlUNTYPED = 1;
		public const byte xmlXMLDATATYPED = 0x2;
		public const byte xmlXMLSCHEMA = 0x4;
		public const byte xmlXMLUTF8 = 0x8;
		/// <summary>
		/// xmlUNTYPED | xmlXMLSCHEMA = 1 | 4 = 5; xmlUTF8 adds xmlXMLUTF8 to give 5 | 8 = 0xD.
		/// </summary>
		public const byte xmlON = 0x5;
		public const byte xmlUTF8 = 0xd;
		public const byte xmlOFF = 0;
		public const string szUNIQUE_KEY = "UNIQUE_KEY";
		public const string szPRIMARY_KEY = "PRIMARY_KEY";
		public const string szDEFAULT_ORDER = "DEFAULT_ORDER";
		public const string szCHANGEINDEX = "CHANGEINDEX";
		public const string szCHANGE_LOG = "CHANGE_LOG";
		public const string szSERVER_COL = "SERVER_COL";
		public const string szCONSTRAINTS = "CONSTRAINTS";
		public const string szDATASET_CONTEXT = "DATASET_CONTEXT";
		public const string szDATASET_DELTA = "DATASET_DELTA";
		public const string szREADONLY = "READONLY";
		public const string szSUBTYPE = "SUBTYPE";
		public const string szDECIMALS = "DECIMALS";
		public const string szWIDTH = "WIDTH";
		public const string szLCID = "LCID";
		public const string szBDEDOMX = "BDEDOMAIN_X";
		public const string szBDERECX = "BDERECORD_X";
		public const string szBDEDEFX = "BDEDEFAULT_X";
		public const string szAUTOINCVALUE = "AUTOINCVALUE";
		public const string szELEMENTS = "ELEMENTS";
		public const string szTABLE_NAME = "TABLE_NAME";
		public const string szMD_FIELDLINKS = "MD_FIELDLINKS";
		public const string szTYPENAME = "TYPENAME";
		public const string szUPDATEMODE = "UPDATEMODE";
		public const string szFIELDPROPS = "FIELDPROPS";
		public const string szPROVFLAGS = "PROVFLAGS";
		public const string szORIGIN = "ORIGIN";
		public const string szMD_SEMANTICS = "MD_SEMANTICS";
		public const string szSERVERCALC = "SERVER_CALC";
		public const string szBDEDOMCL = "BDEDOMAIN_CL";
		public const string szBDERECCL = "BDERECORD_CL";
		public const string szBDEDEFCL = "BDEDEFAULT_CL";
		public const string szDISABLE_INSERTS = "DISABLE_INSERTS";
		public const string szDISABLE_DELETES = "DISABLE_DELETES";
		public const string szDISABLE_EDITS = "DISABLE_EDITS";
		public const string szNO_RESET_CALL = "NO_RESET_CALL";
		public const string szMINVALUE = "MINVALUE";
		public const string szMAXVALUE = "MAXVALUE";
		public const string szstMEMO = "Text";
		public const string szstBINARY = "Binary";
		public const string szstFMTMEMO = "Formatted";
		public const string szstOLEOBJ = "Ole";
		public const string szstGRAPHIC = "Graphics";
		public const string szstDBSOLEOBJ = "dBASEOle";
		public const string szstTYPEDBINARY = "TypedBinary";
		public const string szstMONEY = "Money";
		public const string szstAUTOINC = "Autoinc";
		public const string szstADTNESTEDTABLE = "ADTNestedTable";
		public const string szstFIXEDCHAR = "FixedChar";
		public const string szstREFNESTEDTABLE = "Reference";
		public const string szstGUID = "Guid";
		public const string szstACCOLEOBJ = "AccessOle";
		public const string szstHMEMO = "HMemo";
		public const string szstHBINARY = "HBinary";
		public const byte fldstReference = 0x46;
		public const byte dsfldUNKNOWN = 0;
		public const byte dsfldINT = 1;
		public const byte dsfldUINT = 2;
		public const byte dsfldBOOL = 0x3;
		public const byte dsfldFLOATIEEE = 0x4;
		public const byte dsfldBCD = 0x5;
		public const byte dsfldDATE = 0x6;
		public const byte dsfldTIME = 0x7;
		public const byte dsfldTIMESTAMP = 0x8;
		public const byte dsfldZSTRING = 0x9;
		public const byte dsfldUNICODE = 0xa;
		public const byte dsfldBYTES = 0xb;
		public const byte dsfldADT = 0xc;
		public const byte dsfldARRAY = 0xd;
		public const byte dsfldEMBEDDEDTBL = 0xe;
		public const byte dsfldREF = 0xf;
		public const byte dsfldDATETIME = 0x11;
		public const byte dsfldFMTBCD = 0x12;
		public const byte dsSizeBitsLen = 0x10;
		/// <summary>
		/// The low 16 bits carry a size; dsTypeBitsMask selects the six bits just above them (bits
		/// 16 to 21), and the flags that follow sit higher still.
		/// </summary>
		public const ushort dsSizeBitsMask = 0xffff;
		public const uint dsTypeBitsMask = 0x3f0000;
		public const uint dsVaryingFldType = 0x400000;
		public const uint dsArrayFldType = 0x800000;
		public const uint dsPseudoFldType = 0x1000000;
		public const uint dsCompArrayFldType = 0x2000000;
		public const uint dsEmbeddedFldType = 0x4000000;
		public const byte dsIncInDelta = 0;
		public const ushort dskeyCASEINSENSITIVE = 0x4000;
		public const ushort dskeyDESCENDING = 0x8000;
		public const byte dsDELAYEDBIT = 0;
		public const byte PACKETVERSION_1 = 1;
		public const byte PACKETVERSION_2 = 0x2;
		public const byte PACKETVERSION_3 = 0x3;
		public const byte dsCASCADEDELETES = 1;
		public const byte dsCASCADEUPDATES = 0x2;
		public const byte fldUNKNOWN = 0;
		public const byte fldZSTRING = 1;
		public const byte fldDATE = 0x2;
		public const byte fldBLOB = 0x3;
		public const byte fldBOOL = 0x4;
		public const byte fldINT16 = 0x5;
		public const byte fldINT32 = 0x6;
		public const byte fldFLOAT = 0x7;
		public const byte fldBCD = 0x8;
		public const byte fldBYTES = 0x9;
		public const byte fldTIME = 0xa;
		public const byte fldTIMESTAMP = 0xb;
		public const byte fldUINT16 = 0xc;
		public const byte fldUINT32 = 0xd;
		public const byte fldFLOATIEEE = 0xe;
		public const byte fldVARBYTES = 0xf;
		public const byte fldLOCKINFO = 0x10;
		public const byte fldCURSOR = 0x11;
		public const byte fldINT64 = 0x12;
		public const byte fldUINT64 = 0x13;
		public const byte fldADT = 0x14;
		public const byte fldARRAY = 0x15;
		public const byte fldREF = 0x16;
		public const byte fldTABLE = 0x17;
		public const byte fldDATETIME = 0x18;
		public const byte fldFMTBCD = 0x19;
		public const byte MAXLOGFLDTYPES = 0x1a;
		public const ushort fldUNICODE = 0x1007;
		public const byte fldstMONEY = 0x15;
		public const byte fldstMEMO = 0x16;
		public const byte fldstBINARY = 0x17;
		public const byte fldstFMTMEMO = 0x18;
		public const byte fldstOLEOBJ = 0x19;
		public const byte fldstGRAPHIC = 0x1a;
		public const byte fldstDBSOLEOBJ = 0x1b;
		public const byte fldstTYPEDBINARY = 0x1c;
		public const byte fldstACCOLEOBJ = 0x1e;
		public const byte fldstHMEMO = 0x21;
		public const byte fldstHBINARY = 0x22;
		public const byte fldstBFILE = 0x24;
		public const byte fldstPASSWORD = 0x1;
		public const byte fldstFIXED = 0x1f;
		public const byte fldstUNICODE = 0x20;
		public const byte fldstGUID = 0x26;
		public const byte fldstAUTOINC = 0x1d;
		public static readonly byte[] FieldTypeMap;
		public static readonly ushort[] FldSubTypeMap;
		/// <summary>
		/// Has 26 entries, one for each code from 0 through MAXLOGFLDTYPES - 1 (0x1A).
		/// </summary>
		public static readonly TFieldType[] DataTypeMap;
		public static readonly TFieldType[] BlobTypeMap;
		public const byte DBERR_NONE = 0;
		public const ushort DBERR_BOF = 0x2201;
		public const ushort DBERR_EOF = 0x2202;
		public const ushort DBERR_NOSUCHINDEX = 0x270d;
		public const byte ERRCAT_ALC = 0x40;
		public const ushort ERRBASE_ALC = 0x4000;
		public const byte ERRCODE_DELTAISEMPTY = 1;
		public const byte ERRCODE_NOTHINGTOUNDO = 0x2;
		public const byte ERRCODE_NOMETADATA = 0x3;
		public const byte ERRCODE_CANNOTAPPEND = 0x4;
		public const byte ERRCODE_DATAPACKETMISMATCH = 0x5;
		public const byte ERRCODE_ABORTED = 0x6;
		public const byte ERRCODE_CANCELLED = 0x7;
		public const byte ERRCODE_NEWERVERSIONREQ = 0x8;
		public const byte ERRCODE_BLOBNOTFETCHED = 0x9;
		public const byte ERRCODE_DETAILSNOTFETCHED = 0xa;
		public const byte ERRCODE_NOMASTERRECORD = 0xb;
		public const byte ERRCODE_LINKFIELDSNOTUNIQUE = 0xc;
		public const byte ERRCODE_FLYAWAY_WRONGORDER = 0xd;
		public const byte ERRCODE_NOCASCADEDUPDATES = 0xe;
		/// <summary>
		/// Each value is ERRBASE_ALC plus the matching ERRCODE_* value, e.g. 0x4000 + 0x1 = 0x4001
		/// for DBERR_DELTAISEMPTY.
		/// </summary>
		public const ushort DBERR_DELTAISEMPTY = 0x4001;
		public const ushort DBERR_NOTHINGTOUNDO = 0x4002;
		public const ushort DBERR_NOMETADATA = 0x4003;
		public const ushort DBERR_CANNOTAPPEND = 0x4004;
		public const ushort DBERR_DATAPACKETMISMATCH = 0x4005;
		public const ushort DBERR_ABORTED = 0x4006;
		public const ushort DBERR_CANCELLED = 0x4007;
		public const ushort DBERR_NEWERVERSIONREQ = 0x4008;
		public const ushort DBERR_BLOBNOTFETCHED = 0x4009;
		public const ushort DBERR_DETAILSNOTFETCHED = 0x400a;
		public const ushort DBERR_NOMASTERRECORD = 0x400b;
		public const ushort DBERR_LINKFIELDSNOTUNIQUE = 0x400c;
		public const ushort DBERR_FLYAWAY_WRONGORDER = 0x400d;
		public const ushort DBERR_NOCASCADEDUPDATES = 0x400e;
		/// <summary>
		/// The lock for EnsureMidasLoaded. It is null after Finalization until CreateSyncRoot runs
		/// again.
		/// </summary>
		internal static object SyncRoot;
		/// <summary>
		/// Set by the first caller to take the lock, before the lookup runs, so the lookup and load
		/// attempt happen at most once while the flag stays true.
		/// </summary>
		internal static bool IsLoaded;
		/// <summary>
		/// The entry point that CreateDbClientObject uses to get a class factory. It is set by
		/// EnsureMidasLoaded or supplied directly through RegisterMidasLib.
		/// </summary>
		internal static TDllGetClassObject ClassFactoryProc;
		internal static readonly string UnknownIid;
		/// <summary>
		/// PreserveSig=false turns a failing HRESULT into an exception and returns the factory as
		/// the method result.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("midas.dll", EntryPoint="DllGetClassObject", PreserveSig=false)]
		internal static extern Elrevia.Vcl.ActiveX.IClassFactory DllGetClassObject([MarshalAs(UnmanagedType.LPStruct)]Guid rclsid, [MarshalAs(UnmanagedType.LPStruct)]Guid riid);
		[DllImport("midas.dll", EntryPoint="DllRegisterServer")]
		[return: Elrevia.Vcl.Windows.HRESULT]
		internal static extern int DllRegisterServer();

		/// <summary>
		/// Sets the braced CLSID strings and the type maps, then creates the lock so it exists
		/// before the first EnsureMidasLoaded call.
		/// </summary>
		static Unit()
		{
			CLSID_DSBase = "{9E8D2FA1-591C-11D0-BF52-0020AF32BD64}";
			CLSID_DSCursor = "{9E8D2FA3-591C-11D0-BF52-0020AF32BD64}";
			CLSID_DSWriter = "{9E8D2FA5-591C-11D0-BF52-0020AF32BD64}";
			FieldTypeMap = new byte[] {0, 1, 5, 6, 12, 4, 7, 7, 8, 2, 10, 11, 9, 15, 6, 3, 3, 3, 3, 3, 3, 3, 17, 1, 1, 18, 20, 21, 22, 23, 3, 3, 0, 0, 0, 1, 24, 25};
			FldSubTypeMap = new ushort[] {0, 0, 0, 0, 0, 0, 0, 21, 0, 0, 0, 0, 0, 0, 29, 23, 22, 26, 24, 25, 27, 28, 0, 31, 32, 0, 0, 0, 0, 0, 34, 33, 0, 0, 0, 38, 0, 0};
			DataTypeMap = new TFieldType[] {
				TFieldType.ftUnknown, TFieldType.ftString, TFieldType.ftDate, TFieldType.ftBlob,
				TFieldType.ftBoolean, TFieldType.ftSmallint, TFieldType.ftInteger, TFieldType.ftFloat,
				TFieldType.ftBCD, TFieldType.ftBytes, TFieldType.ftTime, TFieldType.ftDateTime,
				TFieldType.ftWord, TFieldType.ftInteger, TFieldType.ftUnknown, TFieldType.ftVarBytes,
				TFieldType.ftUnknown, TFieldType.ftUnknown, TFieldType.ftLargeint, TFieldType.ftLargeint,
				TFieldType.ftADT, TFieldType.ftArray, TFieldType.ftReference, TFieldType.ftDataSet,
				TFieldType.ftTimeStamp, TFieldType.ftFMTBcd};
			BlobTypeMap = new TFieldType[] {
				TFieldType.ftMemo, TFieldType.ftBlob, TFieldType.ftFmtMemo, TFieldType.ftParadoxOle,
				TFieldType.ftGraphic, TFieldType.ftDBaseOle, TFieldType.ftTypedBinary, TFieldType.ftBlob,
				TFieldType.ftBlob, TFieldType.ftBlob, TFieldType.ftBlob, TFieldType.ftOraClob,
				TFieldType.ftOraBlob, TFieldType.ftBlob, TFieldType.ftBlob};
			IsLoaded = false;
			UnknownIid = "00000001-0000-0000-C000-000000000046";
			CreateSyncRoot();
		}

		/// <summary>
		/// Loads the named library only to check that it can be found, then calls the imported
		/// DllRegisterServer and releases the handle in the finally block.
		/// </summary>
		internal static void LoadLibraryProc([In]string LibName)
		{
			int LibHandle = Elrevia.Vcl.SysUtils.Unit.SafeLoadLibrary(LibName, 32768);
			DSStatusCallback LibProc;
			// A handle of 32 or below counts as a load failure, and the message pairs the last OS
			// error text with the library name.
			if (LibHandle <= 32)
			{
				throw new System.Exception(Elrevia.Vcl.SysUtils.Unit.Format("%s: %s", new object[] {Elrevia.Vcl.SysUtils.Unit.SysErrorMessage((int)Elrevia.Vcl.Windows.Unit.GetLastError()), LibName}));
			}
			try
			{
				LibProc = new DSStatusCallback(DllRegisterServer);
				if (LibProc != null)
				{
					LibProc();
				}
				else
				{
					Elrevia.Vcl.SysUtils.Unit.RaiseLastOSError();
				}
			}
			finally
			{
				Elrevia.Vcl.Windows.Unit.FreeLibrary(LibHandle);
			}
		}

		/// <summary>
		/// Double-checked locking: the cheap test outside the lock skips the monitor once loading
		/// has been recorded and the delegate is set. Volatile.Read keeps the delegate read from
		/// being served from a stale cached value.
		/// </summary>
		internal static void EnsureMidasLoaded([In]Guid CLSID)
		{
			if (!IsLoaded || Volatile.Read(ref ClassFactoryProc) == null)
			{
				Monitor.Enter(SyncRoot);
				try
				{
					// Tested again inside the lock, because another thread may have finished
					// loading while this one waited.
					if (!IsLoaded)
					{
						IsLoaded = true;
						int LibHandle = 0;
						// Size is the buffer capacity on input; RegQueryValue updates it through
						// the ref.
						int Size = 256;
						StringBuilder ValueBuf = new StringBuilder(Size);
						string LibName;
						// Reads the default value of the class's InProcServer32 key to find the
						// registered server path.
						if (Elrevia.Vcl.Windows.Unit.RegQueryValue(Elrevia.Vcl.Windows.Unit.HKEY_CLASSES_ROOT, Elrevia.Vcl.SysUtils.Unit.Format("CLSID\\%s\\InProcServer32", new object[] {CLSID.ToString()}), ValueBuf, ref Size) == 0)
						{
							LibName = ValueBuf.ToString();
						}
						else
						{
							// When the CLSID is not registered, the code falls back to a fixed
							// library name and tries to register it. Any failure is swallowed, so
							// the LoadLibrary call below makes the final decision.
							LibName = "MIDAS.DLL";
							try
							{
								LoadLibraryProc(LibName);
							}
							catch (System.Exception)
							{
							}
						}

						try
						{
							// A zero handle raises SErrorLoadingMidas. The finally block frees the
							// handle on both paths.
							LibHandle = Elrevia.Vcl.Windows.Unit.LoadLibrary(LibName);
							if (LibHandle == 0)
							{
								throw new System.Exception(Elrevia.Vcl.MidConst.Unit.SErrorLoadingMidas);
							}
						}
						finally
						{
							Elrevia.Vcl.Windows.Unit.FreeLibrary(LibHandle);
						}
						ClassFactoryProc = new TDllGetClassObject(DllGetClassObject);
					}
				}
				finally
				{
					Monitor.Exit(SyncRoot);
				}
			}
		}

		/// <summary>
		/// Requires the calling thread to be STA, makes sure the server is available, then asks the
		/// class factory for an instance of IID with no outer object. The instance is returned
		/// through Obj.
		/// </summary>
		public static void CreateDbClientObject([In]Guid CLSID, [In]Guid IID, out object Obj)
		{
			Elrevia.Vcl.SysUtils.Unit.CheckThreadingModel(ApartmentState.STA);
			EnsureMidasLoaded(CLSID);
			// The factory itself is requested under UnknownIid.
			Elrevia.Vcl.ActiveX.IClassFactory Factory = ClassFactoryProc(CLSID, new Guid(UnknownIid));
			Factory.CreateInstance(null, ref IID, out Obj);
		}

		/// <summary>
		/// Destroys the SafeArray and clears the caller's pointer, so a second call on the same
		/// variable does nothing.
		/// </summary>
		public static void FreeDataPacket(ref IntPtr DataPacket)
		{
			if (DataPacket != IntPtr.Zero)
			{
				Elrevia.Vcl.WinUtils.Unit.SafeArrayCheck(Elrevia.Vcl.ActiveX.Unit.SafeArrayDestroy(DataPacket));
				DataPacket = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Returns IntPtr.Zero for a Null variant. Otherwise it copies the bytes into a new
		/// one-dimensional byte SafeArray that the caller owns and must release with
		/// FreeDataPacket.
		/// </summary>
		public static IntPtr VarToDataPacket([In, OleVariant]Object V)
		{
			IntPtr Result = IntPtr.Zero;
			IntPtr PData;
			if (!Elrevia.Vcl.Variants.Unit.VarIsNull(V))
			{
				// Accepts only arrays of element type 17 (byte) whose upper bound is at least 21,
				// i.e. 22 or more bytes. DatabaseError reports anything else.
				if (!Elrevia.Vcl.Variants.Unit.VarArrayElementsIsType(V, 17) || Elrevia.Vcl.Variants.Unit.VarArrayHighBound(V, 1) < 21)
				{
					Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.SInvalidDataPacket, null);
				}
				// If V is not a byte[], Bytes is null, and both the bound and the copy length
				// become 0.
				byte[] Bytes = V as byte[];
				int[] Bounds = new int[1];
				Bounds[0] = ((Bytes != null) ? Bytes.Length : 0);
				Result = Elrevia.Vcl.ActiveX.Unit.SafeArrayCreate(17, 1, Bounds);
				// The data is locked only for the copy, and the finally block always unlocks it.
				Elrevia.Vcl.WinUtils.Unit.SafeArrayCheck(Elrevia.Vcl.ActiveX.Unit.SafeArrayAccessData(Result, out PData));
				try
				{
					Marshal.Copy(Bytes, 0, PData, (Bytes != null) ? Bytes.Length : 0);
				}
				finally
				{
					Elrevia.Vcl.WinUtils.Unit.SafeArrayCheck(Elrevia.Vcl.ActiveX.Unit.SafeArrayUnaccessData(Result));
				}
			}

			return Result;
		}

		/// <summary>
		/// An Empty variant yields the default record (VType 0, VArray IntPtr.Zero). A Null variant
		/// keeps its variant type and gets IntPtr.Zero from VarToDataPacket.
		/// </summary>
		public static TVarArrayData VarToVarArrayData([In, OleVariant]Object V)
		{
			TVarArrayData Dest = default(TVarArrayData);
			if (!Elrevia.Vcl.Variants.Unit.VarIsEmpty(V))
			{
				Dest.VType = (ushort) Elrevia.Vcl.Variants.Unit.VarType(V);
				Dest.VArray = VarToDataPacket(V);
			}

			return Dest;
		}

		/// <summary>
		/// VType 0 (empty) and 1 (null) mean no packet and give IntPtr.Zero. Any other value must
		/// carry the 0x2000 array flag and hold at least 21 bytes.
		/// </summary>
		public static IntPtr VarArrayDataToDataPacket([In]TVarArrayData V)
		{
			IntPtr Result = IntPtr.Zero;
			if (V.VType != 1 && V.VType != 0)
			{
				if ((V.VType & 0x2000) != 0x2000 || DataPacketSize(V.VArray) < 21)
				{
					Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.MidConst.Unit.SInvalidDataPacket, null);
				}
				// The pointer is returned as is, so the caller shares ownership with V rather than
				// receiving a copy.
				Result = V.VArray;
			}

			return Result;
		}

		/// <summary>
		/// Converts the upper bound of dimension 1 into a byte count, e.g. an upper bound of 20
		/// gives 21.
		/// </summary>
		public static int DataPacketSize([In]IntPtr DataPacket)
		{
			int Result;
			Elrevia.Vcl.WinUtils.Unit.SafeArrayCheck(Elrevia.Vcl.ActiveX.Unit.SafeArrayGetUBound(DataPacket, 1, out Result));
			++Result;
			return Result;
		}

		/// <summary>
		/// Copies the packet's bytes into a new managed byte[] in V, or sets V to Null when the
		/// pointer is zero. The SafeArray is not freed here.
		/// </summary>
		public static void DataPacketToVariant([In]IntPtr DataPacket, [OleVariant]ref Object V)
		{
			int Size = 0;
			byte[] DataPacketBytes;
			if (DataPacket != IntPtr.Zero)
			{
				Size = DataPacketSize(DataPacket);
				IntPtr PData;
				Elrevia.Vcl.WinUtils.Unit.SafeArrayCheck(Elrevia.Vcl.ActiveX.Unit.SafeArrayAccessData(DataPacket, out PData));
				try
				{
					// A negative size is clamped to an empty array.
					DataPacketBytes = new byte[(Size < 0) ? 0 : Size];
					Marshal.Copy(PData, DataPacketBytes, 0, Size);
				}
				finally
				{
					Elrevia.Vcl.WinUtils.Unit.SafeArrayCheck(Elrevia.Vcl.ActiveX.Unit.SafeArrayUnaccessData(DataPacket));
				}
				V = DataPacketBytes;
			}
			else
			{
				V = Elrevia.Vcl.Variants.Unit.Null();
			}
		}

		/// <summary>
		/// Returns "" unless V is a byte array; otherwise the bytes are converted to a string with
		/// StringOf.
		/// </summary>
		public static string VariantArrayToString([In, OleVariant]Object V)
		{
			string Result = "";
			if (Elrevia.Vcl.Variants.Unit.VarArrayElementsIsType(V, 17))
			{
				Result = Elrevia.Delphi.System.Unit.StringOf(V as byte[]);
			}

			return Result;
		}

		[return: OleVariant]
		public static Object StringToVariantArray([In]string S)
		{
			Object Result = Elrevia.Vcl.Variants.Unit.Null();
			if (((S != null) ? S.Length : 0) > 0)
			{
				Result = Elrevia.Delphi.System.Unit.BytesOf(S);
			}

			return Result;
		}

		/// <summary>
		/// Supplies the class-object entry point directly. Setting IsLoaded as well makes both
		/// checks in EnsureMidasLoaded pass, so no registry lookup or library load happens.
		/// </summary>
		public static void RegisterMidasLib(TDllGetClassObject GetClassProc)
		{
			ClassFactoryProc = GetClassProc;
			IsLoaded = true;
		}

		/// <summary>
		/// Frees the lock object and stores null back into SyncRoot. FreeAndNil works on a local
		/// copy because the field is passed by reference through a temporary.
		/// </summary>
		public static void Finalization()
		{
			object __safeLockObject0 = SyncRoot;
			Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref __safeLockObject0);
			SyncRoot = __safeLockObject0;
		}

		public static void CreateSyncRoot() => SyncRoot = new Object();
	}
}
