/*
 * Defines an array-typed object field with a default of 10 elements, and the factory that creates
 * it. Size is stored directly in FSize and may only change while the field is inactive. Binding
 * passes FSize on as the sparse-field count when the owning dataset uses sparse arrays.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
    public partial class TArrayField : TObjectField
    {
        #region Nested Types
        
        [ComVisible(false), CLSCompliant(false)]
        public partial class ArrayFieldFactory : TObjectField.ObjectFieldFactory
        {
            public ArrayFieldFactory() : base()
            {
                this.FInstanceTypeHandle = typeof(TArrayField).TypeHandle;
                this.FClassParent = TObjectField.ObjectFieldFactory.nj;
            }
            
            public static ArrayFieldFactory Instance;
            static ArrayFieldFactory()
            {
                Instance = new TArrayField.ArrayFieldFactory();
                RuntimeHelpers.RunClassConstructor(typeof (TArrayField).TypeHandle);
            }
            
            public override object CreateField(System.ComponentModel.Component AOwner)
            {
                 return new TArrayField(AOwner);
            }
        }
        #endregion
        
        /// <summary>
        /// The base binding runs first. After that, with SparseArrays on, the child field list is
        /// told the array length through SparseFields.
        /// </summary>
        protected internal override void Bind(bool Binding)
        {
            base.Bind(Binding);
            if (DataSet.SparseArrays)
              FFields.SparseFields = FSize;
        }
        
        /// <summary>
        /// CheckInactive comes before the assignment, so an active field keeps its old size. The
        /// base implementation is not called, so no other size check happens here.
        /// </summary>
        protected internal override void SetSize(int Value)
        {
            CheckInactive();
            FSize = Value;
        }
        
        public TArrayField(System.ComponentModel.Component AOwner) : base(AOwner)
        {
            SetDataType(TFieldType.ftArray);
            // Goes through the Size property, which forwards to base.Size, so the default of 10
            // takes the same path as any later assignment.
            Size = 10;
        }

        #region Property Size Accessors
        /// <summary>
        /// Hidden from the property browser; reads and writes pass straight through to base.Size.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        new public int Size
        {
            get
            { return base.Size; }
            set
            { base.Size = value; }
        }
        #endregion
        
        static TArrayField() { RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle); }
    }
}
