// Stand-in for the IDE's design API, units LibHelp, EditorUtils, DBDesign, DesignConsts, DBReg, DBReg11, DataMgr and CDSConsts: the packages only name them.
namespace Elrevia.Vcl.Design.LibHelp { public class Unit { } }
namespace Elrevia.Vcl.Design.EditorUtils { public class Unit { } }
namespace Elrevia.Vcl.Design.DBDesign { public class Unit { } }
namespace Elrevia.Vcl.Design.DesignConsts { public class Unit { } }
namespace Elrevia.Vcl.Design.DBReg { public class Unit { } }
namespace Elrevia.Vcl.Design.DBReg11 { public class Unit { } }
namespace Elrevia.Vcl.Design.DataMgr { public class Unit { } }
namespace Elrevia.Vcl.Design.CDSConsts { public class Unit { } }
