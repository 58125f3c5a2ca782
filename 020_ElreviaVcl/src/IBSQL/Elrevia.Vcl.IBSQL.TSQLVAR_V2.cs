/*
 * Same wrapper pattern as TSQLVAR_V1, but over the TXSQLVAR layout, which stores a precision and
 * has 0x44-character name buffers. Getters unmarshal the full record from VarAddress and return
 * one field. Numeric and pointer setters change only their own field, at its Marshal.OffsetOf
 * offset. VarAddress must first be set through SetSQLVAR to a valid record. Precision can be both
 * read and written, with a type-based fallback when the stored value is 0.
 */
namespace Elrevia.Vcl.IBSQL
{
    using Elrevia.Vcl.IB;
    using Elrevia.Vcl.IBHeader;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TSQLVAR_V2 : TSQLVAR
    {
        /// <summary>
        /// Record address shared by all accessors; zero until SetSQLVAR runs.
        /// </summary>
        internal IntPtr VarAddress;
        /// <summary>
        /// Each getter copies the whole TXSQLVAR, including its four 68-character names, just to
        /// return one field.
        /// </summary>
        protected internal override string GetAliasName() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).aliasname;
        protected internal override string GetOwnName() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).ownname;
        protected internal override string GetRelName() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).relname;
        protected internal override IntPtr GetSqlData() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).sqldata;
        protected internal override IntPtr GetSqlInd() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).sqlind;
        protected internal override short GetSqlLen() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).sqllen;
        protected internal override string GetSqlName() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).sqlname;
        protected internal override short GetSqlPrecision()
        {
            // A nonzero stored precision is returned as is. Only 0 falls through to the type
            // table, so precision 0 with type 496 reports 9.
            short sqlprecision = ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).sqlprecision;
            if (sqlprecision == 0)
            {
                // The low bit is cleared first: 501 becomes 500 and gives 4, and 581 becomes 580
                // (0x244) and gives 18. Codes outside the table leave 0.
                switch ((short) (base.SqlType & -2))
                {
                    case 500:
                        sqlprecision = 4;
                        break;

                    case 0x1f0:
                        sqlprecision = 9;
                        break;

                    case 0x244:
                        sqlprecision = 0x12;
                        break;

                    default:
                        sqlprecision = 0;
                        break;
                }
            }
            return sqlprecision;
        }

        protected internal override short GetSqlScale() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).sqlscale;
        protected internal override short GetSqlSubtype() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).sqlsubtype;
        protected internal override short GetSqlType() => ((TXSQLVAR) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR))).sqltype;
        protected internal override IntPtr GetSQLVAR() => this.VarAddress;
        /// <summary>
        /// Passes the length field's name; SetCharValue writes the text immediately after that
        /// short.
        /// </summary>
        protected internal override void SetAliasName([In] string Value)
        {
            this.SetCharValue("aliasname_length", Value);
        }

        protected internal override void SetOwnName([In] string Value)
        {
            this.SetCharValue("ownname_length", Value);
        }

        protected internal override void SetRelName([In] string Value)
        {
            this.SetCharValue("relname_length", Value);
        }

        protected internal override void SetSqlName([In] string Value)
        {
            this.SetCharValue("sqlname_length", Value);
        }

        /// <summary>
        /// Overwrites the pointer without freeing or copying what it pointed to; resizing goes
        /// through SetDataSize instead.
        /// </summary>
        protected internal override void SetSqlData([In] IntPtr Value)
        {
            Marshal.WriteIntPtr(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqldata"), Value);
        }

        protected internal override void SetSqlInd([In] IntPtr Value)
        {
            Marshal.WriteIntPtr(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqlind"), Value);
        }

        /// <summary>
        /// Updates only the stored length; the data buffer's size is changed separately by
        /// SetDataSize.
        /// </summary>
        protected internal override void SetSqlLen([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqllen"), Value);
        }

        /// <summary>
        /// Writing 0 brings back the type-derived precision in GetSqlPrecision; any other value is
        /// returned as stored.
        /// </summary>
        protected internal override void SetSqlPrecision([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqlprecision"), Value);
        }

        protected internal override void SetSqlScale([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqlscale"), Value);
        }

        protected internal override void SetSqlSubtype([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqlsubtype"), Value);
        }

        protected internal override void SetSqlType([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqltype"), Value);
        }

        /// <summary>
        /// Just swaps the address; later calls act on the new record.
        /// </summary>
        protected internal override void SetSQLVAR([In] IntPtr Value)
        {
            this.VarAddress = Value;
        }

        /// <summary>
        /// Writes the byte count of BytesOf(Value) as a short at the length field, then the bytes
        /// themselves at offset + 2. With 7 bytes, 7 is stored and the seven bytes follow, with no
        /// terminator.
        /// </summary>
        protected internal void SetCharValue(string Length_name, string Value)
        {
            int offset = (int) Marshal.OffsetOf(typeof(TXSQLVAR), Length_name);
            Marshal.WriteInt16(this.VarAddress, offset, Elrevia.Delphi.System.Unit.BytesOf(Value) == null ? ((short) 0) : ((short) Elrevia.Delphi.System.Unit.BytesOf(Value).Length));
            byte[] buffer = Elrevia.Delphi.System.Unit.BytesOf(Value);
            // +2 skips the length short, so this depends on TXSQLVAR keeping each name buffer
            // right after its length.
            IntPtr destination = (this.VarAddress + offset) + 2;
            byte[] bytes = Elrevia.Delphi.System.Unit.BytesOf(Value);
            Marshal.Copy(buffer, 0, destination, bytes == null ? 0 : bytes.Length);
        }

        /// <summary>
        /// IBAlloc is called with the current sqldata, and the
        /// pointer it returns replaces sqldata.
        /// </summary>
        public override void SetDataSize(int oldsize, int newsize)
        {
            // SetSqlLen is not called here, so sqllen keeps its old value after a resize.
            IntPtr ptr = this.GetSqlData();
            Elrevia.Vcl.IB.Unit.IBAlloc(ref ptr, oldsize, newsize);
            Marshal.WriteIntPtr(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqldata"), ptr);
        }

        public override void SetIndSize(int oldsize, int newsize)
        {
            // Indicator counterpart of SetDataSize: reads sqlind, lets IBAlloc adjust it through
            // the ref argument and stores the result back in sqlind.
            IntPtr ptr = this.GetSqlInd();
            Elrevia.Vcl.IB.Unit.IBAlloc(ref ptr, oldsize, newsize);
            Marshal.WriteIntPtr(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR), "sqlind"), ptr);
        }

        /// <summary>
        /// Forces Unit's class constructor to run before this type is first used.
        /// </summary>
        static TSQLVAR_V2()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
