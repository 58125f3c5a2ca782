/*
 * Stores a GUID as text in a string field of fixed size 38. AsGuid reads through the string value
 * and parses it with StringToGUID. Writing formats the Guid with GUIDToString and stores the
 * resulting string. The factory rejects any declared size other than 38, which matches the
 * constructor's Size and GetDefaultWidth.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
    public partial class TGuidField : TStringField
    {
        #region Nested Types
        
        [ComVisible(false), CLSCompliant(false)]
        public partial class GuidFieldFactory : TStringField.StringFieldFactory
        {
            public GuidFieldFactory() : base()
            {
                this.FInstanceTypeHandle = typeof(TGuidField).TypeHandle;
                this.FClassParent = TStringField.StringFieldFactory.nn;
            }
            
            public static GuidFieldFactory Instance;
            static GuidFieldFactory()
            {
                Instance = new TGuidField.GuidFieldFactory();
                RuntimeHelpers.RunClassConstructor(typeof (TGuidField).TypeHandle);
            }
            
            /// <summary>
            /// Any size except 38 raises a database error using the SInvalidFieldSize resource, so
            /// a GUID field can't be declared with another size.
            /// </summary>
            protected internal override void CheckTypeSize(int Value)
            {
                if (Value != 38)
                  Elrevia.Vcl.Db.Unit.DatabaseError(
                       Elrevia.Delphi.System.Unit.LoadResString(
                            typeof(Elrevia.Vcl.DBConsts.Unit),
                                 "Elrevia.Vcl.DBConsts:SInvalidFieldSize"),
                            null);
            }
            
            public override object CreateField(System.ComponentModel.Component AOwner)
            {
                 return new TGuidField(AOwner);
            }
        }
        #endregion
        
        /// <summary>
        /// Null or empty text is not passed to StringToGUID. A fixed all-zero literal is parsed
        /// instead, so an unset field reads as the zero Guid rather than failing.
        /// </summary>
        protected internal System.Guid GetAsGuid()
        {
            string text;
            
            text = ((TStringField)this).GetAsString();
            if (!String.IsNullOrEmpty(text))
              return Elrevia.Vcl.SysUtils.Unit.StringToGUID(text);
            else
              return Elrevia.Vcl.SysUtils.Unit.StringToGUID(
                                  "00000000-0000-0000-0000-000000000000")
            ;
        }
        
        /// <summary>
        /// Display width 38, the same as the stored size.
        /// </summary>
        protected internal override int GetDefaultWidth()
          {return 38;}
        
        /// <summary>
        /// Turns the Guid into text and stores it through the string setter, so a GUID write
        /// follows the same path as a string write.
        /// </summary>
        protected internal void SetAsGuid([In]System.Guid Value)
          {((TStringField)this).SetAsString(Elrevia.Vcl.SysUtils.Unit.GUIDToString(Value));}
        
        public TGuidField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            // Size is set before the data type is switched to ftGuid.
            Size = 38;
            SetDataType(TFieldType.ftGuid);
        }

        #region Property AsGuid Accessors
        /// <summary>
        /// Not shown in the property browser; reads go to GetAsGuid and writes go to SetAsGuid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Guid AsGuid
        {
            get
            { return GetAsGuid(); }
            [param: In]
            set
            { SetAsGuid(value); }
        }
        #endregion
        
        static TGuidField() { RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle); }
    }
}
