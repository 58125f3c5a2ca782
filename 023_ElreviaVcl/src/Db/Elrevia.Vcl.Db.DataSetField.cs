/*
 * Exposes a data set nested inside a field of a parent data set. When b is null and the parent is
 * not being read, the first read through NestedDataSet or GetFields creates b through the parent.
 * SetNestedDataSet adds a data set to the parent's NestedDataSets, and replacing or disposing b
 * closes it and takes it out of that list. Bind opens or closes b together with the field, and
 * GetCanModify allows editing only while b is active.
 */
using Elrevia.Vcl.Classes;

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.Db
{
    public partial class TDataSetField : Elrevia.Vcl.Db.TObjectField
    {
        internal Elrevia.Vcl.Db.TDataSet GetNestedDataSet()
        {
            // b is created only when it is null and the parent is not in csReading. While the
            // parent is being read, null is returned and the next call tries again.
            if (((System.Object)(b) == null) && (((int)Elrevia.Vcl.Classes.TComponentHelper.get_ComponentState(DataSet) & (int)Elrevia.Vcl.Classes.TComponentState.csReading) == 0))
                b = DataSet.CreateNestedDataSet(this);
            return b;
        }
        
        
        
        /// <summary>
        /// The old b is closed and its ge cleared before it leaves the parent's NestedDataSets.
        /// Then ig points at Value.Fields, or back at base.b when Value is null. b is assigned
        /// last.
        /// </summary>
        internal void SetNestedDataSet(Elrevia.Vcl.Db.TDataSet Value)
        {
            if ((System.Object)(b) != null)
            {
                b.Close();
                b.ge = null;
                if ((System.Object)(DataSet) != null)
                    DataSet.NestedDataSets.Remove(b);
            }
            if ((System.Object)(Value) != null)
            {
                DataSet.NestedDataSets.Add(Value);
                ig = Value.Fields;
            }
            else
                ig = base.b;
            b = Value;
        }
        
        
        
        internal void SetIncludeObjectField(System.Boolean Value)
        {
            // CheckInactive runs only when b exists, so the flag can be set freely before the
            // nested data set is created.
            if ((System.Object)(b) != null)
                b.CheckInactive();
            je = Value;
        }
        
        
        
        protected internal override void Bind(System.Boolean Binding)
        {
            base.Bind(Binding);
            if ((System.Object)(b) != null)
                if ((Binding))
                {
                    // Binding opens b only when it is dsInactive, so an already open nested set is
                    // left as it is. Unbinding closes it.
                    if (b.State == Elrevia.Vcl.Db.TDataSetState.dsInactive)
                        b.Open();
                }
                else
                    b.Close();
        }
        
        
        
        protected internal override System.Boolean GetCanModify()
        {
            System.Int32 r;
            // Reading NestedDataSet here can create b, so the b.Active test is only reached once b
            // is non-null. The field is editable only when the base allows it and b is active.
            if (!(base.GetCanModify()) || (System.Object)(NestedDataSet) == null || !b.Active)
                r = 0;
            else
                r = 1;
            return ((r)!=0);
        }
        
        
        
        protected internal override Elrevia.Vcl.Db.TFields GetFields()
        {
            // Makes sure the nested data set is created before base.GetFields runs.
            if ((System.Object)(b) == null)
                GetNestedDataSet();
            return base.GetFields();
        }
        
        
        public TDataSetField(System.ComponentModel.Component AOwner)
        : base(AOwner)
        {
            SetDataType(Elrevia.Vcl.Db.TFieldType.ftDataSet);
        }
        
        
        /// <summary>
        /// Detaches the nested data set through SetNestedDataSet, so it is closed and unregistered
        /// from the parent, before the separately held data set is freed.
        /// </summary>
        public override void Dispose()
        {
            if ((!Disposed_))
            {
                SetNestedDataSet((Elrevia.Vcl.Db.TDataSet)null);
                System.Object __tmp_local_jd;
                // FreeAndNil takes a ref System.Object, so jd passes through a local and is cast
                // back afterwards.
                __tmp_local_jd = jd;
                Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref __tmp_local_jd);
                jd = __tmp_local_jd as Elrevia.Vcl.Db.TDataSet;
                base.Dispose();
                Disposed_ = true;
            }
        }
        
        
        [BrowsableAttribute(false)]
        public Elrevia.Vcl.Db.TDataSet NestedDataSet
        {
            
            
            get
            {
                return GetNestedDataSet();
            }
        }
        
        
        [DefaultValueAttribute((short)0)]
        [BrowsableAttribute(true)]
        public System.Boolean IncludeObjectField
        {
            
            
            get
            {
                return je;
            }
            
            
            set
            {
                SetIncludeObjectField(value);
            }
        }
        
        
        static TDataSetField()
        {
            // Forces the static constructor of Elrevia.Vcl.Db.Unit to run before this class is
            // used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
        }
        
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        
        [System.CLSCompliantAttribute(false)]
        public partial class DataSetFieldMetaclass : Elrevia.Vcl.Db.TObjectField.ObjectFieldFactory
        {
            
            
            public DataSetFieldMetaclass()
            {
                // Records TDataSetField as the instance type and ObjectFieldFactory.nj as the
                // parent class.
                FInstanceTypeHandle = typeof(Elrevia.Vcl.Db.TDataSetField).TypeHandle;
                FClassParent = Elrevia.Vcl.Db.TObjectField.ObjectFieldFactory.nj;
            }
            
            
            
            public static DataSetFieldMetaclass nt;
            static DataSetFieldMetaclass()
            {
                // nt is assigned before the static constructor of TDataSetField is forced to run.
                nt = new Elrevia.Vcl.Db.TDataSetField.DataSetFieldMetaclass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.TDataSetField).TypeHandle);
            }
            
            
            public override System.Object CreateField(System.ComponentModel.Component AOwner)
            {
                // Builds a new TDataSetField owned by AOwner, returned as object.
                return new Elrevia.Vcl.Db.TDataSetField(AOwner);
            }
        }
    }
}
