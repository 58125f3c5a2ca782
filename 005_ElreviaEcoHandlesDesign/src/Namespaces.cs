// Namespaces that using directives of this part name and that hold no type it uses (Elrevia.Eco.Data,
// Elrevia.Eco.Data.Uml, Elrevia.Eco.Setup, Elrevia.Eco.ObjectSpace, Elrevia.Eco.UmlCodeAttributes.Design). A namespace
// with no type is not carried across assemblies, so they stand here, empty.
namespace Elrevia.Eco.Data
{
}

namespace Elrevia.Eco.Data.Uml
{
}

namespace Elrevia.Eco.Setup
{
}

namespace Elrevia.Eco.ObjectSpace
{
}

namespace Elrevia.Eco.UmlCodeAttributes.Design
{
}
