using Elrevia.Delphi;
using Elrevia.Vcl;
using Microsoft.Win32;
using System;

namespace Elrevia.Vcl.BDE
{
    #region Enums

    /// <summary>
    /// Query language of a statement. The values are fixed numbers that cross to the engine, so
    /// reordering or renumbering members changes what the engine receives.
    /// </summary>
    public enum DBIQryLang : uint
    {
        /// <summary>
        /// Unknown query language
        /// </summary>
        qrylangUNKNOWN = 0,

        /// <summary>
        /// Query-by-example
        /// </summary>
        qrylangQBE = 1,
        /// <summary>
        /// Structured Query Language statement.
        /// </summary>
        qrylangSQL = 2
    }

    /// <summary>
    /// Access mode requested when a table or database is opened.
    /// </summary>
    public enum DBIOpenMode : uint
    {
        /// <summary>
        /// Read/write access
        /// </summary>
        dbiREADWRITE = 0,

        /// <summary>
        /// Read-only access
        /// </summary>
        dbiREADONLY = 1
    }

    /// <summary>
    /// Share mode requested when a table is opened.
    /// </summary>
    public enum DBIShareMode : uint
    {
        /// <summary>
        /// Open in share mode.
        /// </summary>
        dbiOPENSHARED = 0,

        /// <summary>
        /// Open in exclusive mode
        /// </summary>
        dbiOPENEXCL = 1
    }

    /// <summary>
    /// Lock kind passed to the engine. Zero means no lock, so a default-initialized value requests
    /// none.
    /// </summary>
    public enum DBILockType : uint
    {
        dbiNOLOCK = 0,
        dbiWRITELOCK = 1,
        dbiREADLOCK = 2
    }

    /// <summary>
    /// Key comparison used when searching an index. Only equal, greater-than and greater-or-equal
    /// are defined; less-than searches have no member.
    /// </summary>
    public enum DBISearchCond : uint
    {
        keySEARCHEQ = 0,
        keySEARCHGT = 1,
        keySEARCHGEQ = 2
    }

    /// <summary>
    /// Scope of a configuration read or write: persistent settings, the current session only, or
    /// both.
    /// </summary>
    public enum CFGMode : uint
    {
        cfgPersistent = 0,
        cfgSession = 1,
        cfgAll = 2
    }

    /// <summary>
    /// Operation kind carried by a change record. The numeric values are fixed and must not be
    /// renumbered.
    /// </summary>
    public enum CROpType : uint
    {
        /// <summary>
        /// No operation.
        /// </summary>
        crNOOP = 0,
        /// <summary>
        /// ADD record.
        /// </summary>
        crADD = 1,

        /// <summary>
        /// COPY record
        /// </summary>
        crCOPY = 2,
        /// <summary>
        /// MODIFY record.
        /// </summary>
        crMODIFY = 3,
        /// <summary>
        /// DROP record.
        /// </summary>
        crDROP = 4,

        /// <summary>
        /// REDO/Add record image of operation just completed by UNDO operation
        /// </summary>
        crREDO = 5,

        /// <summary>
        /// Record describes a table
        /// </summary>
        crTABLE = 6,

        /// <summary>
        /// Record describes a group
        /// </summary>
        crGROUP = 7,

        /// <summary>
        /// Record describes a family
        /// </summary>
        crFAMILY = 8,
        /// <summary>
        /// Marks the end of the operation sequence.
        /// </summary>
        crDONE = 9,

        /// <summary>
        /// Record describes a modify
        /// </summary>
        crDROPADD = 10
    }

    #region DsInfoReq

    /// <summary>
    /// Specifies the request type
    /// </summary>
    public enum DsInfoReq : uint
    {
        /// <summary>
        /// Number of fields that could have a source info
        /// </summary>
        dsNumSources = 0,

        /// <summary>
        /// Returns only the default source info for fields that 
        /// do not have a source info
        /// </summary>
        dsDefSources = 1,

        /// <summary>
        /// Specific information source by request
        /// </summary>
        dsSource = 2,
        /// <summary>
        /// Source info for a single field.
        /// </summary>
        dsFieldSource = 3,
        /// <summary>
        /// Default value of a field.
        /// </summary>
        dsFieldDefault = 4,
        /// <summary>
        /// Domain expression of a field.
        /// </summary>
        dsFieldDomainExpr = 5,
        /// <summary>
        /// A table-level constraint.
        /// </summary>
        dsTblConstraint = 6,
        /// <summary>
        /// Number of table-level constraints, used to size a request for dsTblConstraint.
        /// </summary>
        dsNumTblConstraint = 7
    }

    #endregion  // DsInfoReq

    #region FldRights

    /// <summary>
    /// Specifies access rights for table fields.
    /// </summary>
    public enum FLDRights : uint
    {
        /// <summary>
        ///Field=Read/write
        /// </summary>
        fldrREADWRITE = 0,

        /// <summary>
        /// Field=Read-only
        /// </summary>
        fldrREADONLY = 1,

        /// <summary>
        /// Field has no rights
        /// </summary>
        fldrNONE = 2,
        /// <summary>
        /// Rights could not be determined.
        /// </summary>
        fldrUNKNOWN = 3
    }

    #endregion  // FldRights

    #region FLDVchk

    /// <summary>
    /// Specifies field validity checks
    /// </summary>
    public enum FLDVchk : uint
    {
        /// <summary>
        /// No validity checks on field
        /// </summary>
        fldvNOCHECKS = 0,

        /// <summary>
        /// Has validity checks
        /// </summary>
        fldvHASCHECKS = 1,
        /// <summary>
        /// Whether checks exist could not be determined.
        /// </summary>
        fldvUNKNOWN = 2
    }
    #endregion // FLDVchk

    #region LIVENESS

    /// <summary>
    /// Specifies record liveness for deleted records
    /// </summary>
    public enum LIVENESS : uint
    {
        /// <summary>
        /// do getDelRecord
        /// </summary>
        wantDEFAULT = 0,

        /// <summary>
        /// do getLiveRecord
        /// </summary>
        wantLIVE = 1,

        /// <summary>
        /// do getCanned
        /// </summary>
        wantCANNED = 2,

        /// <summary>
        /// dependent on work flag...
        /// </summary>
        wantSPEED = 3
    }
    #endregion  // LIVENESS

    /// <summary>
    /// Lookup kind of a field. Values are fixed numbers passed to the engine.
    /// </summary>
    public enum LKUPType : uint
    {
        /// <summary>
        /// No lookup.
        /// </summary>
        lkupNONE = 0,
        /// <summary>
        /// Private lookup.
        /// </summary>
        lkupPRIVATE = 1,
        /// <summary>
        /// All corresponding fields.
        /// </summary>
        lkupALLCORRESP = 2,
        /// <summary>
        /// Help lookup.
        /// </summary>
        lkupHELP = 3,
        /// <summary>
        /// All corresponding fields, combined with help.
        /// </summary>
        lkupALLCORRESPHELP = 4
    }

    #region RINTQual

    /// <summary>
    /// Specifies referential integrity action
    /// </summary>
    public enum RINTQual : uint
    {
        /// <summary>
        /// restrict modification/delete
        /// </summary>
        rintRESTRICT = 0,

        /// <summary>
        /// cascade modification/delete
        /// </summary>
        rintCASCADE = 1
    }
    #endregion  // RINTQual

    #region RINTType

    /// <summary>
    /// Specifies the type of integrity constraint
    /// </summary>
    public enum RINTType : uint
    {
        /// <summary>
        /// definition from master's perspective
        /// </summary>
        rintMASTER = 0,

        /// <summary>
        /// definition from dependent's perspective
        /// </summary>
        rintDEPENDENT = 1
    }
    #endregion  // RINTType

    #region DBIOBJType

    /// <summary>
    /// Specifies Engine object type
    /// </summary>
    public enum DBIOBJType : uint
    {
        /// <summary>
        /// Placeholder for zero, so that no real object type is confused with an uninitialized
        /// value.
        /// </summary>
        objFILLER = 0,

        /// <summary>
        /// API/ not creatable
        /// </summary>
        objSYSTEM = 1,

        /// <summary>
        /// Session object
        /// </summary>
        objSESSION = 2,

        /// <summary>
        /// Driver object
        /// </summary>
        objDRIVER = 3,

        /// <summary>
        /// Database object
        /// </summary>
        objDATABASE = 4,

        /// <summary>
        /// Cursor object
        /// </summary>
        objCURSOR = 5,

        /// <summary>
        /// Language/statement object
        /// </summary>
        objSTATEMENT = 6,

        /// <summary>
        /// Client object
        /// </summary>
        objCLIENT = 7,

        /// <summary>
        /// Database security object
        /// </summary>
        objDBSEC = 8,

        /// <summary>
        /// Repository (CAE) object
        /// </summary>
        objREPOSITORY = 9
    }
    #endregion  // DBIOBJType

    #region eBATMode

    /// <summary>
    /// Specifies batch operation mode
    /// </summary>
    public enum eBATMode : uint
    {
        /// <summary>
        /// APPEND from source table to destination
        /// </summary>
        batchAPPEND = 0,

        /// <summary>
        /// UPDATE from source table to destination
        /// </summary>
        batchUPDATE = 1,

        /// <summary>
        /// APPEND if record does not exist, UPDATE otherwise
        /// </summary>
        batchAPPENDUPDATE = 2,

        /// <summary>
        /// DELETE from source table to destination
        /// </summary>
        batchSUBTRACT = 3,

        /// <summary>
        /// COPY
        /// </summary>
        batchCOPY = 4
    }
    #endregion  // eBATMode

    #region STMTParamType

    /// <summary>
    /// Direction of a statement or stored procedure parameter.
    /// </summary>
    public enum STMTParamType : uint
    {
        /// <summary>
        /// Unknown
        /// </summary>
        paramUNKNOWN = 0,

        /// <summary>
        /// Input parameter only
        /// </summary>
        paramIN = 1,

        /// <summary>
        /// Output parameter only
        /// </summary>
        paramOUT = 2,

        /// <summary>
        /// Input/output parameter
        /// </summary>
        paramINOUT = 3,

        /// <summary>
        /// Return value of stored procedure
        /// </summary>
        paramRET = 4
    }
    #endregion // STMTParamType

    #region XLTMode

    /// <summary>
    /// Specifies data conversion mode for queries and tables
    /// </summary>
    public enum XLTMode : uint
    {
        /// <summary>
        /// No data conversion
        /// </summary>
        xltNONE = 0,

        /// <summary>
        /// Translate the complete record buffer
        /// </summary>
        xltRECORD = 1,

        /// <summary>
        /// Translate fields individually only
        /// </summary>
        xltFIELD = 2
    }
    #endregion  // XLTMode

    #region eXEnd

    /// <summary>
    /// Specifies explicit transaction end type
    /// </summary>
    public enum eXEnd : uint
    {
        /// <summary>
        /// Commit and close (close means close all cursors opened within 
        /// database since start transaction call)
        /// </summary>
        xendCOMMIT = 0,

        /// <summary>
        /// Commit and keep (keep means keep all open cursors within 
        /// database after call return )
        /// </summary>
        xendCOMMITKEEP = 1,

        /// <summary>
        /// Abort
        /// </summary>
        xendABORT = 2
    }
    #endregion  // eXEnd

    #region eXState

    /// <summary>
    /// Specifies transaction state
    /// </summary>
    public enum eXState : uint
    {
        /// <summary>
        /// no transaction active
        /// </summary>
        xsINACTIVE = 0,

        /// <summary>
        /// transaction active
        /// </summary>
        xsACTIVE = 1
    }
    #endregion  // eXState

    #region eXILType

    /// <summary>
    /// Specifies transaction isolation level
    /// </summary>
    public enum eXILType : uint
    {
        /// <summary>
        /// Dirty reads, non-repeatable reads and phantom reads can occur.
        /// </summary>
        xilDIRTYREAD = 0,

        /// <summary>
        /// Dirty reads are prevented; non-repeatable reads and phantom reads can occur.
        /// </summary>
        xilREADCOMMITTED = 1,

        /// <summary>
        /// Dirty reads and non-repeatable reads are prevented; phantom reads can occur.
        /// </summary>
        xilREPEATABLEREAD = 2
    }
    #endregion  // eXILType

    #region DelayUpdErrOpType

    /// <summary>
    /// Specifies mapping used for error actions in DelayedUpdErrorHandlerEx
    /// </summary>
    public enum DelayUpdErrOpType : uint
    {
        /// <summary>
        /// No error
        /// </summary>
        delayupdNONE = 0,

        /// <summary>
        /// indicates dbiUpdateRec, dbiUndeleteRec, or dbiDeleteRec
        /// </summary>
        delayupdMODIFY = 1,

        /// <summary>
        /// indicates dbiInsertRecord
        /// </summary>
        delayupdINSERT = 2,

        /// <summary>
        /// indicates dbiDeleteRecord
        /// </summary>
        delayupdDELETE = 3
    }
    #endregion  // DelayUpdErrOpType

    #region  DBIDelayedUpdCmd
    /// <summary>
    /// Specifies delayed updates mode
    /// </summary>
    public enum DBIDelayedUpdCmd : uint
    {
        /// <summary>
        /// Commit all changes on dataset
        /// </summary>
        dbiDelayedUpdCommit = 0,

        /// <summary>
        /// Cancel all changes on dataset
        /// </summary>
        dbiDelayedUpdCancel = 1,

        /// <summary>
        /// Cancel changes on current record
        /// </summary>
        dbiDelayedUpdCancelCurrent = 2,

        /// <summary>
        /// Update the dataset
        /// </summary>
        dbiDelayedUpdPrepare = 3
    }
    #endregion // DBIDelayedUpdCmd

    #region CBType

    /// <summary>
    /// Kind of engine callback. Values 0 to 29 name callback slots, several of them reserved;
    /// cbNBROFCBS is the count of slots (30), not a callback, and must stay last if members are
    /// added.
    /// </summary>
    public enum CBType : uint
    {
        cbGENERAL = 0,
        cbRESERVED1 = 1,
        cbRESERVED2 = 2,
        cbINPUTREQ = 3,
        cbRESERVED4 = 4,
        cbRESERVED5 = 5,
        cbBATCHRESULT = 6,
        cbRESERVED7 = 7,
        cbRESTRUCTURE = 8,
        cbRESERVED9 = 9,
        cbRESERVED10 = 10,
        cbRESERVED11 = 11,
        cbRESERVED12 = 12,
        cbRESERVED13 = 13,
        cbRESERVED14 = 14,
        cbRESERVED15 = 15,
        cbRESERVED16 = 16,
        cbRESERVED17 = 17,
        cbTABLECHANGED = 18,
        cbRESERVED19 = 19,
        cbCANCELQRY = 20,
        cbSERVERCALL = 21,
        cbRESERVED22 = 22,
        cbGENPROGRESS = 23,
        cbDBASELOGIN = 24,
        cbDELAYEDUPD = 25,
        cbFIELDRECALC = 26,
        cbTRACE = 27,
        cbDBLOGIN = 28,
        cbDETACHNOTIFY = 29,
        cbNBROFCBS = 30
    }
    #endregion  // CBType
    #endregion

    #region Callbacks

    /// <summary>
    /// General engine callback. CbInfo points to engine memory whose layout depends on ecbType, so
    /// it must be read as the structure for that kind. The CBRType result tells the engine how to
    /// continue.
    /// </summary>
    public delegate CBRType pfDBICallBack(CBType ecbType, int iClientData, nint CbInfo);
    /// <summary>
    /// Record filter callback. pRecBuf points to the record buffer owned by the engine and valid
    /// only during the call. The short result decides whether the record passes the filter.
    /// </summary>
    public delegate short pfGENFilter(int ulClientData, nint pRecBuf, int iPhyRecNum);
    /// <summary>
    /// Data sources callback. pDsSources is passed by reference and is filled according to Req.
    /// </summary>
    public delegate ushort pfDataSourcesCallback(int lUserVal, DsInfoReq Req, ref DataSources pDsSources);
    #endregion
}
