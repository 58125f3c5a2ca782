namespace com.tormera.modules.nlayout.@event
{
	
	/// <summary> Grouped print options some of which necessary for the layout manager and some of which are
	/// not.
	/// 
	/// </summary>
	public interface PrintOptions
	{
		/// <summary>
		/// The page and field sizes can each be set whole, as a Dimension, or one side at a time.
		/// </summary>
		void setPageSize(java.awt.Dimension size);
		void setPageWidth(int width);
		void setPageHeight(int height);
		java.awt.Dimension getPageSize();
		int getPageWidth();
		int getPageHeight();
		void setFieldSize(java.awt.Dimension size);
		void setFieldWidth(int width);
		void setFieldHeight(int height);
		java.awt.Dimension getFieldSize();
		int getFieldWidth();
		int getFieldHeight();
	}
}
