/*
 * Declares a single call through which an implementer receives a model provider.
 */
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Eco.MoldModelProvider;

namespace Elrevia.Eco.Internal.BoldPersistenceHandle
{
    public interface IMoldModelConsumer
    {
        void ConsumeModel(IMoldModelProvider Model);
    }
}
