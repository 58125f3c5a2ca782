// Stand-in for the IDE's design API, units LibHelp, EditorUtils and DBDesign: the packages only name them.
namespace Elrevia.Vcl.Design.LibHelp { public class Unit { } }
namespace Elrevia.Vcl.Design.EditorUtils { public class Unit { } }
namespace Elrevia.Vcl.Design.DBDesign { public class Unit { } }
