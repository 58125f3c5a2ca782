/*
 * Declares an empty internal sealed class that has no members.
 */
using Elrevia.Eco;
namespace Elrevia.Eco.Persistence.Configuration{
   internal sealed class StringLiterals{
      }
   }
