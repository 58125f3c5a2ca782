// Namespaces that using directives of this part name and that hold no type it uses: the host's
// Elrevia.Globalization, Core.Configuration, Core.Element, UI.Events, Actions.ToolBox, the diagram's
// Events, Handle and View and the model's C6, Configuration, Diagrams and Element
// namespaces, and this part's own Utils, Shape, Configuration, Shapes.Edge,
// Shapes.Handle.UI and Shapes.Handle.Behaviours. A namespace with no type is not
// carried across assemblies, so they stand here, empty.
namespace Elrevia.Globalization
{
}

namespace Elrevia.Together.Core.Configuration
{
}

namespace Elrevia.Together.OpenAPI3.Core.Element
{
}

namespace Elrevia.Together.OpenAPI3.UI.Events
{
}

namespace Elrevia.Together.OpenAPI3.Actions.ToolBox
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.Events
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.Handle
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.View
{
}

namespace Elrevia.Together.OpenAPI3.Model.C6
{
}

namespace Elrevia.Together.OpenAPI3.Model.Configuration
{
}

namespace Elrevia.Together.OpenAPI3.Model.Diagrams
{
}

namespace Elrevia.Together.OpenAPI3.Model.Element
{
}

namespace Elrevia.Together.DiagramBasics.Utils
{
}

namespace Elrevia.Together.DiagramBasics.Shape
{
}

namespace Elrevia.Together.DiagramBasics.Configuration
{
}

namespace Elrevia.Together.DiagramBasics.Shapes.Edge
{
}

namespace Elrevia.Together.DiagramBasics.Shapes.Handle.UI
{
}

namespace Elrevia.Together.DiagramBasics.Shapes.Handle.Behaviours
{
}
