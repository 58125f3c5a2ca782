/*
 * Carries a data set and a component together as one value.
 */
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Db;
namespace Elrevia.Vcl.Design.DSDesign {
    [StructLayout(LayoutKind.Auto)]
    internal struct DatasetDesignState {
        public TDataSet Dataset;
        public System.ComponentModel.Component Component;
    }
}
