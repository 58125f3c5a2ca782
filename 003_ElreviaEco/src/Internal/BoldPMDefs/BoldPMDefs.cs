/*
 * Declares index options and parameter directions in two forms each: a plain enum of positions,
 * and a [Flags] set of byte values that can be combined. In each set, the member value is 1
 * shifted left by the position of the same member in the plain enum. A byte holds eight flags, so
 * each set has room for two more members.
 */
using Elrevia.Delphi;
using Elrevia.Eco.Internal.BoldSorter;
using Elrevia.Eco.Internal.BoldUMLTypes;
using Elrevia.Eco.MoldModelProvider;
using System.Data.Common;
using System.Windows.Forms;
using Elrevia.Data.Common;

namespace Elrevia.Eco.Internal.BoldPMDefs
{
    #region Enums
    public enum TIndexOption : byte
    {
        ixPrimary,
        ixUnique,
        ixDescending,
        ixCaseInsensitive,
        ixExpression,
        ixNonMaintained
    }

    /// <summary>
    /// The TSetElementType attribute ties this set to TIndexOption. For example, ixExpression sits
    /// at position 4 and so has the value 16, and ixPrimary | ixUnique is 3.
    /// </summary>
    [System.Serializable]
    [System.Flags]
    [Elrevia.Delphi.System.TSetElementType(typeof(TIndexOption))]
    public enum TIndexOptions : byte
    {
        ixPrimary = 1,
        ixUnique = 2,
        ixDescending = 4,
        ixCaseInsensitive = 8,
        ixExpression = 16,
        ixNonMaintained = 32
    }

    public enum TParamType : byte
    {
        ptUnknown,
        ptInput,
        ptOutput,
        ptInputOutput,
        ptResult
    }

    [System.Serializable]
    [Elrevia.Delphi.System.TSetElementType(typeof(TParamType))]
    [System.Flags]
    public enum TParamTypes : byte
    {
        ptUnknown = 1,
        ptInput = 2,
        ptOutput = 4,
        ptInputOutput = 8,
        ptResult = 16
    }
    #endregion
}
