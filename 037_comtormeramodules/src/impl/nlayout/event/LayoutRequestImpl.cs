using System;
using java.util;
using java.lang;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;

using com.tormera.modules.impl.nlayout.graph;
using com.tormera.modules.impl.nlayout.graph.info;
using com.tormera.modules.impl.nlayout.identification;
using com.tormera.modules.nlayout.@event;
using com.tormera.modules.nlayout.graph;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.nlayout.identification;

namespace com.tormera.modules.impl.nlayout.@event
{
	
	/// <summary>
	/// Описывает запрос на проведение фоновой раскладки.
	/// 
	/// </summary>
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/LayoutRequest;")]
	public class LayoutRequestImpl:LayoutRequest
	{
		
		/// <summary>
		/// All fields are null, zero or false until set. A null print options object means printing
		/// is not configured.
		/// </summary>
		private java.util.List elementsForSave;
		private System.String algorithmName;
		private PrintOptions printOptions;
		/// <summary>
		/// Defaults to 0.0 when never set.
		/// </summary>
		private double visibleAreaProportion;
		private InfoStore newInfo;
		
		public LayoutRequestImpl()
		{
		}
		
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="algorithmName">имя алгоритма
		/// </param>
		public LayoutRequestImpl(System.String algorithmName)
		{
			this.algorithmName = algorithmName;
		}
		
		/// <summary>
		/// Возвращает объект, содержащий информацию о печати.
		/// 
		/// </summary>
		/// <returns> объект, содержащий информацию о печати или null, если объекта нет
		/// </returns>
		public virtual PrintOptions getPrintOptions()
		{
			return printOptions;
		}
		
		/// <summary>
		/// Устанавливает опции печати.
		/// 
		/// </summary>
		/// <param name="printOptions">опции печати; если null, то печать не установлена
		/// </param>
		public virtual void  setPrintOptions(PrintOptions printOptions)
		{
			this.printOptions = printOptions;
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
		/// Устанавливает имя алгоритма, который необходимо выполнить.
		/// Если имя алгоритма равно null, то будет использован алгоритм по умолчанию.
		/// Если будет задан не существующий алгоритм, то возникнет ошибка.
		/// 
		/// </summary>
		/// <param name="algorithmName">имя алгоритма
		/// </param>
		public virtual void  setAlgorithmName(System.String algorithmName)
		{
			this.algorithmName = algorithmName;
		}
		
		/// <summary>
		/// Возвращает параметры, описывающие видимую часть диаграммы
		/// 
		/// </summary>
		/// <returns> видимая часть диаграммы
		/// </returns>
		public virtual double getVisibleAreaProportion()
		{
			return this.visibleAreaProportion;
		}
		
		/// <summary>
		/// Устанавливает параметры, описывающие видимую часть диаграммы
		/// 
		/// </summary>
		/// <param name="visibileAreaProportion">параметры, описывающие видимую часть диаграммы
		/// </param>
		public virtual void  setVisibleAreaProportion(double visibileAreaProportion)
		{
			this.visibleAreaProportion = visibileAreaProportion;
		}
		
		/// <summary>
		/// Возвращает список элементов, которые необходимо сохранить.
		/// Размер оставшейся части вершины схемы при этом не меняется.
		/// 
		/// </summary>
		/// <returns> список идентификаторов сохраняемых элементов
		/// </returns>
		public virtual List getElementsToSave()
		{
			return elementsForSave;
		}
		
		/// <summary>
		/// Устанавливает ссылку на вектор элементов, которые необходимо сохранить.
		/// Размер оставшейся части вершины схемы при этом не изменяется.
		/// 
		/// </summary>
		/// <param name="elementsToSafe">вектор идентификаторов сохраняемых элементов
		/// </param>
		public virtual void  setElementsToSave(List elementsToSafe)
		{
			// The list is stored by reference. Changes the caller makes later are visible to the
			// layout.
			elementsForSave = elementsToSafe;
		}
		
		public virtual InfoStore getCreatedElements()
		{
			return this.newInfo;
		}
		
		public virtual void  setCreatedElements(InfoStore createdElements)
		{
			// Setting null here makes thereAreNoCreatedElements return true.
			this.newInfo = createdElements;
		}
		
		/// <summary>
		/// Проверяет, есть ли в запросе создаваемые рёбра и вершины
		/// </summary>
		/// <returns> пустовует ли запрос; true - если в запросе нет новых ребёр и вершин;
		/// false - в противном случае
		/// </returns>
		public virtual bool thereAreNoCreatedElements()
		{
			bool result;
			// True when there is no store, or when the store has neither edge nor vertex infos.
			// For example, a store holding only one vertex info gives false.
			if ((this.newInfo != null) && ((!this.newInfo.thereIsNoEdgeInfo()) || (!this.newInfo.thereIsNoVertexInfo())))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}
		
		public override System.String ToString()
		{
			// Each field is appended as it is, and null fields appear as "null".
			return new java.lang.StringBuffer("Layout request: ").append("algName = ").append(this.algorithmName).append("\n\t visibleAreaProportion = ").append(this.visibleAreaProportion).append("\n\t elementsToSave = ").append(this.elementsForSave).append("\n\t elementsToCreate = ").append(this.newInfo).append("\n\t printOptions = ").append(this.printOptions).append("\n").ToString();
		}
	}
}
