using System;
using java.util;
using java.lang;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;


using com.tormera.modules.impl.nlayout.algorithm;
using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.impl.nlayout.identification;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.@event
{
	/// <summary>
	/// Описывает реакцию на LayoutRequest.
	/// </summary>
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/LayoutResponse;")]
	public class LayoutResponseImpl:LayoutResponse
	{
		
		/// <summary>
		/// Stays null until it is set. Every query below then falls back to null or false.
		/// </summary>
		private ManagerResponse response;
		private bool result;
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public LayoutResponseImpl()
		{
			// A new response reports failure until setResult(true) is called.
			result = false;
		}
		
		/// <summary>
		/// Конструктор.
		/// 
		/// </summary>
		/// <param name="managerResponse">контейнер, описывающий изменения в графической информации
		/// </param>
		public LayoutResponseImpl(ManagerResponse managerResponse)
		{
			result = false;
			this.response = managerResponse;
		}
		
		/// <summary>
		/// Устанавливает контейнер, описывающий изменения в графической информации после
		/// проведения раскладки.
		/// 
		/// </summary>
		/// <param name="managerResponse">контейнер, описывающий изменения в графической информации
		/// </param>
		public virtual void  setManagerResponse(ManagerResponse managerResponse)
		{
			this.response = managerResponse;
		}
		
		/// <summary>
		/// Возвращает результат раскладки - true, если раскладка прошла успешно,
		/// иначе возвращается false.
		/// 
		/// </summary>
		/// <returns> результат проведения раскладки
		/// </returns>
		public virtual bool getResult()
		{
			return result;
		}
		
		/// <summary>
		/// Устанавливает результат проведения раскладки - true, если раскладка прошла успешно,
		/// иначе возвращается false.
		/// 
		/// </summary>
		/// <param name="doLayoutResult">результат проведения раскладки
		/// </param>
		public virtual void  setResult(bool doLayoutResult)
		{
			this.result = doLayoutResult;
		}
		
		/// <summary>
		/// Возвращает итератор по вершинам, которые должны получить новую графическую информацию. Если
		/// контейнер, описывающий изменения в графической информации не был установлен, то возвращается
		/// null.
		/// </summary>
		/// <returns> итератор по обновленным вершинам
		/// </returns>
		public virtual Iterator getVerticesInfos()
		{
			// Callers must be ready for null here, not only for an empty iterator.
			if (this.response == null)
			{
				return null;
			}
			// Each call creates a new iterator over the manager's graph as it is at that moment.
			return new VerticesInfosIterator(this, this.response.getGraph());
		}
		
		/// <summary>
		/// Возвращает итератор по рёбрам, которые должны получить новую графическую информацию. Если
		/// контейнер, описывающий изменения в графической информации не был установлен, то возвращается
		/// null.
		/// </summary>
		/// <returns> итератор по обновленным рёбрам
		/// </returns>
		public virtual Iterator getEdgesInfos()
		{
			if (this.response == null)
			{
				return null;
			}
			return new EdgesInfosIterator(this, this.response.getGraph());
		}
		
		/// <summary>
		/// Проверяет, были ли изменены позиции вершин.
		/// 
		/// </summary>
		/// <returns> true - если позиции были изменены, false - если нет
		/// </returns>
		public virtual bool wereVertexPositionsChanged()
		{
			// With no manager response, nothing is reported as changed.
			if (this.response == null)
			{
				return false;
			}
			return this.response.wereVertexPositionsChanged();
		}
		
		/// <summary>
		/// Проверяет, были ли изменены размеры вершин.
		/// 
		/// </summary>
		/// <returns> true - если размеры были изменены, false - если нет
		/// </returns>
		public virtual bool wereVertexSizesChanged()
		{
			if (this.response == null)
			{
				return false;
			}
			return this.response.wereVertexSizesChanged();
		}
		
		/// <summary>
		/// Проверяет, были ли изменены структуры рёбер.
		/// 
		/// </summary>
		/// <returns> true - если структуры рёбер были изменены, false - если нет
		/// </returns>
		public virtual bool wereEdgeStructuresChanged()
		{
			if (this.response == null)
			{
				return false;
			}
			return this.response.wereEdgeStructuresChanged();
		}
		
		public override System.String ToString()
		{
			return new java.lang.StringBuffer("LayoutResponse:[ ").append("\n").append("ManagerResponse = ").append(this.response).append("\n").append("myLayoutResult = ").append(this.result).append("\n").append(".").ToString();
		}
		
		
		/// <summary>
		/// Walks the vertex ids of the graph and returns each vertex's info object, not the vertex
		/// itself.
		/// </summary>
		[JavaInterfaces("1;java/util/Iterator;")]
		[Inner]
		private class VerticesInfosIterator:Iterator
		{
			private void  InitBlock(LayoutResponseImpl enclosingInstance)
			{
				this.EnclosingInstance = enclosingInstance;
			}
			private LayoutResponseImpl EnclosingInstance;
			private com.tormera.modules.nlayout.graph.Graph graph;
			private Iterator iterator;
			
			public VerticesInfosIterator(LayoutResponseImpl enclosing_Instance, com.tormera.modules.nlayout.graph.Graph graph)
			{
				InitBlock(enclosing_Instance);
				// Both fields stay null when the graph is null, and hasNext then returns false.
				this.graph = null;
				this.iterator = null;
				this.graph = graph;
				if (this.graph != null)
				{
					this.iterator = this.graph.verticesIds();
				}
			}
			
			public virtual System.Object next()
			{
				// Assumes hasNext returned true. With a null graph, calling this fails.
				Vertex v = (Vertex) this.graph.getVertex((GraphElementId) this.iterator.next());
				VertexInfo info = v.getInfo();
				// Marks the info as not synchronized on every visit. Iterating changes the state
				// of the infos.
				info.setSynchronized(false);
				return info;
			}
			
			public virtual bool hasNext()
			{
				bool result;
				if ((this.graph != null) && (this.iterator.hasNext()))
				{
					result = true;
				}
				else
				{
					result = false;
				}
				return result;
			}
			
			public virtual void  remove()
			{
				// Removes from the graph's vertex id iterator. The effect depends on that
				// iterator.
				this.iterator.remove();
			}
		}
		
		/// <summary>
		/// Returns all simple edges first, then all semi edges, as edge info objects.
		/// </summary>
		[JavaInterfaces("1;java/util/Iterator;")]
		[Inner]
		private class EdgesInfosIterator:Iterator
		{
			private void  InitBlock(LayoutResponseImpl enclosingInstance)
			{
				this.EnclosingInstance = enclosingInstance;
			}
			private LayoutResponseImpl EnclosingInstance;
			private com.tormera.modules.nlayout.graph.Graph graph;
			private Iterator simpleIterator;
			private Iterator semiIterator;
			
			public EdgesInfosIterator(LayoutResponseImpl enclosing_Instance, com.tormera.modules.nlayout.graph.Graph graph)
			{
				InitBlock(enclosing_Instance);
				this.graph = null;
				this.simpleIterator = null;
				this.semiIterator = null;
				this.graph = graph;
				if (this.graph != null)
				{
					this.simpleIterator = this.graph.simpleEdgesIds();
					this.semiIterator = this.graph.semiEdgesIds();
				}
			}
			
			public virtual System.Object next()
			{
				Iterator iterator;
				// The simple edges are used up before any semi edge is returned.
				if (this.simpleIterator.hasNext())
				{
					iterator = this.simpleIterator;
				}
				else
				{
					iterator = this.semiIterator;
				}
				Edge ed = (Edge) this.graph.getEdge((GraphElementId) iterator.next());
				EdgeInfo info = ed.getInfo();
				// As with vertices, each returned info is marked as not synchronized.
				info.setSynchronized(false);
				return info;
			}
			
			public virtual bool hasNext()
			{
				bool result;
				// Both iterators are null-checked because they are only created for a non-null
				// graph.
				if ((this.graph != null) && ((this.simpleIterator != null && this.simpleIterator.hasNext()) || (this.semiIterator != null && this.semiIterator.hasNext())))
				{
					result = true;
				}
				else
				{
					result = false;
				}
				return result;
			}
			
			public virtual void  remove()
			{
			}
		}
	}
}
