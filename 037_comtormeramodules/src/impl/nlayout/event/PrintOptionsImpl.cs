/*
 * Holds the print page size and the working field size as java.awt.Dimension objects. The objects
 * passed in are stored as given, and the width and height setters change them in place, so the
 * caller's Dimension sees each change. isValid reports whether both sizes are present. The int
 * getters read the sizes directly.
 */
using System;
using java.lang;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using java.awt;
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
	/// Описывает объект, содержащий в себе поля страницы печати.
	/// 
	/// </summary>
	[JavaInterfaces("1;com/tormera/modules/nlayout/event/PrintOptions;")]
   public class PrintOptionsImpl:PrintOptions
	{
		private java.awt.Dimension mPageSize;
		private java.awt.Dimension mFieldSize;
		
		public PrintOptionsImpl(java.awt.Dimension pageSize, java.awt.Dimension fieldSize)
		  :base()
		{
			mPageSize = pageSize;
			mFieldSize = fieldSize;
		}
		
		public virtual void  setPageSize(java.awt.Dimension  size)
		{
			mPageSize = size;
		}

      public virtual void setPageWidth(int width)
	  {
		  if (this.mPageSize == null)
		  {
 			 // With no page size set, the new width is dropped and no Dimension is created.
 			 return;
		  }
		  this.mPageSize.width = width;
	  }

      public virtual void setPageHeight(int height)
	  {
		  if (this.mPageSize == null)
		  {
			  return;
		  }
		  this.mPageSize.height = height;
	  }

      public virtual java.awt.Dimension getPageSize()
	  {
		  return mPageSize;
	  }

      public virtual int getPageWidth()
	  {
		  // Needs a non-null page size, so check isValid first.
		  return mPageSize.width;
	  }

      public virtual int getPageHeight()
	  {
		  return mPageSize.height;
	  }
		
		public virtual void  setFieldSize(java.awt.Dimension  size)
		{
			mFieldSize = size;
		}


      public virtual void setFieldWidth(int width)
	  {
		  if (mFieldSize == null)
		  {
			  return;
		  }
		  // Changes the Dimension passed to the constructor or to setFieldSize, not a private
		  // copy.
		  mFieldSize.width = width;
	  }

      public virtual void setFieldHeight(int height)
	  {
		  if (mFieldSize == null)
		  {
			  return;
		  }
		  mFieldSize.height = height;
	  }

      public virtual java.awt.Dimension getFieldSize() 
	  {
		  return mFieldSize;
	  }

      public virtual int getFieldWidth()
	  {
		  // Needs a non-null field size, as the page getters need a page size.
		  return mFieldSize.width;
	  }

      public virtual int getFieldHeight()
	  {
		  return mFieldSize.height;
	  }
		
		public virtual bool isValid()
		{
			bool result;
			// Both sizes are required. Example: a page of (800, 600) with no field size gives
			// false.
			if ((mPageSize == null) || (mFieldSize == null))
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
			// Unlike the int getters, this handles a missing size by printing null. Example: page
			// (800, 600) and no field gives "PrintOptions: pageSize = (800, 600) ; fieldSize =
			// null" followed by a newline.
			System.String res = "PrintOptions: pageSize = ";
			if (mPageSize != null)
			{
				res += "(" + mPageSize.width + ", " + mPageSize.height + ")";
			}
			else
			{
				res += "null";
			}
			res += " ; fieldSize = ";
			if (mFieldSize != null)
			{
				res += "(" + mFieldSize.width + ", " + mFieldSize.height + ")";
			}
			else
			{
				res += "null";
			}
			return res + "\n";
		}
	}
}
