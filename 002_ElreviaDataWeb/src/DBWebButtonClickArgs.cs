using System;
using System.Web;

namespace Elrevia.Data.Web
{
	/// <summary>
	/// Defines the event data for the <see cref="DBWebDataSource.OnButtonClicked"/> event.
	/// </summary>
	public class DBWebButtonClickArgs : EventArgs
	{
		private string sButtonName;
		private object tblView;

		/// <summary>
		/// Constructor
		/// </summary>
		public DBWebButtonClickArgs(string button, object table)
		{
			sButtonName = button;
			tblView = table;
		}

		/// <summary>
		/// Get the current TableOrView object of type DataTable or DataView.
		/// </summary>
		public object TableOrView
		{
			get
			{
				return tblView;
			}
		}

		/// <summary>
		/// The name of the button that was clicked.
		/// </summary>
		public string ButtonName
		{
			get
			{
				return sButtonName;
			}
		}

	} // DBWebButtonClickArgs class
}
