using System;

namespace com.tormera.modules.nlayout
{
	using com.tormera.modules.nlayout.uml; 
	using com.tormera.modules.nlayout.algorithm;
	
	/// <summary>Provides info about layout algorithm </summary>
	public interface AlgorithmInfo
	{
		
		/// <summary>means that algorithm can not be used due lack of its features for a given diagram type </summary>
		const sbyte BAD_QUALITY = - 128;
		/// <summary>
		/// A quality of BAD_QUALITY, which is -128, marks the algorithm as unusable for that
		/// diagram type.
		/// </summary>
		sbyte getQuality(DiagramType diagramType);
		System.Boolean isApplicable(DiagramType diagramType);
		System.String getName();
		Algorithm getInstance();
	}
}
