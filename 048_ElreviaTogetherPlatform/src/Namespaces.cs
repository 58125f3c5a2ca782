// Namespaces that using directives of this part name and that hold no type it uses.
// A namespace with no type is not carried across assemblies, so they stand here, empty.
namespace Elrevia.Together.OpenAPI3.Model.Managers
{
}

namespace Elrevia.Together.OpenAPI3.Model.Elements.Specialized
{
}

namespace Elrevia.Together.OpenAPI3.Utils.ModelSupport
{
}

namespace Elrevia.Together.OpenAPI3.Utils.ModelSupport.Utils
{
}

namespace Elrevia.Together.OpenAPI3.Ui.Viewers
{
}

namespace Elrevia.Together.OpenAPI3.Ui.Viewers.View
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.Specialized.Connectors
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.Specialized.Connectors.Connector
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.Specialized.Connectors.EntityConnectors
{
}

namespace Elrevia.Together.OpenAPI3.Diagram.Specialized.Connectors.DependencyConnectors
{
}

namespace Elrevia.Together.OpenAPI3.IDECore.Events
{
}

namespace Elrevia.Together.ModelBasics.Actions
{
}
