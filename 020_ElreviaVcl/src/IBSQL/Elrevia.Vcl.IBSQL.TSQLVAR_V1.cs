/*
 * Exposes an unmanaged TXSQLVAR_V1 record at VarAddress through the TSQLVAR accessor overrides.
 * Field getters copy the whole record with Marshal.PtrToStructure and return one member, so each
 * call sees current native memory. Setters write a single field in place at the offset
 * Marshal.OffsetOf gives. SetSQLVAR has to point VarAddress at a valid record before anything else
 * is called. The layout has no precision field, so precision comes from the type code and cannot
 * be set.
 */
namespace Elrevia.Vcl.IBSQL
{
    using Elrevia.Vcl.IB;
    using Elrevia.Vcl.IBHeader;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public class TSQLVAR_V1 : TSQLVAR
    {
        /// <summary>
        /// Zero until SetSQLVAR assigns it; every field offset used below is added to this address.
        /// </summary>
        internal IntPtr VarAddress;
        /// <summary>
        /// Each read unmarshals the full record for one field, so reading several fields costs one
        /// full copy per call.
        /// </summary>
        protected internal override string GetAliasName() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).aliasname;
        protected internal override string GetOwnName() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).ownname;
        protected internal override string GetRelName() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).relname;
        protected internal override IntPtr GetSqlData() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).sqldata;
        protected internal override IntPtr GetSqlInd() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).sqlind;
        protected internal override short GetSqlLen() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).sqllen;
        protected internal override string GetSqlName() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).sqlname;
        /// <summary>
        /// Nothing is read from native memory here; the result depends only on SqlType.
        /// </summary>
        protected internal override short GetSqlPrecision()
        {
            // & -2 clears the lowest bit, so an odd code lands on the even case: 501 becomes 500
            // and gives 4, 497 becomes 496 (0x1f0) and gives 9, and 581 becomes 580 (0x244) and
            // gives 18. Any other code gives 0.
            switch ((short) (base.SqlType & -2))
            {
                case 500:
                    return 4;

                case 0x1f0:
                    return 9;

                case 0x244:
                    return 0x12;
            }
            return 0;
        }

        protected internal override short GetSqlScale() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).sqlscale;
        protected internal override short GetSqlSubtype() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).sqlsubtype;
        protected internal override short GetSqlType() => ((TXSQLVAR_V1) Marshal.PtrToStructure(this.VarAddress, typeof(TXSQLVAR_V1))).sqltype;
        protected internal override IntPtr GetSQLVAR() => this.VarAddress;
        /// <summary>
        /// Name setters pass SetCharValue the length field's name, not the string field's; the text
        /// is written just after that short.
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
        /// Replaces the pointer only; the buffer it pointed to is left as is, while SetDataSize
        /// resizes through IBAlloc.
        /// </summary>
        protected internal override void SetSqlData([In] IntPtr Value)
        {
            Marshal.WriteIntPtr(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), "sqldata"), Value);
        }

        protected internal override void SetSqlInd([In] IntPtr Value)
        {
            Marshal.WriteIntPtr(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), "sqlind"), Value);
        }

        protected internal override void SetSqlLen([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), "sqllen"), Value);
        }

        /// <summary>
        /// TXSQLVAR_V1 has no sqlprecision field, so nothing is written; IBError is called with
        /// ibxeNotSupported and an empty argument array instead.
        /// </summary>
        protected internal override void SetSqlPrecision([In] short Value)
        {
            object[] args = new object[0];
            Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeNotSupported, args);
        }

        protected internal override void SetSqlScale([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), "sqlscale"), Value);
        }

        protected internal override void SetSqlSubtype([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), "sqlsubtype"), Value);
        }

        protected internal override void SetSqlType([In] short Value)
        {
            Marshal.WriteInt16(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), "sqltype"), Value);
        }

        /// <summary>
        /// Only repoints the wrapper at another record; neither record's memory is copied or freed
        /// here.
        /// </summary>
        protected internal override void SetSQLVAR([In] IntPtr Value)
        {
            this.VarAddress = Value;
        }

        /// <summary>
        /// Finds the offset of the given length field, stores the length of BytesOf(Value) there as
        /// a short, then copies the same bytes to offset + 2. If BytesOf returns 5 bytes, the short
        /// becomes 5 and those 5 bytes follow it, with no terminator appended.
        /// </summary>
        protected internal void SetCharValue(string Length_name, string Value)
        {
            int offset = (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), Length_name);
            Marshal.WriteInt16(this.VarAddress, offset, Elrevia.Delphi.System.Unit.BytesOf(Value) == null ? ((short) 0) : ((short) Elrevia.Delphi.System.Unit.BytesOf(Value).Length));
            byte[] buffer = Elrevia.Delphi.System.Unit.BytesOf(Value);
            // +2 steps over the 2-byte length short, relying on each name buffer sitting directly
            // after its length in TXSQLVAR_V1.
            IntPtr destination = (this.VarAddress + offset) + 2;
            byte[] bytes = Elrevia.Delphi.System.Unit.BytesOf(Value);
            Marshal.Copy(buffer, 0, destination, bytes == null ? 0 : bytes.Length);
        }

        /// <summary>
        /// Resizes the buffer through IBAlloc starting from the pointer already in sqldata, then
        /// stores the resulting pointer in sqldata.
        /// </summary>
        public override void SetDataSize(int oldsize, int newsize)
        {
            IntPtr ptr = this.GetSqlData();
            // ptr goes by ref, so whatever address IBAlloc leaves in it is the one written back on
            // the next line.
            Elrevia.Vcl.IB.Unit.IBAlloc(ref ptr, oldsize, newsize);
            Marshal.WriteIntPtr(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), "sqldata"), ptr);
        }

        /// <summary>
        /// Same as SetDataSize, but the buffer pointer is read from and stored in sqlind.
        /// </summary>
        public override void SetIndSize(int oldsize, int newsize)
        {
            // Reads sqlind, not sqldata, so the indicator buffer is resized independently of the
            // data buffer.
            IntPtr ptr = this.GetSqlInd();
            Elrevia.Vcl.IB.Unit.IBAlloc(ref ptr, oldsize, newsize);
            Marshal.WriteIntPtr(this.VarAddress + (int) Marshal.OffsetOf(typeof(TXSQLVAR_V1), "sqlind"), ptr);
        }

        static TSQLVAR_V1()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }
    }
}
