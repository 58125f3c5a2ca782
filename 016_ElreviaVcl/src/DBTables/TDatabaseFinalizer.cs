/*
 * Binds a native database handle to a session's finalization. Register stores the session and adds
 * FinalizeNotify to that session's m_dbiStatus notifications. When the notification fires, the
 * handle is closed and the session reference is dropped. Unregister removes the same delegate
 * instance, and the remaining methods forward class and object queries to TObjectHelper.
 */
using System;

using Elrevia.Delphi.System;


namespace Elrevia.Vcl.DBTables
{

    public partial class TDatabaseFinalizer
    {
        /// <summary>
        /// Zero means no open handle.
        /// </summary>
        internal IntPtr DatabaseHandle;
        internal TFinalizeNotifyProc FinalizeNotify;

        /// <summary>
        /// Runs when the registered session finalizes, after which the object holds neither a
        /// handle nor a session.
        /// </summary>
        internal void OnSessionFinalize()
        {
            CloseDatabaseHandle();
            ef = null;
        }

        internal void CloseDatabaseHandle()
        {
            // The zero check and the reset to zero make a second call do nothing.
            if (DatabaseHandle != System.IntPtr.Zero)
            {
                BDE.Unit.DbiCloseDatabase(ref DatabaseHandle);
                DatabaseHandle = System.IntPtr.Zero;
            }
        }

        //	DBTables.TDatabaseFinalizer.Create
        public TDatabaseFinalizer() : base()
        {
            // Created once, so Register and Unregister pass the same delegate instance.
            FinalizeNotify = new TFinalizeNotifyProc(this.OnSessionFinalize);
        }
        public void Register(TSession ASession)
        {	//  DBTables.TDatabaseFinalizer.Register
            ef = ASession;
            ef.m_dbiStatus.RegisterFinalizeNotify(FinalizeNotify);
        }

        public void Unregister()
        {	//  DBTables.TDatabaseFinalizer.Unregister
            // Needs an earlier Register, because it removes the notification through the stored
            // session.
            ef.m_dbiStatus.UnregisterFinalizeNotify(FinalizeNotify);
            ef = null;
        }

        public void Free()
        {	//  DBTables.TDatabaseFinalizer.Free
            TObjectHelper.Free(this);
        }

        public ClassReference ClassType ()
        {	//  DBTables.TDatabaseFinalizer.ClassType
            return TObjectHelper.ClassType(this);
        }

        public static string ClassName(ClassRef Self)
        {	//  DBTables.TDatabaseFinalizer.ClassName
            return TObjectHelper.ClassName((ClassReference)Self);
        }

        public static System.Boolean ClassNameIs(ClassRef Self, string Name)
        {	//  DBTables.TDatabaseFinalizer.ClassNameIs
            return TObjectHelper.ClassNameIs((ClassReference)Self, Name);
        }

        public static ClassReference ClassParent(ClassRef Self)
        {	//  DBTables.TDatabaseFinalizer.ClassParent
            return TObjectHelper.ClassParent((ClassReference)Self);
        }

        public static System.Type ClassInfo(ClassRef Self)
        {	//  DBTables.TDatabaseFinalizer.ClassInfo
            return TObjectHelper.ClassInfo((ClassReference)Self);
        }

        public static System.Boolean InheritsFrom(ClassRef Self, ClassReference AClass)
        {	//  DBTables.TDatabaseFinalizer.InheritsFrom
            return TObjectHelper.InheritsFrom((ClassReference)Self, AClass);
        }

        public static System.Reflection.MemberInfo MethodAddress(ClassRef Self, string AName)
        {	//  DBTables.TDatabaseFinalizer.MethodAddress
            return TObjectHelper.MethodAddress((ClassReference)Self, AName);
        }

        public static string MethodName(ClassRef Self, System.Reflection.MemberInfo ACode)
        {	//  DBTables.TDatabaseFinalizer.MethodName
            return TObjectHelper.MethodName((ClassReference)Self, ACode);
        }

        public object FieldAddress(string AName)
        {	//  DBTables.TDatabaseFinalizer.FieldAddress
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref System.Object Message)
        {	//  DBTables.TDatabaseFinalizer.Dispatch
            TObjectHelper.Dispatch(this, ref Message);
        }
    }	// class TDatabaseFinalizer
}
