/*
 * Factory contract that builds an OCL service from a type system and three supporting services.
 */
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlRt;

namespace Elrevia.Eco.Internal.BoldElements {
    public interface IEvaluatorFactory {
        IOclService CreateEvaluator(IEcoTypeSystem Model, IVariableFactoryService VariableFactory, IExtentService ExtentService,
                                    IVersionService VersionService);
    }
}
