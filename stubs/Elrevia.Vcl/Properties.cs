// The parts that this stand-in serves were built with it as one library in the original, so they see its
// internal members and override its protected internal ones.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.Vcl.Db")]
