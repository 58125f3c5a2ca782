// Namespaces that using directives of this part name and that hold no type it uses: the host's
// OpenAPI3.Enums, the model's Core, Exceptions, Features, Projects, Services,
// Services.Verifier and TagsUtils, the model basics' containers, elements and projectelements, and
// this part's own Framework and parser. A namespace with no type is not carried across assemblies,
// so they stand here, empty. (Elrevia.Together.Model, which five files name too, can be no namespace:
// 012 names the model's Model interface by its simple name within Elrevia.Together; those using lines
// are dropped.)
namespace Elrevia.Together.OpenAPI3.Enums
{
}

namespace Elrevia.Together.OpenAPI3.Model.Core
{
}

namespace Elrevia.Together.OpenAPI3.Model.Exceptions
{
}

namespace Elrevia.Together.OpenAPI3.Model.Features
{
}

namespace Elrevia.Together.OpenAPI3.Model.Projects
{
}

namespace Elrevia.Together.OpenAPI3.Model.Services.Verifier
{
}

namespace Elrevia.Together.OpenAPI3.Model.TagsUtils
{
}

namespace Elrevia.Together.ModelBasics.containers
{
}

namespace Elrevia.Together.ModelBasics.elements
{
}

namespace Elrevia.Together.ModelBasics.projectelements
{
}

namespace Elrevia.Together.XMIExchange.Framework
{
}

namespace Elrevia.Together.XMIExchange.parser
{
}
