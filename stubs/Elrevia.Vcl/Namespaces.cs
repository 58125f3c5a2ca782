// Stand-ins for the component library's TypInfo, Types, Windows and Messages units: the parts name them in using
// directives; their members come with the parts that call them.
namespace Elrevia.Vcl.TypInfo
{
    public partial class Unit { }
}

namespace Elrevia.Vcl.Types
{
    public partial class Unit { }
}

namespace Elrevia.Vcl.Windows
{
    public partial class Unit { }
}

namespace Elrevia.Vcl.Messages
{
    public partial class Unit { }
}
