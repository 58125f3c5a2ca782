/*
 * Joins the handle's explicit IPersistenceHandleImpl and IPersistenceHandleDbImpl properties to
 * its get_ and set_ accessor methods, so reads and writes through those interfaces reach the
 * accessors, and makes each concrete handle supply its SqlDatabaseConfig.
 */
namespace Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB
{
	using Elrevia.Eco.Persistence.Configuration;

	// The handle's interface properties joined to its accessors, the configuration each handle gives, and its
	// class reference.
	public abstract partial class AbstractPersistenceHandleDB
	{
		public abstract SqlDatabaseConfig get_SQLDatabaseConfig();

		bool Elrevia.Eco.Internal.DefaultImpl.IPersistenceHandleImpl.Active { get { return get_Active(); } set { set_Active(value); } }
		string Elrevia.Eco.Internal.DefaultImpl.IPersistenceHandleDbImpl.ClockLogGranularity { get { return get_ClockLogGranularity(); } set { set_ClockLogGranularity(value); } }
		bool Elrevia.Eco.Internal.DefaultImpl.IPersistenceHandleDbImpl.EvolutionSupport { get { return get_EvolutionSupport(); } set { set_EvolutionSupport(value); } }

		public class yj : __na21253d601aa31a4612b438b
		{
			/// <summary>
			/// One shared instance, created when the type is first initialized.
			/// </summary>
			public static readonly yj caq = new yj();
			/// <summary>
			/// Records the type handle of AbstractPersistenceHandleDB in the inherited
			/// FInstanceTypeHandle.
			/// </summary>
			public yj() { FInstanceTypeHandle = typeof(AbstractPersistenceHandleDB).TypeHandle; }
			public virtual object __n44d8890f883820620ec58307() { return null; }
		}
	}
}
