using System;
using System.Data;
using System.Web.UI;

namespace Elrevia.Data.Web
{
	/// <summary>
	/// Defines the event data for the <see cref="DBWebDataSource.OnBeforePost"/>
    /// and <see cref="DBWebDataSource.AfterPost"/> events.
	/// </summary>
	public class WebControlEventArgs : EventArgs
	{
		/// <summary>
		/// A data member that references the current DataSet class.
		/// </summary>
		DataSet fDS;

		/// <summary>
		/// The constructor to set the current dataset
		/// </summary>
		/// <param name="dataSet">The value for the fDS member</param>
		public WebControlEventArgs(DataSet dataSet)
		{
			fDS = dataSet;
		}

		/// <summary>
		/// Returns the data in the current DataSet.
		/// </summary>
		public DataSet DataSet
		{
			get
			{
				return fDS;
			}
		}
	}
}
