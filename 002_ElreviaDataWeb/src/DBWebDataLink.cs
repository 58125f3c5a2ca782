using System;
using System.Collections.Specialized;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Elrevia.Data.Web
{
    /// <summary>
    /// A helper class for obtaining and storing the data source information.
    /// This is a "pseudo-interface" which wraps the <see cref="IDBWebDataLink"/>
    /// interfaces, with the enhancement of a constructor which can be used to
    /// call <see cref="System.Web.UI.Control.DataBind"/>.
    /// </summary>
	public class DBWebDataLink : IDBWebDataLink
	{
		/// <summary>
		/// bstr of FTableName
		/// </summary>
		protected string FTableName;

		/// <summary>
		/// bstr of FDBDataSource
		/// </summary>
		protected IDBDataSource FDBDataSource;

        /// <summary>
        /// The webcontrol that is using the DBWebDataSource
        /// </summary>
		protected WebControl control;

		/// <summary>
		/// Caches the result of IsDataBound. Any change to the table, source or column clears
		/// FDataBoundCalculated so the result is computed again.
		/// </summary>
		protected bool FDataBoundCalculated;
		protected bool FIsDataBound;

		/// <summary>
		/// A constructor which initializes the link.
		/// </summary>
        /// <param name="AControl">The webcontrol that is using the DBWebDataSource</param>
		public DBWebDataLink(WebControl AControl)
		{
			control = AControl;
			FDBDataSource = null;
			FTableName = null;
			FDataBoundCalculated = false;
			FIsDataBound = false;
		}

		string IDBWebDataLink.TableName
		{
			get
			{
				return FTableName;
			}
			set
			{
				// first check to make sure the table name is valid
				if (IsValidTable(value))
				{
					if (FTableName != value)
						FDataBoundCalculated = false;
					FTableName = value;
				}
			}
		}

		IDBDataSource IDBWebDataLink.DBDataSource
		{
			get
			{
				return FDBDataSource;
			}
			set
			{
				// Setting the same source again does nothing. Clearing it unregisters the control,
				// and a new source registers the control and applies any saved post values.
				if (value == null && FDBDataSource == null)
					return;
				if (value == FDBDataSource)
					return;
				if (value == null && FDBDataSource != null)
					FDBDataSource.RemoveControl(control);
				FDataBoundCalculated = false;
				FDBDataSource = value;
				if (FDBDataSource != null)
					SetChangedValues();
			}
		}

        public void ClearLoading()
        {
            if (control.Page.Session["_LoadingStateChanges"] != null)
            {
                control.Page.Session.Remove("_LoadingStateChanges");
            }
        }

        /// <summary>
        /// Runs once per session until ClearLoading. It compares the posted _RequestID with the
        /// counter kept in session under the session ID. When they differ, the request is treated
        /// as stale and redirected to the same URL. The counter then becomes posted+1, so a post of
        /// 4 stores 5. With no posted ID the counter resets to 0.
        /// </summary>
        public void CheckRequestID(NameValueCollection postCollection)
        {
            if (control.Page.Session["_LoadingStateChanges"] != null)
                return;

            control.Page.Session["_LoadingStateChanges"] = true;
            int origRequestID = -1;
            int requestID = -1;
            object o = postCollection["_RequestID"];
            if (o != null)
            {
                origRequestID = Convert.ToInt32(o);
            }
            o = control.Page.Session[control.Page.Session.SessionID];
            // A missing session entry converts to 0.
            requestID = Convert.ToInt32(o);
            if (origRequestID > -1 && origRequestID != requestID)
            {
                control.Page.Response.Redirect(control.Page.Request.Url.AbsoluteUri);
            }
            control.Page.Session[control.Page.Session.SessionID] = origRequestID + 1;
        }
        
		/// <summary>
		/// SetChangedValues called when new datasource has been set on a linked control
		/// </summary>
		protected void SetChangedValues()
		{
			FDBDataSource.AddControl(control);
            if (ClassUtils.IsDesignTime(control.Page))
                return;
			ClearLoading();
			if (IsDataBound)
			{
                NameValueCollection postCollection =
                            control.Page.Session[FTableName + "_PostCollection_"] as NameValueCollection;
				if (postCollection != null)
				{
					if ((FDBDataSource as IDBPostStateManager).SetChangedValues(control.Page, postCollection,
						FTableName, control))
						WriteRowInfo();
                    control.Page.Session.Remove(FTableName + "_PostCollection_");
				}
				else
				{
                    // RowIndex is set by posting matched table
					if (control.Page.Session[FTableName+"RowIndex"] == null)
					{
						WriteRowInfo();
					}
				}
			}
		}

		/// <summary>
		/// Empty names and a missing source are accepted so the properties can be set in any order.
		/// Any other name must match a table in the source's DataSet, or an exception is thrown.
		/// </summary>
		private bool IsValidTable(string tableName)
		{
			// first check easy situation:  no exception if tableName is null or empty string
			if (ClassUtils.IsEmpty(tableName))
				return true;

			// second, no exception if the data source is missing
			if (FDBDataSource == null)
				return true;

			DataTable dt = GetTable(tableName);

			if (dt != null && dt.TableName == tableName)
				return true;

			throw new Exception(BdwResources.GetString("InvalidTable"));
		}
		
        /// <summary>
        /// Gets the ADO.NET DataTable from the DataSource, corresponding to the 
        /// specified tableName.
        /// </summary>
        /// <param name="tableName">The name of a table, which is the TableName in 
        /// DataTable.TableName</param>
        /// <returns></returns>
		protected DataTable GetTable(string tableName)
		{
			if (ClassUtils.IsEmpty(tableName))
				return null;

			if (FDBDataSource == null)
				return null;

            object ds = FDBDataSource.GetDataSource(control.Page);
            DataSet dataSet = null;
            if (ds is DataSet)
                dataSet = ds as DataSet;
            else if (ds is DataView)
                dataSet = (ds as DataView).Table.DataSet;
            else if (ds is DataTable)
                dataSet = (ds as DataTable).DataSet;
            if (dataSet != null)
            {
                for (int i = 0; i < dataSet.Tables.Count; ++i)
                {
                    if (dataSet.Tables[i].TableName == tableName)
                        return dataSet.Tables[i];
                }
            }
            return null;
        }

        /// <summary>
        /// A subroutine that determines whether the data control is bound to a 
        /// data source.
        /// </summary>
		public virtual bool IsDataBound
		{
			get
			{
				if ((FDBDataSource == null) || GetTable(FTableName) == null)
					return false;
				return true;
			}
		}

        /// <summary>
        /// A subroutine that determines whether the data source for the given page
        /// has changed. 
        /// </summary>
        /// <param name="page">The page for which you want to determine whether data source 
        /// for the given page has changed. </param>
        /// <returns></returns>
        public virtual bool DataSourceHasDelta(Page page)
        {
            if (ClassUtils.IsDesignTime(page) || !IsDataBound)
                return false;

            return FDBDataSource.HasDelta(page, FTableName);
        }

        /// <summary>
        /// A subroutine that determines whether a given data source is sorted.
        /// </summary>
        /// <returns></returns>
        public virtual bool DataSourceIsSorted()
        {
            if (!IsDataBound)
                return false;
            DBWebDataSource dataSource = FDBDataSource as DBWebDataSource;
            if (dataSource != null &&
                dataSource.DataSource is DataView &&
                !ClassUtils.IsEmpty((dataSource.DataSource as DataView).Sort))
                return true;
            return false;
        }

        /// <summary>
        /// A subroutine that determines whether the data source for the given page
        /// has changed. 
        /// </summary>
        /// <param name="page">The page for which you want to determine whether data source 
        /// for the given page has changed.</param>
        /// <returns></returns>
        public virtual bool DataSourceHasAnyChanges(Page page)
        {
            if (ClassUtils.IsDesignTime(page) || !IsDataBound)
                return false;

            // An empty table name asks the source about changes in any table.
            return FDBDataSource.HasDelta(page, "");
        }

		/// <summary>
		/// Adds a key and value to the post collection stored in session for the table.
		/// </summary>
		public void AddToSession (string tableName, string sKey, string sValue)
		{
			NameValueCollection postCollection = control.Page.Session[tableName+"_PostCollection_"] as NameValueCollection;
			if (postCollection != null)
			{
				postCollection.Add(sKey, sValue);
				// resave collection
				control.Page.Session[tableName+"_PostCollection_"] = postCollection;
			}
		}

		/// <summary>
		/// Puts the current row position into session under keys prefixed with the table name, and
		/// sends the request counter back as a hidden field for CheckRequestID.
		/// </summary>
		protected void WriteRowInfo()
		{
            if (!ClassUtils.IsDesignTime(control.Page))
            {
                int rowIndex = FDBDataSource.GetCurrentRow(control.Page, FTableName);
                int rowCount = FDBDataSource.GetRowCount(control.Page, FTableName);
                int firstParentRow = (FDBDataSource as IDBPostStateManager).GetFirstParentRow(control.Page, FTableName);
                int parentRow = (FDBDataSource as IDBPostStateManager).GetParentRow(control.Page, FTableName);

                control.Page.Session[FTableName + "RowIndex"] = Convert.ToString(rowIndex);
                control.Page.Session[FTableName + "RowCount"] = Convert.ToString(rowCount);
                control.Page.Session[FTableName + "ParentRow"] = Convert.ToString(parentRow);
                control.Page.Session[FTableName + "FirstParentRow"] = Convert.ToString(firstParentRow);
                control.Page.Session[FTableName + "LastRow"] = Convert.ToString(-1);

                int origRequestID = Convert.ToInt32(control.Page.Session[control.Page.Session.SessionID]);
                control.Page.RegisterHiddenField("_RequestID", Convert.ToString(origRequestID));
            }
		}

        /// <summary>
        /// There should be no public item value properties-or methods(store and retrieve not needed).
        /// IPostBackData is used to load initial values and for changed values only when returning
        /// from the server.
        /// No changes should ever be made to the Text or SelectedItem property during LoadPostData.
        /// The Page object posts back to the client to properly retrieve the ViewState information.
        /// </summary>
		public void LoadPostData (String postDataKey, NameValueCollection postCollection)
		{
			// Find out if a postcollection has already been registered for this control
			// If so, just ignore this call (has already been called from IPostBackDataHandler interface)
			if (control.Page.Session[FTableName+"_PostCollection_"] != null)
				return;

			CheckRequestID(postCollection);
			NameValueCollection tempCollection = new NameValueCollection();

			// The post is copied only when the key is this control's own ID.
			if (postDataKey == control.ID)
		    {
			    for (int i = 0; i < postCollection.Count; i++)
                {
					String sKey = postCollection.GetKey(i);
					String sValue = postCollection.Get(i);
					tempCollection.Add(sKey, sValue);
				}
				// save the Post collection in session under "Tablename_PostCollection_"
				control.Page.Session.Add(FTableName+"_PostCollection_", tempCollection);
			}
		} // LoadPostData
	}
	// DBWebDataLink
}
