using System;

namespace com.tormera.modules.nlayout
{
	using com.tormera.modules.nlayout.uml; 
	using com.tormera.modules.nlayout.algorithm;
	
	/// <summary> Storage for all available layout algorithms. It is a kind of monitor class to store and
	/// handle with all possible layout algorithms existing in the JLayout package
	/// </summary>
	public interface AlgorithmsKeeper
	{
		/// <summary>
		/// Looks up an algorithm by diagram type or by name.
		/// </summary>
		AlgorithmInfo getBestAlgorithmInfo(DiagramType diagramType);
		AlgorithmInfo getAlgorithmInfoForName(System.String name);
		/// <summary>
		/// The list of names depends on the diagram type.
		/// </summary>
		java.util.List getAllAlgorithmsNames(DiagramType diagramType);
		AlgorithmInfo getAlgorithmInfo(System.String algorithmName);
		java.util.Iterator getAlgorithmInfosIterator();
		/// <summary>
		/// Reports how many algorithms are registered, counted across all diagram types.
		/// </summary>
		int getAlgorithmsAmount();
	}
}
