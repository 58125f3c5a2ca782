/*
 * Gives managed code the constants and native entry points of idapi32.dll: size limits, field type
 * and subtype codes, property ids, configuration key strings with numeric twins, and error results
 * built as a category byte times 256 plus a code byte. Alongside the constants, DllImport
 * declarations pass handles as nint, strings as ANSI text and flags as LongBool straight to the
 * library, so callers own the buffers and handles they hand over. A few managed methods sit on
 * top: ErrCat and ErrCode split a result back into its two bytes, DbiInit and the one-argument
 * DbiQExec fill in fixed arguments, and DbiGetCallBack turns a returned function pointer into a
 * delegate. The static constructor first forces the class constructors of two other Unit classes
 * to run.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LongBool = Elrevia.Delphi.System.LongBool;
using Elrevia.Vcl.Windows;

namespace Elrevia.Vcl.BDE
{
    /// <summary>
    /// Every member is static, so nothing here needs an instance. The static constructor near the
    /// end is the one place that orders this class's initialization after the two other Unit
    /// classes it depends on.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// DBIINTFVER and DBIENGVERSION both hold 500, the same number that DbiInit passes to
        /// DbiInitFn as a literal; DbiInit does not read either constant, so changing one here
        /// leaves what DbiInit sends unchanged.
        /// </summary>
        public const ushort DBIINTFVER = 500;
        public const ushort DBIENGVERSION = 500;
        /// <summary>
        /// Name and length limits. Each is typed as the smallest unsigned type that holds it:
        /// DBIMAXTBLNAMELEN and DBIMAXPATHLEN are 260, above a byte's 255, so they are ushort,
        /// while DBIMAXNAMELEN through DBIMAXEXTLEN fit in byte. Byte-typed values are promoted to
        /// int in arithmetic, so DBIMAXNAMELEN + 1 is the int 32 and assigning it back to a byte
        /// needs a cast.
        /// </summary>
        public const byte DBIMAXNAMELEN = 31;
        public const byte DBIMAXSPNAMELEN = 64;
        public const byte DBIMAXFLDSINKEY = 16;
        public const byte DBIMAXKEYEXPLEN = 220;
        public const byte DBIMAXEXTLEN = 3;
        public const ushort DBIMAXTBLNAMELEN = 260;
        public const ushort DBIMAXPATHLEN = 260;
        /// <summary>
        /// DBIMAXMSGLEN (127) fits the text of one error message; a StringBuilder for
        /// DbiGetErrorString or DbiGetErrorEntry can be given a capacity of DBIMAXMSGLEN + 1 so the
        /// text and its terminating zero both fit, since the builder's capacity is what the
        /// marshaler hands to the library.
        /// </summary>
        public const byte DBIMAXMSGLEN = 127;
        public const byte DBIMAXVCHKLEN = 255;
        public const byte DBIMAXPICTLEN = 175;
        public const ushort DBIMAXFLDSINSEC = 256;
        public const byte DBIMAXSCFLDLEN = 128;
        /// <summary>
        /// DBIMAXDRSQLSTR is 8192, far past a byte, which is why it is ushort; DBIMAXVCHKLEN at 255
        /// is the largest limit that still fits the byte type used by its neighbours.
        /// </summary>
        public const ushort DBIMAXDRSQLSTR = 8192;
        /// <summary>
        /// Driver type names as plain managed strings. They fit the string parameters named
        /// pszDriverType on imports such as DbiOpenTable, DbiOpenIndexList or DbiDeleteTable,
        /// where, because no CharSet is set on the imports, they are marshaled as null-terminated
        /// ANSI text.
        /// </summary>
        public const string szPARADOX = "PARADOX";
        public const string szDBASE = "DBASE";
        public const string szFOXPRO = "FOXPRO";
        public const string szASCII = "ASCIIDRV";
        public const string szOLEDB = "OLEDBDRV";
        public const string szMSACCESS = "MSACCESS";
        /// <summary>
        /// Logical field type codes run 0 through 24 with no gaps, and MAXLOGFLDTYPES (25) is one
        /// past the last, so an array indexed by logical type needs 25 slots and a code is in range
        /// only when code &lt; MAXLOGFLDTYPES. A zero value reads as fldUNKNOWN.
        /// </summary>
        public const byte fldUNKNOWN = 0;
        public const byte fldZSTRING = 1;
        public const byte fldDATE = 2;
        public const byte fldBLOB = 3;
        public const byte fldBOOL = 4;
        public const byte fldINT16 = 5;
        public const byte fldINT32 = 6;
        public const byte fldFLOAT = 7;
        public const byte fldBCD = 8;
        public const byte fldBYTES = 9;
        public const byte fldTIME = 10;
        public const byte fldTIMESTAMP = 11;
        public const byte fldUINT16 = 12;
        public const byte fldUINT32 = 13;
        public const byte fldFLOATIEEE = 14;
        public const byte fldVARBYTES = 15;
        public const byte fldLOCKINFO = 16;
        public const byte fldCURSOR = 17;
        public const byte fldINT64 = 18;
        public const byte fldUINT64 = 19;
        public const byte fldADT = 20;
        public const byte fldARRAY = 21;
        public const byte fldREF = 22;
        public const byte fldTABLE = 23;
        public const byte fldDATETIME = 24;
        public const byte MAXLOGFLDTYPES = 25;
        /// <summary>
        /// Subtype codes use their own numbering: together they cover every value from 21 to 39
        /// exactly once, plus 1 for fldstPASSWORD, but they are declared out of numeric order. They
        /// overlap the logical codes, since 21 is both fldARRAY and fldstMONEY and 1 is both
        /// fldZSTRING and fldstPASSWORD, so a subtype value means something only next to the
        /// logical type it qualifies; comparing it with an fld constant compiles but tests the
        /// wrong thing.
        /// </summary>
        public const byte fldstMONEY = 21;
        public const byte fldstMEMO = 22;
        public const byte fldstBINARY = 23;
        public const byte fldstFMTMEMO = 24;
        public const byte fldstOLEOBJ = 25;
        public const byte fldstGRAPHIC = 26;
        public const byte fldstDBSOLEOBJ = 27;
        public const byte fldstTYPEDBINARY = 28;
        public const byte fldstACCOLEOBJ = 30;
        public const byte fldstHMEMO = 33;
        public const byte fldstHBINARY = 34;
        public const byte fldstBFILE = 36;
        public const byte fldstPASSWORD = 1;
        public const byte fldstFIXED = 31;
        public const byte fldstUNICODE = 32;
        public const byte fldstAUTOINC = 29;
        public const byte fldstADTNestedTable = 35;
        public const byte fldstADTDATE = 37;
        public const byte fldstGUID = 38;
        public const byte fldstINT64 = 39;
        /// <summary>
        /// mdxDISTINCT is 32, which is 2 to the 5th, a single bit, so it can be combined with other
        /// values by OR and found again by AND without disturbing bits below it.
        /// </summary>
        public const byte mdxDISTINCT = 32;
        /// <summary>
        /// Privilege levels form a ladder of low-bit masks, 0, 1, 3, 7, 15, 31, each adding one bit
        /// to the level before (3 = 1|2, 7 = 3|4, 15 = 7|8). So (p &amp; prvMODIFY) == prvMODIFY
        /// holds for prvMODIFY, prvINSERT, prvINSDEL and prvFULL but not for prvREADONLY or
        /// prvNONE. prvUNKNOWN is 255, all eight bits set, so it passes every such mask test and
        /// has to be tested for before the ladder is.
        /// </summary>
        public const byte prvNONE = 0;
        public const byte prvREADONLY = 1;
        public const byte prvMODIFY = 3;
        public const byte prvINSERT = 7;
        public const byte prvINSDEL = 15;
        public const byte prvFULL = 31;
        public const byte prvUNKNOWN = 255;
        /// <summary>
        /// NODEFAULTINDEX is 65535, which is ushort.MaxValue, the top of the range of the ushort
        /// iIndexId parameters taken by DbiOpenTable, DbiOpenIndex, DbiSwitchToIndex and
        /// DbiDeleteIndex.
        /// </summary>
        public const ushort NODEFAULTINDEX = 65535;
        /// <summary>
        /// Cursor property ids start at curMAXPROPS = 327680, which is 5 × 65536, and count up by
        /// one to curAUTOREFETCH = 327703, that is 327680 + 23, matching maxcurPROPS. All ids are
        /// declared uint while DbiGetProp and DbiSetProp take int iProp, so each needs an (int)
        /// cast; every property id in this class is below 2^31 (the largest,
        /// curDELAYUPDUSECALLBACK, is 84213766), so the cast keeps the value exact.
        /// </summary>
        public const uint curMAXPROPS = 327680u;
        public const uint curTABLENAME = 327681u;
        public const uint curTABLETYPE = 327682u;
        public const uint curTABLELEVEL = 327683u;
        public const uint curFILENAME = 327684u;
        public const uint curXLTMODE = 327685u;
        public const uint curSEQREADON = 327686u;
        public const uint curONEPASSON = 327687u;
        public const uint curUPDATETS = 327688u;
        public const uint curSOFTDELETEON = 327689u;
        public const uint curLANGDRVNAME = 327690u;
        public const uint curCURSORNAME = 327691u;
        public const uint curPESSIMISTICLOCKS = 327692u;
        public const uint curEXACTRECCNTEXPENSIVE = 327693u;
        public const uint curCOMPRESSARRAYFLDDESC = 327694u;
        public const uint curMAXFIELDID = 327695u;
        public const uint curFIELDFULLNAME = 327696u;
        public const uint curFIELDTYPENAME = 327697u;
        public const uint curFIELDIDFORNAME = 327698u;
        public const uint curFIELDIDFORPARENT = 327699u;
        public const uint curMAKECRACK = 327700u;
        public const uint curFIELDISAUTOINCR = 327701u;
        public const uint curFIELDISDEFAULT = 327702u;
        public const uint curAUTOREFETCH = 327703u;
        public const byte maxcurPROPS = 23;
        /// <summary>
        /// Further cursor groups keep curMAXPROPS in the low 24 bits and add a multiple of 16777216
        /// (2^24): 17104896 = 327680 + 1 × 16777216, 33882112 = + 2 ×, 50659328 = + 3 ×, 67436544 =
        /// + 4 ×, 84213760 = + 5 ×. Shifting an id right by 24 gives that multiple, 0 to 5.
        /// maxcurPDXPROPS is 0 because no id follows curPDXMAXPROPS, and maxcurDBPROPS is 2,
        /// matching curINEXACTON at + 1 and curSHAREMODE at + 2 over their base.
        /// </summary>
        public const uint curPDXMAXPROPS = 17104896u;
        public const byte maxcurPDXPROPS = 0;
        public const uint curDBMAXPROPS = 33882112u;
        public const uint curINEXACTON = 33882113u;
        public const uint curSHAREMODE = 33882114u;
        public const byte maxcurDBPROPS = 2;
        /// <summary>
        /// In this group the first id is the bare group base itself, 50659328 + 0, and
        /// curUSESCHEMAFILE is + 1; there is no separate MAXPROPS entry for it.
        /// </summary>
        public const uint curDELIMITALLFLDS = 50659328u;
        public const uint curUSESCHEMAFILE = 50659329u;
        /// <summary>
        /// This group runs from 67436544 + 0 through + 7, then curCONSTSTATE jumps to + 155
        /// (67436699 − 67436544), so ids inside a group are not always contiguous and have to be
        /// taken by name rather than computed from a neighbour.
        /// </summary>
        public const uint curUPDLOCKMODE = 67436544u;
        public const uint curNATIVEHNDL = 67436545u;
        public const uint curMAXROWS = 67436546u;
        public const uint curGETEXTENDEDINFO = 67436547u;
        public const uint curGETHIDDENCOLUMNS = 67436548u;
        public const uint curAUTOFLUSHREF = 67436549u;
        public const uint curREFINSERTTABLENAME = 67436550u;
        public const uint curGETREF = 67436551u;
        public const uint curCONSTSTATE = 67436699u;
        /// <summary>
        /// The five-times group has no base entry of its own; its ids are 84213760 + 1 through + 6.
        /// </summary>
        public const uint curDELAYUPDRECSTATE = 84213761u;
        public const uint curDELAYUPDABORTRESTORE = 84213762u;
        public const uint curDELAYUPDDISPLAYOPT = 84213763u;
        public const uint curDELAYUPDGETOLDRECORD = 84213764u;
        public const uint curDELAYUPDNUMUPDATES = 84213765u;
        public const uint curDELAYUPDUSECALLBACK = 84213766u;
        /// <summary>
        /// Driver ids sit on 3 × 65536 = 196608, with drvDRIVERTYPE at + 2, drvDRIVERVERSION at + 3
        /// and drvNATIVESQLCA at + 4, while maxdrvPROPS is 2. drvPSEUDOINDEX is the byte 1, far
        /// below 196608, so it lies outside this id range even though it is declared among these
        /// ids.
        /// </summary>
        public const uint drvMAXPROPS = 196608u;
        public const uint drvDRIVERTYPE = 196610u;
        public const uint drvDRIVERVERSION = 196611u;
        public const byte maxdrvPROPS = 2;
        public const byte drvPSEUDOINDEX = 1;
        public const uint drvNATIVESQLCA = 196612u;
        /// <summary>
        /// Database ids sit on 4 × 65536 = 262144 with + 1 through + 5 declared here. The second
        /// block adds 4 × 16777216 to that base, giving 67371008; it runs from + 0 to + 19
        /// (dbCOMMITRETAIN, 67371027) and then jumps to + 153 and + 154 for dbSCHEMACACHEENABLED
        /// and dbBCDENABLED. maxdbPROPS is 27.
        /// </summary>
        public const uint dbMAXPROPS = 262144u;
        public const uint dbDATABASENAME = 262145u;
        public const uint dbDATABASETYPE = 262146u;
        public const uint dbDEFAULTDRIVER = 262147u;
        public const uint dbPARAMFMTQMARK = 262148u;
        public const uint dbUSESCHEMAFILE = 262149u;
        public const byte maxdbPROPS = 27;
        public const uint dbASYNCSUPPORT = 67371008u;
        public const uint dbPROCEDURES = 67371009u;
        public const uint dbDEFAULTTXNISO = 67371010u;
        public const uint dbNATIVEHNDL = 67371011u;
        public const uint dbNATIVEPASSTHRUHNDL = 67371012u;
        public const uint dbSERVERVERSION = 67371013u;
        public const uint dbBATCHCOUNT = 67371014u;
        public const uint dbTRACEMODE = 67371015u;
        public const uint dbCURRENTUSERNAME = 67371016u;
        public const uint dbOWNERQUALIFIED = 67371017u;
        public const uint dbQUOTECHAR = 67371018u;
        public const uint dbONLINE = 67371019u;
        public const uint dbTRANALLOWED = 67371020u;
        public const uint dbANSI = 67371021u;
        public const uint dbDBMSNAME = 67371022u;
        public const uint dbBLOBCOUNT = 67371023u;
        public const uint dbBLOBSIZE = 67371024u;
        public const uint dbCOMPRESSARRAYFLDDESC = 67371025u;
        public const uint dbWAITONLOCK = 67371026u;
        public const uint dbCOMMITRETAIN = 67371027u;
        public const uint dbSCHEMACACHEENABLED = 67371161u;
        public const uint dbBCDENABLED = 67371162u;
        /// <summary>
        /// Session ids sit on 2 × 65536 = 131072, contiguous from + 1 to + 12, after which
        /// sesCFGRefresh is at + 15; maxsesPROPS is 13.
        /// </summary>
        public const uint sesMAXPROPS = 131072u;
        public const uint sesSESSIONNAME = 131073u;
        public const uint sesNETFILE = 131074u;
        public const uint sesCFGMODE = 131075u;
        public const uint sesDEFAULTDRIVER = 131076u;
        public const uint sesGROUPNAME = 131077u;
        public const uint sesUSERNAME = 131078u;
        public const uint sesUSERPASSWORD = 131079u;
        public const uint sesSECFILENAME = 131080u;
        public const uint sesDRNAME = 131081u;
        public const uint sesCFGUPDATE = 131082u;
        public const uint sesCFGNAME = 131083u;
        public const uint sesCFGMODE2 = 131084u;
        public const uint sesCFGRefresh = 131087u;
        public const byte maxsesPROPS = 13;
        /// <summary>
        /// System ids sit on 1 × 65536 with sysLOWMEMUSAGE at + 1. Across the families the bits 16
        /// to 23 of an id name its family: 1 sys, 2 ses, 3 drv, 4 db, 5 cur, 6 stmt, so (id
        /// &gt;&gt; 16) &amp; 0xFF recovers it; for 84213761, for example, that is 5, the cursor
        /// family.
        /// </summary>
        public const uint sysMAXPROPS = 65536u;
        public const uint sysLOWMEMUSAGE = 65537u;
        public const byte maxsysPROPS = 1;
        /// <summary>
        /// Statement ids use 6 × 65536 = 393216, but stmtMAXPROPS is 393217, one above the base,
        /// unlike the other families whose MAXPROPS equals the bare base. The rest come in blocks
        /// at offsets + 2 to + 4, + 16 to + 21, + 32 to + 41, + 48 to + 57 and + 64 to + 66, with
        /// maxstmtPROPS (32) declared between the second and third blocks, so none can be derived
        /// by adding to stmtMAXPROPS.
        /// </summary>
        public const uint stmtMAXPROPS = 393217u;
        public const uint stmtPARAMETERCOUNT = 393218u;
        public const uint stmtPARAMETERDESCS = 393219u;
        public const uint stmtLANGDRVNAME = 393220u;
        public const uint stmtUNIDIRECTIONAL = 393232u;
        public const uint stmtCURSORNAME = 393233u;
        public const uint stmtNEWCONNECT = 393234u;
        public const uint stmtNATIVEHNDL = 393235u;
        public const uint stmtROWCOUNT = 393236u;
        public const uint stmtEXECASCURSOR = 393237u;
        public const byte maxstmtPROPS = 32;
        public const uint stmtANSTYPE = 393248u;
        public const uint stmtLIVENESS = 393249u;
        public const uint stmtQRYMODE = 393250u;
        public const uint stmtBLANKS = 393251u;
        public const uint stmtDATEFORMAT = 393252u;
        public const uint stmtNUMBERFORMAT = 393253u;
        public const uint stmtAUXTBLS = 393254u;
        public const uint stmtTBLVECTOR = 393255u;
        public const uint stmtALLPROPS = 393256u;
        public const uint stmtALLPROPSSIZE = 393257u;
        public const uint stmtANSNAME = 393264u;
        public const uint stmtCONSTRAINED = 393265u;
        public const uint stmtFIELDDESCS = 393266u;
        public const uint stmtCURPROPS = 393267u;
        public const uint stmtDEFDBNAME = 393268u;
        public const uint stmtXLTMODE = 393269u;
        public const uint stmtINSTBLNAME = 393270u;
        public const uint stmtINSERRTBLNAME = 393271u;
        public const uint stmtUPDTBLNAME = 393272u;
        public const uint stmtUPDERRTBLNAME = 393273u;
        public const uint stmtDELTBLNAME = 393280u;
        public const uint stmtDELERRTBLNAME = 393281u;
        public const uint stmtCANNEDREADONLY = 393282u;
        /// <summary>
        /// Comparison results mix types: CMPLess is sbyte −1 and the rest are byte. Compared with
        /// an int such as the CmpBkmkResult that DbiCompareBookMarks writes, the sbyte widens to −1
        /// and matches; a byte cast of the same −1 would read 255 and match nothing here.
        /// </summary>
        public const sbyte CMPLess = -1;
        public const byte CMPEql = 0;
        public const byte CMPGtr = 1;
        public const byte CMPKeyEql = 2;
        /// <summary>
        /// Indicator values mix signed and unsigned types: indTRUNC (−2) and indNULL (−1) are
        /// sbyte, indVALUE is byte and INDLEN is the uint 2. Comparing through int keeps −2 and −1
        /// negative; mixing INDLEN into signed arithmetic promotes the expression to long in C#.
        /// </summary>
        public const sbyte indTRUNC = -2;
        public const sbyte indNULL = -1;
        public const byte indVALUE = 1;
        public const uint INDLEN = 2u;
        /// <summary>
        /// ABORT is −2, the same number as indTRUNC, so a bare −2 does not say which of the two it
        /// is; the call it came from has to decide.
        /// </summary>
        public const sbyte ABORT = -2;
        /// <summary>
        /// Configuration section and key names. Several texts repeat under different names:
        /// szCFGSYSODBCCFGIMPORT and szCFGAUTOODBC are both AUTO ODBC, szCFGSYSVERSION and
        /// szCFGDRVVERSION are both VERSION, szCFGDRVTYPE, szCFGDBTYPE and szTYPe are all TYPE,
        /// szCFGDRVINIT and szCFGINIT are INIT, szCFGSYSLANGDRV and szCFGDRVLANGDRIVER are
        /// LANGDRIVER, and szCFGDEFDRV equals szCFGDBDEFAULTDRIVER. A key string alone therefore
        /// does not identify its section.
        /// </summary>
        public const string szCFGSYSTEM = "SYSTEM";
        public const string szCFGDRIVER = "DRIVERS";
        public const string szCFGDATABASE = "DATABASES";
        public const string szCFGREPOSITORY = "REPOSITORIES";
        public const string szCFGSYSVERSION = "VERSION";
        public const string szCFGSYSNETTYPE = "NET TYPE";
        public const string szCFGSYSNETDIR = "NET DIR";
        public const string szCFGSYSLOCALSHARE = "LOCAL SHARE";
        public const string szCFGSYSLANGDRV = "LANGDRIVER";
        public const string szCFGSYSLANGDRVDIR = "LANGDRVDIR";
        public const string szCFGSYSMINBUF = "MINBUFSIZE";
        public const string szCFGSYSMAXBUF = "MAXBUFSIZE";
        public const string szCFGSYSLOCKRETRY = "LOCKRETRY";
        public const string szCFGSYSFLAGS = "SYSFLAGS";
        public const string szCFGMAXFILEHANDLES = "MAXFILEHANDLES";
        public const string szCFGSQLQRYMODE = "SQLQRYMODE";
        public const string szCFGLOWMEMLIMIT = "LOW MEMORY USAGE LIMIT";
        public const string szCFGSYSODBCCFGIMPORT = "AUTO ODBC";
        public const string szCFGAUTOODBC = "AUTO ODBC";
        public const string szCFGDEFDRV = "DEFAULT DRIVER";
        public const string szCFGSYSLOCALREPOSITORY = "DATA REPOSITORY";
        public const string szCFGSYSMEMSIZE = "MEMSIZE";
        public const string szCFGSYSSHAREDMEMSIZE = "SHAREDMEMSIZE";
        public const string szCFGSYSSHAREDMEMLOCATION = "SHAREDMEMLOCATION";
        public const string szCFGSYSMTSPOOLING = "MTS POOLING";
        public const string szCFGDRVVERSION = "VERSION";
        public const string szCFGDRVTYPE = "TYPE";
        public const string szCFGDRVDLL = "DLL";
        public const string szCFGDRVDLL32 = "DLL32";
        public const string szCFGDRVFLAGS = "DRIVER FLAGS";
        public const string szCFGDRVLANGDRIVER = "LANGDRIVER";
        public const string szCFGDRVFILLFACTOR = "FILL FACTOR";
        public const string szCFGDRVBLOCKSIZE = "BLOCK SIZE";
        public const string szCFGDRVLOCKPROTOCOL = "LOCKPROTOCOL";
        public const string szCFGDRVLEVEL = "LEVEL";
        public const string szCFGDRVVENDINIT = "VENDOR INIT";
        public const string szCFGDRVTRACEMODE = "TRACE MODE";
        public const string szCFGDRVMEMOBLOCKSIZE = "MEMO FILE BLOCK SIZE";
        public const string szCFGDRVMDXBLOCKSIZE = "MDX BLOCK SIZE";
        public const string szCFGDRVINIT = "INIT";
        public const string szCFGDBCREATE = "DB CREATE";
        public const string szCFGDBOPEN = "DB OPEN";
        public const string szCFGTBLCREATE = "TABLE CREATE";
        public const string szCFGTBLOPEN = "TABLE OPEN";
        public const string szCFGDBINFO = "DB INFO";
        public const string szCFGDBTYPE = "TYPE";
        public const string szCFGDBPATH = "PATH";
        public const string szCFGDBDEFAULTDRIVER = "DEFAULT DRIVER";
        public const string szCFGDBENABLEBCD = "ENABLE BCD";
        public const string szCFGINIT = "INIT";
        public const string szTYPe = "TYPE";
        public const string szCFGDBSTANDARD = "STANDARD";
        public const string szCFGTRUE = "TRUE";
        public const string szCFGFALSE = "FALSE";
        /// <summary>
        /// Open and share mode keys and their value texts. The imports take the numeric DBIOpenMode
        /// and DBIShareMode enums instead, so these strings fit only where parameters travel as
        /// text, such as the pszParams string of DbiAddAlias or DbiAddDriver.
        /// </summary>
        public const string szOPENMODE = "OPEN MODE";
        public const string szREADWRITE = "READ/WRITE";
        public const string szREADONLy = "READ ONLY";
        public const string szSHAREMODE = "SHARE MODE";
        public const string szEXCLUSIVE = "EXCLUSIVE";
        public const string szSHARED = "SHARED";
        /// <summary>
        /// szPASSWORD is a key name, not a secret; DbiOpenDatabase and DbiAddPassword take the
        /// password text itself as their own string argument. szDATABASENAME and szCFGDRDBNAME hold
        /// the same text, as do szOBJECTMODE and szCFGOBJECTMODE.
        /// </summary>
        public const string szUSERNAME = "USER NAME";
        public const string szPASSWORD = "PASSWORD";
        public const string szSERVERNAME = "SERVER NAME";
        public const string szDATABASENAME = "DATABASE NAME";
        public const string szSCHEMASIZE = "SCHEMA CACHE SIZE";
        public const string szCFGSTRICTINTEGRITY = "STRICTINTEGRTY";
        /// <summary>
        /// The SQL pass-through mode key comes with three value texts declared right after it; in
        /// the same way szLISTSYNONYMS is followed by its values szSYNNONE, szSYNALL and
        /// szSYNPRIVATE.
        /// </summary>
        public const string szSQLPASSMODE = "SQLPASSTHRU MODE";
        public const string szNOTSHARED = "NOT SHARED";
        public const string szSHAREDAUTOCOMMIT = "SHARED AUTOCOMMIT";
        public const string szSHAREDNOAUTOCOMMIT = "SHARED NOAUTOCOMMIT";
        public const string szSCHEMATIME = "SCHEMA CACHE TIME";
        public const string szMAXQUERYTIME = "MAX QUERY TIME";
        public const string szMAXROWS = "MAX ROWS";
        public const string szLISTSYNONYMS = "LIST SYNONYMS";
        public const string szSYNNONE = "NONE";
        public const string szSYNALL = "ALL";
        public const string szSYNPRIVATE = "PRIVATE";
        public const string szBATCHCOUNT = "BATCH COUNT";
        public const string szBLOBCOUNT = "BLOBS TO CACHE";
        public const string szBLOBSIZE = "BLOB SIZE";
        public const string szOBJECTMODE = "OBJECT MODE";
        public const string szENABLESCHEMACACHE = "ENABLE SCHEMA CACHE";
        public const string szSCHEMACACHEDIR = "SCHEMA CACHE DIR";
        /// <summary>
        /// Server-side connection keys such as host name, application name and packet size; like
        /// all keys here they are matched as exact text, so case and spacing must stay as declared.
        /// </summary>
        public const string szSYBLHOST = "HOST NAME";
        public const string szSYBLAPP = "APPLICATION NAME";
        public const string szSYBLNATLANG = "NATIONAL LANG NAME";
        public const string szTDSPACKETSIZE = "TDS PACKET SIZE";
        public const string szORAINTEGER = "ENABLE INTEGERS";
        public const string szDBNLS = "DBNLS";
        public const string szCOLLCHAR = "COLLCHAR";
        public const string szROWSETSIZE = "ROWSET SIZE";
        public const string szCFG30 = "5.0";
        public const string szCFGSERVER = "SERVER";
        public const string szCFGIDODBC01 = "IDODBC01.DLL";
        public const string szCFGIDODBC32 = "IDODBC32.DLL";
        public const string szCFGODBCDRIVER = "ODBC DRIVER";
        public const string szCFGNULL = "";
        /// <summary>
        /// szCFGZERO and szCFGEIGHT are char, not string: passing one where a string is expected
        /// needs ToString(), and adding one to an int yields its character code, not its digit, so
        /// '0' + 1 is 49.
        /// </summary>
        public const char szCFGZERO = '0';
        public const string szCFG20 = "20";
        public const string szCFG64 = "64";
        public const string szCFG32 = "32";
        public const string szCFGODBCDSN = "ODBC DSN";
        public const string szCFGTWOHUNDRED = "200";
        public const string szCFGNEGONE = "-1";
        public const char szCFGEIGHT = '8';
        /// <summary>
        /// Keys for OLE DB and ODBC style drivers; szCFGSYSTEMDB pairs by name with the numeric
        /// iCFGCFGSYSTEMDB below.
        /// </summary>
        public const string szCLSID = "CLSID";
        public const string szCFGSYSTEMDB = "SYSTEM DATABASE";
        public const string szCFGOLEDBPROVIDER = "OLE DB PROVIDER";
        public const string szCFGPERSISTFILE = "DATA SOURCE FILE";
        public const string szCFGOBJECTMODE = "OBJECT MODE";
        public const string szCFGDRDBNAME = "DATABASE NAME";
        public const string szCFGDRTBLNAME = "TABLE NAME";
        public const string szCFGDRLANGDRIVER = "LANGUAGE DRIVER";
        public const string szCFGDRDESC = "DESCRIPTION";
        /// <summary>
        /// Format section names and their keys for date, time and number settings. Most have a
        /// like-named numeric id in the iCFG block below, for example szCFGDATE with iCFGDATE and
        /// szCFGLEADINGZERON with iCFGLEADINGZERON, so text and number forms can be kept in step by
        /// name.
        /// </summary>
        public const string szCFGFORMAT = "FORMATS";
        public const string szCFGDATE = "DATE";
        public const string szCFGTIME = "TIME";
        public const string szCFGNUMBER = "NUMBER";
        public const string szCFGSEPARATOR = "SEPARATOR";
        public const string szCFGMODE = "MODE";
        public const string szCFGFOURDIGITYEAR = "FOURDIGITYEAR";
        public const string szCFGYEARBIASED = "YEARBIASED";
        public const string szCFGLEADINGZEROM = "LEADINGZEROM";
        public const string szCFGLEADINGZEROD = "LEADINGZEROD";
        public const string szCFGTWELVEHOUR = "TWELVEHOUR";
        public const string szCFGAMSTRING = "AMSTRING";
        public const string szCFGPMSTRING = "PMSTRING";
        public const string szCFGSECONDS = "SECONDS";
        public const string szCFGMILSECONDS = "MILSECONDS";
        public const string szCFGDECIMALSEPARATOR = "DECIMALSEPARATOR";
        public const string szCFGTHOUSANDSEPARATOR = "THOUSANDSEPARATOR";
        public const string szCFGDECIMALDIGITS = "DECIMALDIGITS";
        public const string szCFGLEADINGZERON = "LEADINGZERON";

        /// <summary>
        /// Numeric configuration ids are offsets from DBICFG_BASE = 14848, which is 58 × 256:
        /// iCFGSYSTEM is base + 1, iCFGDRIVER + 2, iCFGDATABASE + 3. Offsets are not handed out in
        /// declaration order (iCFGREPOSITORY is base + 210, iCFGSYSMEMSIZE base + 125), so an id
        /// has to be looked up by name, never computed from a neighbour.
        /// </summary>
        public const ushort DBICFG_BASE = 14848;
        public const ushort iCFGSYSTEM = 14849;
        public const ushort iCFGDRIVER = 14850;
        public const ushort iCFGDATABASE = 14851;
        public const ushort iCFGREPOSITORY = 15058;
        /// <summary>
        /// System keys run from base + 5 (iCFGSYSVERSION, 14853) to base + 18
        /// (iCFGSYSODBCCFGIMPORT, 14866) without gaps; the local repository and shared memory ids
        /// that follow jump to + 211, + 250 and + 251.
        /// </summary>
        public const ushort iCFGSYSVERSION = 14853;
        public const ushort iCFGSYSNETTYPE = 14854;
        public const ushort iCFGSYSNETDIR = 14855;
        public const ushort iCFGSYSLOCALSHARE = 14856;
        public const ushort iCFGSYSLANGDRV = 14857;
        public const ushort iCFGSYSLANGDRVDIR = 14858;
        public const ushort iCFGSYSMINBUF = 14859;
        public const ushort iCFGSYSMAXBUF = 14860;
        public const ushort iCFGSYSLOCKRETRY = 14861;
        public const ushort iCFGSYSFLAGS = 14862;
        public const ushort iCFGMAXFILEHANDLES = 14863;
        public const ushort iCFGSQLQRYMODE = 14864;
        public const ushort iCFGLOWMEMLIMIT = 14865;
        public const ushort iCFGSYSODBCCFGIMPORT = 14866;
        public const ushort iCFGSYSLOCALREPOSITORY = 15059;
        public const ushort iCFGSYSSHAREDMEMSIZE = 15098;
        public const ushort iCFGSYSSHAREDMEMLOCATION = 15099;
        public const ushort iCFGSYSMEMSIZE = 14973;
        /// <summary>
        /// Driver-level ids run from base + 20 (14868) to base + 31 (14879), then iCFGDRVINIT jumps
        /// to + 40.
        /// </summary>
        public const ushort iCFGDRVVERSION = 14868;
        public const ushort iCFGDRVTYPE = 14869;
        public const ushort iCFGDRVLANGDRIVER = 14870;
        public const ushort iCFGDRVFILLFACTOR = 14871;
        public const ushort iCFGDRVBLOCKSIZE = 14872;
        public const ushort iCFGDRVLOCKPROTOCOL = 14873;
        public const ushort iCFGDRVLEVEL = 14874;
        public const ushort iCFGDRVFLAGS = 14875;
        public const ushort iCFGDRVTRACEMODE = 14876;
        public const ushort iCFGDRVDLL32 = 14877;
        public const ushort iCFGDRVMEMOBLOCKSIZE = 14878;
        public const ushort iCFGDRVMDXBLOCKSIZE = 14879;
        public const ushort iCFGDRVINIT = 14888;
        /// <summary>
        /// Create and open ids sit at base + 41 to + 44 (14889 to 14892), and iCFGDBINFO at + 50.
        /// </summary>
        public const ushort iCFGDBCREATE = 14889;
        public const ushort iCFGDBOPEN = 14890;
        public const ushort iCFGTBLCREATE = 14891;
        public const ushort iCFGTBLOPEN = 14892;
        public const ushort iCFGDBINFO = 14898;
        /// <summary>
        /// Alias-level ids iCFGDBTYPE to iCFGDBENABLEBCD are base + 60 to + 63; iCFGINIT at + 70
        /// then starts a run through iCOLLCHAR at + 89 with no gaps.
        /// </summary>
        public const ushort iCFGDBTYPE = 14908;
        public const ushort iCFGDBPATH = 14909;
        public const ushort iCFGDBDEFAULTDRIVER = 14910;
        public const ushort iCFGDBENABLEBCD = 14911;
        public const ushort iCFGINIT = 14918;
        public const ushort iTYPE = 14919;
        public const ushort iCFGDBSTANDARD = 14920;
        public const ushort iCFGTRUE = 14921;
        public const ushort iCFGFALSE = 14922;
        public const ushort iOPENMODE = 14923;
        public const ushort iREADWRITE = 14924;
        public const ushort iREADONLY = 14925;
        public const ushort iSHAREMODE = 14926;
        public const ushort iEXCLUSIVE = 14927;
        public const ushort iSHARED = 14928;
        public const ushort iUSERNAME = 14929;
        public const ushort iSERVERNAME = 14930;
        public const ushort iDATABASENAME = 14931;
        public const ushort iSCHEMASIZE = 14932;
        public const ushort iCFGSTRICTINTEGRITY = 14933;
        public const ushort iTDSPACKETSIZE = 14934;
        public const ushort iORAINTEGER = 14935;
        public const ushort iDBNLS = 14936;
        public const ushort iCOLLCHAR = 14937;
        /// <summary>
        /// iROWSETSIZE and iCFGOBJECTMODE are base + 134 and + 135. The four DR ids are + 212 to +
        /// 215 but are declared in the order 213, 214, 215, 212.
        /// </summary>
        public const ushort iROWSETSIZE = 14982;
        public const ushort iCFGOBJECTMODE = 14983;
        public const ushort iCFGDRDBNAME = 15061;
        public const ushort iCFGDRTBLNAME = 15062;
        public const ushort iCFGDRDESC = 15063;
        public const ushort iCFGDRLANGDRIVER = 15060;
        /// <summary>
        /// Format ids: iCFGFORMAT to iCFGNUMBER at base + 130 to + 133, the date and time keys at +
        /// 140 to + 150, and the number keys at + 160 to + 163.
        /// </summary>
        public const ushort iCFGFORMAT = 14978;
        public const ushort iCFGDATE = 14979;
        public const ushort iCFGTIME = 14980;
        public const ushort iCFGNUMBER = 14981;
        public const ushort iCFGSEPARATOR = 14988;
        public const ushort iCFGMODE = 14989;
        public const ushort iCFGFOURDIGITYEAR = 14990;
        public const ushort iCFGYEARBIASED = 14991;
        public const ushort iCFGLEADINGZEROM = 14992;
        public const ushort iCFGLEADINGZEROD = 14993;
        public const ushort iCFGTWELVEHOUR = 14994;
        public const ushort iCFGAMSTRING = 14995;
        public const ushort iCFGPMSTRING = 14996;
        public const ushort iCFGSECONDS = 14997;
        public const ushort iCFGMILSECONDS = 14998;
        public const ushort iCFGDECIMALSEPARATOR = 15008;
        public const ushort iCFGTHOUSANDSEPARATOR = 15009;
        public const ushort iCFGDECIMALDIGITS = 15010;
        public const ushort iCFGLEADINGZERON = 15011;
        /// <summary>
        /// Default-value ids: + 165 and + 166, then + 170 (15018) to + 209 (15057) without gaps,
        /// then + 252 to + 255 (15100 to 15103). Not every id in that run carries the DEF prefix
        /// (iCFGAUTOODBC is + 207), and iCFGDEFMEMSIZE sits apart at + 126, next to iCFGSYSMEMSIZE
        /// at + 125.
        /// </summary>
        public const ushort iCFGDEFLANGDRV = 15013;
        public const ushort iCFGDBASEDEFLANGDRV = 15014;
        public const ushort iCFGDEFSEPARATOR = 15018;
        public const ushort iCFGDEFMODE = 15019;
        public const ushort iCFGDEFFOURDIGITYEAR = 15020;
        public const ushort iCFGDEFYEARBIASED = 15021;
        public const ushort iCFGDEFLEADINGZEROM = 15022;
        public const ushort iCFGDEFLEADINGZEROD = 15023;
        public const ushort iCFGDEFTWELVEHOUR = 15024;
        public const ushort iCFGDEFAMSTRING = 15025;
        public const ushort iCFGDEFPMSTRING = 15026;
        public const ushort iCFGDEFSECONDS = 15027;
        public const ushort iCFGDEFMILSECONDS = 15028;
        public const ushort iCFGDEFDECIMALSEPARATOR = 15029;
        public const ushort iCFGDEFTHOUSANDSEPARATOR = 15030;
        public const ushort iCFGDEFLEADINGZERO = 15031;
        public const ushort iCFGDEFVERSION = 15032;
        public const ushort iCFGDEFLOCALSHARE = 15033;
        public const ushort iCFGDEFMINBUFSIZE = 15034;
        public const ushort iCFGDEFMAXBUFSIZE = 15035;
        public const ushort iCFGDEFMAXFILEHANDLES = 15036;
        public const ushort iCFGDEFSYSFLAGS = 15037;
        public const ushort iCFGDEFLOWMEM = 15038;
        public const ushort iCFGDEFAUTOODBC = 15039;
        public const ushort iCFGDEFDEFDRV = 15040;
        public const ushort iCFGDEFDECIMALDIGITS = 15041;
        public const ushort iCFGDEFLEADINGZERON = 15042;
        public const ushort iCFGDEFPDXTYPE = 15043;
        public const ushort iCFGDEFPDXNETDIR = 15044;
        public const ushort iCFGDEFPDXLANGDRV = 15045;
        public const ushort iCFGDEFPDXLEVEL = 15046;
        public const ushort iCFGDEFPDXBLOCKSIZE = 15047;
        public const ushort iCFGDEFPDXFILLFACTOR = 15048;
        public const ushort iCFGDEFPDXSTRICTINTEGRTY = 15049;
        public const ushort iCFGDEFDBASETYPE = 15050;
        public const ushort iCFGDEFDBASELANGDRV = 15051;
        public const ushort iCFGDEFDBASELEVEL = 15052;
        public const ushort iCFGDEFDBASEMDXBLOCKSIZE = 15053;
        public const ushort iCFGDEFDBASEMEMOBLOCKSIZE = 15054;
        public const ushort iCFGAUTOODBC = 15055;
        public const ushort iCFGDEFDRV = 15056;
        public const ushort iCFGENABLEBCD = 15057;
        public const ushort iCFGDEFSHAREDMEMSIZE = 15100;
        public const ushort iCFGDEFSHAREDMEMLOCATION = 15101;
        public const ushort iCFGDEFREPOSITORY = 15102;
        public const ushort iCFGDEFSQLQRYMODE = 15103;
        public const ushort iCFGDEFMEMSIZE = 14974;
        /// <summary>
        /// These ids come at base + 220 to + 231: the MS Access defaults at + 220 to + 223, the
        /// database name, user name, trace mode and driver flag defaults at + 224 to + 227, the
        /// FoxPro defaults at + 228 to + 230 and iCFGCFGSYSTEMDB at + 231, declared before the
        /// FoxPro ones.
        /// </summary>
        public const ushort iCFGDEFMSACCESSVER = 15068;
        public const ushort iCFGDEFMSACCESSTYPE = 15069;
        public const ushort iCFGDEFMSACCESSDLL32 = 15070;
        public const ushort iCFGDEFMSACCESSLANGDRV = 15071;
        public const ushort iCFGDEFDATABASENAME = 15072;
        public const ushort iCFGDEFUSERNAME = 15073;
        public const ushort iCFGDEFTRACEMODE = 15074;
        public const ushort iCFGDEFDRVFLAGS = 15075;
        public const ushort iCFGCFGSYSTEMDB = 15079;
        public const ushort iCFGDEFFOXPROTYPE = 15076;
        public const ushort iCFGDEFFOXPROLANGDRV = 15077;
        public const ushort iCFGDEFFOXPROLEVEL = 15078;
        /// <summary>
        /// Help ids start at CFGHLP_BASE = 15104, exactly DBICFG_BASE + 256, and run without gaps
        /// from + 1 (iCFGHLP_SYSNODE) to + 135 (iCFGHLP_OBJECTMODE). A table indexed by id −
        /// CFGHLP_BASE therefore needs 136 slots and stays in range for every one of them.
        /// </summary>
        public const ushort CFGHLP_BASE = 15104;
        public const ushort iCFGHLP_SYSNODE = 15105;
        public const ushort iCFGHLP_SYSINITNODE = 15106;
        public const ushort iCFGHLP_SYSVERSION = 15107;
        public const ushort iCFGHLP_SYSLOCALSHARE = 15108;
        public const ushort iCFGHLP_SYSMINBUFSIZE = 15109;
        public const ushort iCFGHLP_SYSMAXBUFSIZE = 15110;
        public const ushort iCFGHLP_SYSLANGDRIVER = 15111;
        public const ushort iCFGHLP_SYSNETTYPE = 15112;
        public const ushort iCFGHLP_SYSFLAGS = 15113;
        public const ushort iCFGHLP_SYSMAXFILE = 15114;
        public const ushort iCFGHLP_SYSLOWMEM = 15115;
        public const ushort iCFGHLP_SYSAUTOODBC = 15116;
        public const ushort iCFGHLP_SYSDEFDRV = 15117;
        public const ushort iCFGHLP_SYSSQLQRYMODE = 15118;
        public const ushort iCFGHLP_SYSSQLPASSTHRU = 15119;
        public const ushort iCFGHLP_SYSFORMATNODE = 15120;
        public const ushort iCFGHLP_DATENODE = 15121;
        public const ushort iCFGHLP_DATESEPARATOR = 15122;
        public const ushort iCFGHLP_DATEMODE = 15123;
        public const ushort iCFGHLP_DATEFOURDIGIT = 15124;
        public const ushort iCFGHLP_DATEYEARBIASED = 15125;
        public const ushort iCFGHLP_DATEZEROM = 15126;
        public const ushort iCFGHLP_DATEZEROD = 15127;
        public const ushort iCFGHLP_TIMENODE = 15128;
        public const ushort iCFGHLP_TIMETWELVEHOUR = 15129;
        public const ushort iCFGHLP_TIMEAMSTRING = 15130;
        public const ushort iCFGHLP_TIMEPMSTRING = 15131;
        public const ushort iCFGHLP_TIMESECONDS = 15132;
        public const ushort iCFGHLP_TIMEMILSEC = 15133;
        public const ushort iCFGHLP_NUMNODE = 15134;
        public const ushort iCFGHLP_NUMDECIMALSEPARATOR = 15135;
        public const ushort iCFGHLP_NUMTHOUSANDSEPARATOR = 15136;
        public const ushort iCFGHLP_NUMDECIMALDIGITS = 15137;
        public const ushort iCFGHLP_NUMZERON = 15138;
        public const ushort iCFGHLP_DRVNODE = 15139;
        public const ushort iCFGHLP_PDXNODE = 15140;
        public const ushort iCFGHLP_PDXINITNODE = 15141;
        public const ushort iCFGHLP_DRVTYPE = 15142;
        public const ushort iCFGHLP_PDXNETDIR = 15143;
        public const ushort iCFGHLP_PDXTBLNODE = 15144;
        public const ushort iCFGHLP_PDXLEVEL = 15145;
        public const ushort iCFGHLP_PDXBLOCKSIZE = 15146;
        public const ushort iCFGHLP_PDXFILLFACTOR = 15147;
        public const ushort iCFGHLP_PDXSTRICT = 15148;
        public const ushort iCFGHLP_DBNODE = 15149;
        public const ushort iCFGHLP_DBINITNODE = 15150;
        public const ushort iCFGHLP_DBVERSION = 15151;
        public const ushort iCFGHLP_DBTBLNODE = 15152;
        public const ushort iCFGHLP_DBLEVEL = 15153;
        public const ushort iCFGHLP_DBMDXBLOCKSIZE = 15154;
        public const ushort iCFGHLP_DBMEMOFILEBLOCKSIZE = 15155;
        public const ushort iCFGHLP_INTNODE = 15156;
        public const ushort iCFGHLP_INTINITNODE = 15157;
        public const ushort iCFGHLP_INTVERSION = 15158;
        public const ushort iCFGHLP_SQLDLL = 15159;
        public const ushort iCFGHLP_SQLDLL32 = 15160;
        public const ushort iCFGHLP_SQLDRIVERFLAGS = 15161;
        public const ushort iCFGHLP_INTDBNODE = 15162;
        public const ushort iCFGHLP_SQLSERVER = 15163;
        public const ushort iCFGHLP_SQLUSER = 15164;
        public const ushort iCFGHLP_SQLOPENMODE = 15165;
        public const ushort iCFGHLP_SQLSCHEMASIZE = 15166;
        public const ushort iCFGHLP_SQLSCHEMATIME = 15167;
        public const ushort iCFGHLP_SYBNODE = 15168;
        public const ushort iCFGHLP_SYBINITNODE = 15169;
        public const ushort iCFGHLP_SYBVERSION = 15170;
        public const ushort iCFGHLP_SQLCONNECT = 15171;
        public const ushort iCFGHLP_SQLTIMEOUT = 15172;
        public const ushort iCFGHLP_SYBDBNODE = 15173;
        public const ushort iCFGHLP_SQLDATABASE = 15174;
        public const ushort iCFGHLP_SQLBLOBEDIT = 15175;
        public const ushort iCFGHLP_SQLMAXQUERY = 15176;
        public const ushort iCFGHLP_ORANODE = 15177;
        public const ushort iCFGHLP_ORAINITNODE = 15178;
        public const ushort iCFGHLP_ORAVERSION = 15179;
        public const ushort iCFGHLP_SQLVENDOR = 15180;
        public const ushort iCFGHLP_ORADBNODE = 15181;
        public const ushort iCFGHLP_SQLNETPROTOCOL = 15182;
        public const ushort iCFGHLP_MSSNODE = 15183;
        public const ushort iCFGHLP_MSSINITNODE = 15184;
        public const ushort iCFGHLP_MSSVERSION = 15185;
        public const ushort iCFGHLP_MSSDBNODE = 15186;
        public const ushort iCFGHLP_INFNODE = 15187;
        public const ushort iCFGHLP_INFINITNODE = 15188;
        public const ushort iCFGHLP_INFVERSION = 15189;
        public const ushort iCFGHLP_INFDBNODE = 15190;
        public const ushort iCFGHLP_SQLLOCKMODE = 15191;
        public const ushort iCFGHLP_SQLTRACEMODE = 15192;
        public const ushort iCFGHLP_SQLMAXROWS = 15193;
        public const ushort iCFGHLP_SQLBATCHCOUNT = 15194;
        public const ushort iCFGHLP_SYSSHAREDMEMSIZ = 15195;
        public const ushort iCFGHLP_SYSSHAREDMEMLOC = 15196;
        public const ushort iCFGHLP_SYSDATAREP = 15197;
        public const ushort iCFGHLP_ALIASTYPE = 15198;
        public const ushort iCFGHLP_ALIASPATH = 15199;
        public const ushort iCFGHLP_ALIASDEFDRV = 15200;
        public const ushort iCFGHLP_ENABLESCHEMACACHE = 15201;
        public const ushort iCFGHLP_SCHEMACACHEDIR = 15202;
        public const ushort iCFGHLP_HOSTNAME = 15203;
        public const ushort iCFGHLP_APPLICATIONNAME = 15204;
        public const ushort iCFGHLP_NATIONALLANGNAME = 15205;
        public const ushort iCFGHLP_ALIASENABLEBCD = 15206;
        public const ushort iCFGHLP_TDSPACKETSIZE = 15207;
        public const ushort iCFGHLP_ORAINTEGER = 15208;
        public const ushort iCFGHLP_ORALISTSYNONYMS = 15209;
        public const ushort iCFGHLP_ROWSETSIZE = 15210;
        public const ushort iCFGHLP_DB2DRIVER = 15211;
        public const ushort iCFGHLP_DB2DSN = 15212;
        public const ushort iCFGHLP_DB2NODE = 15213;
        public const ushort iCFGHLP_DB2INITNODE = 15214;
        public const ushort iCFGHLP_DB2VERSION = 15215;
        public const ushort iCFGHLP_DB2DBNODE = 15216;
        public const ushort iCFGHLP_COLLCHAR = 15217;
        public const ushort iCFGHLP_DBNLS = 15218;
        public const ushort iCFGHLP_MSACCNODE = 15219;
        public const ushort iCFGHLP_MSACCINITNODE = 15220;
        public const ushort iCFGHLP_MSACCVERSION = 15221;
        public const ushort iCFGHLP_MSACCDBNODE = 15222;
        public const ushort iCFGHLP_ODBCDRIVER = 15223;
        public const ushort iCFGHLP_ODBCVERSION = 15224;
        public const ushort iCFGHLP_ODBCDSN = 15225;
        public const ushort iCFGHLP_OLEVERSION = 15226;
        public const ushort iCFGHLP_OLECLSID = 15227;
        public const ushort iCFGHLP_BLOBSTOCACHE = 15228;
        public const ushort iCFGHLP_BLOBSIZE = 15229;
        public const ushort iCFGHLP_SYSMEMSIZE = 15230;
        public const ushort iCFGHLP_MAXDBPROCS = 15231;
        public const ushort iCFGHLP_FPNODE = 15232;
        public const ushort iCFGHLP_FPINITNODE = 15233;
        public const ushort iCFGHLP_FPVERSION = 15234;
        public const ushort iCFGHLP_FPTBLNODE = 15235;
        public const ushort iCFGHLP_FPLEVEL = 15236;
        public const ushort iCFGHLP_FPMEMOFILEBLOCKSIZE = 15237;
        public const ushort iCFGHLP_CFGSYSTEMDB = 15238;
        public const ushort iCFGHLP_OBJECTMODE = 15239;
        /// <summary>
        /// Error categories: 0, then 33 to 53 in steps of one, then 62 and 63. A category is the
        /// high byte of a 16-bit result, which ErrCat extracts; ErrCat returns ERRCAT_NONE for 0
        /// and for any result below 256.
        /// </summary>
        public const byte ERRCAT_NONE = 0;
        public const byte ERRCAT_SYSTEM = 33;
        public const byte ERRCAT_NOTFOUND = 34;
        public const byte ERRCAT_DATACORRUPT = 35;
        public const byte ERRCAT_IO = 36;
        public const byte ERRCAT_LIMIT = 37;
        public const byte ERRCAT_INTEGRITY = 38;
        public const byte ERRCAT_INVALIDREQ = 39;
        public const byte ERRCAT_LOCKCONFLICT = 40;
        public const byte ERRCAT_SECURITY = 41;
        public const byte ERRCAT_INVALIDCONTEXT = 42;
        public const byte ERRCAT_OS = 43;
        public const byte ERRCAT_NETWORK = 44;
        public const byte ERRCAT_OPTPARAM = 45;
        public const byte ERRCAT_QUERY = 46;
        public const byte ERRCAT_VERSION = 47;
        public const byte ERRCAT_CAPABILITY = 48;
        public const byte ERRCAT_CONFIG = 49;
        public const byte ERRCAT_WARNING = 50;
        public const byte ERRCAT_OTHER = 51;
        public const byte ERRCAT_COMPATIBILITY = 52;
        public const byte ERRCAT_REPOSITORY = 53;
        public const byte ERRCAT_DRIVER = 62;
        public const byte ERRCAT_RC = 63;
        /// <summary>
        /// Each ERRBASE is its category shifted left by 8, for example ERRBASE_SYSTEM 8448 = 33 ×
        /// 256 and ERRBASE_RC 16128 = 63 × 256. ERRBASE_SEC pairs with ERRCAT_SECURITY (41 × 256 =
        /// 10496) and ERRBASE_IC with ERRCAT_INVALIDCONTEXT (42 × 256 = 10752). ERRBASE_NONE is a
        /// byte while the rest need ushort.
        /// </summary>
        public const byte ERRBASE_NONE = 0;
        public const ushort ERRBASE_SYSTEM = 8448;
        public const ushort ERRBASE_NOTFOUND = 8704;
        public const ushort ERRBASE_DATACORRUPT = 8960;
        public const ushort ERRBASE_IO = 9216;
        public const ushort ERRBASE_LIMIT = 9472;
        public const ushort ERRBASE_INTEGRITY = 9728;
        public const ushort ERRBASE_INVALIDREQ = 9984;
        public const ushort ERRBASE_LOCKCONFLICT = 10240;
        public const ushort ERRBASE_SEC = 10496;
        public const ushort ERRBASE_IC = 10752;
        public const ushort ERRBASE_OS = 11008;
        public const ushort ERRBASE_NETWORK = 11264;
        public const ushort ERRBASE_OPTPARAM = 11520;
        public const ushort ERRBASE_QUERY = 11776;
        public const ushort ERRBASE_VERSION = 12032;
        public const ushort ERRBASE_CAPABILITY = 12288;
        public const ushort ERRBASE_CONFIG = 12544;
        public const ushort ERRBASE_WARNING = 12800;
        public const ushort ERRBASE_OTHER = 13056;
        public const ushort ERRBASE_COMPATIBILITY = 13312;
        public const ushort ERRBASE_REPOSITORY = 13568;
        public const ushort ERRBASE_DRIVER = 15872;
        public const ushort ERRBASE_RC = 16128;
        /// <summary>
        /// A result of 0 equals DBIERR_NONE, and ErrCat(0) and ErrCode(0) are both 0, so testing
        /// the category for ERRCAT_NONE and comparing the whole result with DBIERR_NONE agree for a
        /// zero result.
        /// </summary>
        public const byte ERRCODE_NONE = 0;
        public const byte DBIERR_NONE = 0;
        /// <summary>
        /// From here each category lists its ERRCODE values, the low byte, and then its DBIERR
        /// results, with DBIERR = ERRBASE + ERRCODE: DBIERR_SYSFILEOPEN 8449 = 8448 + 1, and
        /// ErrCat(8449) = 33 with ErrCode(8449) = 1. ERRCODE values repeat across categories
        /// (ERRCODE_SYSFILEOPEN and ERRCODE_BOF are both 1), so a bare code only means something
        /// beside its category.
        /// </summary>
        public const byte ERRCODE_SYSFILEOPEN = 1;
        public const byte ERRCODE_SYSFILEIO = 2;
        public const byte ERRCODE_SYSCORRUPT = 3;
        public const byte ERRCODE_NOCONFIGFILE = 4;
        public const byte ERRCODE_CFGCANNOTWRITE = 5;
        public const byte ERRCODE_CFGMULTIFILE = 6;
        public const byte ERRCODE_REENTERED = 7;
        public const byte ERRCODE_CANTFINDIDAPI = 8;
        public const byte ERRCODE_CANTLOADIDAPI = 9;
        public const byte ERRCODE_CANTLOADLIBRARY = 10;
        public const byte ERRCODE_TEMPFILEERR = 11;
        public const byte ERRCODE_MULTIPLEIDAPI = 12;
        public const byte ERRCODE_SHAREDMEMCONFLICT = 13;
        public const ushort DBIERR_SYSFILEOPEN = 8449;
        public const ushort DBIERR_SYSFILEIO = 8450;
        public const ushort DBIERR_SYSCORRUPT = 8451;
        public const ushort DBIERR_NOCONFIGFILE = 8452;
        public const ushort DBIERR_CFGCANNOTWRITE = 8453;
        public const ushort DBIERR_CFGMULTIFILE = 8454;
        public const ushort DBIERR_REENTERED = 8455;
        public const ushort DBIERR_CANTFINDIDAPI = 8456;
        public const ushort DBIERR_CANTLOADIDAPI = 8457;
        public const ushort DBIERR_CANTLOADLIBRARY = 8458;
        public const ushort DBIERR_TEMPFILEERR = 8459;
        public const ushort DBIERR_MULTIPLEIDAPI = 8460;
        public const ushort DBIERR_SHAREDMEMCONFLICT = 8461;
        /// <summary>
        /// DBIERR_CANTFINDODAPI and DBIERR_CANTLOADODAPI repeat the values 8456 and 8457 of
        /// DBIERR_CANTFINDIDAPI and DBIERR_CANTLOADIDAPI. A C# switch cannot carry two case labels
        /// with the same constant value, so only one name of each pair can appear as a case.
        /// </summary>
        public const ushort DBIERR_CANTFINDODAPI = 8456;
        public const ushort DBIERR_CANTLOADODAPI = 8457;
        public const byte ERRCODE_BOF = 1;
        public const byte ERRCODE_EOF = 2;
        public const byte ERRCODE_RECMOVED = 3;
        public const byte ERRCODE_KEYORRECDELETED = 4;
        public const byte ERRCODE_NOCURRREC = 5;
        public const byte ERRCODE_RECNOTFOUND = 6;
        public const byte ERRCODE_ENDOFBLOB = 7;
        public const byte ERRCODE_OBJNOTFOUND = 8;
        public const byte ERRCODE_FMLMEMBERNOTFOUND = 9;
        public const byte ERRCODE_BLOBFILEMISSING = 10;
        public const byte ERRCODE_LDNOTFOUND = 11;
        /// <summary>
        /// Not-found results sit on 8704 = 34 × 256; DBIERR_BOF and DBIERR_EOF are 8705 and 8706,
        /// so ErrCat of either is 34 and ErrCode separates them.
        /// </summary>
        public const ushort DBIERR_BOF = 8705;
        public const ushort DBIERR_EOF = 8706;
        public const ushort DBIERR_RECMOVED = 8707;
        /// <summary>
        /// DBIERR_RECDELETED and DBIERR_KEYORRECDELETED are both 8708 = 8704 + 4, built from the
        /// one code ERRCODE_KEYORRECDELETED; as with the pair above, a switch can list only one of
        /// them.
        /// </summary>
        public const ushort DBIERR_RECDELETED = 8708;
        public const ushort DBIERR_KEYORRECDELETED = 8708;
        public const ushort DBIERR_NOCURRREC = 8709;
        public const ushort DBIERR_RECNOTFOUND = 8710;
        public const ushort DBIERR_ENDOFBLOB = 8711;
        public const ushort DBIERR_OBJNOTFOUND = 8712;
        public const ushort DBIERR_FMLMEMBERNOTFOUND = 8713;
        public const ushort DBIERR_BLOBFILEMISSING = 8714;
        public const ushort DBIERR_LDNOTFOUND = 8715;
        /// <summary>
        /// Data-corruption codes 1 to 9 give 8961 to 8969 over ERRBASE_DATACORRUPT 8960.
        /// </summary>
        public const byte ERRCODE_HEADERCORRUPT = 1;
        public const byte ERRCODE_FILECORRUPT = 2;
        public const byte ERRCODE_MEMOCORRUPT = 3;
        public const byte ERRCODE_BMPCORRUPT = 4;
        public const byte ERRCODE_INDEXCORRUPT = 5;
        public const byte ERRCODE_CORRUPTLOCKFILE = 6;
        public const byte ERRCODE_FAMFILEINVALID = 7;
        public const byte ERRCODE_VALFILECORRUPT = 8;
        public const byte ERRCODE_FOREIGNINDEX = 9;
        public const ushort DBIERR_HEADERCORRUPT = 8961;
        public const ushort DBIERR_FILECORRUPT = 8962;
        public const ushort DBIERR_MEMOCORRUPT = 8963;
        public const ushort DBIERR_BMPCORRUPT = 8964;
        public const ushort DBIERR_INDEXCORRUPT = 8965;
        public const ushort DBIERR_CORRUPTLOCKFILE = 8966;
        public const ushort DBIERR_FAMFILEINVALID = 8967;
        public const ushort DBIERR_VALFILECORRUPT = 8968;
        public const ushort DBIERR_FOREIGNINDEX = 8969;
        /// <summary>
        /// I/O codes 1 to 6 give 9217 to 9222 over ERRBASE_IO 9216.
        /// </summary>
        public const byte ERRCODE_READERR = 1;
        public const byte ERRCODE_WRITEERR = 2;
        public const byte ERRCODE_DIRNOACCESS = 3;
        public const byte ERRCODE_FILEDELETEFAIL = 4;
        public const byte ERRCODE_FILENOACCESS = 5;
        public const byte ERRCODE_ACCESSDISABLED = 6;
        public const ushort DBIERR_READERR = 9217;
        public const ushort DBIERR_WRITEERR = 9218;
        public const ushort DBIERR_DIRNOACCESS = 9219;
        public const ushort DBIERR_FILEDELETEFAIL = 9220;
        public const ushort DBIERR_FILENOACCESS = 9221;
        public const ushort DBIERR_ACCESSDISABLED = 9222;
        /// <summary>
        /// Limit codes run 1 to 30 with no gaps, giving 9473 (9472 + 1) through 9502 (9472 + 30);
        /// ErrCat of every one is 37, ERRCAT_LIMIT.
        /// </summary>
        public const byte ERRCODE_NOMEMORY = 1;
        public const byte ERRCODE_NOFILEHANDLES = 2;
        public const byte ERRCODE_NODISKSPACE = 3;
        public const byte ERRCODE_NOTEMPTBLSPACE = 4;
        public const byte ERRCODE_RECTOOBIG = 5;
        public const byte ERRCODE_CURSORLIMIT = 6;
        public const byte ERRCODE_TABLEFULL = 7;
        public const byte ERRCODE_WSSESLIMIT = 8;
        public const byte ERRCODE_SERNUMLIMIT = 9;
        public const byte ERRCODE_INTERNALLIMIT = 10;
        public const byte ERRCODE_OPENTBLLIMIT = 11;
        public const byte ERRCODE_TBLCURSORLIMIT = 12;
        public const byte ERRCODE_RECLOCKLIMIT = 13;
        public const byte ERRCODE_CLIENTSLIMIT = 14;
        public const byte ERRCODE_INDEXLIMIT = 15;
        public const byte ERRCODE_SESSIONSLIMIT = 16;
        public const byte ERRCODE_DBLIMIT = 17;
        public const byte ERRCODE_PASSWORDLIMIT = 18;
        public const byte ERRCODE_DRIVERLIMIT = 19;
        public const byte ERRCODE_FLDLIMIT = 20;
        public const byte ERRCODE_TBLLOCKLIMIT = 21;
        public const byte ERRCODE_OPENBLOBLIMIT = 22;
        public const byte ERRCODE_LOCKFILELIMIT = 23;
        public const byte ERRCODE_OPENQRYLIMIT = 24;
        public const byte ERRCODE_THREADLIMIT = 25;
        public const byte ERRCODE_BLOBLIMIT = 26;
        public const byte ERRCODE_PDX50NAMELIMIT = 27;
        public const byte ERRCODE_ROWFETCHLIMIT = 28;
        public const byte ERRCODE_LONGNAMENOTALLOWED = 29;
        public const byte ERRCODE_NOSHAREDMEMORY = 30;
        public const ushort DBIERR_NOMEMORY = 9473;
        public const ushort DBIERR_NOFILEHANDLES = 9474;
        public const ushort DBIERR_NODISKSPACE = 9475;
        public const ushort DBIERR_NOTEMPTBLSPACE = 9476;
        public const ushort DBIERR_RECTOOBIG = 9477;
        public const ushort DBIERR_CURSORLIMIT = 9478;
        public const ushort DBIERR_TABLEFULL = 9479;
        public const ushort DBIERR_WSSESLIMIT = 9480;
        public const ushort DBIERR_SERNUMLIMIT = 9481;
        public const ushort DBIERR_INTERNALLIMIT = 9482;
        public const ushort DBIERR_OPENTBLLIMIT = 9483;
        public const ushort DBIERR_TBLCURSORLIMIT = 9484;
        public const ushort DBIERR_RECLOCKLIMIT = 9485;
        public const ushort DBIERR_CLIENTSLIMIT = 9486;
        public const ushort DBIERR_INDEXLIMIT = 9487;
        public const ushort DBIERR_SESSIONSLIMIT = 9488;
        public const ushort DBIERR_DBLIMIT = 9489;
        public const ushort DBIERR_PASSWORDLIMIT = 9490;
        public const ushort DBIERR_DRIVERLIMIT = 9491;
        public const ushort DBIERR_FLDLIMIT = 9492;
        public const ushort DBIERR_TBLLOCKLIMIT = 9493;
        public const ushort DBIERR_OPENBLOBLIMIT = 9494;
        public const ushort DBIERR_LOCKFILELIMIT = 9495;
        public const ushort DBIERR_OPENQRYLIMIT = 9496;
        public const ushort DBIERR_THREADLIMIT = 9497;
        public const ushort DBIERR_BLOBLIMIT = 9498;
        public const ushort DBIERR_PDX50NAMELIMIT = 9499;
        public const ushort DBIERR_ROWFETCHLIMIT = 9500;
        public const ushort DBIERR_LONGNAMENOTALLOWED = 9501;
        public const ushort DBIERR_NOSHAREDMEMORY = 9502;
        /// <summary>
        /// Integrity codes 1 to 23 give 9729 to 9751. A key violation 9729 splits into ErrCat 38,
        /// ERRCAT_INTEGRITY, and ErrCode 1, ERRCODE_KEYVIOL.
        /// </summary>
        public const byte ERRCODE_KEYVIOL = 1;
        public const byte ERRCODE_MINVALERR = 2;
        public const byte ERRCODE_MAXVALERR = 3;
        public const byte ERRCODE_REQDERR = 4;
        public const byte ERRCODE_FORIEGNKEYERR = 5;
        public const byte ERRCODE_DETAILRECORDSEXIST = 6;
        public const byte ERRCODE_MASTERTBLLEVEL = 7;
        public const byte ERRCODE_LOOKUPTABLEERR = 8;
        public const byte ERRCODE_LOOKUPTBLOPENERR = 9;
        public const byte ERRCODE_DETAILTBLOPENERR = 10;
        public const byte ERRCODE_MASTERTBLOPENERR = 11;
        public const byte ERRCODE_FIELDISBLANK = 12;
        public const byte ERRCODE_MASTEREXISTS = 13;
        public const byte ERRCODE_MASTERTBLOPEN = 14;
        public const byte ERRCODE_DETAILTABLESEXIST = 15;
        public const byte ERRCODE_DETAILRECEXISTEMPTY = 16;
        public const byte ERRCODE_MASTERREFERENCEERR = 17;
        public const byte ERRCODE_DETAILTBLOPEN = 18;
        public const byte ERRCODE_DEPENDENTSMUSTBEEMPTY = 19;
        public const byte ERRCODE_RINTREQINDEX = 20;
        public const byte ERRCODE_LINKEDTBLPROTECTED = 21;
        public const byte ERRCODE_FIELDMULTILINKED = 22;
        public const byte ERRCODE_EXPRVALERR = 23;
        public const ushort DBIERR_KEYVIOL = 9729;
        public const ushort DBIERR_MINVALERR = 9730;
        public const ushort DBIERR_MAXVALERR = 9731;
        public const ushort DBIERR_REQDERR = 9732;
        public const ushort DBIERR_FORIEGNKEYERR = 9733;
        public const ushort DBIERR_DETAILRECORDSEXIST = 9734;
        public const ushort DBIERR_MASTERTBLLEVEL = 9735;
        public const ushort DBIERR_LOOKUPTABLEERR = 9736;
        public const ushort DBIERR_LOOKUPTBLOPENERR = 9737;
        public const ushort DBIERR_DETAILTBLOPENERR = 9738;
        public const ushort DBIERR_MASTERTBLOPENERR = 9739;
        public const ushort DBIERR_FIELDISBLANK = 9740;
        public const ushort DBIERR_MASTEREXISTS = 9741;
        public const ushort DBIERR_MASTERTBLOPEN = 9742;
        public const ushort DBIERR_DETAILTABLESEXIST = 9743;
        public const ushort DBIERR_DETAILRECEXISTEMPTY = 9744;
        public const ushort DBIERR_MASTERREFERENCEERR = 9745;
        public const ushort DBIERR_DETAILTBLOPEN = 9746;
        public const ushort DBIERR_DEPENDENTSMUSTBEEMPTY = 9747;
        public const ushort DBIERR_RINTREQINDEX = 9748;
        public const ushort DBIERR_LINKEDTBLPROTECTED = 9749;
        public const ushort DBIERR_FIELDMULTILINKED = 9750;
        public const ushort DBIERR_EXPRVALERR = 9751;
        /// <summary>
        /// Invalid-request codes run 1 to 82 with no gaps, giving 9985 (9984 + 1) through 10066
        /// (9984 + 82). Since 82 is below 256 none of them carries into the next category:
        /// ErrCat(10066) is still 39.
        /// </summary>
        public const byte ERRCODE_OUTOFRANGE = 1;
        public const byte ERRCODE_INVALIDPARAM = 2;
        public const byte ERRCODE_INVALIDFILENAME = 3;
        public const byte ERRCODE_NOSUCHFILE = 4;
        public const byte ERRCODE_INVALIDOPTION = 5;
        public const byte ERRCODE_INVALIDHNDL = 6;
        public const byte ERRCODE_UNKNOWNTBLTYPE = 7;
        public const byte ERRCODE_UNKNOWNFILE = 8;
        public const byte ERRCODE_PRIMARYKEYREDEFINE = 9;
        public const byte ERRCODE_INVALIDRINTDESCNUM = 10;
        public const byte ERRCODE_KEYFLDTYPEMISMATCH = 11;
        public const byte ERRCODE_INVALIDMODIFYREQUEST = 12;
        public const byte ERRCODE_NOSUCHINDEX = 13;
        public const byte ERRCODE_INVALIDBLOBOFFSET = 14;
        public const byte ERRCODE_INVALIDDESCNUM = 15;
        public const byte ERRCODE_INVALIDFLDTYPE = 16;
        public const byte ERRCODE_INVALIDFLDDESC = 17;
        public const byte ERRCODE_INVALIDFLDXFORM = 18;
        public const byte ERRCODE_INVALIDRECSTRUCT = 19;
        public const byte ERRCODE_INVALIDDESC = 20;
        public const byte ERRCODE_INVALIDINDEXSTRUCT = 21;
        public const byte ERRCODE_INVALIDVCHKSTRUCT = 22;
        public const byte ERRCODE_INVALIDRINTSTRUCT = 23;
        public const byte ERRCODE_INVALIDRESTRTBLORDER = 24;
        public const byte ERRCODE_NAMENOTUNIQUE = 25;
        public const byte ERRCODE_INDEXNAMEREQUIRED = 26;
        public const byte ERRCODE_INVALIDSESHANDLE = 27;
        public const byte ERRCODE_INVALIDRESTROP = 28;
        public const byte ERRCODE_UNKNOWNDRIVER = 29;
        public const byte ERRCODE_UNKNOWNDB = 30;
        public const byte ERRCODE_INVALIDPASSWORD = 31;
        public const byte ERRCODE_NOCALLBACK = 32;
        public const byte ERRCODE_INVALIDCALLBACKBUFLEN = 33;
        public const byte ERRCODE_INVALIDDIR = 34;
        public const byte ERRCODE_INVALIDXLATION = 35;
        public const byte ERRCODE_DIFFERENTTABLES = 36;
        public const byte ERRCODE_INVALIDBOOKMARK = 37;
        public const byte ERRCODE_INVALIDINDEXNAME = 38;
        public const byte ERRCODE_INVALIDIDXDESC = 39;
        public const byte ERRCODE_NOSUCHTABLE = 40;
        public const byte ERRCODE_USECOUNT = 41;
        public const byte ERRCODE_INVALIDKEY = 42;
        public const byte ERRCODE_INDEXEXISTS = 43;
        public const byte ERRCODE_INDEXOPEN = 44;
        public const byte ERRCODE_INVALIDBLOBLEN = 45;
        public const byte ERRCODE_INVALIDBLOBHANDLE = 46;
        public const byte ERRCODE_TABLEOPEN = 47;
        public const byte ERRCODE_NEEDRESTRUCTURE = 48;
        public const byte ERRCODE_INVALIDMODE = 49;
        public const byte ERRCODE_CANNOTCLOSE = 50;
        public const byte ERRCODE_ACTIVEINDEX = 51;
        public const byte ERRCODE_INVALIDUSRPASS = 52;
        public const byte ERRCODE_MULTILEVELCASCADE = 53;
        public const byte ERRCODE_INVALIDFIELDNAME = 54;
        public const byte ERRCODE_INVALIDTABLENAME = 55;
        public const byte ERRCODE_INVALIDLINKEXPR = 56;
        public const byte ERRCODE_NAMERESERVED = 57;
        public const byte ERRCODE_INVALIDFILEEXTN = 58;
        public const byte ERRCODE_INVALIDLANGDRV = 59;
        public const byte ERRCODE_ALIASNOTOPEN = 60;
        public const byte ERRCODE_INCOMPATRECSTRUCTS = 61;
        public const byte ERRCODE_RESERVEDDOSNAME = 62;
        public const byte ERRCODE_DESTMUSTBEINDEXED = 63;
        public const byte ERRCODE_INVALIDINDEXTYPE = 64;
        public const byte ERRCODE_LANGDRVMISMATCH = 65;
        public const byte ERRCODE_NOSUCHFILTER = 66;
        public const byte ERRCODE_INVALIDFILTER = 67;
        public const byte ERRCODE_INVALIDTABLECREATE = 68;
        public const byte ERRCODE_INVALIDTABLEDELETE = 69;
        public const byte ERRCODE_INVALIDINDEXCREATE = 70;
        public const byte ERRCODE_INVALIDINDEXDELETE = 71;
        public const byte ERRCODE_INVALIDTABLE = 72;
        public const byte ERRCODE_MULTIRESULTS = 73;
        public const byte ERRCODE_INVALIDTIME = 74;
        public const byte ERRCODE_INVALIDDATE = 75;
        public const byte ERRCODE_INVALIDTIMESTAMP = 76;
        public const byte ERRCODE_DIFFERENTPATH = 77;
        public const byte ERRCODE_MISMATCHARGS = 78;
        public const byte ERRCODE_FUNCTIONNOTFOUND = 79;
        public const byte ERRCODE_MUSTUSEBASEORDER = 80;
        public const byte ERRCODE_INVALIDPROCEDURENAME = 81;
        public const byte ERRCODE_INVALIDFLDMAP = 82;
        public const ushort DBIERR_OUTOFRANGE = 9985;
        public const ushort DBIERR_INVALIDPARAM = 9986;
        public const ushort DBIERR_INVALIDFILENAME = 9987;
        public const ushort DBIERR_NOSUCHFILE = 9988;
        public const ushort DBIERR_INVALIDOPTION = 9989;
        public const ushort DBIERR_INVALIDHNDL = 9990;
        public const ushort DBIERR_UNKNOWNTBLTYPE = 9991;
        public const ushort DBIERR_UNKNOWNFILE = 9992;
        public const ushort DBIERR_PRIMARYKEYREDEFINE = 9993;
        public const ushort DBIERR_INVALIDRINTDESCNUM = 9994;
        public const ushort DBIERR_KEYFLDTYPEMISMATCH = 9995;
        public const ushort DBIERR_INVALIDMODIFYREQUEST = 9996;
        public const ushort DBIERR_NOSUCHINDEX = 9997;
        public const ushort DBIERR_INVALIDBLOBOFFSET = 9998;
        public const ushort DBIERR_INVALIDDESCNUM = 9999;
        public const ushort DBIERR_INVALIDFLDTYPE = 10000;
        public const ushort DBIERR_INVALIDFLDDESC = 10001;
        public const ushort DBIERR_INVALIDFLDXFORM = 10002;
        public const ushort DBIERR_INVALIDRECSTRUCT = 10003;
        public const ushort DBIERR_INVALIDDESC = 10004;
        public const ushort DBIERR_INVALIDINDEXSTRUCT = 10005;
        public const ushort DBIERR_INVALIDVCHKSTRUCT = 10006;
        public const ushort DBIERR_INVALIDRINTSTRUCT = 10007;
        public const ushort DBIERR_INVALIDRESTRTBLORDER = 10008;
        public const ushort DBIERR_NAMENOTUNIQUE = 10009;
        public const ushort DBIERR_INDEXNAMEREQUIRED = 10010;
        public const ushort DBIERR_INVALIDSESHANDLE = 10011;
        public const ushort DBIERR_INVALIDRESTROP = 10012;
        public const ushort DBIERR_UNKNOWNDRIVER = 10013;
        public const ushort DBIERR_UNKNOWNDB = 10014;
        public const ushort DBIERR_INVALIDPASSWORD = 10015;
        public const ushort DBIERR_NOCALLBACK = 10016;
        public const ushort DBIERR_INVALIDCALLBACKBUFLEN = 10017;
        public const ushort DBIERR_INVALIDDIR = 10018;
        public const ushort DBIERR_INVALIDXLATION = 10019;
        public const ushort DBIERR_DIFFERENTTABLES = 10020;
        public const ushort DBIERR_INVALIDBOOKMARK = 10021;
        public const ushort DBIERR_INVALIDINDEXNAME = 10022;
        public const ushort DBIERR_INVALIDIDXDESC = 10023;
        public const ushort DBIERR_NOSUCHTABLE = 10024;
        public const ushort DBIERR_USECOUNT = 10025;
        public const ushort DBIERR_INVALIDKEY = 10026;
        public const ushort DBIERR_INDEXEXISTS = 10027;
        public const ushort DBIERR_INDEXOPEN = 10028;
        public const ushort DBIERR_INVALIDBLOBLEN = 10029;
        public const ushort DBIERR_INVALIDBLOBHANDLE = 10030;
        public const ushort DBIERR_TABLEOPEN = 10031;
        public const ushort DBIERR_NEEDRESTRUCTURE = 10032;
        public const ushort DBIERR_INVALIDMODE = 10033;
        public const ushort DBIERR_CANNOTCLOSE = 10034;
        public const ushort DBIERR_ACTIVEINDEX = 10035;
        public const ushort DBIERR_INVALIDUSRPASS = 10036;
        public const ushort DBIERR_MULTILEVELCASCADE = 10037;
        public const ushort DBIERR_INVALIDFIELDNAME = 10038;
        public const ushort DBIERR_INVALIDTABLENAME = 10039;
        public const ushort DBIERR_INVALIDLINKEXPR = 10040;
        public const ushort DBIERR_NAMERESERVED = 10041;
        public const ushort DBIERR_INVALIDFILEEXTN = 10042;
        public const ushort DBIERR_INVALIDLANGDRV = 10043;
        public const ushort DBIERR_ALIASNOTOPEN = 10044;
        public const ushort DBIERR_INCOMPATRECSTRUCTS = 10045;
        public const ushort DBIERR_RESERVEDOSNAME = 10046;
        public const ushort DBIERR_DESTMUSTBEINDEXED = 10047;
        public const ushort DBIERR_INVALIDINDEXTYPE = 10048;
        public const ushort DBIERR_LANGDRVMISMATCH = 10049;
        public const ushort DBIERR_NOSUCHFILTER = 10050;
        public const ushort DBIERR_INVALIDFILTER = 10051;
        public const ushort DBIERR_INVALIDTABLECREATE = 10052;
        public const ushort DBIERR_INVALIDTABLEDELETE = 10053;
        public const ushort DBIERR_INVALIDINDEXCREATE = 10054;
        public const ushort DBIERR_INVALIDINDEXDELETE = 10055;
        public const ushort DBIERR_INVALIDTABLE = 10056;
        public const ushort DBIERR_MULTIRESULTS = 10057;
        public const ushort DBIERR_INVALIDTIME = 10058;
        public const ushort DBIERR_INVALIDDATE = 10059;
        public const ushort DBIERR_INVALIDTIMESTAMP = 10060;
        public const ushort DBIERR_DIFFERENTPATH = 10061;
        public const ushort DBIERR_MISMATCHARGS = 10062;
        public const ushort DBIERR_FUNCTIONNOTFOUND = 10063;
        public const ushort DBIERR_MUSTUSEBASEORDER = 10064;
        public const ushort DBIERR_INVALIDPROCEDURENAME = 10065;
        public const ushort DBIERR_INVALIDFLDMAP = 10066;
        /// <summary>
        /// Lock-conflict codes 1 to 20 map one to one onto 10241 to 10260, and DBIERR_ENLISTFAILED
        /// is 10263 = 10240 + 23, matching ERRCODE_ENLISTFAILED.
        /// </summary>
        public const byte ERRCODE_LOCKED = 1;
        public const byte ERRCODE_UNLOCKFAILED = 2;
        public const byte ERRCODE_FILEBUSY = 3;
        public const byte ERRCODE_DIRBUSY = 4;
        public const byte ERRCODE_FILELOCKED = 5;
        public const byte ERRCODE_DIRLOCKED = 6;
        public const byte ERRCODE_ALREADYLOCKED = 7;
        public const byte ERRCODE_NOTLOCKED = 8;
        public const byte ERRCODE_LOCKTIMEOUT = 9;
        public const byte ERRCODE_GROUPLOCKED = 10;
        public const byte ERRCODE_LOSTTBLLOCK = 11;
        public const byte ERRCODE_LOSTEXCLACCESS = 12;
        public const byte ERRCODE_NEEDEXCLACCESS = 13;
        public const byte ERRCODE_RECGROUPCONFLICT = 14;
        public const byte ERRCODE_DEADLOCK = 15;
        public const byte ERRCODE_ACTIVETRAN = 16;
        public const byte ERRCODE_NOACTIVETRAN = 17;
        public const byte ERRCODE_RECLOCKFAILED = 18;
        public const byte ERRCODE_OPTRECLOCKFAILED = 19;
        public const byte ERRCODE_OPTRECLOCKRECDEL = 20;
        public const byte ERRCODE_LOCKEDRECS = 21;
        public const byte ERRCODE_NEEDWRITELOCK = 22;
        public const byte ERRCODE_ENLISTFAILED = 23;
        public const ushort DBIERR_LOCKED = 10241;
        public const ushort DBIERR_UNLOCKFAILED = 10242;
        public const ushort DBIERR_FILEBUSY = 10243;
        public const ushort DBIERR_DIRBUSY = 10244;
        public const ushort DBIERR_FILELOCKED = 10245;
        public const ushort DBIERR_DIRLOCKED = 10246;
        public const ushort DBIERR_ALREADYLOCKED = 10247;
        public const ushort DBIERR_NOTLOCKED = 10248;
        public const ushort DBIERR_LOCKTIMEOUT = 10249;
        public const ushort DBIERR_GROUPLOCKED = 10250;
        public const ushort DBIERR_LOSTTBLLOCK = 10251;
        public const ushort DBIERR_LOSTEXCLACCESS = 10252;
        public const ushort DBIERR_NEEDEXCLACCESS = 10253;
        public const ushort DBIERR_RECGROUPCONFLICT = 10254;
        public const ushort DBIERR_DEADLOCK = 10255;
        public const ushort DBIERR_ACTIVETRAN = 10256;
        public const ushort DBIERR_NOACTIVETRAN = 10257;
        public const ushort DBIERR_RECLOCKFAILED = 10258;
        public const ushort DBIERR_OPTRECLOCKFAILED = 10259;
        public const ushort DBIERR_OPTRECLOCKRECDEL = 10260;
        public const ushort DBIERR_ENLISTFAILED = 10263;
        /// <summary>
        /// Security codes 1 to 8 give 10497 to 10504 over ERRBASE_SEC 10496.
        /// </summary>
        public const byte ERRCODE_NOTSUFFFIELDRIGHTS = 1;
        public const byte ERRCODE_NOTSUFFTABLERIGHTS = 2;
        public const byte ERRCODE_NOTSUFFFAMILYRIGHTS = 3;
        public const byte ERRCODE_READONLYDIR = 4;
        public const byte ERRCODE_READONLYDB = 5;
        public const byte ERRCODE_READONLYFLD = 6;
        public const byte ERRCODE_TBLENCRYPTED = 7;
        public const byte ERRCODE_NOTSUFFSQLRIGHTS = 8;
        public const ushort DBIERR_NOTSUFFFIELDRIGHTS = 10497;
        public const ushort DBIERR_NOTSUFFTABLERIGHTS = 10498;
        public const ushort DBIERR_NOTSUFFFAMILYRIGHTS = 10499;
        public const ushort DBIERR_READONLYDIR = 10500;
        public const ushort DBIERR_READONLYDB = 10501;
        public const ushort DBIERR_READONLYFLD = 10502;
        public const ushort DBIERR_TBLENCRYPTED = 10503;
        public const ushort DBIERR_NOTSUFFSQLRIGHTS = 10504;
        /// <summary>
        /// Invalid-context codes 1 to 20 give 10753 to 10772 over ERRBASE_IC 10752.
        /// </summary>
        public const byte ERRCODE_NOTABLOB = 1;
        public const byte ERRCODE_BLOBOPENED = 2;
        public const byte ERRCODE_BLOBNOTOPENED = 3;
        public const byte ERRCODE_NA = 4;
        public const byte ERRCODE_NOTINDEXED = 5;
        public const byte ERRCODE_NOTINITIALIZED = 6;
        public const byte ERRCODE_MULTIPLEINIT = 7;
        public const byte ERRCODE_NOTSAMESESSION = 8;
        public const byte ERRCODE_PDXDRIVERNOTACTIVE = 9;
        public const byte ERRCODE_DRIVERNOTLOADED = 10;
        public const byte ERRCODE_TABLEREADONLY = 11;
        public const byte ERRCODE_NOASSOCINDEX = 12;
        public const byte ERRCODE_HASOPENCURSORS = 13;
        public const byte ERRCODE_NOTABLESUPPORT = 14;
        public const byte ERRCODE_INDEXREADONLY = 15;
        public const byte ERRCODE_NOUNIQUERECS = 16;
        public const byte ERRCODE_NOTCURSESSION = 17;
        public const byte ERRCODE_INVALIDKEYWORD = 18;
        public const byte ERRCODE_CONNECTINUSE = 19;
        public const byte ERRCODE_CONNECTNOTSHARED = 20;
        public const ushort DBIERR_NOTABLOB = 10753;
        public const ushort DBIERR_BLOBOPENED = 10754;
        public const ushort DBIERR_BLOBNOTOPENED = 10755;
        public const ushort DBIERR_NA = 10756;
        public const ushort DBIERR_NOTINDEXED = 10757;
        public const ushort DBIERR_NOTINITIALIZED = 10758;
        public const ushort DBIERR_MULTIPLEINIT = 10759;
        public const ushort DBIERR_NOTSAMESESSION = 10760;
        public const ushort DBIERR_PDXDRIVERNOTACTIVE = 10761;
        public const ushort DBIERR_DRIVERNOTLOADED = 10762;
        public const ushort DBIERR_TABLEREADONLY = 10763;
        public const ushort DBIERR_NOASSOCINDEX = 10764;
        public const ushort DBIERR_HASOPENCURSORS = 10765;
        public const ushort DBIERR_NOTABLESUPPORT = 10766;
        public const ushort DBIERR_INDEXREADONLY = 10767;
        public const ushort DBIERR_NOUNIQUERECS = 10768;
        public const ushort DBIERR_NOTCURSESSION = 10769;
        public const ushort DBIERR_INVALIDKEYWORD = 10770;
        public const ushort DBIERR_CONNECTINUSE = 10771;
        public const ushort DBIERR_CONNECTNOTSHARED = 10772;
        /// <summary>
        /// OS codes are not contiguous: no constant is declared for 14, 23 to 32, 36 to 38, 40 to
        /// 49 or 54 to 99. The DBIERR values jump the same way, since ERRCODE_OSEDOM 33 gives 11041
        /// = 11008 + 33 and ERRCODE_NOSERVERSW 106 gives 11114. DBIERR_OSNETERR, 11109 = 11008 +
        /// 101, is declared between 11059 and 11060, out of numeric order.
        /// </summary>
        public const byte ERRCODE_OSEINVFNC = 1;
        public const byte ERRCODE_OSENOENT = 2;
        public const byte ERRCODE_OSENOPATH = 3;
        public const byte ERRCODE_OSEMFILE = 4;
        public const byte ERRCODE_OSEACCES = 5;
        public const byte ERRCODE_OSEBADF = 6;
        public const byte ERRCODE_OSECONTR = 7;
        public const byte ERRCODE_OSENOMEM = 8;
        public const byte ERRCODE_OSEINVMEM = 9;
        public const byte ERRCODE_OSEINVENV = 10;
        public const byte ERRCODE_OSEINVFMT = 11;
        public const byte ERRCODE_OSEINVACC = 12;
        public const byte ERRCODE_OSEINVDAT = 13;
        public const byte ERRCODE_OSENODEV = 15;
        public const byte ERRCODE_OSECURDIR = 16;
        public const byte ERRCODE_OSENOTSAM = 17;
        public const byte ERRCODE_OSENMFILE = 18;
        public const byte ERRCODE_OSEINVAL = 19;
        public const byte ERRCODE_OSE2BIG = 20;
        public const byte ERRCODE_OSENOEXEC = 21;
        public const byte ERRCODE_OSEXDEV = 22;
        public const byte ERRCODE_OSEDOM = 33;
        public const byte ERRCODE_OSERANGE = 34;
        public const byte ERRCODE_OSEEXIST = 35;
        public const byte ERRCODE_OSUNKNOWN = 39;
        public const byte ERRCODE_OSSHAREVIOL = 50;
        public const byte ERRCODE_OSLOCKVIOL = 51;
        public const byte ERRCODE_OSINT24FAIL = 52;
        public const byte ERRCODE_OSDRIVENOTREADY = 53;
        public const byte ERRCODE_NOTEXACT = 100;
        public const byte ERRCODE_OSNETERR = 101;
        public const byte ERRCODE_OSUNKNOWNSRVERR = 102;
        public const byte ERRCODE_SERVERNOMEMORY = 103;
        public const byte ERRCODE_OSALREADYLOCKED = 104;
        public const byte ERRCODE_OSNOTLOCKED = 105;
        public const byte ERRCODE_NOSERVERSW = 106;
        public const ushort DBIERR_OSEINVFNC = 11009;
        public const ushort DBIERR_OSENOENT = 11010;
        public const ushort DBIERR_OSENOPATH = 11011;
        public const ushort DBIERR_OSEMFILE = 11012;
        public const ushort DBIERR_OSEACCES = 11013;
        public const ushort DBIERR_OSEBADF = 11014;
        public const ushort DBIERR_OSECONTR = 11015;
        public const ushort DBIERR_OSENOMEM = 11016;
        public const ushort DBIERR_OSEINVMEM = 11017;
        public const ushort DBIERR_OSEINVENV = 11018;
        public const ushort DBIERR_OSEINVFMT = 11019;
        public const ushort DBIERR_OSEINVACC = 11020;
        public const ushort DBIERR_OSEINVDAT = 11021;
        public const ushort DBIERR_OSENODEV = 11023;
        public const ushort DBIERR_OSECURDIR = 11024;
        public const ushort DBIERR_OSENOTSAM = 11025;
        public const ushort DBIERR_OSENMFILE = 11026;
        public const ushort DBIERR_OSEINVAL = 11027;
        public const ushort DBIERR_OSE2BIG = 11028;
        public const ushort DBIERR_OSENOEXEC = 11029;
        public const ushort DBIERR_OSEXDEV = 11030;
        public const ushort DBIERR_OSEDOM = 11041;
        public const ushort DBIERR_OSERANGE = 11042;
        public const ushort DBIERR_OSEEXIST = 11043;
        public const ushort DBIERR_OSUNKNOWN = 11047;
        public const ushort DBIERR_OSSHAREVIOL = 11058;
        public const ushort DBIERR_OSLOCKVIOL = 11059;
        public const ushort DBIERR_OSNETERR = 11109;
        public const ushort DBIERR_OSINT24FAIL = 11060;
        public const ushort DBIERR_OSDRIVENOTREADY = 11061;
        public const ushort DBIERR_NOTEXACT = 11108;
        public const ushort DBIERR_OSUNKNOWNSRVERR = 11110;
        public const ushort DBIERR_SERVERNOMEMORY = 11111;
        public const ushort DBIERR_OSALREADYLOCKED = 11112;
        public const ushort DBIERR_OSNOTLOCKED = 11113;
        public const ushort DBIERR_NOSERVERSW = 11114;
        /// <summary>
        /// Network codes 1 to 14 give 11265 to 11278 over ERRBASE_NETWORK 11264.
        /// </summary>
        public const byte ERRCODE_NETINITERR = 1;
        public const byte ERRCODE_NETUSERLIMIT = 2;
        public const byte ERRCODE_NETFILEVERSION = 3;
        public const byte ERRCODE_NETFILELOCKED = 4;
        public const byte ERRCODE_DIRNOTPRIVATE = 5;
        public const byte ERRCODE_NETMULTIPLE = 6;
        public const byte ERRCODE_NETUNKNOWN = 7;
        public const byte ERRCODE_SHAREDFILE = 8;
        public const byte ERRCODE_SHARENOTLOADED = 9;
        public const byte ERRCODE_NOTONANETWORK = 10;
        public const byte ERRCODE_SQLCOMMLOST = 11;
        public const byte ERRCODE_SERVERCOMMLOST = 12;
        public const byte ERRCODE_SQLSERVERNOTFOUND = 13;
        public const byte ERRCODE_SERVERNOTFOUND = 14;
        public const ushort DBIERR_NETINITERR = 11265;
        public const ushort DBIERR_NETUSERLIMIT = 11266;
        public const ushort DBIERR_NETFILEVERSION = 11267;
        public const ushort DBIERR_NETFILELOCKED = 11268;
        public const ushort DBIERR_DIRNOTPRIVATE = 11269;
        public const ushort DBIERR_NETMULTIPLE = 11270;
        public const ushort DBIERR_NETUNKNOWN = 11271;
        public const ushort DBIERR_SHAREDFILE = 11272;
        public const ushort DBIERR_SHARENOTLOADED = 11273;
        public const ushort DBIERR_NOTONANETWORK = 11274;
        public const ushort DBIERR_SQLCOMMLOST = 11275;
        public const ushort DBIERR_SERVERCOMMLOST = 11276;
        public const ushort DBIERR_SQLSERVERNOTFOUND = 11277;
        public const ushort DBIERR_SERVERNOTFOUND = 11278;
        /// <summary>
        /// Driver codes 1 to 8 give 15873 to 15880 over 15872; ErrCat of these is 62,
        /// ERRCAT_DRIVER, outside the 33 to 53 run of the other categories.
        /// </summary>
        public const byte ERRCODE_WRONGDRVNAME = 1;
        public const byte ERRCODE_WRONGSYSVER = 2;
        public const byte ERRCODE_WRONGDRVVER = 3;
        public const byte ERRCODE_WRONGDRVTYPE = 4;
        public const byte ERRCODE_CANNOTLOADDRV = 5;
        public const byte ERRCODE_CANNOTLOADLDDRV = 6;
        public const byte ERRCODE_VENDINITFAIL = 7;
        public const byte ERRCODE_DRIVERRESTRICTED = 8;
        public const ushort DBIERR_WRONGDRVNAME = 15873;
        public const ushort DBIERR_WRONGSYSVER = 15874;
        public const ushort DBIERR_WRONGDRVVER = 15875;
        public const ushort DBIERR_WRONGDRVTYPE = 15876;
        public const ushort DBIERR_CANNOTLOADDRV = 15877;
        public const ushort DBIERR_CANNOTLOADLDDRV = 15878;
        public const ushort DBIERR_VENDINITFAIL = 15879;
        public const ushort DBIERR_DRIVERRESTRICTED = 15880;
        /// <summary>
        /// Query codes use the DBICODE prefix rather than ERRCODE. They run 1 to 161 and then 170
        /// to 196, all below 256 so they fit the low byte; DBICODE_NOSUCHRELORALIAS 170 gives 11946
        /// = 11776 + 170.
        /// </summary>
        public const byte DBICODE_AMBJOASY = 1;
        public const byte DBICODE_AMBJOSYM = 2;
        public const byte DBICODE_AMBOUTEX = 3;
        public const byte DBICODE_AMBOUTPR = 4;
        public const byte DBICODE_AMBSYMAS = 5;
        public const byte DBICODE_ASETOPER = 6;
        public const byte DBICODE_AVENUMDA = 7;
        public const byte DBICODE_BADEXPR1 = 8;
        public const byte DBICODE_BADFLDOR = 9;
        public const byte DBICODE_BADVNAME = 10;
        public const byte DBICODE_BITMAPER = 11;
        public const byte DBICODE_CALCBADR = 12;
        public const byte DBICODE_CALCTYPE = 13;
        public const byte DBICODE_CHGTO1TI = 14;
        public const byte DBICODE_CHGTOCHG = 15;
        public const byte DBICODE_CHGTOEXP = 16;
        public const byte DBICODE_CHGTOINS = 17;
        public const byte DBICODE_CHGTONEW = 18;
        public const byte DBICODE_CHGTOVAL = 19;
        public const byte DBICODE_CHKMRKFI = 20;
        public const byte DBICODE_CHNAMBIG = 21;
        public const byte DBICODE_CHUNKERR = 22;
        public const byte DBICODE_COLUM255 = 23;
        public const byte DBICODE_CONAFTAS = 24;
        public const byte DBICODE_DEL1TIME = 25;
        public const byte DBICODE_DELAMBIG = 26;
        public const byte DBICODE_DELFRDEL = 27;
        public const byte DBICODE_EGFLDTYP = 28;
        public const byte DBICODE_EXAMINOR = 29;
        public const byte DBICODE_EXPRTYPS = 30;
        public const byte DBICODE_EXTRACOM = 31;
        public const byte DBICODE_EXTRAORO = 32;
        public const byte DBICODE_EXTRAQRO = 33;
        public const byte DBICODE_FIND1ATT = 34;
        public const byte DBICODE_FINDANST = 35;
        public const byte DBICODE_GRPNOSET = 36;
        public const byte DBICODE_GRPSTROW = 37;
        public const byte DBICODE_IDFINLCO = 38;
        public const byte DBICODE_IDFPERLI = 39;
        public const byte DBICODE_INANEXPR = 40;
        public const byte DBICODE_INS1TIME = 41;
        public const byte DBICODE_INSAMBIG = 42;
        public const byte DBICODE_INSDELCH = 43;
        public const byte DBICODE_INSEXPRR = 44;
        public const byte DBICODE_INSTOINS = 45;
        public const byte DBICODE_ISARRAY = 46;
        public const byte DBICODE_LABELERR = 47;
        public const byte DBICODE_LINKCALC = 48;
        public const byte DBICODE_LNGVNAME = 49;
        public const byte DBICODE_LONGQURY = 50;
        public const byte DBICODE_MEMVPROC = 51;
        public const byte DBICODE_MISNGCOM = 52;
        public const byte DBICODE_MISNGRPA = 53;
        public const byte DBICODE_MISSRTQU = 54;
        public const byte DBICODE_NAMTWICE = 55;
        public const byte DBICODE_NOCHKMAR = 56;
        public const byte DBICODE_NODEFOCC = 57;
        public const byte DBICODE_NOGROUPS = 58;
        public const byte DBICODE_NONSENSE = 59;
        public const byte DBICODE_NOPATTER = 60;
        public const byte DBICODE_NOSUCHDA = 61;
        public const byte DBICODE_NOVALUE = 62;
        public const byte DBICODE_ONLYCONS = 63;
        public const byte DBICODE_ONLYSETR = 64;
        public const byte DBICODE_OUTSENS1 = 65;
        public const byte DBICODE_OUTTWIC1 = 66;
        public const byte DBICODE_PAROWCNT = 67;
        public const byte DBICODE_PERSEPAR = 68;
        public const byte DBICODE_PROCPLSW = 69;
        public const byte DBICODE_PWINSRTS = 70;
        public const byte DBICODE_PWMODRTS = 71;
        public const byte DBICODE_QBEFLDFOUND = 72;
        public const byte DBICODE_QBENOFENCE = 73;
        public const byte DBICODE_QBENOFENCET = 74;
        public const byte DBICODE_QBENOHEADERT = 75;
        public const byte DBICODE_QBENOTAB = 76;
        public const byte DBICODE_QBENUMCOLS = 77;
        public const byte DBICODE_QBEOPENTAB = 78;
        public const byte DBICODE_QBETWICE = 79;
        public const byte DBICODE_QRYNOANSWER = 80;
        public const byte DBICODE_QRYNOTPREP = 81;
        public const byte DBICODE_QUAINDEL = 82;
        public const byte DBICODE_QUAININS = 83;
        public const byte DBICODE_RAGININS = 84;
        public const byte DBICODE_RAGINSET = 85;
        public const byte DBICODE_ROWUSERR = 86;
        public const byte DBICODE_SETEXPEC = 87;
        public const byte DBICODE_SETVAMB1 = 88;
        public const byte DBICODE_SETVBAD1 = 89;
        public const byte DBICODE_SETVDEF1 = 90;
        public const byte DBICODE_SUMNUMBE = 91;
        public const byte DBICODE_TBLISWP3 = 92;
        public const byte DBICODE_TOKENNOT = 93;
        public const byte DBICODE_TWOOUTR1 = 94;
        public const byte DBICODE_TYPEMISM = 95;
        public const byte DBICODE_UNRELQ1 = 96;
        public const byte DBICODE_UNUSEDST = 97;
        public const byte DBICODE_USEINSDE = 98;
        public const byte DBICODE_USEOFCHG = 99;
        public const byte DBICODE_VARMUSTF = 100;
        public const byte DBICODE_REGISTER = 101;
        public const byte DBICODE_LONGEXPR = 102;
        public const byte DBICODE_REFRESH = 103;
        public const byte DBICODE_CANCEXCEPT = 104;
        public const byte DBICODE_DBEXCEPT = 105;
        public const byte DBICODE_MEMEXCEPT = 106;
        public const byte DBICODE_FATALEXCEPT = 107;
        public const byte DBICODE_QRYNIY = 108;
        public const byte DBICODE_BADFORMAT = 109;
        public const byte DBICODE_QRYEMPTY = 110;
        public const byte DBICODE_NOQRYTOPREP = 111;
        public const byte DBICODE_BUFFTOOSMALL = 112;
        public const byte DBICODE_QRYNOTPARSE = 113;
        public const byte DBICODE_NOTHANDLE = 114;
        public const byte DBICODE_QRYSYNTERR = 115;
        public const byte DBICODE_QXFLDCOUNT = 116;
        public const byte DBICODE_QXFLDSYMNOTFOUND = 117;
        public const byte DBICODE_QXTBLSYMNOTFOUND = 118;
        public const byte DBICODE_BLOBTERM = 119;
        public const byte DBICODE_BLOBERR = 120;
        public const byte DBICODE_RESTARTQRY = 121;
        public const byte DBICODE_UNKNOWNANSTYPE = 122;
        public const byte DBICODE_SQLG_MDIST = 123;
        public const byte DBICODE_SQLG_NOARI = 124;
        public const byte DBICODE_SQLG_LIKEN = 125;
        public const byte DBICODE_SQLG_ALPHO = 126;
        public const byte DBICODE_SQLG_DATEO = 127;
        public const byte DBICODE_SQLG_RELOP = 128;
        public const byte DBICODE_SQLG_ONLYC = 129;
        public const byte DBICODE_SQLG_CNTLN = 130;
        public const byte DBICODE_SQLG_CHINI = 131;
        public const byte DBICODE_SQLG_UNION = 132;
        public const byte DBICODE_SQLG_SLFIN = 133;
        public const byte DBICODE_SQLG_OTJVR = 134;
        public const byte DBICODE_SQLG_STROW = 135;
        public const byte DBICODE_SQLG_QUANT = 136;
        public const byte DBICODE_SQLG_REGSO = 137;
        public const byte DBICODE_SQLG_COUNT = 138;
        public const byte DBICODE_SQLG_AVERA = 139;
        public const byte DBICODE_SQLG_DATEA = 140;
        public const byte DBICODE_SQLG_BADPT = 141;
        public const byte DBICODE_SQLG_RELPA = 142;
        public const byte DBICODE_SQLG_PATRN = 143;
        public const byte DBICODE_SQLG_FNDSU = 144;
        public const byte DBICODE_SQLG_IFDCS = 145;
        public const byte DBICODE_SQLG_IDCCO = 146;
        public const byte DBICODE_SQLG_ONLYI = 147;
        public const byte DBICODE_SQLG_SQLDIALECT = 148;
        public const byte DBICODE_SQLG_NOQUERY = 149;
        public const byte DBICODE_BLOBGROUP = 150;
        public const byte DBICODE_QRYNOPROP = 151;
        public const byte DBICODE_ANSTYPNOTSUP = 152;
        public const byte DBICODE_ANSALIASNOTSUP = 153;
        public const byte DBICODE_INSBLOBREQ = 154;
        public const byte DBICODE_CHGUNIQUENDXREQ = 155;
        public const byte DBICODE_DELUNIQUENDXREQ = 156;
        public const byte DBICODE_SQLNOFULLUPDATE = 157;
        public const byte DBICODE_CANTEXECREMOTE = 158;
        public const byte DBICODE_UNEXPECTEDEOC = 159;
        public const byte DBICODE_SQLPARAMNOTSET = 160;
        public const byte DBICODE_QUERYTOOLONG = 161;
        public const byte DBICODE_NOSUCHRELORALIAS = 170;
        public const byte DBICODE_TYPEAMBIGUITY = 171;
        public const byte DBICODE_ORDERBYNOTAPROJ = 172;
        public const byte DBICODE_SQLPARSE = 173;
        public const byte DBICODE_CONSTRAINTFAILED = 174;
        public const byte DBICODE_NOTGROUPINGFIELD = 175;
        public const byte DBICODE_UDFNOTDEFINED = 176;
        public const byte DBICODE_UDFERROR = 177;
        public const byte DBICODE_SINGLEROWERROR = 178;
        public const byte DBICODE_GROUPEXPR = 179;
        public const byte DBICODE_QUERYTEXT = 180;
        public const byte DBICODE_ANSIJOINSUP = 181;
        public const byte DBICODE_DISTUNION = 182;
        public const byte DBICODE_GROUPBYREQ = 183;
        public const byte DBICODE_INSUPDAUTOIC = 184;
        public const byte DBICODE_UPDREFINTSINGLE = 185;
        public const byte DBICODE_NOMSACCESS = 186;
        public const byte DBICODE_FIELDCONSTPREP = 187;
        public const byte DBICODE_FIELDDEFPREP = 188;
        public const byte DBICODE_RECCONSTPREP = 189;
        public const byte DBICODE_TOOFEWSUBEXPR = 190;
        public const byte DBICODE_TOOMANYSUBEXPR = 191;
        public const byte DBICODE_INVALIDNODETYPE = 192;
        public const byte DBICODE_BOOLEXPR = 193;
        public const byte DBICODE_NONBOOLEXPR = 194;
        public const byte DBICODE_NOOUTERJOIN = 195;
        public const byte DBICODE_USERCONSTRERR = 196;
        /// <summary>
        /// Query results sit on ERRBASE_QUERY 11776 = 46 × 256: 11777 (+ 1) through 11937 (+ 161),
        /// then 11946 (+ 170) through 11972 (+ 196), with no DBIERR declared between 11938 and
        /// 11945.
        /// </summary>
        public const ushort DBIERR_AMBJOASY = 11777;
        public const ushort DBIERR_AMBJOSYM = 11778;
        public const ushort DBIERR_AMBOUTEX = 11779;
        public const ushort DBIERR_AMBOUTPR = 11780;
        public const ushort DBIERR_AMBSYMAS = 11781;
        public const ushort DBIERR_ASETOPER = 11782;
        public const ushort DBIERR_AVENUMDA = 11783;
        public const ushort DBIERR_BADEXPR1 = 11784;
        public const ushort DBIERR_BADFLDOR = 11785;
        public const ushort DBIERR_BADVNAME = 11786;
        public const ushort DBIERR_BITMAPER = 11787;
        public const ushort DBIERR_CALCBADR = 11788;
        public const ushort DBIERR_CALCTYPE = 11789;
        public const ushort DBIERR_CHGTO1TI = 11790;
        public const ushort DBIERR_CHGTOCHG = 11791;
        public const ushort DBIERR_CHGTOEXP = 11792;
        public const ushort DBIERR_CHGTOINS = 11793;
        public const ushort DBIERR_CHGTONEW = 11794;
        public const ushort DBIERR_CHGTOVAL = 11795;
        public const ushort DBIERR_CHKMRKFI = 11796;
        public const ushort DBIERR_CHNAMBIG = 11797;
        public const ushort DBIERR_CHUNKERR = 11798;
        public const ushort DBIERR_COLUM255 = 11799;
        public const ushort DBIERR_CONAFTAS = 11800;
        public const ushort DBIERR_DEL1TIME = 11801;
        public const ushort DBIERR_DELAMBIG = 11802;
        public const ushort DBIERR_DELFRDEL = 11803;
        public const ushort DBIERR_EGFLDTYP = 11804;
        public const ushort DBIERR_EXAMINOR = 11805;
        public const ushort DBIERR_EXPRTYPS = 11806;
        public const ushort DBIERR_EXTRACOM = 11807;
        public const ushort DBIERR_EXTRAORO = 11808;
        public const ushort DBIERR_EXTRAQRO = 11809;
        public const ushort DBIERR_FIND1ATT = 11810;
        public const ushort DBIERR_FINDANST = 11811;
        public const ushort DBIERR_GRPNOSET = 11812;
        public const ushort DBIERR_GRPSTROW = 11813;
        public const ushort DBIERR_IDFINLCO = 11814;
        public const ushort DBIERR_IDFPERLI = 11815;
        public const ushort DBIERR_INANEXPR = 11816;
        public const ushort DBIERR_INS1TIME = 11817;
        public const ushort DBIERR_INSAMBIG = 11818;
        public const ushort DBIERR_INSDELCH = 11819;
        public const ushort DBIERR_INSEXPRR = 11820;
        public const ushort DBIERR_INSTOINS = 11821;
        public const ushort DBIERR_ISARRAY = 11822;
        public const ushort DBIERR_LABELERR = 11823;
        public const ushort DBIERR_LINKCALC = 11824;
        public const ushort DBIERR_LNGVNAME = 11825;
        public const ushort DBIERR_LONGQURY = 11826;
        public const ushort DBIERR_MEMVPROC = 11827;
        public const ushort DBIERR_MISNGCOM = 11828;
        public const ushort DBIERR_MISNGRPA = 11829;
        public const ushort DBIERR_MISSRTQU = 11830;
        public const ushort DBIERR_NAMTWICE = 11831;
        public const ushort DBIERR_NOCHKMAR = 11832;
        public const ushort DBIERR_NODEFOCC = 11833;
        public const ushort DBIERR_NOGROUPS = 11834;
        public const ushort DBIERR_NONSENSE = 11835;
        public const ushort DBIERR_NOPATTER = 11836;
        public const ushort DBIERR_NOSUCHDA = 11837;
        public const ushort DBIERR_NOVALUE = 11838;
        public const ushort DBIERR_ONLYCONS = 11839;
        public const ushort DBIERR_ONLYSETR = 11840;
        public const ushort DBIERR_OUTSENS1 = 11841;
        public const ushort DBIERR_OUTTWIC1 = 11842;
        public const ushort DBIERR_PAROWCNT = 11843;
        public const ushort DBIERR_PERSEPAR = 11844;
        public const ushort DBIERR_PROCPLSW = 11845;
        public const ushort DBIERR_PWINSRTS = 11846;
        public const ushort DBIERR_PWMODRTS = 11847;
        public const ushort DBIERR_QBEFLDFOUND = 11848;
        public const ushort DBIERR_QBENOFENCE = 11849;
        public const ushort DBIERR_QBENOFENCET = 11850;
        public const ushort DBIERR_QBENOHEADERT = 11851;
        public const ushort DBIERR_QBENOTAB = 11852;
        public const ushort DBIERR_QBENUMCOLS = 11853;
        public const ushort DBIERR_QBEOPENTAB = 11854;
        public const ushort DBIERR_QBETWICE = 11855;
        public const ushort DBIERR_QRYNOANSWER = 11856;
        public const ushort DBIERR_QRYNOTPREP = 11857;
        public const ushort DBIERR_QUAINDEL = 11858;
        public const ushort DBIERR_QUAININS = 11859;
        public const ushort DBIERR_RAGININS = 11860;
        public const ushort DBIERR_RAGINSET = 11861;
        public const ushort DBIERR_ROWUSERR = 11862;
        public const ushort DBIERR_SETEXPEC = 11863;
        public const ushort DBIERR_SETVAMB1 = 11864;
        public const ushort DBIERR_SETVBAD1 = 11865;
        public const ushort DBIERR_SETVDEF1 = 11866;
        public const ushort DBIERR_SUMNUMBE = 11867;
        public const ushort DBIERR_TBLISWP3 = 11868;
        public const ushort DBIERR_TOKENNOT = 11869;
        public const ushort DBIERR_TWOOUTR1 = 11870;
        public const ushort DBIERR_TYPEMISM = 11871;
        public const ushort DBIERR_UNRELQ1 = 11872;
        public const ushort DBIERR_UNUSEDST = 11873;
        public const ushort DBIERR_USEINSDE = 11874;
        public const ushort DBIERR_USEOFCHG = 11875;
        public const ushort DBIERR_VARMUSTF = 11876;
        public const ushort DBIERR_REGISTER = 11877;
        public const ushort DBIERR_LONGEXPR = 11878;
        public const ushort DBIERR_REFRESH = 11879;
        public const ushort DBIERR_CANCEXCEPT = 11880;
        public const ushort DBIERR_DBEXCEPT = 11881;
        public const ushort DBIERR_MEMEXCEPT = 11882;
        public const ushort DBIERR_FATALEXCEPT = 11883;
        public const ushort DBIERR_QRYNIY = 11884;
        public const ushort DBIERR_BADFORMAT = 11885;
        public const ushort DBIERR_QRYEMPTY = 11886;
        public const ushort DBIERR_NOQRYTOPREP = 11887;
        public const ushort DBIERR_BUFFTOOSMALL = 11888;
        public const ushort DBIERR_QRYNOTPARSE = 11889;
        public const ushort DBIERR_NOTHANDLE = 11890;
        public const ushort DBIERR_QRYSYNTERR = 11891;
        public const ushort DBIERR_QXFLDCOUNT = 11892;
        public const ushort DBIERR_QXFLDSYMNOTFOUND = 11893;
        public const ushort DBIERR_QXTBLSYMNOTFOUND = 11894;
        public const ushort DBIERR_BLOBTERM = 11895;
        public const ushort DBIERR_BLOBERR = 11896;
        public const ushort DBIERR_RESTARTQRY = 11897;
        public const ushort DBIERR_UNKNOWNANSTYPE = 11898;
        public const ushort DBIERR_SQLG_MDIST = 11899;
        public const ushort DBIERR_SQLG_NOARI = 11900;
        public const ushort DBIERR_SQLG_LIKEN = 11901;
        public const ushort DBIERR_SQLG_ALPHO = 11902;
        public const ushort DBIERR_SQLG_DATEO = 11903;
        public const ushort DBIERR_SQLG_RELOP = 11904;
        public const ushort DBIERR_SQLG_ONLYC = 11905;
        public const ushort DBIERR_SQLG_CNTLN = 11906;
        public const ushort DBIERR_SQLG_CHINI = 11907;
        public const ushort DBIERR_SQLG_UNION = 11908;
        public const ushort DBIERR_SQLG_SLFIN = 11909;
        public const ushort DBIERR_SQLG_OTJVR = 11910;
        public const ushort DBIERR_SQLG_STROW = 11911;
        public const ushort DBIERR_SQLG_QUANT = 11912;
        public const ushort DBIERR_SQLG_REGSO = 11913;
        public const ushort DBIERR_SQLG_COUNT = 11914;
        public const ushort DBIERR_SQLG_AVERA = 11915;
        public const ushort DBIERR_SQLG_DATEA = 11916;
        public const ushort DBIERR_SQLG_BADPT = 11917;
        public const ushort DBIERR_SQLG_RELPA = 11918;
        public const ushort DBIERR_SQLG_PATRN = 11919;
        public const ushort DBIERR_SQLG_FNDSU = 11920;
        public const ushort DBIERR_SQLG_IFDCS = 11921;
        public const ushort DBIERR_SQLG_IDCCO = 11922;
        public const ushort DBIERR_SQLG_ONLYI = 11923;
        public const ushort DBIERR_SQLG_SQLDIALECT = 11924;
        public const ushort DBIERR_SQLG_NOQUERY = 11925;
        public const ushort DBIERR_BLOBGROUP = 11926;
        public const ushort DBIERR_QRYNOPROP = 11927;
        public const ushort DBIERR_ANSTYPNOTSUP = 11928;
        public const ushort DBIERR_ANSALIASNOTSUP = 11929;
        public const ushort DBIERR_INSBLOBREQ = 11930;
        public const ushort DBIERR_CHGUNIQUENDXREQ = 11931;
        public const ushort DBIERR_DELUNIQUENDXREQ = 11932;
        public const ushort DBIERR_SQLNOFULLUPDATE = 11933;
        public const ushort DBIERR_CANTEXECREMOTE = 11934;
        public const ushort DBIERR_UNEXPECTEDEOC = 11935;
        public const ushort DBIERR_SQLPARAMNOTSET = 11936;
        public const ushort DBIERR_QUERYTOOLONG = 11937;
        public const ushort DBIERR_NOSUCHRELORALIAS = 11946;
        public const ushort DBIERR_TYPEAMBIGUITY = 11947;
        public const ushort DBIERR_ORDERBYNOTAPROJ = 11948;
        public const ushort DBIERR_SQLPARSE = 11949;
        public const ushort DBIERR_CONSTRAINTFAILED = 11950;
        public const ushort DBIERR_NOTGROUPINGFIELD = 11951;
        public const ushort DBIERR_UDFNOTDEFINED = 11952;
        public const ushort DBIERR_UDFERROR = 11953;
        public const ushort DBIERR_SINGLEROWERROR = 11954;
        public const ushort DBIERR_GROUPEXPR = 11955;
        public const ushort DBIERR_QUERYTEXT = 11956;
        public const ushort DBIERR_ANSIJOINSUP = 11957;
        public const ushort DBIERR_DISTUNION = 11958;
        public const ushort DBIERR_GROUPBYREQ = 11959;
        public const ushort DBIERR_INSUPDAUTOINC = 11960;
        public const ushort DBIERR_UPDREFINTSINGLE = 11961;
        public const ushort DBIERR_NOMSACCESS = 11962;
        public const ushort DBIERR_FIELDCONSTPREP = 11963;
        public const ushort DBIERR_FIELDDEFPREP = 11964;
        public const ushort DBIERR_RECCONSTPREP = 11965;
        public const ushort DBIERR_TOOFEWSUBEXPR = 11966;
        public const ushort DBIERR_TOOMANYSUBEXPR = 11967;
        public const ushort DBIERR_INVALIDNODETYPE = 11968;
        public const ushort DBIERR_BOOLEXPR = 11969;
        public const ushort DBIERR_NONBOOLEXPR = 11970;
        public const ushort DBIERR_NOOUTERJOIN = 11971;
        public const ushort DBIERR_USERCONSTRERR = 11972;
        /// <summary>
        /// Version codes 1 to 8 give 12033 to 12040 over 12032 = 47 × 256.
        /// </summary>
        public const byte ERRCODE_INTERFACEVER = 1;
        public const byte ERRCODE_INDEXOUTOFDATE = 2;
        public const byte ERRCODE_OLDVERSION = 3;
        public const byte ERRCODE_VALFILEINVALID = 4;
        public const byte ERRCODE_BLOBVERSION = 5;
        public const byte ERRCODE_ENGQRYMISMATCH = 6;
        public const byte ERRCODE_SERVERVERSION = 7;
        public const byte ERRCODE_TABLELEVEL = 8;
        public const ushort DBIERR_INTERFACEVER = 12033;
        public const ushort DBIERR_INDEXOUTOFDATE = 12034;
        public const ushort DBIERR_OLDVERSION = 12035;
        public const ushort DBIERR_VALFILEINVALID = 12036;
        public const ushort DBIERR_BLOBVERSION = 12037;
        public const ushort DBIERR_ENGQRYMISMATCH = 12038;
        public const ushort DBIERR_SERVERVERSION = 12039;
        public const ushort DBIERR_TABLELEVEL = 12040;
        /// <summary>
        /// Capability codes 1 to 7 give 12289 to 12295 over ERRBASE_CAPABILITY 12288.
        /// </summary>
        public const byte ERRCODE_NOTSUPPORTED = 1;
        public const byte ERRCODE_NIY = 2;
        public const byte ERRCODE_TABLESQL = 3;
        public const byte ERRCODE_SEARCHCOLREQD = 4;
        public const byte ERRCODE_NOMULTCONNECT = 5;
        public const byte ERRCODE_NODBASEEXPR = 6;
        public const byte ERRCODE_NONESTEDTRAN = 7;
        public const ushort DBIERR_NOTSUPPORTED = 12289;
        public const ushort DBIERR_NIY = 12290;
        public const ushort DBIERR_TABLESQL = 12291;
        public const ushort DBIERR_SEARCHCOLREQD = 12292;
        public const ushort DBIERR_NOMULTCONNECT = 12293;
        public const ushort DBIERR_NODBASEEXPR = 12294;
        public const ushort DBIERR_NONESTEDTRAN = 12295;
        /// <summary>
        /// Configuration codes 1 to 6 give 12545 to 12550 over ERRBASE_CONFIG 12544.
        /// </summary>
        public const byte ERRCODE_INVALIDDBSPEC = 1;
        public const byte ERRCODE_UNKNOWNDBTYPE = 2;
        public const byte ERRCODE_INVALIDSYSDATA = 3;
        public const byte ERRCODE_UNKNOWNNETTYPE = 4;
        public const byte ERRCODE_NOTONTHATNET = 5;
        public const byte ERRCODE_INVALIDCFGPARAM = 6;
        public const ushort DBIERR_INVALIDDBSPEC = 12545;
        public const ushort DBIERR_UNKNOWNDBTYPE = 12546;
        public const ushort DBIERR_INVALIDSYSDATA = 12547;
        public const ushort DBIERR_UNKNOWNNETTYPE = 12548;
        public const ushort DBIERR_NOTONTHATNET = 12549;
        public const ushort DBIERR_INVALIDCFGPARAM = 12550;
        /// <summary>
        /// Warning results 12801 to 12812 have category 50, ERRCAT_WARNING. A test of result !=
        /// DBIERR_NONE is true for them as well, so a caller that wants to tell a warning from a
        /// failure has to look at ErrCat.
        /// </summary>
        public const byte ERRCODE_OBJIMPLICITLYDROPPED = 1;
        public const byte ERRCODE_OBJMAYBETRUNCATED = 2;
        public const byte ERRCODE_OBJIMPLICITLYMODIFIED = 3;
        public const byte ERRCODE_VALIDATEDATA = 4;
        public const byte ERRCODE_VALFIELDMODIFIED = 5;
        public const byte ERRCODE_TABLELEVELCHANGED = 6;
        public const byte ERRCODE_COPYLINKEDTABLES = 7;
        public const byte ERRCODE_OTHERSERVERLOADED = 8;
        public const byte ERRCODE_OBJIMPLICITLYTRUNCATED = 9;
        public const byte ERRCODE_VCHKMAYNOTBEENFORCED = 10;
        public const byte ERRCODE_MULTIPLEUNIQRECS = 11;
        public const byte ERRCODE_FIELDMUSTBETRIMMED = 12;
        public const ushort DBIERR_OBJIMPLICITLYDROPPED = 12801;
        public const ushort DBIERR_OBJMAYBETRUNCATED = 12802;
        public const ushort DBIERR_OBJIMPLICITLYMODIFIED = 12803;
        public const ushort DBIERR_VALIDATEDATA = 12804;
        public const ushort DBIERR_VALFIELDMODIFIED = 12805;
        public const ushort DBIERR_TABLELEVELCHANGED = 12806;
        public const ushort DBIERR_COPYLINKEDTABLES = 12807;
        public const ushort DBIERR_OTHERSERVERLOADED = 12808;
        public const ushort DBIERR_OBJIMPLICITLYTRUNCATED = 12809;
        public const ushort DBIERR_VCHKMAYNOTBEENFORCED = 12810;
        public const ushort DBIERR_MULTIPLEUNIQRECS = 12811;
        public const ushort DBIERR_FIELDMUSTBETRIMMED = 12812;
        /// <summary>
        /// Other-category codes 1 to 6 give 13057 to 13062 over 13056.
        /// </summary>
        public const byte ERRCODE_FILEEXISTS = 1;
        public const byte ERRCODE_BLOBMODIFIED = 2;
        public const byte ERRCODE_UNKNOWNSQL = 3;
        public const byte ERRCODE_TABLEEXISTS = 4;
        public const byte ERRCODE_PDX10TABLE = 5;
        public const byte ERRCODE_UPDATEABORT = 6;
        public const ushort DBIERR_FILEEXISTS = 13057;
        public const ushort DBIERR_BLOBMODIFIED = 13058;
        public const ushort DBIERR_UNKNOWNSQL = 13059;
        public const ushort DBIERR_TABLEEXISTS = 13060;
        public const ushort DBIERR_PDX10TABLE = 13061;
        public const ushort DBIERR_UPDATEABORT = 13062;
        /// <summary>
        /// Compatibility codes 1 to 3 give 13313 to 13315 over 13312.
        /// </summary>
        public const byte ERRCODE_DIFFSORTORDER = 1;
        public const byte ERRCODE_DIRINUSEBYOLDVER = 2;
        public const byte ERRCODE_PDX35LDDRIVER = 3;
        public const ushort DBIERR_DIFFSORTORDER = 13313;
        public const ushort DBIERR_DIRINUSEBYOLDVER = 13314;
        public const ushort DBIERR_PDX35LDDRIVER = 13315;
        /// <summary>
        /// These come late in the file, but their base 11520 = 45 × 256 is lower than the version,
        /// capability, configuration, warning, other and compatibility bases above, so declaration
        /// order here is not numeric order.
        /// </summary>
        public const byte ERRCODE_REQOPTPARAM = 1;
        public const byte ERRCODE_INVALIDOPTPARAM = 2;
        public const ushort DBIERR_REQOPTPARAM = 11521;
        public const ushort DBIERR_INVALIDOPTPARAM = 11522;
        /// <summary>
        /// Repository codes run 1 to 26 with no gaps, giving 13569 (13568 + 1) through 13594 (13568
        /// + 26).
        /// </summary>
        public const byte ERRCODE_REPOSITORYCORRUPT = 1;
        public const byte ERRCODE_INFOBLOBCORRUPT = 2;
        public const byte ERRCODE_SCHEMACORRUPT = 3;
        public const byte ERRCODE_ATTRTYPEEXISTS = 4;
        public const byte ERRCODE_INVALIDOBJTYPE = 5;
        public const byte ERRCODE_INVALIDRELATIONTYPE = 6;
        public const byte ERRCODE_VIEWEXISTS = 7;
        public const byte ERRCODE_NOSUCHVIEW = 8;
        public const byte ERRCODE_INVALIDRECCONSTRAINT = 9;
        public const byte ERRCODE_LDBCONNECTION = 10;
        public const byte ERRCODE_REPOSITORYEXISTS = 11;
        public const byte ERRCODE_NOSUCHREPOSITORY = 12;
        public const byte ERRCODE_REPOSITORYDBMISSING = 13;
        public const byte ERRCODE_REPOSITORYOUTOFDATE = 14;
        public const byte ERRCODE_REPOSITORYVERSION = 15;
        public const byte ERRCODE_REPOSITORYNAME = 16;
        public const byte ERRCODE_DEPENDENTOBJECTS = 17;
        public const byte ERRCODE_RELATIONLIMIT = 18;
        public const byte ERRCODE_RELATIONSHIPSEXIST = 19;
        public const byte ERRCODE_EXCHANGEFILECORRUPT = 20;
        public const byte ERRCODE_EXCHANGEFILEVERSION = 21;
        public const byte ERRCODE_TYPEMISMATCH = 22;
        public const byte ERRCODE_OBJECTEXISTS = 23;
        public const byte ERRCODE_REPOSITORYACCESS = 24;
        public const byte ERRCODE_REPOSITORYCREATE = 25;
        public const byte ERRCODE_DATABASEOPENFAILED = 26;
        public const ushort DBIERR_REPOSITORYCORRUPT = 13569;
        public const ushort DBIERR_INFOBLOBCORRUPT = 13570;
        public const ushort DBIERR_SCHEMACORRUPT = 13571;
        public const ushort DBIERR_ATTRTYPEEXISTS = 13572;
        public const ushort DBIERR_INVALIDOBJTYPE = 13573;
        public const ushort DBIERR_INVALIDRELATIONTYPE = 13574;
        public const ushort DBIERR_VIEWEXISTS = 13575;
        public const ushort DBIERR_NOSUCHVIEW = 13576;
        public const ushort DBIERR_INVALIDRECCONSTRAINT = 13577;
        public const ushort DBIERR_LDBCONNECTION = 13578;
        public const ushort DBIERR_REPOSITORYEXISTS = 13579;
        public const ushort DBIERR_NOSUCHREPOSITORY = 13580;
        public const ushort DBIERR_REPOSITORYDBMISSING = 13581;
        public const ushort DBIERR_REPOSITORYOUTOFDATE = 13582;
        public const ushort DBIERR_REPOSITORYVERSION = 13583;
        public const ushort DBIERR_REPOSITORYNAME = 13584;
        public const ushort DBIERR_DEPENDENTOBJECTS = 13585;
        public const ushort DBIERR_RELATIONLIMIT = 13586;
        public const ushort DBIERR_RELATIONSHIPSEXIST = 13587;
        public const ushort DBIERR_EXCHANGEFILECORRUPT = 13588;
        public const ushort DBIERR_EXCHANGEFILEVERSION = 13589;
        public const ushort DBIERR_TYPEMISMATCH = 13590;
        public const ushort DBIERR_OBJECTEXISTS = 13591;
        public const ushort DBIERR_REPOSITORYACCESS = 13592;
        public const ushort DBIERR_REPOSITORYCREATE = 13593;
        public const ushort DBIERR_DATABASEOPENFAILED = 13594;

        /// <summary>
        /// Byte-typed name lengths; sums such as MAXLDNAME + 1 are computed as int in C#, so
        /// storing the result back in a byte needs a cast.
        /// </summary>
        public const byte MAXLDNAME = 20;
        public const byte MAX_LCNAME_LEN = 32;

        /// <summary>
        /// DOS_CP, WIN_CP and UC_CP are distinct small numbers, not bit flags: 13 is binary 1101
        /// and shares its low bit with DOS_CP, so UC_CP &amp; DOS_CP is 1. Compare them with ==,
        /// not with &amp;.
        /// </summary>
        public const byte DOS_CP = 1;
        public const byte WIN_CP = 2;
        public const byte UC_CP = 13;

        public const byte clSQLRESTRICT = 2;

        /// <summary>
        /// Second import of DbiQExec whose cursor argument is a plain int instead of out nint; the
        /// one-argument DbiQExec near the end calls it with 0, so no cursor handle comes back from
        /// that path.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiQExec")]
        internal static extern ushort DbiQExec2(nint p0, int p1);
        /// <summary>
        /// DbiDLLExit below returns 0 without calling into the library, so code that needs this
        /// native exit has to call DbiExit itself.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiExit")]
        public static extern ushort DbiExit();
        /// <summary>
        /// [In] ref hands the library the address of the DBIEnv the caller passes, with marshaling
        /// limited to the inbound direction; DbiInit below passes its own parameter, a copy of the
        /// caller's struct.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiInitFn")]
        public static extern ushort DbiInitFn(ushort iVer, [In] ref DBIEnv pEnv);
        /// <summary>
        /// The name and net-directory arguments are raw nint pointers, not strings, so the caller
        /// provides unmanaged ANSI text (for example from Marshal.StringToHGlobalAnsi), keeps it
        /// alive through the call and frees it afterwards. The handle written to hSes is the kind
        /// DbiSetCurrSession and DbiCloseSession take.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiStartSession")]
        public static extern ushort DbiStartSession(nint pszName, out nint hSes, nint pNetDir);
        /// <summary>
        /// This class keeps no session state of its own: the current session lives in the library,
        /// read through DbiGetCurrSession and changed through DbiSetCurrSession.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetCurrSession")]
        public static extern ushort DbiGetCurrSession(out nint hSes);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetCurrSession")]
        public static extern ushort DbiSetCurrSession(nint hSes);
        [DllImport("idapi32.dll", EntryPoint = "DbiCloseSession")]
        public static extern ushort DbiCloseSession(nint hSes);
        /// <summary>
        /// Out-struct imports such as this one let the marshaler receive the struct the library
        /// fills; the struct's own declaration has to match the native layout, since the import
        /// carries no size or buffer of its own.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetSesInfo")]
        public static extern ushort DbiGetSesInfo(out SESInfo sesInfo);
        /// <summary>
        /// A string parameter with no CharSet on the import goes out as null-terminated ANSI text,
        /// so characters outside the current ANSI code page cannot pass through unchanged.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiSetPrivateDir")]
        public static extern ushort DbiSetPrivateDir(string pszDir);
        /// <summary>
        /// Name and password are marshaled strings, while the database type, the optional field
        /// descriptors and the optional values are raw nint pointers the caller owns. iOptFlds
        /// gives the number of entries described, so the two optional buffers must hold at least
        /// that many. The database handle comes back in hDb.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenDatabase")]
        public static extern ushort DbiOpenDatabase(string pszDbName, nint pszDbType, DBIOpenMode eOpenMode, DBIShareMode eShareMode, string pszPassword, ushort iOptFlds, nint pOptFldDesc, nint pOptParams, out nint hDb);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetDirectory")]
        public static extern ushort DbiSetDirectory(nint hDb, string pszDir);
        /// <summary>
        /// DbiGetDirectory writes into the StringBuilder, and the marshaler hands the library a
        /// buffer of the builder's capacity, so set the capacity before the call, for example
        /// DBIMAXPATHLEN + 1 = 261 to take a full path and its terminating zero.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetDirectory")]
        public static extern ushort DbiGetDirectory(nint hDb, LongBool bDefault, System.Text.StringBuilder pszDir);
        /// <summary>
        /// The Open*List imports each return a cursor handle. The DbiGetNextRecord overloads below
        /// offer out structs named after these lists (TBLBaseDesc, IDXDesc, FLDDesc, VCHKDesc,
        /// SPDesc, SPParamDesc) for reading their rows one at a time.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenTableList")]
        public static extern ushort DbiOpenTableList(nint hDb, LongBool bExtended, LongBool bSystem, string pszWild, out nint hCur);
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenIndexList")]
        public static extern ushort DbiOpenIndexList(nint hDb, string pszTableName, string pszDriverType, out nint hCur);
        /// <summary>
        /// Two imports share the DbiOpenFieldList entry point and differ only in the driver type: a
        /// string is marshaled as ANSI text, while nint passes the caller's pointer unchanged. A
        /// null literal binds to the string overload, and a literal 0 converts to nint and binds to
        /// the other.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenFieldList")]
        public static extern ushort DbiOpenFieldList(nint hDb, string pszTableName, string pszDriverType, LongBool bPhyTypes, out nint hCur);
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenFieldList")]
        public static extern ushort DbiOpenFieldList(nint hDb, string pszTableName, nint pszDriverType, LongBool bPhyTypes, out nint hCur);
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenVchkList")]
        public static extern ushort DbiOpenVchkList(nint hDb, string pszTableName, string pszDriverType, out nint hChkCur);
        /// <summary>
        /// The qualifier is a raw nint pointer, while the two flags are LongBool;
        /// DbiOpenSPParamList names the procedure as a marshaled string and adds the ushort
        /// uOverload.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenSPList")]
        public static extern ushort DbiOpenSPList(nint hDb, LongBool bExtended, LongBool bSystem, nint pszQual, out nint hCur);
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenSPParamList")]
        public static extern ushort DbiOpenSPParamList(nint hDb, string pszSPName, LongBool bPhyTypes, ushort uOverload, out nint hCur);
        /// <summary>
        /// The handle goes by ref, so the library gets the address of the caller's variable and can
        /// write to it; pass the variable that later code reads, not a copy of it.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiCloseDatabase")]
        public static extern ushort DbiCloseDatabase(ref nint hDb);
        /// <summary>
        /// Both list calls take no input and return a cursor; DbiGetDatabaseDesc fills one DBDesc
        /// for a name, and a DbiGetNextRecord overload reads DBDesc rows from such a cursor.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenDriverList")]
        public static extern ushort DbiOpenDriverList(out nint hCur);
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenDatabaseList")]
        public static extern ushort DbiOpenDatabaseList(out nint hCur);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetDatabaseDesc")]
        public static extern ushort DbiGetDatabaseDesc(string pszName, out DBDesc pdbDesc);
        /// <summary>
        /// Eleven inputs and the out cursor: four marshaled strings (table, driver type, index
        /// name, index tag), the ushort iIndexId, the open, share and translation modes, a LongBool
        /// and a raw pOptParams pointer. A null string goes over as a null pointer. The cursor
        /// handle is the kind DbiCloseCursor takes.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenTable")]
        public static extern ushort DbiOpenTable(nint hDb, string pszTableName, string pszDriverType, string pszIndexName, string pszIndexTagName, ushort iIndexId, DBIOpenMode eOpenMode, DBIShareMode eShareMode, XLTMode exltMode, LongBool bUniDirectional, nint pOptParams, out nint hCursor);
        /// <summary>
        /// Both open a further cursor from a field of an existing one, identified by the ushort
        /// iFieldNo, and write it to their out parameter.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenNestedTable")]
        public static extern ushort DbiOpenNestedTable(nint hCursor, ushort iFieldNo, LongBool bReadOnly, LongBool bUniDirectional, out nint hCursorNested);
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenRef")]
        public static extern ushort DbiOpenRef(nint hCursor, ushort iFieldNo, LongBool bReadOnly, LongBool bUniDirectional, out nint hRefCursor);
        /// <summary>
        /// Fills CURProps for the given cursor handle through out, with the layout fixed by the
        /// struct's own declaration.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetCursorProps")]
        public static extern ushort DbiGetCursorProps(nint hCursor, out CURProps curProps);
        /// <summary>
        /// The object name is a raw nint pointer to text the caller owns. DbiGetObjFromObj takes an
        /// existing handle and a DBIOBJType and writes another handle to hObjOut.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetObjFromName")]
        public static extern ushort DbiGetObjFromName(DBIOBJType eObjType, nint pszObjName, out nint hObj);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetObjFromObj")]
        public static extern ushort DbiGetObjFromObj(nint hObj, DBIOBJType eObjType, out nint hObjOut);
        /// <summary>
        /// DbiGetProp has nine overloads on one entry point. This raw form takes any buffer
        /// address; the others let the marshaler supply the space: one value for the out ushort,
        /// int, LongBool, char, ObjAttrDesc and ObjTypeDesc forms, the capacity for StringBuilder
        /// and the length for byte[]. iMaxLen should state that space, for example 4 for the int
        /// form (sizeof(int)), and iLen comes back as a length.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, nint PropValue, ushort iMaxLen, out ushort iLen);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, out ushort PropValue, ushort iMaxLen, out ushort iLen);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, out int PropValue, ushort iMaxLen, out ushort iLen);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, out LongBool PropValue, ushort iMaxLen, out ushort iLen);
        /// <summary>
        /// The StringBuilder form works like the other text outputs: the capacity set before the
        /// call is the room the library gets, and iMaxLen should not claim more than that.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, System.Text.StringBuilder PropValue, ushort iMaxLen, out ushort iLen);
        /// <summary>
        /// [Out] on byte[] copies the array back after the call, so the same array instance holds
        /// the result; its length is the room available and should not be less than iMaxLen.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, [Out] byte[] PropValue, ushort iMaxLen, out ushort iLen);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, out char PropValue, ushort iMaxLen, out ushort iLen);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, out ObjAttrDesc PropValue, ushort iMaxLen, out ushort iLen);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetProp")]
        public static extern ushort DbiGetProp(nint hObj, int iProp, out ObjTypeDesc PropValue, ushort iMaxLen, out ushort iLen);
        /// <summary>
        /// Three overloads on one entry point: the int form passes the value itself in the third
        /// slot, the string form passes a pointer to ANSI text, and the ServerColDesc form passes
        /// that object. The property id decides which form the library expects.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiSetProp")]
        public static extern ushort DbiSetProp(nint hObj, int iProp, int iPropValue);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetProp")]
        public static extern ushort DbiSetProp(nint hObj, int iProp, string iPropValue);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetProp")]
        public static extern ushort DbiSetProp(nint hObj, int iProp, [In] ServerColDesc iPropValue);
        /// <summary>
        /// The descriptors are written to a raw buffer the caller allocates and frees; it has to
        /// hold one FLDDesc, at Marshal.SizeOf(typeof(FLDDesc)) bytes each, for every field the
        /// cursor has.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetFieldDescs")]
        public static extern ushort DbiGetFieldDescs(nint hCursor, nint pfldDesc);
        /// <summary>
        /// Returns a second cursor handle in hCurNew from the one passed; both are handles in their
        /// own right, and each is the kind DbiCloseCursor takes.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiCloneCursor")]
        public static extern ushort DbiCloneCursor(nint hCurSrc, LongBool bReadOnly, LongBool bUniDirectional, out nint hCurNew);
        /// <summary>
        /// By ref, like DbiCloseDatabase: the library gets the address of the caller's variable and
        /// can write to it.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiCloseCursor")]
        public static extern ushort DbiCloseCursor(ref nint hCursor);
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenIndex")]
        public static extern ushort DbiOpenIndex(nint hCursor, string pszIndexName, ushort iIndexId);
        [DllImport("idapi32.dll", EntryPoint = "DbiCloseIndex")]
        public static extern ushort DbiCloseIndex(nint hCursor, string pszIndexName, ushort iIndexId);
        /// <summary>
        /// DbiSwitchToIndex takes the cursor by ref, so the library can hand back a different
        /// handle value in the caller's variable; any other copy of the old value should be
        /// refreshed from that variable after the call. DbiBeginDelayedUpdates,
        /// DbiEndDelayedUpdates and DbiBeginConstraintLayer take the cursor the same way.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiSwitchToIndex")]
        public static extern ushort DbiSwitchToIndex(ref nint hCursor, string pszIndexName, string pszTagName, ushort iIndexId, LongBool bCurrRec);
        /// <summary>
        /// DbiGetIndexDesc returns one IDXDesc chosen by the ushort iIndexSeqNo; DbiGetIndexDescs
        /// writes all of them into a raw buffer the caller sizes.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetIndexDesc")]
        public static extern ushort DbiGetIndexDesc(nint hCursor, ushort iIndexSeqNo, out IDXDesc idxDesc);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetIndexDescs")]
        public static extern ushort DbiGetIndexDescs(nint hCursor, nint idxDesc);
        /// <summary>
        /// Record and key buffers are raw pointers, so the caller allocates both and keeps them
        /// alive and unmoved through the call.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiExtractKey")]
        public static extern ushort DbiExtractKey(nint hCursor, nint pRecBuf, nint pKeyBuf);
        /// <summary>
        /// Each of the two bounds is given as a field count, a length and a raw key pointer, plus a
        /// LongBool inclusion flag; DbiResetRange takes only the cursor.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiSetRange")]
        public static extern ushort DbiSetRange(nint hCursor, LongBool bKeyItself, ushort iFields1, ushort iLen1, nint pKey1, LongBool bKey1Incl, ushort iFields2, ushort iLen2, nint pKey2, LongBool bKey2Incl);
        [DllImport("idapi32.dll", EntryPoint = "DbiResetRange")]
        public static extern ushort DbiResetRange(nint hCursor);
        /// <summary>
        /// Uses the same field count, length and raw pointer triple as DbiSetRange, with pRecBuff
        /// as a caller buffer that receives the record.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetRecordForKey")]
        public static extern ushort DbiGetRecordForKey(nint hCursor, LongBool bDirectKey, ushort iFields, ushort iLen, nint pKey, nint pRecBuff);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetVchkDesc")]
        public static extern ushort DbiGetVchkDesc(nint hCursor, ushort iValSeqNo, out VCHKDesc pvalDesc);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetToBegin")]
        public static extern ushort DbiSetToBegin(nint hCursor);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetToEnd")]
        public static extern ushort DbiSetToEnd(nint hCursor);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetToCursor")]
        public static extern ushort DbiSetToCursor(nint hDest, nint hSrc);
        /// <summary>
        /// DbiGetBookMark writes into a buffer the caller owns. DbiCompareBookMarks takes its int
        /// result by ref, which in C# requires the variable to be assigned before the call.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetBookMark")]
        public static extern ushort DbiGetBookMark(nint hCur, nint pBookMark);
        [DllImport("idapi32.dll", EntryPoint = "DbiCompareBookMarks")]
        public static extern ushort DbiCompareBookMarks(nint hCur, nint pBookMark1, nint pBookMark2, ref int CmpBkmkResult);
        /// <summary>
        /// DbiGetNextRecord has eleven overloads on one entry point. The first two read into a raw
        /// record buffer, with precProps as a raw pointer or as out RECProps; the rest let an out
        /// struct or a StringBuilder receive one row of a list cursor, with precProps passed raw.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, nint pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, nint pRecBuff, out RECProps precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out DBDesc pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out CFGDesc pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out TBLBaseDesc pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out FLDDesc pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out SPDesc pRecBuff, nint precProps);
        /// <summary>
        /// The StringBuilder form writes text into the builder's capacity, so the capacity has to
        /// be set large enough before each call.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, System.Text.StringBuilder pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out VCHKDesc pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out IDXDesc pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetNextRecord")]
        public static extern ushort DbiGetNextRecord(nint hCursor, DBILockType eLock, out SPParamDesc pRecBuff, nint precProps);
        /// <summary>
        /// Same two shapes as the first two DbiGetNextRecord overloads: a raw record buffer, and
        /// properties either raw or through out RECProps.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetPriorRecord")]
        public static extern ushort DbiGetPriorRecord(nint hCursor, DBILockType eLock, nint pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetPriorRecord")]
        public static extern ushort DbiGetPriorRecord(nint hCursor, DBILockType eLock, nint pRecBuff, out RECProps precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetRecord")]
        public static extern ushort DbiGetRecord(nint hCursor, DBILockType eLock, nint pRecBuff, nint precProps);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetRecord")]
        public static extern ushort DbiGetRecord(nint hCursor, DBILockType eLock, nint pRecBuff, out RECProps precProps);
        /// <summary>
        /// DbiInitRecord, DbiInsertRecord, DbiModifyRecord and DbiAppendRecord take raw record
        /// buffers the caller allocates and keeps alive through the call. DbiDeleteRecord instead
        /// takes a byte[] marked [Out], which the marshaler copies back into the same array after
        /// the call.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiInitRecord")]
        public static extern ushort DbiInitRecord(nint hCursor, nint pRecBuff);
        [DllImport("idapi32.dll", EntryPoint = "DbiInsertRecord")]
        public static extern ushort DbiInsertRecord(nint hCursor, DBILockType eLock, nint pRecBuff);
        [DllImport("idapi32.dll", EntryPoint = "DbiModifyRecord")]
        public static extern ushort DbiModifyRecord(nint hCursor, nint pRecBuf, LongBool bFreeLock);
        [DllImport("idapi32.dll", EntryPoint = "DbiDeleteRecord")]
        public static extern ushort DbiDeleteRecord(nint hCursor, [Out] byte[] pRecBuf);
        /// <summary>
        /// iRecords goes by ref, so the value passed in may come back changed; read it after the
        /// call rather than assuming the number requested. The raw pBuf must be large enough for
        /// the records requested.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiReadBlock")]
        public static extern ushort DbiReadBlock(nint hCursor, ref int iRecords, nint pBuf);
        [DllImport("idapi32.dll", EntryPoint = "DbiAppendRecord")]
        public static extern ushort DbiAppendRecord(nint hCursor, nint pRecBuff);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetToSeqNo")]
        public static extern ushort DbiSetToSeqNo(nint hCursor, int iSeqNo);
        /// <summary>
        /// Both counts are written through ref int, which in C# must be assigned before the call,
        /// so start the variable at 0.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetRecordCount")]
        public static extern ushort DbiGetRecordCount(nint hCursor, ref int iRecCount);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetExactRecordCount")]
        public static extern ushort DbiGetExactRecordCount(nint hCursor, ref int iRecCount);
        [DllImport("idapi32.dll", EntryPoint = "DbiSaveChanges")]
        public static extern ushort DbiSaveChanges(nint hCursor);
        [DllImport("idapi32.dll", EntryPoint = "DbiForceReread")]
        public static extern ushort DbiForceReread(nint hCursor);
        [DllImport("idapi32.dll", EntryPoint = "DbiForceRecordReread")]
        public static extern ushort DbiForceRecordReread(nint hCursor, nint pRecBuff);
        /// <summary>
        /// Field numbers are ushort. The record buffer and the value pointer are raw, and bBlank
        /// comes back separately as an out LongBool.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetField")]
        public static extern ushort DbiGetField(nint hCursor, ushort iField, nint pRecBuff, nint pDest, out LongBool bBlank);
        [DllImport("idapi32.dll", EntryPoint = "DbiPutField")]
        public static extern ushort DbiPutField(nint hCursor, ushort iField, nint pRecBuff, nint pSrc);
        [DllImport("idapi32.dll", EntryPoint = "DbiVerifyField")]
        public static extern ushort DbiVerifyField(nint hCursor, ushort iField, nint pSrc, out LongBool bBlank);
        /// <summary>
        /// Every blob call names the blob by the same cursor, record buffer and ushort field number
        /// triple, so all of them must be passed the same record buffer.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenBlob")]
        public static extern ushort DbiOpenBlob(nint hCursor, nint pRecBuf, ushort iField, DBIOpenMode eOpenMode);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetBlobSize")]
        public static extern ushort DbiGetBlobSize(nint hCursor, nint pRecBuf, ushort iField, out int iSize);
        /// <summary>
        /// The [Out] byte[] receives up to iLen bytes from iOffSet and is copied back after the
        /// call, so it needs at least iLen elements; iRead comes back as the number read.
        /// DbiPutBlob sends its array in only.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetBlob")]
        public static extern ushort DbiGetBlob(nint hCursor, nint pRecBuf, ushort iField, int iOffSet, int iLen, [Out] byte[] pDest, out int iRead);
        [DllImport("idapi32.dll", EntryPoint = "DbiPutBlob")]
        public static extern ushort DbiPutBlob(nint hCursor, nint pRecBuf, ushort iField, int iOffSet, int iLen, [In] byte[] pSrc);
        [DllImport("idapi32.dll", EntryPoint = "DbiTruncateBlob")]
        public static extern ushort DbiTruncateBlob(nint hCursor, nint pRecBuf, ushort iField, int iLen);
        [DllImport("idapi32.dll", EntryPoint = "DbiFreeBlob")]
        public static extern ushort DbiFreeBlob(nint hCursor, nint pRecBuf, ushort iField);
        /// <summary>
        /// DbiBeginTran writes the transaction handle to hXact, which DbiEndTran and DbiGetTranInfo
        /// then take alongside the same database handle.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiBeginTran")]
        public static extern ushort DbiBeginTran(nint hDb, eXILType eXIL, out nint hXact);
        [DllImport("idapi32.dll", EntryPoint = "DbiEndTran")]
        public static extern ushort DbiEndTran(nint hDb, nint hXact, eXEnd eEnd);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetTranInfo")]
        public static extern ushort DbiGetTranInfo(nint hDb, nint hXact, out XInfo pxInfo);
        /// <summary>
        /// Table locks are named by a DBILockType on acquire and release; DbiRelTableLock and
        /// DbiRelRecordLock also take a LongBool bAll.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiAcqTableLock")]
        public static extern ushort DbiAcqTableLock(nint hCursor, DBILockType eLockType);
        [DllImport("idapi32.dll", EntryPoint = "DbiRelTableLock")]
        public static extern ushort DbiRelTableLock(nint hCursor, LongBool bAll, DBILockType eLockType);
        [DllImport("idapi32.dll", EntryPoint = "DbiRelRecordLock")]
        public static extern ushort DbiRelRecordLock(nint hCursor, LongBool bAll);
        /// <summary>
        /// iFldCount goes with pSrcFldMap, a ushort array copied in only, so the array should hold
        /// at least iFldCount entries. The three outputs lProbRecs, lKeyvRecs and lChangedRecs come
        /// back through out, while lRecsToMove goes by ref and must be assigned before the call.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiBatchMove")]
        public static extern ushort DbiBatchMove(nint pSrcTblDesc, nint hSrcCur, nint pDstTblDesc, nint hDstCur, eBATMode ebatMode, ushort iFldCount, [In] ushort[] pSrcFldMap, nint pszIndexName, nint pszIndexTagName, ushort iIndexId, string pszKeyviolName, string pszProblemsName, string pszChangedName, out int lProbRecs, out int lKeyvRecs, out int lChangedRecs, LongBool bAbortOnFirstProb, LongBool bAbortOnFirstKeyviol, ref int lRecsToMove, LongBool bTransliterate);
        /// <summary>
        /// Same entry point twice: string table and driver names marshaled as ANSI, or raw nint
        /// pointers. A null literal for a name binds to the string overload.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiEmptyTable")]
        public static extern ushort DbiEmptyTable(nint hDb, nint hCursor, string pszTableName, string pszDriverType);
        [DllImport("idapi32.dll", EntryPoint = "DbiEmptyTable")]
        public static extern ushort DbiEmptyTable(nint hDb, nint hCursor, nint pszTableName, nint pszDriverType);
        /// <summary>
        /// The CRTblDesc goes by [In] ref, so the library gets its address for the inbound
        /// direction only.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiCreateTable")]
        public static extern ushort DbiCreateTable(nint hDb, LongBool bOverWrite, [In] ref CRTblDesc crTblDsc);
        [DllImport("idapi32.dll", EntryPoint = "DbiRenameTable")]
        public static extern ushort DbiRenameTable(nint hDb, string pszOldName, string pszDriverType, string pszNewName);
        [DllImport("idapi32.dll", EntryPoint = "DbiDeleteTable")]
        public static extern ushort DbiDeleteTable(nint hDb, string pszTableName, string pszDriverType);
        /// <summary>
        /// Two imports share DbiAddIndex: raw or marshaled table and driver names, with the IDXDesc
        /// by [In] ref in both and the key-violation name always raw. DbiDeleteIndex below has the
        /// same split.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiAddIndex")]
        public static extern ushort DbiAddIndex(nint hDb, nint hCursor, nint pszTableName, nint pszDriverType, [In] ref IDXDesc IdxDesc, nint pszKeyviolName);
        [DllImport("idapi32.dll", EntryPoint = "DbiAddIndex")]
        public static extern ushort DbiAddIndex(nint hDb, nint hCursor, string pszTableName, string pszDriverType, [In] ref IDXDesc IdxDesc, nint pszKeyviolName);
        [DllImport("idapi32.dll", EntryPoint = "DbiDeleteIndex")]
        public static extern ushort DbiDeleteIndex(nint hDb, nint hCursor, nint pszTableName, nint pszDriverType, string pszIndexName, string pszIndexTagName, ushort iIndexId);
        [DllImport("idapi32.dll", EntryPoint = "DbiDeleteIndex")]
        public static extern ushort DbiDeleteIndex(nint hDb, nint hCursor, string pszTableName, string pszDriverType, string pszIndexName, string pszIndexTagName, ushort iIndexId);
        /// <summary>
        /// uEntry chooses the entry; the message is written into the StringBuilder, whose capacity,
        /// for example DBIMAXMSGLEN + 1 = 128, has to be set before the call. DbiGetErrorString
        /// does the same for a result code.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetErrorEntry")]
        public static extern ushort DbiGetErrorEntry(ushort uEntry, out int ulNativeError, System.Text.StringBuilder pszError);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetErrorString")]
        public static extern ushort DbiGetErrorString(ushort rslt, System.Text.StringBuilder pszError);
        /// <summary>
        /// The pfCb delegate is marshaled to a native function pointer for this call, and that
        /// pointer does not keep the delegate alive. The caller must hold a reference to the
        /// delegate, in a field for example, for as long as the library may call it, or the garbage
        /// collector can reclaim it. CbBuf is a raw buffer of iCbBufLen bytes the caller owns.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiRegisterCallBack")]
        public static extern ushort DbiRegisterCallBack(nint hCursor, CBType ecbType, int iClientData, ushort iCbBufLen, nint CbBuf, pfDBICallBack pfCb);
        // The callback comes back as a function pointer: Mono does not marshal a delegate by reference.
        [DllImport("idapi32.dll", EntryPoint = "DbiGetCallBack")]
        static extern ushort DbiGetCallBackFn(nint hCursor, CBType ecbType, ref int piClientData, ref ushort piCbBufLen, ref nint ppCbBuf, ref nint pfCb);
        /// <summary>
        /// Wraps DbiGetCallBackFn so callers receive a pfDBICallBack delegate instead of a raw
        /// function pointer; client data, buffer length and buffer pointer pass straight through by
        /// ref.
        /// </summary>
        public static ushort DbiGetCallBack(nint hCursor, CBType ecbType, ref int piClientData, ref ushort piCbBufLen, ref nint ppCbBuf, ref pfDBICallBack pfCb)
        {
            // fn starts at 0 so that, if the call leaves it unwritten, the code below yields a
            // null delegate instead of wrapping whatever the variable held.
            nint fn = 0;
            // The native call writes the function pointer into the local fn instead of into pfCb;
            // the other three ref arguments update the caller's variables directly.
            ushort result = DbiGetCallBackFn(hCursor, ecbType, ref piClientData, ref piCbBufLen, ref ppCbBuf, ref fn);
            // Zero maps to null because GetDelegateForFunctionPointer rejects a zero pointer with
            // an exception. pfCb is assigned whatever the result code says, so after a failure it
            // holds null or whatever pointer the library left in fn.
            pfCb = fn == 0 ? null : (pfDBICallBack)Marshal.GetDelegateForFunctionPointer(fn, typeof(pfDBICallBack));
            // The result code is returned unchanged; callers check it before trusting pfCb.
            return result;
        }
        /// <summary>
        /// Three conversion shapes on one entry point: StringBuilder with a string source, byte
        /// arrays, and raw pointers. The StringBuilder form takes bDataLoss by ref, so it must be
        /// assigned first, while the other two use out. iLen is the length to convert, and the
        /// destination has to hold at least that much.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiNativeToAnsi")]
        public static extern ushort DbiNativeToAnsi(nint LdObj, System.Text.StringBuilder pAnsiStr, string pNativeStr, int iLen, ref LongBool bDataLoss);
        [DllImport("idapi32.dll", EntryPoint = "DbiNativeToAnsi")]
        public static extern ushort DbiNativeToAnsi(nint LdObj, [Out] byte[] pAnsiStr, [In] byte[] pNativeStr, int iLen, out LongBool bDataLoss);
        [DllImport("idapi32.dll", EntryPoint = "DbiNativeToAnsi")]
        public static extern ushort DbiNativeToAnsi(nint LdObj, nint pAnsiStr, nint pNativeStr, int iLen, out LongBool bDataLoss);
        /// <summary>
        /// DbiAnsiToNative mirrors DbiNativeToAnsi with source and destination swapped, in the
        /// StringBuilder and byte-array shapes.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiAnsiToNative")]
        public static extern ushort DbiAnsiToNative(nint LdObj, System.Text.StringBuilder pNativeStr, string pAnsiStr, int iLen, ref LongBool bDataLoss);
        [DllImport("idapi32.dll", EntryPoint = "DbiAnsiToNative")]
        public static extern ushort DbiAnsiToNative(nint LdObj, [Out] byte[] pNativeStr, [In] byte[] pAnsiStr, int iLen, out LongBool bDataLoss);
        /// <summary>
        /// Two overloads differ only in iClientData, an int or an object. The filter expression is
        /// copied in only, the pfFilter delegate must be kept reachable by the caller for as long
        /// as the filter is installed, and the handle in hFilter is the one DbiDropFilter,
        /// DbiActivateFilter and DbiDeactivateFilter take.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiAddFilter")]
        public static extern ushort DbiAddFilter(nint hCursor, int iClientData, ushort iPriority, LongBool bCanAbort, [In] byte[] pcanExpr, pfGENFilter pfFilter, out nint hFilter);
        [DllImport("idapi32.dll", EntryPoint = "DbiAddFilter")]
        public static extern ushort DbiAddFilter(nint hCursor, object iClientData, ushort iPriority, LongBool bCanAbort, [In] byte[] pcanExpr, pfGENFilter pfFilter, out nint hFilter);
        [DllImport("idapi32.dll", EntryPoint = "DbiDropFilter")]
        public static extern ushort DbiDropFilter(nint hCursor, nint hFilter);
        [DllImport("idapi32.dll", EntryPoint = "DbiActivateFilter")]
        public static extern ushort DbiActivateFilter(nint hCursor, nint hFilter);
        [DllImport("idapi32.dll", EntryPoint = "DbiDeactivateFilter")]
        public static extern ushort DbiDeactivateFilter(nint hCursor, nint hFilter);
        /// <summary>
        /// iFlds describes the pfldsSrc array copied in, so the array needs at least that many
        /// entries; pfldsDst is a raw buffer the caller sizes for the translated descriptors, and
        /// pszLangDriver receives text into its capacity.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiTranslateRecordStructure")]
        public static extern ushort DbiTranslateRecordStructure(nint pszSrcDriverType, ushort iFlds, [In] FLDDesc[] pfldsSrc, string pszDstDriverType, System.Text.StringBuilder pszLangDriver, nint pfldsDst, LongBool bCreatable);
        /// <summary>
        /// Writes a handle to pLdObj; the conversion calls above and the OsLd calls take a
        /// parameter under the same LdObj name.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetLdObj")]
        public static extern ushort DbiGetLdObj(nint hCursor, out nint pLdObj);
        /// <summary>
        /// Two imports differ only in pObjName, a marshaled string or a raw pointer; a null literal
        /// binds to the string one. The name is written into pLdName's capacity.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiGetLdName")]
        public static extern ushort DbiGetLdName(string pszDriver, string pObjName, System.Text.StringBuilder pLdName);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetLdName")]
        public static extern ushort DbiGetLdName(string pszDriver, nint pObjName, System.Text.StringBuilder pLdName);
        /// <summary>
        /// The full name is written into the StringBuilder, so DBIMAXPATHLEN + 1 is a capacity that
        /// takes a full path and its terminating zero.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiFormFullName")]
        public static extern ushort DbiFormFullName(nint hDb, string pszTableName, nint pszDriverType, System.Text.StringBuilder pszFullName);
        /// <summary>
        /// The password is sent as ANSI text. DbiDropPassword also has a raw nint form, and a null
        /// literal binds to the string overload.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiAddPassword")]
        public static extern ushort DbiAddPassword(string pszPassword);
        [DllImport("idapi32.dll", EntryPoint = "DbiDropPassword")]
        public static extern ushort DbiDropPassword(string pszPassword);
        [DllImport("idapi32.dll", EntryPoint = "DbiDropPassword")]
        public static extern ushort DbiDropPassword(nint pszPassword);
        /// <summary>
        /// Opens a cursor over configuration entries: the path is marshaled text, and the open and
        /// configuration modes are enums.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiOpenCfgInfoList")]
        public static extern ushort DbiOpenCfgInfoList(nint hCfg, DBIOpenMode eOpenMode, CFGMode eConfigMode, string pszCfgPath, out nint hCur);
        /// <summary>
        /// DbiQExecDirect runs a query in one call. The other path is a sequence joined by the
        /// statement handle: DbiQAlloc writes hStmt, which DbiQPrepare, DbiQExec and DbiQFree then
        /// take, so DbiQAlloc has to come first and DbiQFree, which takes the handle by ref, last.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiQExecDirect")]
        public static extern ushort DbiQExecDirect(nint hDb, DBIQryLang eQryLang, string pszQuery, out nint phCur);
        [DllImport("idapi32.dll", EntryPoint = "DbiQAlloc")]
        public static extern ushort DbiQAlloc(nint hDb, DBIQryLang eQryLang, out nint hStmt);
        [DllImport("idapi32.dll", EntryPoint = "DbiQPrepare")]
        public static extern ushort DbiQPrepare(nint hStmt, string pszQuery);
        [DllImport("idapi32.dll", EntryPoint = "DbiQExec")]
        public static extern ushort DbiQExec(nint hStmt, out nint phCur);
        /// <summary>
        /// [In] ref hands over the address of the caller's statement handle variable.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiQFree")]
        public static extern ushort DbiQFree([In] ref nint hStmt);
        /// <summary>
        /// uFldDescs gives the number of descriptors at paFldDescs; the record buffer holds the
        /// values, and both pointers are raw and owned by the caller.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiQSetParams")]
        public static extern ushort DbiQSetParams(nint hStmt, ushort uFldDescs, nint paFldDescs, nint pRecBuff);
        [DllImport("idapi32.dll", EntryPoint = "DbiGetLdNameFromDb")]
        public static extern ushort DbiGetLdNameFromDb(nint hDb, nint DbName, System.Text.StringBuilder pldName);
        /// <summary>
        /// The SPParamDesc array is copied in only; uParamDescs gives its number of entries, and
        /// the array should have at least that many. DbiQSetProcParams takes the same pair for an
        /// existing statement.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiQPrepareProc")]
        public static extern ushort DbiQPrepareProc(nint hDb, string pszProc, ushort uParamDescs, [In] SPParamDesc[] paParamDescs, nint pRecBuff, out nint hStmt);
        [DllImport("idapi32.dll", EntryPoint = "DbiQSetProcParams")]
        public static extern ushort DbiQSetProcParams(nint hStmt, ushort uParamDescs, [In] SPParamDesc[] paParamDescs, nint pRecBuff);
        /// <summary>
        /// Writes a cursor handle for the given statement to hCur.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiQGetBaseDescs")]
        public static extern ushort DbiQGetBaseDescs(nint hStmt, out nint hCur);
        [DllImport("idapi32.dll", EntryPoint = "DbiSetToBookMark")]
        public static extern ushort DbiSetToBookMark(nint hCur, nint pBookMark);
        /// <summary>
        /// Uses the same field count, length and raw buffer triple as DbiSetRange, plus a
        /// DBISearchCond and a LongBool.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiSetToKey")]
        public static extern ushort DbiSetToKey(nint hCursor, DBISearchCond eSearchCond, LongBool bDirectKey, ushort iFields, ushort iLen, nint pBuff);
        /// <summary>
        /// pszParams carries parameters as text, which is where the key strings near the top can
        /// go; bPersist is a LongBool.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiAddAlias")]
        public static extern ushort DbiAddAlias(nint hCfg, string pszAliasName, string pszDriverType, string pszParams, LongBool bPersist);
        /// <summary>
        /// Both take the cursor by ref, with the same rule as DbiSwitchToIndex: use the value left
        /// in the caller's variable after the call.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiBeginDelayedUpdates")]
        public static extern ushort DbiBeginDelayedUpdates(ref nint hCursor);
        [DllImport("idapi32.dll", EntryPoint = "DbiEndDelayedUpdates")]
        public static extern ushort DbiEndDelayedUpdates(ref nint hCursor);
        [DllImport("idapi32.dll", EntryPoint = "DbiApplyDelayedUpdates")]
        public static extern ushort DbiApplyDelayedUpdates(nint hCursor, DBIDelayedUpdCmd eUpdCmd);
        /// <summary>
        /// Driver parameters travel as text in pszParams; DbiDeleteDriver takes the name and a
        /// LongBool.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiAddDriver")]
        public static extern ushort DbiAddDriver(nint hCfg, string pszDriverName, string pszParams, LongBool bPersist);
        [DllImport("idapi32.dll", EntryPoint = "DbiDeleteDriver")]
        public static extern ushort DbiDeleteDriver(nint hCfg, string pszDriverName, LongBool bSave);
        /// <summary>
        /// DbiCfgSave takes the new file name as a raw pointer, while the other configuration calls
        /// take the path as marshaled text. DbiCfgModifyRecord pairs iFields with the raw
        /// descriptor and record buffers.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiCfgSave")]
        public static extern ushort DbiCfgSave(nint hCfg, nint pszNewFile, LongBool bSaveAs16);
        [DllImport("idapi32.dll", EntryPoint = "DbiCfgPosition")]
        public static extern ushort DbiCfgPosition(nint hCfg, string pszCfgPath);
        [DllImport("idapi32.dll", EntryPoint = "DbiCfgModifyRecord")]
        public static extern ushort DbiCfgModifyRecord(nint hCfg, string pszCfgPath, ushort iFields, nint pfldDesc, nint pRec);
        [DllImport("idapi32.dll", EntryPoint = "DbiCfgDropRecord")]
        public static extern ushort DbiCfgDropRecord(nint hCfg, string pszCfgPath);
        /// <summary>
        /// OsLdLoadBySymbName and OsLdUnloadObj both take the handle by ref, so each can write to
        /// the caller's variable.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "OsLdLoadBySymbName")]
        public static extern ushort OsLdLoadBySymbName(string pSymbName, ref nint pLdObj);
        [DllImport("idapi32.dll", EntryPoint = "OsLdStrnCmp")]
        public static extern ushort OsLdStrnCmp(nint pLdObj, string Str1, string Str2, ushort Len);
        [DllImport("idapi32.dll", EntryPoint = "OsLdStrCmp")]
        public static extern ushort OsLdStrCmp(nint pLdObj, string Str1, string Str2);
        /// <summary>
        /// The two case-insensitive comparisons return short, so a negative result keeps its sign;
        /// the case-sensitive OsLdStrCmp and OsLdStrnCmp return ushort.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "OsLdStrCmpi")]
        public static extern short OsLdStrCmpi(nint pLdObj, string str1, string str2);
        [DllImport("idapi32.dll", EntryPoint = "OsLdStrnCmpi")]
        public static extern short OsLdStrnCmpi(nint pLdObj, string Str1, string Str2, ushort Len);
        [DllImport("idapi32.dll", EntryPoint = "OsLdUnloadObj")]
        public static extern ushort OsLdUnloadObj(ref nint pLdObj);
        /// <summary>
        /// Takes the database handle and the table name as marshaled text.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiSchemaCacheFlush")]
        public static extern ushort DbiSchemaCacheFlush(nint hDb, string pszTableName);
        /// <summary>
        /// The cursor goes by ref, as with DbiSwitchToIndex. pDsCb is a delegate marshaled to a
        /// function pointer, so the caller keeps it reachable while the layer is active; lUserVal
        /// is an int passed through.
        /// </summary>
        [DllImport("idapi32.dll", EntryPoint = "DbiBeginConstraintLayer")]
        public static extern ushort DbiBeginConstraintLayer(nint hDb, ref nint hCur, pfDataSourcesCallback pDsCb, int lUserVal);
        [DllImport("idapi32.dll", EntryPoint = "DbiEndConstraintLayer")]
        public static extern ushort DbiEndConstraintLayer(ref nint hCur);
        /// <summary>
        /// RunClassConstructor runs a type's static constructor if it has not run yet and does
        /// nothing more if it has, so these calls make sure both other units are set up before
        /// anything else in this class runs.
        /// </summary>
        static Unit()
        {
            // The Delphi system unit is initialized before the Windows unit; swapping the two
            // lines changes which of them runs its static setup first.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            // Runs after both units are set up; RunStaticInit's body is empty.
            RunStaticInit();
        }

        /// <summary>
        /// Returns the category, the high byte of a 16-bit result: ErrCat(9729) is 9729 &gt;&gt; 8
        /// = 38, ERRCAT_INTEGRITY. For any result below 256, including 0, it returns 0.
        /// </summary>
        public static ushort ErrCat(ushort rslt)
        {
            // The widen-then-shift result is at most 255, so the cast back to ushort loses
            // nothing.
            return (ushort)((uint)rslt >> 8);
        }

        /// <summary>
        /// Returns the code, the low byte of a result: ErrCode(9729) is 9729 &amp; 255 = 1,
        /// ERRCODE_KEYVIOL. The same code value recurs in every category, so it is only meaningful
        /// together with ErrCat.
        /// </summary>
        public static ushort ErrCode(ushort rslt)
        {
            // byte.MaxValue is 255, binary 11111111, so the mask keeps bits 0 to 7 and clears the
            // category byte.
            return (ushort)((uint)rslt & (uint)byte.MaxValue);
        }

        /// <summary>
        /// Runs a prepared statement through DbiQExec2 with 0 in the cursor slot, so only the
        /// result code comes back; the two-argument DbiQExec import writes a cursor handle to phCur
        /// instead.
        /// </summary>
        public static ushort DbiQExec(nint hStmt)
        {
            // 0 is sent where the other overload sends the address of the cursor handle variable.
            return DbiQExec2(hStmt, 0);
        }

        /// <summary>
        /// Returns default(ushort), which is 0 and equals DBIERR_NONE, without calling into
        /// idapi32.dll; DbiExit is the import that does.
        /// </summary>
        public static ushort DbiDLLExit()
        {
            ushort b = default;
            return b;
        }

        /// <summary>
        /// Sends the interface version together with the environment; pEnv is this method's own
        /// copy of the caller's struct, so anything written through the ref never reaches the
        /// caller's variable.
        /// </summary>
        public static ushort DbiInit([In] DBIEnv pEnv)
        {
            // 500 is the value of DBIINTFVER and DBIENGVERSION, written here as a literal.
            return DbiInitFn(500, ref pEnv);
        }

        /// <summary>
        /// Public and called at the end of the static constructor; its body is empty, so calling it
        /// again has no effect.
        /// </summary>
        public static void RunStaticInit()
        {
        }
    }
}
