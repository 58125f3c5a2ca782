/*
 * Provides the class reference through which the framework creates TDSDesigner data set designers.
 * Its constructor links it to the base designer factory as parent. The static constructor creates
 * the single ClassValue and then initializes TDSDesigner, and CreateInstance wraps a given data
 * set in a new designer.
 */
using System;
using System.Runtime.CompilerServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Design.DesignIntf;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Messages;
using Elrevia.Vcl.Menus;
using Elrevia.Vcl.Db;
using ComCtrls = Elrevia.Vcl.ComCtrls;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Windows;
using Actns = Elrevia.Vcl.ActnList;
using ExtCtrls = Elrevia.Vcl.ExtCtrls;
using ImgLst = Elrevia.Vcl.ImgList;
using Elrevia.Vcl.Forms;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.Variants;
namespace Elrevia.Vcl.Design.DSDesign {
    public partial class TDSDesigner : TDataSetDesigner {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public partial class DSDesignerRegistration : TDataSetDesigner.DataSetDesignerFactory {
            public DSDesignerRegistration() {
                this.FInstanceTypeHandle = typeof(TDSDesigner).TypeHandle;
                this.FClassParent = TDataSetDesigner.DataSetDesignerFactory.Instance;
            }
            static DSDesignerRegistration() {
                TDSDesigner.DSDesignerRegistration.ClassValue = new TDSDesigner.DSDesignerRegistration();
                RuntimeHelpers.RunClassConstructor(typeof(TDSDesigner).TypeHandle);
            }
            /// <summary>
            /// Unlike the form registrations, construction takes the data set being designed rather
            /// than an owner component.
            /// </summary>
            public override object CreateInstance(TDataSet DataSet) => new TDSDesigner(DataSet);
        }
    }
}
