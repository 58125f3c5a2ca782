/*
 * Adds no members, so it is a distinct type with only TUniqueTypeModifier's behavior.
 */
using System.Runtime.CompilerServices;
using Elrevia.Vcl;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Db {
  public class UniqueTypeModifierTwo : TUniqueTypeModifier {}
}
