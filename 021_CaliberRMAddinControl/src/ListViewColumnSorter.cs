using System;
using System.Windows.Forms;
using System.Collections;

namespace CaliberRMAddin.Control
{
	/// <summary>
	/// Implements the IComparer interface to allow sorting of columns for the list view
	/// </summary>
	public class ListViewColumnSorter : IComparer 
	{
		/// <summary>
		/// Column to sort
		/// </summary>
		private int ColumnToSort;
		/// <summary>
		/// Sort order
		/// </summary>
		private SortOrder OrderOfSort;
		/// <summary>
		/// String comparer
		/// </summary>
		private CaseInsensitiveComparer ObjectCompare;

		/// <summary>
		/// Constructor
		/// </summary>
		public ListViewColumnSorter()
		{
			// Initialize the CaseInsensitiveComparer object
			ColumnToSort = 0;
			// With SortOrder.None, Compare reports every pair as equal until an order is chosen.
			OrderOfSort = SortOrder.None;
			ObjectCompare = new CaseInsensitiveComparer();
		}

		/// <summary>
		/// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="x">First object to be compared</param>
		/// <param name="y">Second object to be compared</param>
		/// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
		public int Compare(Object x, Object y) 
		{
			// Only the text of column ColumnToSort is compared, without regard to case. Numbers
			// therefore sort as text, so "10" comes before "9". Both items need a subitem at that
			// index.
			int compareResult;
			ListViewItem listviewX, listviewY;
			
			// Cast the objects to be compared to ListViewItem objects
			listviewX = (ListViewItem)x;
			listviewY = (ListViewItem)y;

			// Compare the two items
			compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

			// Calculate correct return value based on object comparison
			if (OrderOfSort == SortOrder.Ascending)
			{
				// Ascending sort is selected, return normal result of compare operation
				return compareResult;
			}
			else if (OrderOfSort == SortOrder.Descending)
			{
				// Descending sort is selected, return negative result of compare operation
				return (-compareResult);
			}
			else
			{
				// Return '0' to indicate they are equal
				return 0;
			}
		}

		/// <summary>
		/// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
		/// </summary>
		public int SortColumn 
		{
			// There is no range check. The value must be a valid subitem index whenever the list
			// sorts.
			set 
			{
				ColumnToSort = value;
			}
			get 
			{
				return ColumnToSort;
			}
		}
		/// <summary>
		/// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
		/// </summary>
		public SortOrder Order 
		{
			// Changing the order has no effect until the list's Sort() is called again.
			set 
			{
				OrderOfSort = value;
			}
			get 
			{
				return OrderOfSort;
			}
		}

	}
}
