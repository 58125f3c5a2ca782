using System;
using java.util;
using java.lang;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;


using com.tormera.modules.impl.nlayout.algorithm;
using com.tormera.modules.impl.nlayout.identification;
using com.tormera.modules.nlayout.algorithm;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.@event
{
	
	/// <summary>
	/// Описывает запрос на проведение локальной раскладки.
	/// 
	/// </summary>
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/InnerLayoutRequest;")]
	public class InnerLayoutRequestImpl:InnerLayoutRequest
	{
		
		/// <summary>
		/// Both fields stay null when the no-argument constructor is used. They are filled later
		/// through the setters.
		/// </summary>
		private GraphElementId parent;
		private System.String algorithmName;
		
		public InnerLayoutRequestImpl()
		{
		}
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="parentId">идентификатор объекта - родителя, для которого необходимо провести
		/// локальную раскладку
		/// </param>
		/// <param name="algorithmName">имя алгоритма локальной раскладки
		/// </param>
		public InnerLayoutRequestImpl(GraphElementId parentId, System.String algorithmName)
		{
			// Neither argument is checked. A null parent or algorithm name is stored as given.
			this.parent = parentId;
			this.algorithmName = algorithmName;
		}
		
		/// <summary>
		/// Возвращает имя алгоритма, который необходимо выполнить.
		/// 
		/// </summary>
		/// <returns> имя алгоритма
		/// </returns>
		public virtual System.String getAlgorithmName()
		{
			return algorithmName;
		}
		
		/// <summary>
		/// Возвращает идентификатор графического объекта - родителя
		/// 
		/// </summary>
		/// <returns> идентификатор графического объекта
		/// </returns>
		public virtual GraphElementId getParent()
		{
			return parent;
		}
		
		/// <summary>
		/// Устанавливает имя алгоритма, который необходимо выполнить.
		/// Если имя алгоритма равно null, то будет использован алгоритм по умолчанию.
		/// Если будет задан не существующий алгоритм, то возникнет ошибка.
		/// 
		/// </summary>
		/// <param name="algorithmName">
		/// </param>
		public virtual void  setAlgorithmName(System.String algorithmName)
		{
			// No lookup is done here. An unknown name is only detected when the algorithm is
			// resolved.
			this.algorithmName = algorithmName;
		}
		
		/// <summary>
		/// Устанавливает идентификатор графического объекта - родителя
		/// 
		/// </summary>
		/// <param name="parentId">идентификатор графического объекта
		/// </param>
		public virtual void  setParent(GraphElementId parentId)
		{
			this.parent = parentId;
		}


		public override System.String ToString()
		{
			// Null fields are appended as the text "null", so this is safe to call on a partly
			// filled request.
			return new java.lang.StringBuffer("Inner layout request: parentId = ").append(this.parent).append("; alg name = ").append(this.algorithmName).ToString();
		}
	}
}
