namespace Elrevia.Eco.Persistence
{
    using Elrevia.Eco.Internal.DefaultImpl;
    using System.ComponentModel;
    
    /// <summary>
    /// The PersistenceMapper component gives access to the persistence handle used to load
    /// and save objects.
    /// </summary>
    /// <include file="Doc/PersistenceMapper.xml" path="//member[@name='']/*"/>
	public abstract class PersistenceMapper : Component
	{
        /// <summary>
        /// Only this assembly and derived mappers can reach the handle that loads and saves
        /// objects.
        /// </summary>
        internal protected abstract IPersistenceHandleImpl PersistenceHandle { get; }
    }
}
