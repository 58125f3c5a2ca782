// The data parts built on these units were one library with them in the original, so they see its internal
// members and override its protected internal ones.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.VclAdoNet")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DBTables")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DBCtrls")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.SqlExpr")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DBClient")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.IB")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DBClientActns")]
