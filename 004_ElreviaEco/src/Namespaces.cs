// Namespaces that using directives of this part name and that hold no type it uses (Elrevia.Eco.Expr,
// Elrevia.Eco.RuntimeSupport). A namespace with no type is not carried across assemblies, so they stand here, empty.
namespace Elrevia.Eco.Expr
{
}

namespace Elrevia.Eco.RuntimeSupport
{
}
