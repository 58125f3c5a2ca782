using com.tormera.modules.impl.nlayout.graph.info;
using com.tormera.modules.nlayout.graph.info;
using com.tormera.modules.impl.nlayout.identification;
using com.tormera.modules.nlayout.identification;
using java.util;
using java.lang;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using com.tormera.modules.nlayout.@event;


namespace com.tormera.modules.impl.nlayout.@event
{
	
	/// <summary>
	/// класс ответа на запрос на проведение локальной раскладки
	/// </summary>
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/InnerLayoutResponse;")]
	public class InnerLayoutResponseImpl : InnerLayoutResponse
	{
		/// <summary>
		/// Filled by the layout that produced this response. It stays null until setInfoStore is
		/// called.
		/// </summary>
		private InfoStore infoStore;
		
		/// <summary>
		/// Despite the accessor names, this holds a full rectangle, position included, not only a
		/// size.
		/// </summary>
		private java.awt.Rectangle occupiedArea; // занятая площадь

		  public virtual InfoStore getInfoStore()
		  {
			return infoStore;
		  }
		
		/// <summary>
		/// Устанавливает информацию об элементах, изменившихся в результате локальной раскладки
		/// </summary>
		/// <param name="updatedElements">информация об изменившихся элементах
		/// </param>
		public virtual void setInfoStore(InfoStore updatedElements)
		{
			// The store is kept by reference. Later changes to it show through getInfoStore.
			infoStore = updatedElements;
		}


	    public virtual java.awt.Rectangle getOccupiedAreaSize()
		{
			return occupiedArea;
		}

		public virtual void setOccupiedAreaSize(java.awt.Rectangle areaSize)
		{
			occupiedArea = areaSize;
		}
	}
}
