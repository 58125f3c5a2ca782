/*
 * Base contract for layout elements, each carrying an attached user object and a selection flag.
 */
using System;

namespace com.tormera.modules.impl.nlayout.alg.legacy.service.layout
{
	public interface LayoutElement
	{
		void   setUserObject(System.Object obj);
		System.Object  getUserObject();
		void   setSelected(bool selected);
		bool   isSelected();
	}
}
