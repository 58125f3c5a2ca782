/*
 * Defines a reference field whose value moves as a byte array, plus the factory that creates it.
 * The variant accessors accept and return only byte[], and any other variant type raises a
 * database error. The storage size is the declared Size plus 2 bytes. Assigning from a dataset
 * copies that dataset's first field instead of the dataset itself.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
    public partial class TReferenceField : TDataSetField
    {
        #region Nested Types
        
        [ComVisible(false), CLSCompliant(false)]
        public partial class ReferenceFieldFactory : TDataSetField.DataSetFieldMetaclass
        {
            public ReferenceFieldFactory() : base()
            {
                this.FInstanceTypeHandle = typeof(TReferenceField).TypeHandle;
                this.FClassParent = TDataSetField.DataSetFieldMetaclass.nt;
            }
            
            public static ReferenceFieldFactory Instance;
            static ReferenceFieldFactory()
            {
                Instance = new TReferenceField.ReferenceFieldFactory();
                RuntimeHelpers.RunClassConstructor(typeof (TReferenceField).TypeHandle);
            }
            
            public override object CreateField(System.ComponentModel.Component AOwner)
            {
                 return new TReferenceField(AOwner);
            }
        }
        #endregion
        
        /// <summary>
        /// Always returns the result of GetAsByteArray; this method has no separate Variant Null
        /// branch.
        /// </summary>
        [return: Elrevia.Vcl.Variants.Variant]
        protected internal override object GetAsVariant()
        {
            object result;
            
            result = (object)GetAsByteArray();
            return result;
        }
        
        /// <summary>
        /// Example: Size 8 gives a data size of 10.
        /// </summary>
        protected internal override int GetDataSize()
          {return FSize + 2;}
        
        /// <summary>
        /// Only a byte[] is stored. Anything else raises SInvalidVarByteArray, formatted with this
        /// field's DisplayName.
        /// </summary>
        protected internal override void SetVarValue([In][Elrevia.Vcl.Variants.Variant]object Value)
        {
            string message;
            object[] args;
            
            if (Value is byte[])
              SetAsByteArray((byte[])Value);
            else
            {
                message = Elrevia.Delphi.System.Unit.LoadResString(
                     typeof(Elrevia.Vcl.DBConsts.Unit),
                          "Elrevia.Vcl.DBConsts:SInvalidVarByteArray");
                args = new object[1] {DisplayName};
                Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(message, args, null);
            }
        }

        public TReferenceField(System.ComponentModel.Component AOwner) : base(AOwner)
          {SetDataType(TFieldType.ftReference);}
        
        /// <summary>
        /// For a TDataSet source, Fields[0] of that dataset is passed to the base Assign. Every
        /// other source goes to the base unchanged.
        /// </summary>
        public override void Assign(MarshalByRefObject Source)
        {
            if ((Source) as TDataSet != null)
              base.Assign((Source as TDataSet).Fields[0]);
            else
              base.Assign(Source);
        }

        #region Property ReferenceTableName Accessors
        [System.ComponentModel.Browsable(true)]
        public string ReferenceTableName
        {
            get
            { return FReferenceTableName; }
            set
            { FReferenceTableName = value; }
        }
        #endregion

        #region Property Size Accessors
        /// <summary>
        /// Shown in the property browser with a default of 0; it forwards to base.Size, which
        /// GetDataSize reads through FSize.
        /// </summary>
        [System.ComponentModel.DefaultValue(0),
         System.ComponentModel.Browsable(true)]
        new public int Size
        {
            get
            { return base.Size; }
            set
            { base.Size = value; }
        }
        #endregion
        
        static TReferenceField() { RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle); }
    }
}
