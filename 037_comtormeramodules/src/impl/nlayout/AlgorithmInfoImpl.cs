/*
 * Describes one algorithm service for layout selection: its display name, its quality per diagram
 * type and a way to create the algorithm. The name and the qualities are read lazily from the
 * LService on first use and then kept. getQuality and isApplicable both trigger b, which parses
 * the "layouttype" and "layoutquality" properties into a map from DiagramType to a byte.
 */
using System;
using java.util;
namespace com.tormera.modules.impl.nlayout
{
	using HashMap = java.util.HashMap;
	using Iterator = java.util.Iterator;
	using StringBuffer = java.lang.StringBuffer;
	using DiagramType = com.tormera.modules.nlayout.uml.DiagramType;
	using Algorithm = com.tormera.modules.nlayout.algorithm.Algorithm;
	using AlgorithmInfo = com.tormera.modules.nlayout.AlgorithmInfo;
	using LService = com.tormera.modules.nlayout.LService;
	using LServiceManager = com.tormera.modules.nlayout.LServiceManager;
	public partial class AlgorithmInfoImpl:AlgorithmInfo
	{
		/// <summary>
		/// Null until b runs. After that it is never null, and it stays empty when the service
		/// lacks either property.
		/// </summary>
		private HashMap qualities;
		private System.String algorithmName;
		private LService algorithmService;
		
		public AlgorithmInfoImpl(LService service)
		{
			qualities = null;
			algorithmName = null;
			algorithmService = null;
			algorithmService = service;
		}
		
		private void  loadName()
		{
			if (algorithmService == null)
			{
				return ;
			}
			algorithmName = algorithmService.getLocalisedPropertyValue("algname");
		}
		
		public virtual sbyte getQuality(DiagramType diagramType)
		{
			AlgorithmInfoImpl info = this;
			if (qualities == null)
			{
				info.b();
			}
			java.lang.Byte quality = ((java.lang.Byte) qualities.get(diagramType));
			// sbyte.MinValue means the diagram type has no entry.
			// AlgorithmsKeeperImpl.getBestAlgorithmInfo skips candidates with this value.
			return ((System.Object) quality) != null ? quality.byteValue() : sbyte.MinValue;
		}
		
		public virtual bool isApplicable(DiagramType diagramType)
		{
			AlgorithmInfoImpl info = this;
			if (qualities == null)
			{
				info.b();
			}
			return qualities.containsKey(diagramType);
		}
		
		/// <summary>
		/// Loads the qualities from the service: "layouttype" and "layoutquality" hold
		/// space-separated diagram type names and qualities, matched position by position.
		/// </summary>
		private void b()
		{
			qualities = new HashMap();
			if (algorithmService == null)
			{
				return;
			}
			System.String types = algorithmService.getPropertyValue("layouttype");
			System.String values = algorithmService.getPropertyValue("layoutquality");
			if (types == null || values == null)
			{
				return;
			}
			System.String[] typeNames = types.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
			System.String[] qualityValues = values.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries);
			// Pairs stop at the shorter array, so "CLASS COMPONENT" with "95" gives only CLASS
			// mapped to 95.
			for (int i = 0; i < typeNames.Length && i < qualityValues.Length; i++)
			{
				DiagramType type = DiagramType.getDiagramType(DiagramType.getTypeForName(typeNames[i]));
				// The parsed int is cast to sbyte, so values above 127 wrap around, for example
				// 200 becomes -56. A non-number makes parseInt throw after the map was already
				// assigned, so later calls see it partly filled and do not reload.
				qualities.put(type, new java.lang.Byte((sbyte) java.lang.Integer.parseInt(qualityValues[i])));
			}
		}

		public virtual System.String getName()
		{
			AlgorithmInfoImpl info = this;
			if (algorithmName == null)
			{
				// If the service gives no localised name, algorithmName stays null and this lookup
				// is repeated on every call.
				info.loadName();
			}
			return algorithmName;
		}
		
		public virtual Algorithm getInstance()
		{
			// Returns null when built without a service. Otherwise it delegates to
			// LServiceManager.getServiceInstance with the stored service.
			return algorithmService != null?(Algorithm) LServiceManager.getServiceInstance(algorithmService):null;
		}
		
		public  override System.String ToString()
		{
			StringBuffer buffer = new StringBuffer("AlgorithmInfo: \n\tservice = ");
			buffer.append((System.Object) algorithmService);
			buffer.append("\n\tname = ");
			// Shows only what has been loaded so far. The name is null, and qualities print as
			// "null", until getName or a quality lookup has run.
			buffer.append(algorithmName);
			buffer.append("\n\tqualities = ");
			if (qualities == null)
			{
				buffer.append("null");
			}
			else
			{
				Iterator types = qualities.keySet().iterator();
				while (types.hasNext())
				{
					DiagramType type = (DiagramType) types.next();
					if (type == null)
					{
						continue;
					}
					java.lang.Byte quality = (java.lang.Byte) qualities.get(type);
					buffer.append("\n\t\t type = ");
					buffer.append(DiagramType.getName(type.getType()));
					buffer.append(", quality = ");
					buffer.append(((System.Object)quality) != null?quality.ToString():" invalid ");
				}
			}
			buffer.append("\n");
			return buffer.ToString();
		}
	}
}
