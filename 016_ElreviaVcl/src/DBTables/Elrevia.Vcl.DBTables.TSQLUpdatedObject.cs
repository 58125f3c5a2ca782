/*
 * An abstract component layer between TDataSetUpdateObject and TUpdateSQL that adds only
 * constructors and a metaclass. Its SQLUpdateObjectMetaclass links through FClassParent to the
 * TDataSetUpdateObject metaclass, and TUpdateSQL's metaclass links to this one, so the class
 * references form a chain that follows the inheritance.
 */
namespace Elrevia.Vcl.DBTables
{
    public abstract class TSQLUpdateObject : Elrevia.Vcl.DBTables.TDataSetUpdateObject
    {

        static TSQLUpdateObject()
        {
            // Running Unit's class constructor first means any static setup there is finished
            // before this type's members are used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        public TSQLUpdateObject(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }

        public TSQLUpdateObject()
        {
        }
        
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [System.CLSCompliantAttribute(false)]
        public class SQLUpdateObjectMetaclass : Elrevia.Vcl.DBTables.TDataSetUpdateObject.DataSetUpdateObjectMetaclass
        {
            public static new SQLUpdateObjectMetaclass DefaultInstance;

            public SQLUpdateObjectMetaclass()
            {
                this.FInstanceTypeHandle = typeof(Elrevia.Vcl.DBTables.TSQLUpdateObject).TypeHandle;
                // Reading the base metaclass's DefaultInstance triggers that class's static
                // constructor, which fills the value before it is taken.
                this.FClassParent = TDataSetUpdateObject.DataSetUpdateObjectMetaclass.DefaultInstance;
            }

            static SQLUpdateObjectMetaclass()
            {
                DefaultInstance = new SQLUpdateObjectMetaclass();
                // DefaultInstance is stored before the component class is initialised, so code run
                // from that class constructor can already read it.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.TSQLUpdateObject).TypeHandle);
            }
            
            public override object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return System.Activator.CreateInstance(typeof(Elrevia.Vcl.DBTables.TSQLUpdateObject), new object[] { AOwner });
            }

            public override object CreateInstance()
            {
                return System.Activator.CreateInstance(typeof(Elrevia.Vcl.DBTables.TSQLUpdateObject));
            }
        }
    }
}
