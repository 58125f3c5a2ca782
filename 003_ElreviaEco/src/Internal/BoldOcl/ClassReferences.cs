using Elrevia.Eco.Internal.BoldOclClasses;
using Elrevia.Eco.ObjectRepresentation;

// The class references (metaclasses) that the OCL units' helper methods name but whose classes leave out, and the
// locals record of TBoldOclEvaluatorVisitor.VisitTBoldOclMember.
namespace Elrevia.Eco.Internal.BoldOcl
{
	public partial class TBoldOcl
	{
		public class MetaClass : __na21253d601aa31a4612b438b
		{
			public MetaClass() { FInstanceTypeHandle = typeof(TBoldOcl).TypeHandle; }
		}
	}

	public partial class TBoldOclEvaluatorFactory
	{
		public class ael : __na21253d601aa31a4612b438b
		{
			public ael() { FInstanceTypeHandle = typeof(TBoldOclEvaluatorFactory).TypeHandle; }
		}
	}
}

namespace Elrevia.Eco.Internal.BoldOclEvaluator
{
	internal partial class TBoldOCLSortClass
	{
		public class aec : __na21253d601aa31a4612b438b
		{
			public aec() { FInstanceTypeHandle = typeof(TBoldOCLSortClass).TypeHandle; }
		}
	}

	internal struct br
	{
		public TBoldOclMember N;
		public IObjectList OldObjectList;
		public IObject LoopObject;
	}
}
