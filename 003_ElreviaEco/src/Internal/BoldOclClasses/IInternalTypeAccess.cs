/*
 * Contract for objects that can return their TOclType.
 */
namespace Elrevia.Eco.Internal.BoldOclClasses {
    public interface IInternalTypeAccess {
        TOclType GetType();
    }
}
