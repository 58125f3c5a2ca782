/*
 * Declares one public static TClientDatasetActions field with no initializer; the static
 * constructor runs Initialize, whose body is empty, so the field stays null until other code
 * assigns it.
 */
namespace Elrevia.Vcl.DBClientActnRes {
    using Elrevia.Delphi;
    using System.Windows.Forms;
    using Elrevia.Vcl;
    using Elrevia.Vcl.Classes;
    using Elrevia.Vcl.Controls;
    using Elrevia.Vcl.ActnList;
    using Elrevia.Vcl.Db;
    using Elrevia.Vcl.DBActns;
    using Elrevia.Vcl.DBClientActns;
    using Elrevia.Vcl.DBClient;
    using Elrevia.Vcl.SysUtils;
    using Elrevia.Vcl.ImgList;
    
    public class Unit {
        public static TClientDatasetActions ClientDatasetActions;
        
        static Unit() {
            Unit.Initialize();
        }
        
        public static void Initialize() {
        }
    }
}
