// Namespaces that using directives of this part name and that hold no type it uses: the host's
// ModelBasics.Basics, EcoCommon and the model's Feature, DataTypedElements, Framework, Elements.Containers,
// Collaborations, Actions, Activities, StateMachines, Relationships, Deployments, CommonBehaviors, UseCases
// and View namespaces. A namespace with no type is not carried across assemblies, so they stand here, empty.
namespace Elrevia.Together.ModelBasics.Basics
{
}

namespace Elrevia.Together.EcoCommon
{
}

namespace Elrevia.Together.OpenAPI3.Model.Feature
{
}

namespace Elrevia.Together.OpenAPI3.Model.DataTypedElements
{
}

namespace Elrevia.Together.OpenAPI3.Model.Framework
{
}

namespace Elrevia.Together.OpenAPI3.Model.Elements.Containers
{
}

namespace Elrevia.Together.OpenAPI3.Model.Collaborations
{
}

namespace Elrevia.Together.OpenAPI3.Model.Actions
{
}

namespace Elrevia.Together.OpenAPI3.Model.Activities
{
}

namespace Elrevia.Together.OpenAPI3.Model.StateMachines
{
}

namespace Elrevia.Together.OpenAPI3.Model.Relationships
{
}

namespace Elrevia.Together.OpenAPI3.Model.Deployments
{
}

namespace Elrevia.Together.OpenAPI3.Model.CommonBehaviors
{
}

namespace Elrevia.Together.OpenAPI3.Model.UseCases
{
}

namespace Elrevia.Together.OpenAPI3.Model.View
{
}
