/*
 * Runs one layout with an algorithm picked for a diagram type. createAlgorithmItself looks the
 * name up in the algorithms keeper, and when there is no name or no match it takes the best
 * algorithm for the type. doLayout creates the algorithm if needed, runs it and then drops it.
 */
using System;
namespace com.tormera.modules.impl.nlayout
{
	using DiagramType = com.tormera.modules.nlayout.uml.DiagramType;
	using Algorithm = com.tormera.modules.nlayout.algorithm.Algorithm;
	using AlgorithmInfo = com.tormera.modules.nlayout.AlgorithmInfo;
	using LayoutAccess = com.tormera.modules.nlayout.LayoutAccess;
	using ManagerRequest = com.tormera.modules.nlayout.algorithm.ManagerRequest;
    using ManagerResponse = com.tormera.modules.nlayout.algorithm.ManagerResponse;
    
    public class AlgorithmWrapper
	{
		
		private Algorithm algorithm;
		private DiagramType diagramType;
		
		public AlgorithmWrapper(DiagramType diagramType)
		{
			algorithm = null;
			this.diagramType = diagramType;
		}
		
		public virtual bool createAlgorithmItself(System.String algorithmName)
		{
			AlgorithmInfo info = null;
			if (algorithmName != null)
			{
				info = LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getAlgorithmInfoForName(algorithmName);
			}
			if (info == null || algorithmName == null)
			{
				// Also reached when a name is given but the keeper does not find it.
				info = LayoutAccess.getLayoutFactoryManager().getLayoutFactory().getAlgorithmsKeeper().getBestAlgorithmInfo(diagramType);
			}
			algorithm = info == null?null:info.getInstance();
			return algorithm != null?true:false;
		}
		
		public virtual bool doLayout(ManagerRequest request, ManagerResponse response, System.String algorithmName)
		{
			if (algorithm == null && !createAlgorithmItself(algorithmName))
			{
				return false;
			}
			bool done = false;
			try
			{
				done = algorithm.doLayout(request, response);
			}
			finally
			{
				// Cleared even when the layout throws, so every call to doLayout creates a new
				// instance.
				algorithm = null;
			}
			return done;
		}
	}
}
