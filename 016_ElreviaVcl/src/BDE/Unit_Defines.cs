/*
 * Declares value types that are copied byte for byte to and from native memory. Each has
 * sequential fields, one-byte packing, and fixed-size inline strings and arrays. Strings use
 * ByValTStr under the default Ansi character set, so each SizeConst is a byte count that includes
 * the terminating null, and a longer managed string is cut to SizeConst minus one characters.
 * Structs that hold inline arrays have an __Initialize__ method that allocates them and a Clone
 * method that gives a copied struct its own arrays. Every static constructor first runs the class
 * constructor of Unit.
 */
namespace Elrevia.Vcl.BDE
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Elrevia.Delphi.System;

    /// <summary>
    /// With Pack = 1 no padding is inserted, so each field starts where the previous one ends; here
    /// the two 261-byte strings take 522 bytes before bForceLocalInit.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DBIEnv
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szWorkDir;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szIniFile;
        public WordBool bForceLocalInit;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szLang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szClientName;

        /// <summary>
        /// Forces Unit's static constructor to run before this struct's statics are first used; by
        /// C# rules, creating a default instance of a struct does not by itself trigger its static
        /// constructor.
        /// </summary>
        static DBIEnv() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// Worked layout: iSession at offset 0, szName at 2 through 33, iDatabases at 34, iCursors at
    /// 36, iLockWait at 38, szNetDir at 40 and szPrivDir at 301, giving 562 bytes in total.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SESInfo
    {

        public ushort iSession;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        public ushort iDatabases;
        public ushort iCursors;
        public short iLockWait;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szNetDir;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szPrivDir;

        static SESInfo() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// szName takes 32 bytes right after the two-byte iFldNum, so iFldType sits at offset 34 with
    /// no alignment gap.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct FLDDesc
    {

        public ushort iFldNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        public ushort iFldType;
        public ushort iSubType;
        public short iUnits1;
        public short iUnits2;
        public ushort iOffset;
        public ushort iLen;
        public ushort iNullOffset;
        public FLDVchk efldvVchk;
        public FLDRights efldrRights;
        public WordBool bCalcField;
        /// <summary>
        /// Always marshaled as exactly two ushorts (4 bytes) inline; a default FLDDesc holds null
        /// here, so call __Initialize__ before the array is read or written.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public ushort[] iUnUsed;

        /// <summary>
        /// Allocates the array with the same length that SizeConst declares, so the managed element
        /// count matches the native layout.
        /// </summary>
        public void __Initialize__() { iUnUsed = new ushort[2]; }

        /// <summary>
        /// Assigning a struct copies the array reference, not its elements, so two copies share one
        /// iUnUsed until this call gives this copy its own; it throws NullReferenceException if the
        /// array was never allocated.
        /// </summary>
        public void CloneUnusedArray() { iUnUsed = (ushort[])(iUnUsed.Clone()); }

        static FLDDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// pBlobBuffer is pointer-sized, so the struct is 4 + 4 + 8 = 16 bytes in a 32-bit process and
    /// 8 + 4 + 8 = 20 bytes in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BLOBParamDesc
    {

        public IntPtr pBlobBuffer;
        public int ulBlobLen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public ushort[] iUnUsed;

        /// <summary>
        /// Four elements to match SizeConst, which is 8 bytes inline.
        /// </summary>
        public void __Initialize__() { iUnUsed = new ushort[4]; }

        public void CloneBlobUnusedArray() { iUnUsed = (ushort[])(iUnUsed.Clone()); }

        static BLOBParamDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// Holds three inline 16-element ushort arrays of 32 bytes each and two 221-byte strings. Every
    /// array must be allocated before CloneIndexArrays runs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct IDXDesc
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szName;
        public ushort iIndexId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTagName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szFormat;
        public WordBool bPrimary;
        public WordBool bUnique;
        public WordBool bDescending;
        public WordBool bMaintained;
        public WordBool bSubset;
        public WordBool bExpIdx;
        public ushort iCost;
        public ushort iFldsInKey;
        public ushort iKeyLen;
        public WordBool bOutofDate;
        public ushort iKeyExpType;
        /// <summary>
        /// Always marshals as 16 ushorts, whatever value iFldsInKey holds.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] aiKeyFld;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 221)]
        public string szKeyExp;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 221)]
        public string szKeyCond;
        public WordBool bCaseInsensitive;
        public ushort iBlockSize;
        public ushort iRestrNum;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] abDescending;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] iUnUsed;

        /// <summary>
        /// Allocates all three arrays at the declared length of 16. CloneIndexArrays dereferences
        /// each one, so it fails if any of them is still null.
        /// </summary>
        public void __Initialize__()
        {
            iUnUsed = new ushort[16];
            abDescending = new ushort[16];
            aiKeyFld = new ushort[16];
        }

        /// <summary>
        /// Replaces each shared array reference with a copy, so a key-field change in this struct
        /// no longer shows up in the struct it was copied from.
        /// </summary>
        public void CloneIndexArrays()
        {
            iUnUsed = (ushort[])(iUnUsed.Clone());
            abDescending = (ushort[])(abDescending.Clone());
            aiKeyFld = (ushort[])(aiKeyFld.Clone());
        }

        static IDXDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// The three 256-byte buffers are raw bytes, so their content is copied as-is with no character
    /// conversion, unlike szPict and szLkupTblName.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VCHKDesc
    {

        public ushort iFldNum;
        public WordBool bRequired;
        public WordBool bHasMinVal;
        public WordBool bHasMaxVal;
        public WordBool bHasDefVal;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] aMinVal;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] aMaxVal;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] aDefVal;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 176)]
        public string szPict;
        public Elrevia.Vcl.BDE.LKUPType elkupType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szLkupTblName;

        /// <summary>
        /// Each buffer gets exactly 256 bytes to match its SizeConst; the three allocations are
        /// independent, so their order does not matter.
        /// </summary>
        public void __Initialize__() { aDefVal = new byte[256]; aMaxVal = new byte[256]; aMinVal = new byte[256]; }

        public void CloneValueArrays() { aDefVal = (byte[])aDefVal.Clone(); aMaxVal = (byte[])aMaxVal.Clone(); aMinVal = (byte[])aMinVal.Clone(); }

        static VCHKDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// Both field arrays always take 16 slots (32 bytes each) in the layout, regardless of
    /// iFldCount.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RINTDesc
    {

        public ushort iRintNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szRintName;
        public Elrevia.Vcl.BDE.RINTType eType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szTblName;
        public Elrevia.Vcl.BDE.RINTQual eModOp;
        public Elrevia.Vcl.BDE.RINTQual eDelOp;
        public ushort iFldCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] aiThisTabFld;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] aiOthTabFld;
        /// <summary>
        /// Both arrays must exist before CloneFieldArrays is called.
        /// </summary>
        public void __Initialize__() { aiOthTabFld = new ushort[16]; aiThisTabFld = new ushort[16]; }
        public void CloneFieldArrays() { aiOthTabFld = (ushort[])aiOthTabFld.Clone(); aiThisTabFld = (ushort[])aiThisTabFld.Clone(); }

        static RINTDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// aprvFld takes 256 ints, which is 1024 bytes inline and most of this struct's size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SECDesc
    {

        public ushort iSecNum;
        public int eprvTable;
        public ushort iFamRights;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPassword;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public int[] aprvFld;

        public void __Initialize__() { aprvFld = new int[256]; }

        /// <summary>
        /// Call this before changing entries in a copied SECDesc; otherwise the change also appears
        /// in the original, which shares the array.
        /// </summary>
        public void CloneFieldRights() { aprvFld = (int[])aprvFld.Clone(); }

        static SECDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// pszAttributeName is a raw pointer, not a marshaled string. The text lives in memory this
    /// struct does not own and has to be read through a Marshal PtrToString method.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjAttrDesc
    {

        public ushort iFldNum;
        public IntPtr pszAttributeName;

        static ObjAttrDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// szTypeName keeps at most 31 characters plus its terminating null.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ObjTypeDesc
    {

        public ushort iFldNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTypeName;

        static ObjTypeDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct ServerColDesc
    {

        public ushort iFldNum;
        public WordBool bServerCol;

        static ServerColDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// A long run of fields packed without gaps: inserting, removing or reordering any field shifts
    /// every later offset and breaks the match with native memory.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CURProps
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szName;
        public ushort iFNameSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTableType;
        public ushort iFields;
        public ushort iRecSize;
        public ushort iRecBufSize;
        public ushort iKeySize;
        public ushort iIndexes;
        public ushort iValChecks;
        public ushort iRefIntChecks;
        public ushort iBookMarkSize;
        public WordBool bBookMarkStable;
        public Elrevia.Vcl.BDE.DBIOpenMode eOpenMode;
        public Elrevia.Vcl.BDE.DBIShareMode eShareMode;
        public WordBool bIndexed;
        public short iSeqNums;
        public WordBool bSoftDeletes;
        public WordBool bDeletedOn;
        public ushort iRefRange;
        public Elrevia.Vcl.BDE.XLTMode exltMode;
        public ushort iRestrVersion;
        public WordBool bUniDirectional;
        public ushort eprvRights;
        public ushort Dummy4;
        public ushort iFmlRights;
        public ushort iPasswords;
        public ushort iCodePage;
        public WordBool bProtected;
        public ushort iTblLevel;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szLangDriver;
        public WordBool bFieldMap;
        public ushort iBlockSize;
        public WordBool bStrictRefInt;
        public ushort iFilters;
        public WordBool bTempTable;
        /// <summary>
        /// Sixteen ushorts (32 bytes) at the end of the layout; they stay null until __Initialize__
        /// runs.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] iUnUsed;

        public void __Initialize__() { iUnUsed = new ushort[16]; }

        /// <summary>
        /// Gives a copied CURProps its own iUnUsed array; it throws if the array was never
        /// allocated.
        /// </summary>
        public void CloneUnusedArray() { iUnUsed = (ushort[])(iUnUsed.Clone()); }

        static CURProps() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// iSeqNum and iPhyRecNum are four-byte ints at offsets 0 and 4, so iRecStatus starts at offset
    /// 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct RECProps
    {

        public int iSeqNum;
        public int iPhyRecNum;
        public ushort iRecStatus;
        public WordBool bSeqNumChanged;
        public WordBool bDeleteFlag;

        static RECProps() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct XInfo
    {

        public Elrevia.Vcl.BDE.eXState exState;
        public Elrevia.Vcl.BDE.eXILType eXIL;
        public ushort uNests;

        static XInfo() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// The IntPtr fields hold only addresses. Copying the struct copies the pointers, not the data
    /// they reference, and the caller keeps that memory alive. Offsets: szTblName 0, szTblType 261,
    /// szErrTblName 293, szUserName 554, szPassword 586; from iFldCount on, offsets also depend on
    /// pointer size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CRTblDesc
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szTblName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTblType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szErrTblName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPassword;
        public WordBool bProtected;
        public WordBool bPack;
        public ushort iFldCount;
        public IntPtr pecrFldOp;
        public IntPtr pfldDesc;
        public ushort iIdxCount;
        public IntPtr pecrIdxOp;
        public IntPtr pidxDesc;
        public ushort iSecRecCount;
        public IntPtr pecrSecOp;
        public IntPtr psecDesc;
        public ushort iValChkCount;
        public IntPtr pecrValChkOp;
        public IntPtr pvchkDesc;
        public ushort iRintCount;
        public IntPtr pecrRintOp;
        public IntPtr printDesc;
        public ushort iOptParams;
        public IntPtr pfldOptParams;
        public IntPtr pOptData;

        static CRTblDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// hDb is pointer-sized and comes first, so szTblName starts at offset 4 in a 32-bit process
    /// and at offset 8 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct BATTblDesc
    {

        public IntPtr hDb;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szTblName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szTblType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szUserName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPassword;

        static BATTblDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// pNewRecBuf and pOldRecBuf are bare addresses; the struct does not own or copy the buffers
    /// they point to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DELAYUPDCbDesc
    {

        public ushort iErrCode;
        public Elrevia.Vcl.BDE.DelayUpdErrOpType eDelayUpdOpType;
        public ushort iRecBufSize;
        public IntPtr pNewRecBuf;
        public IntPtr pOldRecBuf;

        static DELAYUPDCbDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TCBDBLogin
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDbName;
        public Elrevia.Vcl.BDE.DBIOpenMode eOpenMode;
        public Elrevia.Vcl.BDE.DBIShareMode eShareMode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szPassword;
        public LongBool bCallbackToClose;
        public IntPtr hDb;

        static TCBDBLogin() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// Four strings of 32 + 32 + 261 + 32 = 357 bytes with no pointers, so the size is the same in
    /// 32-bit and 64-bit processes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DBDesc
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szText;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szPhyName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDbType;

        static DBDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// szExt has SizeConst 4, so at most three characters survive marshaling.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TBLBaseDesc
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szFileName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        public string szExt;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szType;
        public int dtDate;
        public int tmTime;
        public int iSize;
        public WordBool bView;
        public WordBool bSynonym;

        static TBLBaseDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// szName takes 65 bytes (up to 64 characters), so dtDate starts at the odd offset 65, which
    /// Pack = 1 allows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SPDesc
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
        public string szName;
        public int dtDate;
        public int tmTime;

        static SPDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SPParamDesc
    {

        public ushort uParamNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        public Elrevia.Vcl.BDE.STMTParamType eParamType;
        public ushort uFldType;
        public ushort uSubType;
        public short iUnits1;
        public short iUnits2;
        public ushort uOffset;
        public ushort uLen;
        public ushort uNullOffset;

        static SPParamDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// szDescription and szValue take 128 bytes each, so text longer than 127 characters is
    /// truncated when marshaled.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CFGDesc
    {

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szNodeName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szDescription;
        public ushort iDataType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szValue;
        public WordBool bHasSubnodes;

        static CFGDesc() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// Five consecutive ushorts, 10 bytes in all, with no pointers or inline arrays.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct CANExpr
    {

        public ushort iVer;
        public ushort iTotalSize;
        public ushort iNodes;
        public ushort iNodeStart;
        public ushort iLiteralStart;

        static CANExpr() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// LdName (20), EnglishDesc (32) and LdDescriptor (20) follow the two-byte LangId, which puts
    /// the pointer-sized LocaleHdl at offset 74 with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct TOSBLObj
    {

        public short LangId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string LdName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string EnglishDesc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        public string LdDescriptor;
        public IntPtr LocaleHdl;
        public short CodeSet;
        public short LocaleType;
        public short LanguageSortType;
        public short LocaleCount;
        public short PrimaryCpPlatform;
        public ushort PrimaryCodePageID;
        public ushort AlternateCodePageID;
        public ushort ProductID;
        public LongBool NoConversions;
        public int LdLCID;

        static TOSBLObj() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }


    /// <summary>
    /// The strings alone take 2 + 32 + 261 + 32 + 32 + 8193 + 8193 + 128 + 128 = 17001 bytes before
    /// bRequired, so every copy of this struct moves a large block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct DataSources
    {

        public ushort iNumElem;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szDbName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 261)]
        public string szTblName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szSourceFldName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szOrigFldName;
        /// <summary>
        /// Each of the two 8193-byte strings holds at most 8192 characters plus its null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8193)]
        public string szSQLExprImport;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8193)]
        public string szSQLExprCustom;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szErrStrImport;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string szErrStrCustom;
        public LongBool bRequired;

        static DataSources() { RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle); }
    }

}
