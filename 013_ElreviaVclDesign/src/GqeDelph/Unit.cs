/*
 * Loads SQLB.DLL on demand and uses its launchModal export to let the user edit a query's database
 * name and SQL text in a modal window. The shared state is __hLibGQE: 0 means no load has been
 * attempted, -1 means the last attempt failed, and any other value is the loaded library handle.
 * LoadGQE sets this state, GQELoadAttempted and GQELoaded read it, and UnloadGQE frees the library
 * and resets the state to 0. BuildQuery calls LoadGQE before every launch, and Finalization calls
 * UnloadGQE.
 */
namespace Elrevia.Vcl.Design.GqeDelph
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.DBTables;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Windows;
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    public class Unit
    {
        internal static int __hLibGQE;
        [TResourceKeyString]        public const string SErrorLoading = "Elrevia.Vcl.Design.GqeDelph:SErrorLoading";

        [DllImport("SQLB.DLL", EntryPoint="launchModal", CallingConvention=CallingConvention.Winapi, CharSet=CharSet.Ansi, ExactSpelling=false, PreserveSig=true, SetLastError=true)]
        internal static extern void launchModal([HWND] uint wHWND, ref string szSessionName, ref string szSQL);

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            Elrevia.Delphi.System.Unit.__na72c6c8fc57917a5275fac75(new _FinalizeHandler(Unit.Finalization));
            Initialization();
        }

        /// <summary>
        /// Tries to load only while __hLibGQE is 0. After a failure (-1) it keeps returning false
        /// without retrying until UnloadGQE resets the state. The error mode is set to 0x8000 for
        /// the load and put back in finally, even when loading throws.
        /// </summary>
        public static bool LoadGQE()
        {
            if (__hLibGQE == 0)
            {
                ushort OldError = (ushort) Elrevia.Vcl.Windows.Unit.SetErrorMode((uint) 0x8000);
                try
                {
                    __hLibGQE = Elrevia.Vcl.Windows.Unit.LoadLibrary("SQLB.DLL");
                    if (__hLibGQE != 0)
                    {
                        // A handle alone is not enough. If the library has no launchModal export,
                        // the call raises an exception built from the SErrorLoading key, with the
                        // export name as its argument.
                        if (Elrevia.Vcl.Windows.Unit.GetProcAddress(__hLibGQE, "launchModal") == IntPtr.Zero)
                        {
                            throw Elrevia.Vcl.SysUtils.ExceptionHelper.CreateFmt(Elrevia.Delphi.System.Unit.__nd4cd7ea24a2e75b168225417(typeof(Exception).TypeHandle), Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.Design.GqeDelph.Unit), SErrorLoading), new object[] { "launchModal" });
                        }
                    }
                    else
                    {
                        __hLibGQE = -1;
                    }
                }
                finally
                {
                    Elrevia.Vcl.Windows.Unit.SetErrorMode((uint) OldError);
                }
            }
            return GQELoaded();
        }

        public static bool GQELoadAttempted()
        {
            return __hLibGQE != 0;
        }

        public static bool GQELoaded()
        {
            return (__hLibGQE != 0) && (__hLibGQE != -1);
        }

        public static void UnloadGQE()
        {
            if (GQELoaded())
            {
                Elrevia.Vcl.Windows.Unit.FreeLibrary(__hLibGQE);
            }
            __hLibGQE = 0;
        }

        /// <summary>
        /// Saves Active, DatabaseName and the SQL text, closes the query, and lets launchModal
        /// change DBName and SQL through its ref parameters. The finally block writes both back and
        /// restores Active, so a query that was open is reopened with the edited SQL. If the
        /// library cannot be loaded, the query is left untouched.
        /// </summary>
        public static void BuildQuery(TQuery AQuery)
        {
            if (LoadGQE())
            {
                bool Active = ((TBDEDataSet) AQuery).Active;
                string DBName = ((TDBDataSet) AQuery).DatabaseName;
                string SQL = AQuery.SQL.Text;
                try
                {
                    ((TDataSet) AQuery).Close();
                    launchModal(Elrevia.Vcl.Forms.Unit.Application.Handle, ref DBName, ref SQL);
                }
                finally
                {
                    ((TDBDataSet) AQuery).DatabaseName = DBName;
                    AQuery.SQL.Text = SQL;
                    ((TBDEDataSet) AQuery).Active = Active;
                }
            }
        }

        public static void Finalization()
        {
            try
            {
                UnloadGQE();
            }
            finally
            {
            }
        }

        public static void Initialization()
        {
        }
    }
}
