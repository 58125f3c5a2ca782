using System;

namespace Elrevia.Data.Web
{
	/// <summary>
	/// Defines the event data for the <see cref="DBWebDataSource.OnScroll"/> event.
	/// </summary>
	public class OnScrollEventArgs : EventArgs
	{
		private int fCurrentRow;
		private string fTableName;
		private int fPriorRow;

		/// <summary>
		/// User defined constructor to set the members
		/// </summary>
		public OnScrollEventArgs(string tableName, int currentRow, int priorRow)
		{
			fCurrentRow = currentRow;
			fTableName = tableName;
			fPriorRow = priorRow;
		}

		/// <summary>
		/// The current row index.
		/// </summary>
		public int CurrentRow
		{
			get
			{
				return fCurrentRow;
			}
		}

		/// <summary>
		/// The previously selected row index.
		/// </summary>
		public int PriorRow
		{
			get
			{
				return fPriorRow;
			}
		}

		/// <summary>
		/// The data member that defines the TableName.
		/// </summary>
		public string TableName
		{
			get
			{
				return fTableName;
			}
		}
	}
}
