/*
 * Stores an SQL timestamp structure in the record buffer and converts it to date-time, float,
 * string, variant and text. Reads go through TryGetTimeStamp, which marshals the structure out of
 * a temporary unmanaged buffer sized by Marshal.SizeOf. SetAsSQLTimeStamp does the reverse.
 * Date-time, float, string and variant writes all end in SetAsSQLTimeStamp, or in Clear for a zero
 * date-time or an empty string. A null field reads as an empty timestamp, 0, an empty string or a
 * Variant Null, depending on the accessor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
    public partial class TSQLTimeStampField : TField
    {
        #region Nested Types
        
        [ComVisible(false), CLSCompliant(false)]
        public partial class SQLTimeStampFieldFactory : TField.FieldClass
        {
            public SQLTimeStampFieldFactory() : base()
            {
                this.FInstanceTypeHandle = typeof(TSQLTimeStampField).TypeHandle;
                this.FClassParent = TField.FieldClass.Instance;
            }
            
            public static SQLTimeStampFieldFactory Instance;
            static SQLTimeStampFieldFactory()
            {
                Instance = new TSQLTimeStampField.SQLTimeStampFieldFactory();
                RuntimeHelpers.RunClassConstructor(typeof (TSQLTimeStampField).TypeHandle);
            }
            
            public override object CreateField(System.ComponentModel.Component AOwner)
            {
                 return new TSQLTimeStampField(AOwner);
            }
        }
        #endregion
        
        /// <summary>
        /// GetData is called with false here, unlike the integer field. If it reports no data,
        /// Value is not touched. The buffer is freed in finally.
        /// </summary>
        internal bool TryGetTimeStamp(ref Elrevia.Vcl.SqlTimSt.TSQLTimeStamp Value)
        {
            bool result;
            IntPtr buffer;
            
            buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)));
            try
            {
                result = GetData(buffer, false);
                if (result)
                  Value = (Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)Marshal.PtrToStructure(
                      buffer,
                                   typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp))
                ;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return result;
        }
        
        /// <summary>
        /// Sets the display format; PropertyChanged runs only when the text
        /// actually differs, which avoids needless redraws.
        /// </summary>
        internal void SetDisplayFormat([In]string Value)
        {
            // String.Compare treats null as lower than any string, so changing from null to ""
            // still counts as a change and triggers PropertyChanged.
            if (String.Compare(FDisplayFormat, Value) != 0)
            {
                FDisplayFormat = Value;
                PropertyChanged(false);
            }
        }
        
        /// <summary>
        /// Copies exactly Marshal.SizeOf(TSQLTimeStamp) bytes, one at a time, from Source to Dest.
        /// Example: a size of 16 copies offsets 0 to 15.
        /// </summary>
        protected internal override void CopyData(IntPtr Source, IntPtr Dest)
        {
            int first;
            int last;
            int index;
            
            first = 0;
            last = Marshal.SizeOf(typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)) - 1;
            index = first;
            if (last >= index)
            {
                // The end bound becomes exclusive, so the do-while loop ends after the last byte.
                last++;
                do
                {
                    Marshal.WriteByte(
                         Dest,
                              index,
                                   Marshal.ReadByte(Source, index))
                    ;
                    index++;
                }
                while (index != last);
            }
        }
        
        /// <summary>
        /// A null field gives TSQLTimeStamp.Empty() rather than a default-initialised struct.
        /// </summary>
        protected internal override Elrevia.Vcl.SqlTimSt.TSQLTimeStamp GetAsSqlTimeStamp()
        {
            Elrevia.Vcl.SqlTimSt.TSQLTimeStamp timeStamp = default(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp);
            
            if (!TryGetTimeStamp(ref timeStamp))
              timeStamp = Elrevia.Vcl.SqlTimSt.TSQLTimeStamp.Empty();
            return timeStamp;
        }
        
        /// <summary>
        /// A null field gives date-time 0; otherwise the timestamp is converted by its explicit
        /// TDateTime conversion.
        /// </summary>
        protected internal override Elrevia.Delphi.System.TDateTime GetAsDateTime()
        {
            Elrevia.Vcl.SqlTimSt.TSQLTimeStamp timeStamp = default(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp);
            
            if (!TryGetTimeStamp(ref timeStamp))
              return (Elrevia.Delphi.System.TDateTime)0;
            else
              return (Elrevia.Delphi.System.TDateTime)timeStamp;
        }
        
        /// <summary>
        /// Goes through GetAsDateTime, so a null field reads as 0.0.
        /// </summary>
        protected internal override double GetAsFloat()
          {return (double)GetAsDateTime();}
        
        /// <summary>
        /// Passes DisplayText false, so DisplayFormat is ignored and AsString always uses the
        /// default timestamp formatting.
        /// </summary>
        protected internal override string GetAsString()
        {
            string text = null;
            
            GetText(ref text, false);
            return text;
        }
        
        [return: Elrevia.Vcl.Variants.Variant]
        protected internal override object GetAsVariant()
        {
            Elrevia.Vcl.SqlTimSt.TSQLTimeStamp timeStamp = default(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp);
            
            if (TryGetTimeStamp(ref timeStamp))
              return Elrevia.Vcl.SqlTimSt.Unit.VarSQLTimeStampCreate(timeStamp);
            else
              return Elrevia.Vcl.Variants.Unit.Null();
        }
        
        protected internal override int GetDataSize()
          {return Marshal.SizeOf(typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp));}
        
        /// <summary>
        /// Twice the data size plus 2. Example: a DataSize of 16 gives a width of 34.
        /// </summary>
        protected internal override int GetDefaultWidth()
          {return (DataSize << 1) + 2;}
        
        /// <summary>
        /// A custom format is used only for display text with a non-empty DisplayFormat. Edit text
        /// always formats with "". A null field gives an empty string.
        /// </summary>
        protected internal override void GetText(ref string Text, bool DisplayText)
        {
            string format;
            Elrevia.Vcl.SqlTimSt.TSQLTimeStamp timeStamp = default(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp);
            
            if (TryGetTimeStamp(ref timeStamp))
            {
                if (DisplayText && !String.IsNullOrEmpty(FDisplayFormat))
                  format = FDisplayFormat;
                else
                  format = "";
                Text = timeStamp.ToString(format);
            }
            else
              Text = "";
        }
        
        protected internal override void SetAsSQLTimeStamp([In]Elrevia.Vcl.SqlTimSt.TSQLTimeStamp Value)
        {
            IntPtr buffer;
            
            buffer = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)));
            try
            {
                // fDeleteOld is false because the buffer was just allocated and holds no earlier
                // structure.
                Marshal.StructureToPtr((object)Value, buffer, false);
                SetData(buffer, false);
            }
            finally
            {
                // DestroyStructure releases anything the structure marshaling allocated inside the
                // buffer. It must run before FreeHGlobal frees the buffer itself.
                Marshal.DestroyStructure(
                     buffer,
                          typeof(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp))
                ;
                Marshal.FreeHGlobal(buffer);
            }
        }
        
        protected internal override void SetAsDateTime(Elrevia.Delphi.System.TDateTime Value)
        {
            // A zero date-time counts as "no value" and clears the field, so SetAsFloat(0) clears
            // it as well.
            if (Value == (Elrevia.Delphi.System.TDateTime)0)
              Clear();
            else
              SetAsSQLTimeStamp((Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)Value);
        }
        
        protected internal override void SetAsFloat(double Value)
          {SetAsDateTime((Elrevia.Delphi.System.TDateTime)Value);}
        
        /// <summary>
        /// An empty string clears the field. Any other text is parsed by TSQLTimeStamp.Parse, and
        /// its exceptions are not caught here.
        /// </summary>
        protected internal override void SetAsString([In]string Value)
        {
            if (String.IsNullOrEmpty(Value))
              Clear();
            else
              SetAsSQLTimeStamp(Elrevia.Vcl.SqlTimSt.TSQLTimeStamp.Parse(Value))
            ;
        }
        
        protected internal override void SetVarValue([In][Elrevia.Vcl.Variants.Variant]object Value)
        {
            // An unassigned (clear) variant raises SUnassignedVar before the explicit conversion
            // to TSQLTimeStamp is tried.
            if (Elrevia.Vcl.Variants.Unit.VarIsClear(Value))
              Elrevia.Vcl.Db.Unit.DatabaseError(
                   Elrevia.Delphi.System.Unit.LoadResString(
                        typeof(Elrevia.Vcl.DBConsts.Unit),
                             "Elrevia.Vcl.DBConsts:SUnassignedVar"),
                        null);
            SetAsSQLTimeStamp((Elrevia.Vcl.SqlTimSt.TSQLTimeStamp)Value);
        }
        
        public TSQLTimeStampField(System.ComponentModel.Component AOwner) : base(AOwner)
          {SetDataType(TFieldType.ftTimeStamp);}

        #region Property Value Accessors
        [System.ComponentModel.Browsable(false)]
        new public Elrevia.Vcl.SqlTimSt.TSQLTimeStamp Value
        {
            get
            { return GetAsSqlTimeStamp(); }
            [param: In]
            set
            { SetAsSQLTimeStamp(value); }
        }
        #endregion

        #region Property DisplayFormat Accessors
        /// <summary>
        /// Writes go through SetDisplayFormat, so PropertyChanged runs only when the format text
        /// changes.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        new public string DisplayFormat
        {
            get
            { return FDisplayFormat; }
            [param: In]
            set
            { SetDisplayFormat(value); }
        }
        #endregion

        #region Property EditMask Accessors
        /// <summary>
        /// Carries the TEditMask attribute on the property and on both accessors; values pass
        /// straight through to base.EditMask.
        /// </summary>
        [Elrevia.Vcl.MaskUtils.TEditMask]
        [System.ComponentModel.Browsable(true)]
        new public string EditMask
        {
            [return: Elrevia.Vcl.MaskUtils.TEditMask]
            get
            { return base.EditMask; }
            [param: In]
            [param: Elrevia.Vcl.MaskUtils.TEditMask]
            set
            { base.EditMask = value; }
        }
        #endregion
        
        static TSQLTimeStampField() { RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle); }
    }
}
