using System;
using System.Collections;
using System.Data;
using System.Web.UI;

namespace Elrevia.Data.Web
{
	/// <summary>
	/// Defines the event data for the <see cref="DBWebDataSource.OnError"/> event.
	/// </summary>
	public class OnErrorEventArgs : EventArgs
	{
		private ArrayList fErrors;
		private ArrayList fWarnings;

        /// <summary>
        /// The DataSet in which the errors occurred.
        /// </summary>
		private DataSet fDS;

		/// <summary>
		/// The lists are kept by reference, so later changes to them show up here. The warnings are
		/// stored but not exposed.
		/// </summary>
		public OnErrorEventArgs(DataSet ds, ArrayList errors, ArrayList warnings)
		{
			fErrors = errors;
			fWarnings = warnings;
			fDS = ds;
		}

		/// <summary>
		/// A property that returns the data in the current DataSet.
		/// </summary>
		public DataSet DataSet
		{
			get
			{
				return fDS;
			}
		}

		/// <summary>
		/// A property that returns the errors that have occurred so far.
		/// </summary>
		public ArrayList Errors
		{
			get
			{
				return fErrors;
			}
		}
	}
}
