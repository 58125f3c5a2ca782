/*
 * Marks a set type whose elements are AnsiChar values.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db {
  [TSetElementType(typeof (AnsiChar))]
  internal class AnsiCharSetType : TUniqueTypeModifier {}
}
