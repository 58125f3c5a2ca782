/*
 * Holds a single flag that records whether an error was found.
 */
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
namespace Elrevia.Vcl.Design.DSDefine {
    [StructLayout(LayoutKind.Auto)]
    internal struct DefineState {
        public bool ErrorFound;
    }
}
