/*
 * Defines a field whose value is a group of child fields, plus the factory that creates it. The
 * child list's OnChange handler clears a cached count of nested fields. GetSize rebuilds that
 * count on the next call by walking every child, and it walks into child fields that are
 * themselves of type ftADT. The static constructors of the factory and the field make sure the
 * field class and the Db unit are set up before the singleton factory is used.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
    public partial class TADTField : TObjectField
    {
        #region Nested Types
        
        [ComVisible(false), CLSCompliant(false)]
        public partial class ADTFieldFactory : TObjectField.ObjectFieldFactory
        {
            public ADTFieldFactory() : base()
            {
                this.FInstanceTypeHandle = typeof(TADTField).TypeHandle;
                this.FClassParent = TObjectField.ObjectFieldFactory.nj;
            }
            
            public static ADTFieldFactory Instance;
            /// <summary>
            /// Builds the shared Instance once, then forces TADTField's static constructor to run,
            /// which in turn runs the Db unit's constructor.
            /// </summary>
            static ADTFieldFactory()
            {
                Instance = new TADTField.ADTFieldFactory();
                RuntimeHelpers.RunClassConstructor(typeof (TADTField).TypeHandle);
            }
            
            public override object CreateField(System.ComponentModel.Component AOwner)
            {
                 return new TADTField(AOwner);
            }
        }
        #endregion
        
        /// <summary>
        /// A count of 0 means "not computed", so the next GetSize call counts the fields again.
        /// </summary>
        internal void FieldsChanged(object Sender)
          {FFieldCount = 0;}
        
        /// <summary>
        /// Adds the direct child count, then recurses into each ftADT child. Example: three
        /// children, one of them an ADT with two children, gives 3 + 2 = 5.
        /// </summary>
        private static void CountFields(TFields Fields, ref int Count)
        {
            int first;
            int index;
            int last;
            
            Count = Count + Fields.Count;
            first = 0;
            last = Fields.Count - 1;
            index = first;
            if (last >= index)
            {
                // The end bound becomes exclusive, so the do-while loop stops after the last
                // index; an empty list skips the loop.
                last++;
                do
                {
                    if (Fields[index].DataType == TFieldType.ftADT)
                      CountFields(((TADTField)Fields[index]).Fields, ref Count);
                    index++;
                }
                while (index != last);
            }
        }
        
        protected internal override int GetSize()
        {
            // Counting happens lazily. A field with no children stays at 0, so it is counted again
            // on every call.
            if (FFieldCount == 0)
              CountFields(FFields, ref FFieldCount);
            return FFieldCount;
        }

        public TADTField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            this.FFields.OnChange = new Elrevia.Vcl.Classes.TNotifyEvent(this.FieldsChanged);
            SetDataType(TFieldType.ftADT);
        }
        
        static TADTField() { RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle); }
    }
}
