// The parts that this stand-in serves were built with it as one library in the original, so they see its
// internal members and override its protected internal ones.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.Vcl.Db")]
[assembly: InternalsVisibleTo("Elrevia.VclAdoNet")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DBTables")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DBCtrls")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.SqlExpr")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DBClient")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.IB")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DBClientActns")]
[assembly: InternalsVisibleTo("ITEDotNetNFMFormType")]
[assembly: InternalsVisibleTo("Elrevia.Vcl.DesignIDE")]
