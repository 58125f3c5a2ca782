/*
 * Declares the fields that the other parts of the data set read and write directly. These are the
 * state enum and its saved copy, the native record buffers and their counters, the active, current
 * and filled positions, many flags, owned field and definition lists, the head of the data-link
 * chain, and every event handler. Several fields can also be reached through a second property, so
 * a write through either name changes the same field. Concrete data sets supply the five abstract
 * cursor members declared at the end.
 */
using System;
using Elrevia.Vcl.Contnrs;

namespace Elrevia.Vcl.Db
{
    /// <summary>
    /// The data set's state: record buffers and their window, flags, owned lists and handlers, and
    /// the cursor operations that each concrete data set supplies.
    /// </summary>
    public abstract partial class TDataSet
    {
        protected internal bool Disposed_;
        internal TDataSetState stateValue;
        internal TDataSetState savedState;
        internal nint[] buffers;
        internal int bufferCount;
        /// <summary>How many buffers hold records (the window's record count).</summary>
        internal int filledBuffers;
        internal int activeRecord;
        internal int currentRecord;
        internal nint calcBuffer;
        internal int calcFieldsSize;
        internal int blobFieldCount;
        internal int bookmarkSize;
        internal int blockReadSize;
        internal int fieldNoOffset;
        internal int disableControlsCount;
        internal bool bofFlag;
        internal bool eofFlag;
        internal bool modifiedFlag;
        internal bool foundFlag;
        internal bool cursorOpenFlag;
        internal bool defaultFieldsFlag;
        internal bool autoCalcFieldsFlag;
        internal bool hasInternalCalcFields;
        internal bool sparseArraysFlag;
        internal bool objectViewFlag;
        internal bool filteredFlag;
        internal bool activateOnLoad;
        internal bool uniDirectional;
        /// <summary>
        /// Starts as an empty string, so an unset filter reads as empty text rather than null.
        /// </summary>
        internal string filterText = "";
        internal TFilterOptions filterOptionsValue;
        internal TDataEvent pendingLayoutEvent;
        internal object reservedValue;
        internal TFields fields;
        internal TFields aggFields;
        internal TFieldDefs fieldDefs;
        internal TFieldDefList fieldDefList;
        internal TFieldList fieldList;
        internal TObjectList dataSources;
        /// <summary>
        /// Head of the chain of active links; each TDataLink reaches the next one through its
        /// nextLink.
        /// </summary>
        internal TDataLink firstDataLink;
        internal TCheckConstraints constraintList;
        internal TObjectList nestedDataSetList;
        internal DataSetClass nestedDataSetClassRef;
        internal TDataSetField dataSetFieldLink;
        internal TDataSetDesigner designer;

        internal TDataSetNotifyEvent beforeOpenHandler, afterOpenHandler, beforeCloseHandler, afterCloseHandler,
            beforeInsertHandler, afterInsertHandler, beforeEditHandler, afterEditHandler, beforePostHandler, afterPostHandler,
            beforeCancelHandler, afterCancelHandler, beforeDeleteHandler, afterDeleteHandler, beforeRefreshHandler,
            afterRefreshHandler, beforeScrollHandler, afterScrollHandler, newRecordHandler, calcFieldsHandler;
        internal TDataSetErrorEvent deleteErrorHandler, editErrorHandler, postErrorHandler;
        internal TFilterRecordEvent filterRecordHandler;

        // The same state under the names its other users give it.
        internal int fs { get => activeRecord; set => activeRecord = value; }
        /// <summary>
        /// fr, like fs above it, both reads and writes its field, so fr = 3 sets filledBuffers to
        /// 3.
        /// </summary>
        internal int fr { get => filledBuffers; set => filledBuffers = value; }
        /// <summary>
        /// fj and FFields both return the same fields list and cannot replace it; FAggFields does
        /// the same for the aggregate list.
        /// </summary>
        internal TFields fj => fields;
        internal TFields FFields => fields;
        internal TFields FAggFields => aggFields;
        /// <summary>
        /// fy can both read and replace the designer, while FDesigner only reads it.
        /// </summary>
        internal TDataSetDesigner fy { get => designer; set => designer = value; }
        internal TDataSetDesigner FDesigner => designer;

        /// <summary>
        /// Each concrete data set implements these five: GetRecord takes a raw buffer pointer, a
        /// move mode and a check flag and returns a TGetResult; the others open, close and query
        /// the cursor and build the field definitions.
        /// </summary>
        protected internal abstract TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck);
        protected internal abstract void InternalOpen();
        protected internal abstract void InternalClose();
        protected internal abstract bool IsCursorOpen();
        protected internal abstract void InternalInitFieldDefs();

        public partial class DataSetClass
        {
            /// <summary>
            /// Static, so one DefaultInstance is shared by every data set; it is null until
            /// something assigns it.
            /// </summary>
            public static DataSetClass DefaultInstance;
        }
    }
}
