// Namespaces that using directives of this part name and that hold no type it uses.
// A namespace with no type is not carried across assemblies, so they stand here, empty.
namespace Elrevia.Together.OpenAPI3.Actions.Utils.AbstractAction
{
}

namespace Elrevia.Together.DiagramBasics.Viewmap.Link
{
}

namespace Elrevia.Together.OpenAPI3.Model.Metamodel
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.Utils
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.Elements
{
}

namespace Elrevia.Together.SCI
{
}

namespace Elrevia.Together.OpenAPI3.Core
{
}

namespace Elrevia.Together.EcoDiagram.Resources
{
}

namespace Elrevia.Together.Core.Model
{
}

namespace Elrevia.Together.Actions.ActionManager
{
}

namespace Elrevia.Together.OpenAPI3.Util
{
}
