// Elrevia.Together.Core.BuildManager, Core.UI.PropertyGrid and Core.UI.TgControls.TgPropertyGrid, named
// by using directives of ConfigLevel, Utils and OptionsPage; no type of them is used here. A namespace
// with no type is not carried across assemblies, so the host's stand-in can't supply them without types
// that nothing uses; they stand here, empty.
namespace Elrevia.Together.Core.BuildManager
{
}

namespace Elrevia.Together.Core.UI.PropertyGrid
{
}

namespace Elrevia.Together.Core.UI.TgControls.TgPropertyGrid
{
}
