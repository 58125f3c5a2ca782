/*
 * Qualifies table names for database components and offers a few attribute-dictionary helpers and
 * null identifier values. QualifyTableNameByName finds a session and a database by name, then
 * hands the database to QualifyTableName, which may prefix the table name with a string read from
 * the database handle. The static constructor builds the five Null IDs before it forces the
 * dependent units to initialize. GetAttrName decides its result by consulting IsNullID and
 * DictionaryActive.
 */
namespace Elrevia.Vcl.Design.DRIntf
{
    using Elrevia.Delphi.System;
    using Elrevia.Vcl.BDE;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.DBTables;
    using Elrevia.Vcl.Design.DrTable;
    using Elrevia.Vcl.Design.DsnDBCst;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Messages;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Variants;
    using Elrevia.Vcl.Windows;
    using System;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using System.Text;

    public class Unit
    {
        /// <summary>
        /// Five public identifiers, set once by the static constructor. Each gets its own TID with
        /// its own six-byte Reserved array, so no two of them share that array.
        /// </summary>
        public static TID NullID;
        public static TID NullAttrID;
        public static TID NullDatabaseID;
        public static TID NullTableID;
        public static TID NullFieldID;

        static Unit()
        {
            // The IDs are built and assigned before the RunClassConstructor calls, so they already
            // hold their values before any dependency's static constructor runs.
            TID[] initValues = new TID[5];
            TID initValue = new TID();
            initValue.Reserved = new byte[6];
            initValues[0] = initValue;
            TID initValue1 = new TID();
            initValue1.Reserved = new byte[6];
            initValues[1] = initValue1;
            TID initValue2 = new TID();
            initValue2.Reserved = new byte[6];
            initValues[2] = initValue2;
            TID initValue3 = new TID();
            initValue3.Reserved = new byte[6];
            initValues[3] = initValue3;
            TID initValue4 = new TID();
            initValue4.Reserved = new byte[6];
            initValues[4] = initValue4;
            NullID = initValues[0];
            NullAttrID = initValues[1];
            NullDatabaseID = initValues[2];
            NullTableID = initValues[3];
            NullFieldID = initValues[4];
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Messages.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Graphics.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Dialogs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.BDE.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.DBTables.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.TypInfo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DrTable.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Design.DsnDBCst.Unit).TypeHandle);
            Initialization();
        }

        /// <summary>
        /// Returns TableName unchanged unless Database is given, has a non-zero handle and the name
        /// contains no dot, so a dotted name such as sales.ORDERS comes back as is. Otherwise it
        /// reads a flag property (0x4080009). Only if that flag reads true does it read a text
        /// property (0x4080008) into nativeBuf, convert it with the database locale and join it to
        /// the name with a dot: prefix SALES and name ORDERS give SALES.ORDERS.
        /// </summary>
        public static unsafe string QualifyTableName(TDatabase Database, [In] string TableName)
        {
            StringBuilder nativeBuf = new StringBuilder(256);
            string ansiBuf = default(string);
            LongBool prop = new LongBool();
            ushort PropLen = new ushort();
            string Result = TableName;
            if (((Database != null) && (Database.Handle != IntPtr.Zero)) && (Elrevia.Delphi.System.Unit.Pos(".", TableName) == 0))
            {
                prop = LongBool.False;
                // A failed read counts as false, so an error on this property leaves the name
                // unqualified instead of raising.
                if (Elrevia.Vcl.BDE.Unit.DbiGetProp(Database.Handle, 0x4080009, out prop, 4, out PropLen) != 0)
                {
                    prop = LongBool.False;
                }
                if (prop && (Elrevia.Vcl.BDE.Unit.DbiGetProp(Database.Handle, 0x4080008, nativeBuf, (ushort) sizeof(IntPtr), out PropLen) == 0))
                {
                    Elrevia.Vcl.DBTables.Unit.NativeToAnsi(Database.Locale, nativeBuf.ToString(), ref ansiBuf);
                    Result = ansiBuf + "." + TableName;
                }
            }
            return Result;
        }

        /// <summary>
        /// Falls back to the plain TableName in three cases: the session is not found, the database
        /// is not in that session, or QualifyTableName itself declines to qualify the name.
        /// </summary>
        public static string QualifyTableNameByName([In] string SessionName, [In] string DatabaseName, [In] string TableName)
        {
            TDatabase Database = null;
            TSession AliasSession = Elrevia.Vcl.DBTables.Unit.Sessions.FindSession(SessionName);
            if (AliasSession != null)
            {
                Database = AliasSession.FindDatabase(DatabaseName);
            }
            string Result = TableName;
            if (Database != null)
            {
                Result = QualifyTableName(Database, TableName);
            }
            return Result;
        }

        public static bool IsNullID([In] object ID)
        {
            return false;
        }

        public static void DictionaryDeactivate()
        {
        }

        public static bool DictionaryActive()
        {
            return false;
        }

        [return: TAttrID]
        public static TID FindAttrID([In] string AttrName)
        {
            TID result = new TID();
            result.__Initialize__();
            return result;
        }

        /// <summary>
        /// Gives an empty string when IsNullID reports a null ID or DictionaryActive reports false;
        /// otherwise Result keeps its default, null.
        /// </summary>
        public static string GetAttrName([In, TAttrID] TID AttrID)
        {
            string Result = default(string);
            if (IsNullID(AttrID) || !DictionaryActive())
            {
                Result = "";
            }
            return Result;
        }

        public static void GetAttrNames(TGetStrProc Proc)
        {
        }

        public static void Initialization()
        {
        }
    }
}
