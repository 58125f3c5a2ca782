// The design packages built on this one override its protected internal members (the field link property's index
// and master-field accessors, the data set editor's designer class).
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Elrevia.Vcl.DBClientActns")]
