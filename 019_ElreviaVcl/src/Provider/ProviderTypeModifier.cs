/*
 * Declares an empty subclass of TUniqueTypeModifier that adds no members.
 */
namespace Elrevia.Vcl.Provider
{
   using Elrevia.Delphi.System;

   public class ProviderTypeModifier : TUniqueTypeModifier
   {
   }
}
