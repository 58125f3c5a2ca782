/*
 * Holds string keys, one per constant. Each key is formed from the namespace
 * Elrevia.Vcl.VDBConsts, a colon and the constant's own name, and each constant carries the
 * TResourceKeyString attribute. Because the values are const strings, the compiler copies them
 * into every place that references them.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Elrevia.Delphi.System;
using Elrevia.Delphi;
using Elrevia.Vcl;

namespace Elrevia.Vcl.VDBConsts
{
    public class Unit
    {
        /// <summary>
        /// Every entry follows the same Namespace:Name pattern, so a new key needs the attribute
        /// and a value built from its own name to match the rest.
        /// </summary>
        [TResourceKeyString]
        public const string SFirstRecord = "Elrevia.Vcl.VDBConsts:SFirstRecord";

        [TResourceKeyString]
        public const string SPriorRecord = "Elrevia.Vcl.VDBConsts:SPriorRecord";

        [TResourceKeyString]
        public const string SNextRecord = "Elrevia.Vcl.VDBConsts:SNextRecord";

        [TResourceKeyString]
        public const string SLastRecord = "Elrevia.Vcl.VDBConsts:SLastRecord";

        [TResourceKeyString]
        public const string SInsertRecord = "Elrevia.Vcl.VDBConsts:SInsertRecord";

        [TResourceKeyString]
        public const string SDeleteRecord = "Elrevia.Vcl.VDBConsts:SDeleteRecord";

        [TResourceKeyString]
        public const string SEditRecord = "Elrevia.Vcl.VDBConsts:SEditRecord";

        [TResourceKeyString]
        public const string SPostEdit = "Elrevia.Vcl.VDBConsts:SPostEdit";

        [TResourceKeyString]
        public const string SCancelEdit = "Elrevia.Vcl.VDBConsts:SCancelEdit";

        [TResourceKeyString]
        public const string SConfirmCaption = "Elrevia.Vcl.VDBConsts:SConfirmCaption";

        [TResourceKeyString]
        public const string SRefreshRecord = "Elrevia.Vcl.VDBConsts:SRefreshRecord";

        [TResourceKeyString]
        public const string SDeleteRecordQuestion = "Elrevia.Vcl.VDBConsts:SDeleteRecordQuestion";

        [TResourceKeyString]
        public const string SDeleteMultipleRecordsQuestion = "Elrevia.Vcl.VDBConsts:SDeleteMultipleRecordsQuestion";

        [TResourceKeyString]
        public const string SDataSourceFixed = "Elrevia.Vcl.VDBConsts:SDataSourceFixed";

        [TResourceKeyString]
        public const string SNotReplicatable = "Elrevia.Vcl.VDBConsts:SNotReplicatable";

        [TResourceKeyString]
        public const string SPropDefByLookup = "Elrevia.Vcl.VDBConsts:SPropDefByLookup";

        [TResourceKeyString]
        public const string STooManyColumns = "Elrevia.Vcl.VDBConsts:STooManyColumns";

        [TResourceKeyString]
        public const string SRemoteLogin = "Elrevia.Vcl.VDBConsts:SRemoteLogin";

        [TResourceKeyString]
        public const string SDataBindings = "Elrevia.Vcl.VDBConsts:SDataBindings";

        /// <summary>
        /// Forces the class constructor of Elrevia.Delphi.System.Unit to run first, then calls lp,
        /// whose body is empty.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            lp();
        }

        public static void lp()
        {
        }
    }
}
