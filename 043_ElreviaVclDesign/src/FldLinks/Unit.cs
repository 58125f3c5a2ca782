/*
 * Works with field-link strings. ExtractLinkField walks a semicolon-separated field list one name
 * per call. LinkSourceName and LinkTargetName cut an entry around a "->" marker found by a search
 * loop. EditMasterFields shows a TLinkFields editor for a data set and frees it afterwards. The
 * static constructor initializes the dependency units first.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Db;
namespace Elrevia.Vcl.Design.FldLinks {
    public class Unit {
        static Unit() {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Messages.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Graphics.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Controls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Forms.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(StdCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ExtCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Buttons.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DesignIntf.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DesignEditors.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Dialogs.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DBConsts.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(LibHelp.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(TypInfo.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(DsnDBCst.Unit).TypeHandle);
            InitializeFieldLinks();
        }
        /// <summary>
        /// APos is 1-based, as the index iLast-1 shows, and the length test comes first so indexing
        /// never runs past the end. Example: for "A;B" with APos 1, the scan stops at 2, returns
        /// Copy("A;B", 1, 1), skips the ';' and leaves APos at 3; the next call copies from 3 with
        /// count 1 and leaves APos at 4. Once APos exceeds the length, the count is 0 and APos
        /// stops moving, so callers must stop there.
        /// </summary>
        internal static string ExtractLinkField(string AFields, ref int APos) {
            var iLast = APos;
            while((iLast <= ((AFields == null) ? 0 : AFields.Length)) && (AFields[iLast-1] != ';'))
                iLast++;
            var S = Elrevia.Delphi.System.Unit.Copy(AFields, APos, iLast - APos);
            if((iLast <= ((AFields == null) ? 0 : AFields.Length)) && (AFields[iLast-1] == ';'))
                iLast++;
            APos = iLast;
            return S;
        }
        internal static string LinkSourceName(string AStr) {
            int p;
            string Temp = AStr;
            p = 0;
            // p keeps its value from the last pass; if AStr holds no "->", p stays 0 and the copy
            // count becomes -2.
            while(Elrevia.Delphi.System.Unit.Pos("->", Temp) > 0) {
                p = Elrevia.Delphi.System.Unit.Pos("->", Temp);
                Elrevia.Delphi.System.Unit.__ncafe2d68e7e29d260da0ace1(ref Temp, p - 1, ' ');
            }
            return Elrevia.Delphi.System.Unit.Copy(AStr, 0, p - 2);
        }
        internal static string LinkTargetName(string AStr) {
            int i;
            string Temp = AStr;
            i = 0;
            while(Elrevia.Delphi.System.Unit.Pos("->", Temp) > 0) {
                i = Elrevia.Delphi.System.Unit.Pos("->", Temp);
                Elrevia.Delphi.System.Unit.__ncafe2d68e7e29d260da0ace1(ref Temp, i - 1, ' ');
            }
            // Starts three past the arrow position and asks for the full string length as the
            // count.
            return Elrevia.Delphi.System.Unit.Copy(AStr, i + 3, AStr?.Length ?? 0);
        }
        public static bool EditMasterFields(TDataSet ADataSet, TFieldLinkProperty ADataSetProxy) {
            TLinkFields LinkFields = null;
            try {
                // The editor is created with no owner, so the finally block must free it; if
                // construction throws, LinkFields is still null and the null-conditional Free is
                // skipped.
                LinkFields = new TLinkFields((System.ComponentModel.Component)null);
                LinkFields.DataSetProxy = ADataSetProxy;
                LinkFields.DataSet = ADataSet;
                return LinkFields.Edit();
            } finally {
                ((Controls.TControl)LinkFields)?.Free();
            }
        }
        public static void InitializeFieldLinks() {
        }
    }
}
