/*
 * Keeps an AlgorithmInfo for every service registered under Algorithm and answers lookups over
 * them. The list is loaded on first use by any lookup, from the service manager's Algorithm
 * services wrapped by the layout factory, and then kept in registration order. Lookups either
 * match the name from getName or compare qualities per diagram type.
 */
using System;
using java.util;
namespace com.tormera.modules.impl.nlayout
{
	using ArrayList = java.util.ArrayList;
	using Enumeration = java.util.Enumeration;
	using Iterator = java.util.Iterator;
	using List = java.util.List;
	using Class = java.lang.Class;
	using StringBuffer = java.lang.StringBuffer;
	using DiagramType = com.tormera.modules.nlayout.uml.DiagramType;
	using Algorithm = com.tormera.modules.nlayout.algorithm.Algorithm;
	using AlgorithmInfo = com.tormera.modules.nlayout.AlgorithmInfo;
	using AlgorithmsKeeper = com.tormera.modules.nlayout.AlgorithmsKeeper;
	using LayoutAccess = com.tormera.modules.nlayout.LayoutAccess;
	using LService = com.tormera.modules.nlayout.LService;
	public class AlgorithmsKeeperImpl:AlgorithmsKeeper
	{
		private List algorithmInfos;
		private List algorithmNames;
		/// <summary>
		/// The diagram type the cached algorithmNames list was built for.
		/// </summary>
		private DiagramType algorithmNamesType;
		
		private void  loadAlgorithms()
		{
			algorithmInfos = new ArrayList();
			// Each call builds a fresh list in the order the service manager registered the
			// algorithms.
			Enumeration services = LayoutAccess.getServiceManager().services(Class.FromType(typeof(Algorithm)));
			while (services.hasMoreElements())
			{
				AlgorithmInfo info = LayoutAccess.getLayoutFactoryManager().getLayoutFactory().createAlgorithmInfo((LService) services.nextElement());
				algorithmInfos.add(info);
			}
		}
		
		public virtual AlgorithmInfo getBestAlgorithmInfo(DiagramType diagramType)
		{
			AlgorithmsKeeperImpl keeper = this;
			if (diagramType == null || diagramType.isWrong())
			{
				// Falls back to a fixed diagram type when none, or an invalid one, is given.
				diagramType = DiagramType.getDiagramType(4);
			}
			if (algorithmInfos == null)
			{
				keeper.loadAlgorithms();
			}
			AlgorithmInfo candidate;
			AlgorithmInfo best = null;
			sbyte quality;
			sbyte bestQuality = 0;
			for (int index = 0; index < algorithmInfos.size(); index++)
			{
				candidate = (AlgorithmInfo) algorithmInfos.get(index);
				// The first candidate is the default, so a non-empty list never gives null, even
				// when no candidate fits the type.
				if (best == null)
				{
					best = candidate;
				}
				quality = candidate.getQuality(diagramType);
				if (quality == sbyte.MinValue)
				{
					continue;
				}
				// Only a quality strictly above the best so far wins, so zero or negative values
				// never replace the default and on equal qualities the earlier entry stays. For
				// CLASS with the registered values, sugiyama sets 95 and the legacy entry's 98
				// replaces it.
				if (quality > bestQuality)
				{
					bestQuality = quality;
					best = candidate;
				}
			}
			return best;
		}
		
		public virtual AlgorithmInfo getAlgorithmInfo(System.String algorithmName)
		{
			if (algorithmInfos == null)
			{
				loadAlgorithms();
			}
			AlgorithmInfo info = null;
			for (int index = 0; index < algorithmInfos.size(); index++)
			{
				info = (AlgorithmInfo) algorithmInfos.get(index);
				// A null algorithmName matches nothing, so it gives null just like an unknown
				// name.
				if (info.getName().Equals(algorithmName))
				{
					return info;
				}
			}
			return null;
		}
		
		public virtual Iterator getAlgorithmInfosIterator()
		{
			AlgorithmsKeeperImpl keeper = this;
			if (algorithmInfos == null)
			{
				keeper.loadAlgorithms();
			}
			return algorithmInfos.iterator();
		}
		
		public virtual int getAlgorithmsAmount()
		{
			AlgorithmsKeeperImpl keeper = this;
			if (algorithmInfos == null)
			{
				keeper.loadAlgorithms();
			}
			return algorithmInfos.size();
		}
		
		public  override System.String ToString()
		{
			return new StringBuffer().append("algorithms =  ").append((System.Object) algorithmInfos).ToString();
		}
		
		/// <summary>
		/// The list is cached for the last diagram type passed and rebuilt when diagramType changes.
		/// </summary>
		public virtual List getAllAlgorithmsNames(DiagramType diagramType)
		{
			AlgorithmsKeeperImpl keeper = this;
			// The static Equals handles null on either side, so a null type is cached like any
			// other.
			if (algorithmNames == null || !Equals(algorithmNamesType, diagramType))
			{
				algorithmNames = new ArrayList();
				algorithmNamesType = diagramType;
				if (algorithmInfos == null)
				{
					keeper.loadAlgorithms();
				}
				for (int index = 0; index < algorithmInfos.size(); index++)
				{
					AlgorithmInfo info = (AlgorithmInfo) algorithmInfos.get(index);
					if (info.isApplicable(diagramType))
					{
						algorithmNames.add(info.getName());
					}
				}
			}
			// The same list object is returned on every call for one type, so callers share it.
			return algorithmNames;
		}
		
		public virtual AlgorithmInfo getAlgorithmInfoForName(System.String name)
		{
			AlgorithmsKeeperImpl keeper = this;
			if (name == null)
			{
				return null;
			}
			if (algorithmInfos == null)
			{
				keeper.loadAlgorithms();
			}
			for (int index = 0; index < algorithmInfos.size(); index++)
			{
				AlgorithmInfo info = (AlgorithmInfo) algorithmInfos.get(index);
				// Same loop as getAlgorithmInfo, but a null name is turned away before the list is
				// loaded.
				if (info.getName().Equals(name))
				{
					return info;
				}
			}
			return null;
		}
		
		public AlgorithmsKeeperImpl()
		{
			algorithmInfos = null;
			algorithmNames = null;
		}
	}
}
