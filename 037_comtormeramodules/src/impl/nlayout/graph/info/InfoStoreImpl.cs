/*
 * Keeps vertex infos and edge infos in two hash maps keyed by their GraphElementId. An info added
 * with an id that is already stored replaces the earlier entry. Each map is created on its first
 * add, so until then the iterator getters return null and the "no info" checks return true.
 * getNativeVertices maps the stored vertex infos back to the vertices of a given graph.
 */
using System;
using java.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.graph.info
{
	[JavaInterfaces("1;com/tormera/modules/nlayout/graph/info/InfoStore;")]
	public class InfoStoreImpl : InfoStore
	{
		private HashMap myVertexInfos;

		private HashMap myEdgeInfos;

		#region 公共方法
		/// <summary>
		/// A null info is ignored, and so is an info without an id. The map is created before the
		/// id check, so an info without an id still leaves an empty map behind; thereIsNoVertexInfo
		/// reports that case as empty too.
		/// </summary>
		public virtual void  addVertexInfo(VertexInfo vertexInfo)
		{
			if (vertexInfo == null)
				return ;
			if (myVertexInfos == null)
				myVertexInfos = new HashMap();
			GraphElementId id = vertexInfo.getId();
			if (id != null)
				myVertexInfos.put(id, vertexInfo);
		}
		
		public virtual void  addEdgeInfo(EdgeInfo edgeInfo)
		{
			if (edgeInfo == null)
				return ;
			if (myEdgeInfos == null)
				myEdgeInfos = new HashMap();
			GraphElementId id = edgeInfo.getId();
			if (id != null)
				myEdgeInfos.put(id, edgeInfo);
		}
		
		/// <summary>
		/// Returns null, not an empty iterator, before the first add; the order of the values
		/// follows HashMap and is not insertion order.
		/// </summary>
		public virtual Iterator getVerticesInfos()
		{
			if (myVertexInfos != null)
				return myVertexInfos.values().iterator();
			return null;
		}
		
		public virtual Iterator getEdgesInfos()
		{
			if (myEdgeInfos != null)
				return myEdgeInfos.values().iterator();
			return null;
		}
		
		/// <summary>
		/// True when the map was never created and also when it exists but holds no entries.
		/// </summary>
		public virtual bool thereIsNoEdgeInfo()
		{
			return !((myEdgeInfos != null) && (myEdgeInfos.size() != 0));
		}
		
		public virtual bool thereIsNoVertexInfo()
		{
			return !((myVertexInfos != null) && (myVertexInfos.size() != 0));
		}
		
		public virtual bool containsInfoForVertex(GraphElementId vertexId)
		{
			return ((myVertexInfos != null) && myVertexInfos.containsKey(vertexId));
		}
		
		public virtual bool containsInfoForEdge(GraphElementId edgeId)
		{
			return ((myEdgeInfos != null) && myEdgeInfos.containsKey(edgeId));
		}
		
		/// <summary>
		/// Returns null when the store holds no vertex info. Otherwise each info's id is looked up
		/// in the graph, and ids the graph does not know are skipped. For example, three stored
		/// infos of which the graph knows two give a list of two vertices, and the list can be
		/// empty.
		/// </summary>
		public virtual ArrayList getNativeVertices(Graph graph)
		{
			if (thereIsNoVertexInfo())
				return null;
			ArrayList vertices = new ArrayList();
			Iterator infos = getVerticesInfos();
			while (infos.hasNext())
			{
				VertexInfo info = (VertexInfo) infos.next();
				Vertex curr = graph.getVertex(info.getId());
				if (curr != null)
					vertices.add(curr);
			}
			return vertices;
		}
		#endregion
		
		/// <summary>
		/// A map that was never created prints as " = null". Each entry is indented with two tabs,
		/// and the vertex and edge info strings shown here end in a newline of their own.
		/// </summary>
		public override System.String ToString()
		{
			System.Text.StringBuilder info = new System.Text.StringBuilder("info store: \n\tvertices infos:\n");
			if (myVertexInfos == null)
				info.Append(new System.Text.StringBuilder(" = null"));
			else
			{
				Iterator vertices = getVerticesInfos();
				while (vertices.hasNext())
				{
					info.Append("\t\t" + "" + vertices.next());
				}
			}
			info.Append("\n\tedges infos:\n");
			if (myEdgeInfos == null)
				info.Append(new System.Text.StringBuilder(" = null"));
			else
			{
				Iterator edges = getEdgesInfos();
				while (edges.hasNext())
				{
					info.Append("\t\t" + "" + edges.next());
				}
			}
			return info.ToString();
		}
		
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		public InfoStoreImpl()
		{
		} 
	}
}
