// The BDE and Interbase design packages (013, 035) build on this package's editors and override their protected
// internal members.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.Vcl.Design.BdeRtl")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.Design.IBXpress")]
