// The design-time packages were built against the IDE's design units as one library: they override its protected
// internal members.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.Vcl.Design.DbRtl")]
