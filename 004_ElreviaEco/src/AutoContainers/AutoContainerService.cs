/*
 * Declares contracts for building control containers: factories report whether they match a model
 * element and expose a container, and a service takes factories through AddFactory and hands out
 * containers.
 */
using Elrevia.Eco.UmlRt;
using Elrevia.Eco.Handles;
using Elrevia.Eco.ObjectRepresentation;

namespace Elrevia.Eco.AutoContainers
{
    public interface IAutoContainer
    {
        void BuildControls(IElement element);
        void HookUpGUI(EcoSpace ecoSpace, IElement element);
        EcoSpace EcoSpace
        {
            // Setter only: callers can assign the space but cannot read it back through this
            // interface.
            set;
        }
    }

    public interface IAutoContainerFactory
    {
        IAutoContainer AutoContainer
        {
            get;
        }

        bool Matches(IModelElement modelElement);
    }
    public interface IAutoContainerService
    {
        IAutoContainer CreateContainer(Elrevia.Eco.Handles.EcoSpace ecoSpace, Elrevia.Eco.ObjectRepresentation.IElement element);
        void AddFactory(IAutoContainerFactory autoContainerFactory);
        IAutoContainer AutoContainerForClassifier(IClassifier classifier);
    }
}
