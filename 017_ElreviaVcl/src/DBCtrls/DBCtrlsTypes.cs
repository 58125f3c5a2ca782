/*
 * Defines the value types for a navigation button control: one ordinal enum per button, flag sets
 * built from those ordinals, alignment and glyph-state enums, and a click delegate that reports
 * which button was pressed.
 */
using System;

namespace Elrevia.Vcl.DBCtrls
{
  public delegate void ENavClick(object Sender, TNavigateBtn Button);

  /// <summary>
  /// Each flag is one shifted left by the matching TNavigateBtn ordinal, so nbRefresh (ordinal 9)
  /// is 512; both enums must stay aligned when buttons change.
  /// </summary>
  [Serializable]
  [Elrevia.Delphi.System.TSetElementType(typeof(TNavigateBtn))]
  [Flags]
  public enum TButtonSet : ushort
  {
    nbFirst = 1,
    nbPrior = 2,
    nbNext = 4,
    nbLast = 8,
    nbInsert = 16,
    nbDelete = 32,
    nbEdit = 64,
    nbPost = 128,
    nbCancel = 256,
    nbRefresh = 512,
  }

  public enum TDropDownAlign : byte
  {
    daLeft = 0,
    daRight = 1,
    daCenter = 2,
  }

  public enum TNavButtonStyleElement : byte
  {
    nsAllowTimer = 0,
    nsFocusRect = 1,
  }

  [Serializable]
  [Flags]
  [Elrevia.Delphi.System.TSetElementType(typeof(TNavButtonStyleElement))]
  public enum TNavButtonStyle : byte
  {
    nsAllowTimer = 1,
    nsFocusRect = 2,
  }

  public enum TNavGlyph : byte
  {
    ngEnabled = 0,
    ngDisabled = 1,
  }

  public enum TNavigateBtn : byte
  {
    nbFirst = 0,
    nbPrior = 1,
    nbNext = 2,
    nbLast = 3,
    nbInsert = 4,
    nbDelete = 5,
    nbEdit = 6,
    nbPost = 7,
    nbCancel = 8,
    nbRefresh = 9,
  }
}
