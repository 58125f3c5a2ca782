namespace Elrevia.Eco.Internal.BoldPersistenceHandleFileXML
{
	// The class reference of the XML file handle, which its error messages name.
	public partial class PersistenceHandleFileXML
	{
		public class aeu : __na21253d601aa31a4612b438b
		{
			public aeu() { FInstanceTypeHandle = typeof(PersistenceHandleFileXML).TypeHandle; }
		}
	}
}
