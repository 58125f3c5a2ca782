/*
 * Exposes a read-write expression string alongside a read-only static context.
 */
using Elrevia.Eco.Services;

namespace Elrevia.Eco.Handles
{
    public interface IHasEditableExpression
    {
        Elrevia.Eco.Services.IStaticContext StaticContext { get; }
        string Expression { get; set; }
    }
}
