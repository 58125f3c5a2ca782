/*
 * Declares only a static constructor that calls Initialize, a public method with an empty body, so
 * loading this type has no effect beyond that call.
 */
namespace Elrevia.Vcl.DBClientActns {
    using Elrevia.Delphi;
    using System.Windows.Forms;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.StdCtrls;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.Graphics;
    using Elrevia.Vcl.Dialogs;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.DBClient;
    using Elrevia.Vcl.TypInfo;
    using Elrevia.Vcl.DBActns;
    using Elrevia.Vcl.DBConsts;
    using Elrevia.Vcl.Variants;
    using Elrevia.Vcl.ActnList;
    using Elrevia.Vcl.Grids;
    using Elrevia.Vcl.recerror;
    using Elrevia.Vcl.Forms;
    using Elrevia.Vcl.DBClientActnRes;
    
    public class Unit {
        static Unit() {
            Unit.Initialize();
        }
        
        /// <summary>
        /// Calling Initialize again, directly or through the static constructor, does nothing.
        /// </summary>
        public static void Initialize() {
        }
    }
}
