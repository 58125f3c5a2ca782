/*
 * Creates a new GUID as text, wrapped in square brackets or left bare, and runs an empty
 * Initialization from the static constructor.
 */
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldGUIDUtils
{
  public class Unit
  {
    static Unit()
    {
      Initialization();
    }
    public static string BoldCreateGUIDWithBracketsAsString() => BoldCreateGUIDAsString(false);
    public static string BoldCreateGUIDAsString([DefaultParameterValue(false)] bool StripBrackets)
    {
      // Guid.ToString() with no format gives hyphenated hex digits without brackets, so with
      // StripBrackets false the else branch adds the brackets.
      string guidText = Guid.NewGuid().ToString();
      if (guidText[0] == '[' & StripBrackets)
        guidText = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(guidText, 2, (guidText?.Length ?? 0) - 2);
      else if (guidText[0] != '[' && StripBrackets != true)
        guidText = ("[" + guidText + "]");
      return guidText;
    }
    public static void Initialization()
    {
    }
  }
}
