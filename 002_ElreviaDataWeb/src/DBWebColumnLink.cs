using System;
using System.Collections.Specialized;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Elrevia.Data.Web
{
    /// <summary>
    /// A <see cref="DBWebDataLink"/> extension class that contains a column name.
    /// This class can be used by a control to maintain the column linkage information.
    /// </summary>
	public class DBWebColumnLink : DBWebDataLink, IDBWebColumnLink
	{
		/// <summary>
		/// bstr of FColumnName
		/// </summary>
		protected string FColumnName;

		/// <summary>
		/// A constructor which calls the base class constructor.
		/// </summary>
        /// <param name="control">The control on which to set the ColumnName.</param>
		public DBWebColumnLink(WebControl control) : base(control)
		{
		}

		/// <summary>
		/// Empty names and an unbound table are accepted. A missing column in a bound table throws
		/// an exception. It returns false only when the table cannot be found, and in that case the
		/// name is not stored.
		/// </summary>
		private bool IsValidColumn(string columnName)
		{
			// first check easy situation:  no exception if columnName is null or empty string
			if (ClassUtils.IsEmpty(columnName))
				return true;

			// second, no exception if the table is not bound to the data source
			if (! base.IsDataBound)
				return true;

			DataTable dt = GetTable(FTableName);
            if (dt != null)
            {
                DataColumnCollection dataColumns = dt.Columns;
                if (dataColumns != null)
                {
                    for (int i = 0; i < (int)dataColumns.Count; i++)
                    {
                        if (dataColumns[i].ColumnName == columnName)
                            return true;
                    }

                    throw new Exception(BdwResources.GetString("InvalidColumn"));
                }
            }

			return false;
		}

        /// <summary>
        /// Sets or gets the filtering column name if there is one.
        /// </summary>
		string IDBWebColumnLink.ColumnName
		{
			get
			{
				return FColumnName;
			}
			set
			{
				if (IsValidColumn(value))
				{
					FColumnName = value;
					FDataBoundCalculated = false;
				}
			}
		}

        /// <summary>
        /// Checks to see if the column link is databound.
        /// </summary>
		public override bool IsDataBound 
		{
			get
			{
				// The result is cached only after a full check. Unbound or column-less results are
				// computed again on each call.
				if (FDataBoundCalculated)
					return FIsDataBound;
				else
				{
                    if ((!base.IsDataBound) || (ClassUtils.IsEmpty(FColumnName)))
                        FIsDataBound = false;
                    else
                    {

                        FDataBoundCalculated = true;
                        object dt = FDBDataSource.GetTableOrView(control.Page, FTableName);
                        // if this table does not exist don't databind
                        FIsDataBound = (dt == null) ? false : true;
                    }
					return FIsDataBound;
				}
			}
		}

        /// <summary>
        /// Handles the server-side of the clicking of the calendar column
        /// </summary>
        /// <param name="stateCollection"></param>
        public void LoadCalendarColumn(NameValueCollection stateCollection)
        {
            if (stateCollection["__EVENTTARGET"] == control.ID)
            {
                  if (stateCollection["__EVENTARGUMENT"] != null)
                {
                    string dayIndex = stateCollection["__EVENTARGUMENT"];
                    if (dayIndex.StartsWith("V"))
                        dayIndex = dayIndex.Substring(1);
                    string sBase = BdwResources.GetString("BaseDate");
                    DateTime date = DateTime.Parse(sBase).AddDays(Int32.Parse(dayIndex));
                    AddToSession(FTableName, control.ID, date.ToString());

                }
            }
        }
	}
}
