// Elrevia.Data.Design, named by MSSConnectionString's using directive; no type of it is used here.
// A namespace with no type is not carried across assemblies, so the provider core (033) can't
// supply it without a type that nothing uses; it stands here, empty.
namespace Elrevia.Data.Design
{
}
