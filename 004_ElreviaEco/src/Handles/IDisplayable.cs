/*
 * Declares a single Display operation for objects that can be shown.
 */
namespace Elrevia.Eco.Handles
{
    public interface IDisplayable
    {
        void Display();
    }
}
