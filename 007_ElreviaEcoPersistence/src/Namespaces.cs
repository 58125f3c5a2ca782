// A namespace that using directives of this part name and that holds no type it uses (Elrevia.Eco.PersistenceMapping).
// A namespace with no type is not carried across assemblies, so it stands here, empty.
namespace Elrevia.Eco.PersistenceMapping
{
}
