// Stand-in for the resource-string units SysConst, RTLConsts and Consts: each constant is the lookup key of a
// message, as in the parts' own resource units; the texts are not held here.
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.SysConst
{
    public class Unit
    {
        /// <summary>
        /// Each constant is only a lookup key: formatted or shown before it is looked up, it gives
        /// the key itself, whereas in the component library a resourcestring already reads as the
        /// message text.
        /// </summary>
        [TResourceKeyString] public const string SInvalidFormat = "Elrevia.Vcl.SysConst:SInvalidFormat";
        [TResourceKeyString] public const string SArgumentMissing = "Elrevia.Vcl.SysConst:SArgumentMissing";
        [TResourceKeyString] public const string SInvalidInteger = "Elrevia.Vcl.SysConst:SInvalidInteger";
        [TResourceKeyString] public const string SInvalidFloat = "Elrevia.Vcl.SysConst:SInvalidFloat";
        [TResourceKeyString] public const string SInvalidDate = "Elrevia.Vcl.SysConst:SInvalidDate";
        [TResourceKeyString] public const string SInvalidTime = "Elrevia.Vcl.SysConst:SInvalidTime";
        [TResourceKeyString] public const string SInvalidDateTime = "Elrevia.Vcl.SysConst:SInvalidDateTime";
        [TResourceKeyString] public const string SInvalidTimeStamp = "Elrevia.Vcl.SysConst:SInvalidTimeStamp";
        [TResourceKeyString] public const string SInvalidGUID = "Elrevia.Vcl.SysConst:SInvalidGUID";
        [TResourceKeyString] public const string SOperationAborted = "Elrevia.Vcl.SysConst:SOperationAborted";
        [TResourceKeyString] public const string SInvalidVarCast = "Elrevia.Vcl.SysConst:SInvalidVarCast";
        [TResourceKeyString] public const string SVarArrayBounds = "Elrevia.Vcl.SysConst:SVarArrayBounds";
    }
}

namespace Elrevia.Vcl.RTLConsts
{
    public class Unit
    {
        [TResourceKeyString] public const string SAssignError = "Elrevia.Vcl.RTLConsts:SAssignError";
        [TResourceKeyString] public const string SListIndexError = "Elrevia.Vcl.RTLConsts:SListIndexError";
        [TResourceKeyString] public const string SDuplicateName = "Elrevia.Vcl.RTLConsts:SDuplicateName";
        [TResourceKeyString] public const string SInvalidName = "Elrevia.Vcl.RTLConsts:SInvalidName";
        [TResourceKeyString] public const string SReadError = "Elrevia.Vcl.RTLConsts:SReadError";
        [TResourceKeyString] public const string SReadOnlyProperty = "Elrevia.Vcl.RTLConsts:SReadOnlyProperty";
    }
}

namespace Elrevia.Vcl.Consts
{
    public partial class Unit { }
}
