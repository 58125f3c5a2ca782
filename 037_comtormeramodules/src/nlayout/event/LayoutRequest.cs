using System;

namespace com.tormera.modules.nlayout.@event
{
	using com.tormera.modules.nlayout.identification;
	using com.tormera.modules.nlayout.graph.info;
	
	/// <summary> Request to sub/manager... to do layout The request contains all information needed for the
	/// layout to be done
	/// 
	/// </summary>
	public interface LayoutRequest
	{
		/// <summary>
		/// getElementsToSave and setCreatedElements pass element sets into the layout.
		/// thereAreNoCreatedElements reports when the created set is empty.
		/// </summary>
		PrintOptions getPrintOptions();
		
		void setPrintOptions(PrintOptions printOptions);
		
		System.String getAlgorithmName();
		
		void setAlgorithmName(System.String algorithmName);
		
		double getVisibleAreaProportion();
		
		void setVisibleAreaProportion(double visibileAreaProportion);
		
		java.util.List getElementsToSave();
		
		void setElementsToSave(java.util.List elementsToSafe);
		
		InfoStore getCreatedElements();
		
		void setCreatedElements(InfoStore createdElements);
		
		bool thereAreNoCreatedElements();
	}
}
