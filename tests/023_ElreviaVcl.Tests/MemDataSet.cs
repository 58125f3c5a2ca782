/*
 * Supplies the record handling TDataSet needs, with every record held in memory. Each record
 * buffer is a one-byte unmanaged block used only as a key into `records`, where the field values
 * live as byte arrays. A post copies the active buffer's values into `rows`. `cursor` walks
 * `rows`, with -1 meaning before the first row and `rows.Count` meaning after the last.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Db;

namespace Elrevia.Vcl.Db.Tests
{
    /// <summary>
    /// Test helper: the least a concrete data set supplies, with its records in memory. A record
    /// buffer is a key into a table of field bytes; fields are the persistent ones the test makes.
    /// </summary>
    public class MemDataSet : TDataSet
    {
        /// <summary>
        /// Values maps each field to its raw bytes. A missing entry or a null array means the field
        /// is null.
        /// </summary>
        class Record
        {
            public Dictionary<TField, byte[]> Values = new Dictionary<TField, byte[]>();
            public TBookmarkFlag Flag;
        }

        /// <summary>
        /// Posted rows in post order. InternalPost only ever adds to this list.
        /// </summary>
        readonly List<Dictionary<TField, byte[]>> rows = new List<Dictionary<TField, byte[]>>();
        readonly Dictionary<nint, Record> records = new Dictionary<nint, Record>();
        /// <summary>
        /// Starts at -1, before the first row, so the first gmNext fetch lands on row 0.
        /// </summary>
        int cursor = -1;
        bool open;

        public MemDataSet() : base(null) { }

        protected override void InternalOpen()
        {
            // Without attached fields, fields are built from FieldDefs. Otherwise the definitions
            // are rebuilt from the attached fields.
            if (DefaultFields) CreateFields();
            else InternalInitFieldDefs();
            BindFields(true);
            cursor = -1;
            open = true;
        }
        protected override void InternalClose()
        {
            BindFields(false);
            // Only default fields are destroyed, so fields attached by a test survive a close and
            // reopen.
            if (DefaultFields) DestroyFields();
            open = false;
        }
        protected override bool IsCursorOpen() => open;
        /// <summary>A definition for each data field the test made; without fields, the test's own definitions stay.</summary>
        protected override void InternalInitFieldDefs()
        {
            // Returning early keeps definitions a test added when no fields are attached.
            if (Fields.Count == 0) return;
            FieldDefs.Clear();
            for (int i = 0; i < Fields.Count; i++)
                if (Fields[i].FieldKind == TFieldKind.fkData)
                    FieldDefs.Add(Fields[i].FieldName, Fields[i].DataType, Fields[i].Size, false);
        }

        protected override nint AllocRecordBuffer()
        {
            // One byte is enough because the address is only ever a dictionary key. No field data
            // is written there.
            nint buffer = Marshal.AllocHGlobal(1);
            records[buffer] = new Record();
            return buffer;
        }

        protected override void FreeRecordBuffer(ref nint Buffer)
        {
            // The entry is removed before the block is freed, so a later allocation at the same
            // address starts with a new Record.
            records.Remove(Buffer);
            Marshal.FreeHGlobal(Buffer);
            Buffer = IntPtr.Zero;
        }

        protected override TGetResult GetRecord(IntPtr Buffer, TGetMode GetMode, bool DoCheck)
        {
            // gmNext moves one row forward, gmPrior one row back, and any other mode stays put.
            // For example, cursor -1 with one row gives next = 0 and grOK.
            int next = GetMode == TGetMode.gmNext ? cursor + 1 : GetMode == TGetMode.gmPrior ? cursor - 1 : cursor;
            // Out-of-range moves clamp the cursor to -1 or rows.Count and report BOF or EOF.
            if (next < 0) { cursor = -1; return TGetResult.grBOF; }
            if (next >= rows.Count) { cursor = rows.Count; return TGetResult.grEOF; }
            cursor = next;
            Record record = records[Buffer];
            // The row is copied, so changes in the buffer do not reach the stored row.
            record.Values = new Dictionary<TField, byte[]>(rows[cursor]);
            record.Flag = TBookmarkFlag.bfCurrent;
            // Calculated fields are recomputed on every fetch.
            GetCalcFields(Buffer);
            return TGetResult.grOK;
        }

        /// <summary>
        /// Clearing the values makes every field of a new record read as null.
        /// </summary>
        protected override void InternalInitRecord(nint Buffer) => records[Buffer].Values.Clear();
        protected override TBookmarkFlag GetBookmarkFlag(nint Buffer) => records[Buffer].Flag;
        protected override void SetBookmarkFlag(nint Buffer, TBookmarkFlag Value) => records[Buffer].Flag = Value;
        protected override void InternalFirst() => cursor = -1;

        protected override void InternalPost()
        {
            base.InternalPost();
            rows.Add(new Dictionary<TField, byte[]>(records[ActiveBuffer()].Values));
        }


        /// <summary>
        /// In the dsCalcFields state, field reads and writes go to the calc buffer, so OnCalcFields
        /// fills the record being fetched.
        /// </summary>
        nint CurrentBuffer() => State == TDataSetState.dsCalcFields ? CalcBuffer : ActiveBuffer();

        public override bool GetFieldData(TField Field, nint Buffer)
        {
            // Returning false reports a null. A zero Buffer asks only whether a value exists.
            if (!records[CurrentBuffer()].Values.TryGetValue(Field, out byte[] bytes) || bytes == null) return false;
            if (Buffer != IntPtr.Zero) Marshal.Copy(bytes, 0, Buffer, bytes.Length);
            return true;
        }

        protected override void SetFieldData(TField Field, nint Buffer)
        {
            // Validation and change events are skipped while fields are being calculated.
            if (State != TDataSetState.dsCalcFields) Field.Validate(Buffer);
            byte[] bytes = null;
            // A zero Buffer stores null, which is how Clear empties a field. Otherwise DataSize
            // bytes are copied.
            if (Buffer != IntPtr.Zero)
            {
                bytes = new byte[Field.DataSize];
                Marshal.Copy(Buffer, bytes, 0, bytes.Length);
            }
            records[CurrentBuffer()].Values[Field] = bytes;
            if (State != TDataSetState.dsCalcFields) DataEvent(TDataEvent.deFieldChange, Field);
        }
    }
}
