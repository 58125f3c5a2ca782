using Elrevia.Delphi.System;
using M = Elrevia.Vcl.Messages.Unit;

namespace Elrevia.Vcl.DBCtrls
{
    /// <summary>The class reference of the screen and application that the data units call.</summary>
    internal partial class TVCLScreenApplication
    {
        public class ac : ClassReference
        {
            public ac() { FInstanceTypeHandle = typeof(TVCLScreenApplication).TypeHandle; }
        }
    }

    /// <summary>The class reference of the paint copy window.</summary>
    public partial class TPaintControl
    {
        public class ae : ClassReference
        {
            public ae() { FInstanceTypeHandle = typeof(TPaintControl).TypeHandle; }
        }
    }

    /// <summary>The message numbers the check box names.</summary>
    internal static class TMessages
    {
        public const int WmCreate = 1, WmPaint = M.WM_PAINT, WmWindowposchanged = M.WM_WINDOWPOSCHANGED,
            CmExit = M.CM_EXIT, CmTextchanged = M.CM_TEXTCHANGED, CmFontchanged = M.CM_FONTCHANGED;
    }

    /// <summary>The message numbers the radio group names.</summary>
    internal static class Constants
    {
        public const int CM_EXIT = M.CM_EXIT;
    }
}

namespace Elrevia.Vcl.DBCtrls
{
    /// <summary>The unit's values that its controls share: the navigator's glyph names, the time of the last key a lookup searched on, value comparison.</summary>
    public partial class Unit
    {
        /// <summary>The glyph resource of each navigator button is DBN_ and its name.</summary>
        internal static readonly string[] ls = { "FIRST", "PRIOR", "NEXT", "LAST", "INSERT", "DELETE", "EDIT", "POST", "CANCEL", "REFRESH" };
        /// <summary>The tick count of the last key of an incremental search; a pause of two seconds starts a new search.</summary>
        internal static int lt;
        /// <summary>Two key values are equal when they are of the same value (Null equals only Null); values that cannot be compared are unequal.</summary>
        internal static bool a(object V1, object V2)
        {
            if (V1 is System.DBNull || V1 == null || V2 is System.DBNull || V2 == null) return (V1 is System.DBNull) == (V2 is System.DBNull) && (V1 == null) == (V2 == null);
            if (V1.Equals(V2)) return true;
            try
            {
                if (V1 is string || V2 is string) return string.Equals(System.Convert.ToString(V1, System.Globalization.CultureInfo.InvariantCulture), System.Convert.ToString(V2, System.Globalization.CultureInfo.InvariantCulture));
                return System.Convert.ToDecimal(V1) == System.Convert.ToDecimal(V2);
            }
            catch (System.Exception) { return false; }
        }
    }

    /// <summary>The edit's extended styles for each alignment, by right-to-left (left, right, centre).</summary>
    internal static class v
    {
        internal static readonly uint[,] a = { { 0, 0x1000, 0 }, { 0x1000, 0, 0 } };
    }
}

namespace Elrevia.Vcl.DBActns
{
    /// <summary>The class reference of a dataset action class: its constructor made virtual.</summary>
    public partial class TDataSetAction
    {
        public class __n2bd18979d5b0297d6caef719 : Elrevia.Vcl.Classes.TBasicAction.__nfdebea2152116c89e6d8a893
        {
            public static __n2bd18979d5b0297d6caef719 __nb235c1e93c71e7796b98d39c = new __n2bd18979d5b0297d6caef719();
            public __n2bd18979d5b0297d6caef719() { FInstanceTypeHandle = typeof(TDataSetAction).TypeHandle; }
            public virtual object __n44d8890f883820620ec58307(System.ComponentModel.Component AOwner) => new TDataSetAction(AOwner);
        }
    }
}
