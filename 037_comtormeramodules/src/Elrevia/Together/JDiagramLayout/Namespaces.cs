// com.tormera.modules.nlayout.quality and nlayout.graph.vertex, named by using directives of
// LayoutConverter, hold no type; a namespace with no type is not carried across assemblies, so they
// stand here, empty.
namespace com.tormera.modules.nlayout.quality
{
}

namespace com.tormera.modules.nlayout.graph.vertex
{
}
