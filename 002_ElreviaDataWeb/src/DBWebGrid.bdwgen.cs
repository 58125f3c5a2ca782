/*
 * A data grid bound to a table through a DBWebDataLink proxy, which turns grid commands into
 * session entries for the data source. Select, edit and delete store an absolute row index under
 * "table:_SetCurrentRow" or "table:_DeleteRow", cancel stores "table:_CancelChange", and paging
 * moves the stored row by whole pages. Prerender records the editable bound columns, the
 * autogeneration setting and the push-button count in the session, then rebinds. DataBind loads
 * the table or view, turns the display row into a page and an index within it, selects that row,
 * and puts it in edit mode unless the grid is disabled or read-only. In the designer with no
 * binding, Render shows a placeholder grid over an empty two-column table instead.
 */
using System;
using System.Reflection;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Data;
using System.Web.Mail;
using Elrevia.Data.Web;

namespace Elrevia.Data.Web
{
	[ToolboxData("<{0}:DBWebGrid runat=server></{0}:DBWebGrid>")]
	[System.Drawing.ToolboxBitmapAttribute(typeof(DBWebGrid), "Elrevia.Data.Web.DBWebGrid.bmp")]
	[Designer("Elrevia.Data.Web.DBWebGridDesigner")]
	public class DBWebGrid : DataGrid, IDBWebDataLink, IPostBackDataHandler
	{
		/// <summary>
		/// userDataGrid and myDataTable are used only for the design-time preview in Render.
		/// </summary>
		private DataGrid userDataGrid;
		private DataTable myDataTable;
		private DBWebDataLink proxy;
		private IDBWebDataLink iproxy;
		private int currentRow;
		private bool readOnly;
		private bool handlePagingEvents;

		private bool handleColumnEvents;
		/// <summary>
		/// DataBind sets this flag only around its own assignment, so that the DataSource setter
		/// accepts the value at run time.
		/// </summary>
		private bool isDesignTime;

		public DBWebGrid()
		{
			userDataGrid = new DataGrid();
			userDataGrid.Width = Unit.Parse("300px");

			myDataTable = new DataTable();
			String columnName1 = BdwResources.GetString("defaultColumnName1");
			String columnName2 = BdwResources.GetString("defaultColumnName2");
			myDataTable.Columns.Add(columnName1, System.Type.GetType("System.String"));
			myDataTable.Columns.Add(columnName2,System.Type.GetType("System.String"));
			userDataGrid.DataSource = myDataTable;
			currentRow = -1;
			proxy = new DBWebDataLink(this);
			iproxy = (IDBWebDataLink) proxy;
			isDesignTime = false;
			handleColumnEvents = true;
			handlePagingEvents = true;
			this.AllowPaging = true;
		}
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (Page != null)
			{
				this.Page.RegisterRequiresPostBack(this);
			}
		}

		protected override void OnPreRender(EventArgs args)
		{
			base.OnPreRender (args);
			String param = this.Page.Request.QueryString["elreviaimageid"];
			if (param != null)
			{
				// Don't do anything else if this is an image request
				return;
			}
			// The hidden field is named after the table and holds this grid's ID.
			this.Page.RegisterHiddenField("DBWebDataGrid:" + iproxy.TableName, this.ID);
			if (this.AutoGenerateColumns == true)
				this.Page.Session[this.ID + "_AutoGenerateColumns"] = true;
			else
				this.Page.Session[this.ID + "_AutoGenerateColumns"] = false;

			// Only bound columns that are not read-only are counted, and their DataFields go into
			// session keys ID+"0", ID+"1" and so on, in column order. With columns [read-only
			// bound A, bound B, button, bound C], ID0 = B and ID1 = C.
			int columnCount = 0;
			int pushButtonCount = 0;
			for (int i=0; i<this.Columns.Count; i++)
			{
				if (typeof(BoundColumn).IsInstanceOfType(this.Columns[i]))
				{
					if (( (BoundColumn) this.Columns[i]).ReadOnly != true)
					{
						this.Page.Session[this.ID + Convert.ToString(columnCount)] = ((BoundColumn) this.Columns[i]).DataField;
						columnCount++;
					}
				}
				else if (typeof(ButtonColumn).IsInstanceOfType(this.Columns[i]))
				{
					if (((ButtonColumn) this.Columns[i]).ButtonType == ButtonColumnType.PushButton)
					{
						pushButtonCount++;
					}
				}
				else if (typeof(EditCommandColumn).IsInstanceOfType(this.Columns[i]))
				{
					if (((EditCommandColumn) this.Columns[i]).ButtonType == ButtonColumnType.PushButton)
					{
						pushButtonCount++;
					}
				}
			}
			// Flags a grid that generates its columns automatically but also declares editable
			// bound columns.
			if (this.AutoGenerateColumns && columnCount > 0)
			{
				this.Page.Session[this.ID + "_InvalidBoundColumns"] = true;
			}
			// The count is written only when it is above zero, so a zero count leaves any earlier
			// session value in place.
			if (pushButtonCount > 0)
			{
				this.Page.Session[this.ID + "_GridPushButtonCount"] = pushButtonCount;
			}

			this.DataBind();
		}
		string IDBWebDataLink.TableName
		{
			get { return this.iproxy.TableName; }
			set { this.iproxy.TableName = value; }
		}
		IDBDataSource IDBWebDataLink.DBDataSource
		{
			get { return this.iproxy.DBDataSource; }
			set { this.iproxy.DBDataSource = value; }
		}
		[LocalizableCategory("DBWebControl"), DefaultValue(null), Editor(typeof(TableNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string TableName
		{
			get { return this.iproxy.TableName; }
			set { this.iproxy.TableName = value; }
		}
		[LocalizableCategory("DBWebControl"), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDBDataSource DBDataSource
		{
			get { return this.iproxy.DBDataSource; }
			set { this.iproxy.DBDataSource = value; }
		}
		[DefaultValue(null), Browsable(false), DesignOnly(true), Editor(typeof(NoDataSourceEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public override object DataSource
		{
			get	{ return base.DataSource; }
			// Outside the designer, assignments are ignored unless the isDesignTime flag is set.
			set	{ if (ClassUtils.IsDesignTime(this.Page) || isDesignTime)
					base.DataSource = value; }
		}

		bool IPostBackDataHandler.LoadPostData(String postDataKey, NameValueCollection postCollection)
		{
			if (this.Visible == false)
				return false;
			// The First and LastRow buttons for this table set the page before the proxy processes
			// the rest of the post data.
			if (ClassUtils.PostCollectionHasValue(postCollection, this.TableName, "First"))
				this.CurrentPageIndex = 0;
			else if (ClassUtils.PostCollectionHasValue(postCollection, this.TableName, "LastRow"))
				this.CurrentPageIndex = this.PageCount - 1;
			this.proxy.LoadPostData(postDataKey, postCollection);
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		[DefaultValue(false), LocalizableCategory("Behavior")]
		public bool ReadOnly
		{
			get {	return this.readOnly;   }
			set {	this.readOnly = value;	}
		}
		[LocalizableCategory("DBWebControl"), DefaultValue(true)]
		public bool HandlePagingEvents
		{
			get { return this.handlePagingEvents;   }
			set { this.handlePagingEvents = value;   }
		}
		[LocalizableCategory("Paging"), DefaultValue(true)]
		public override bool AllowPaging {
			get { return base.AllowPaging; }
			set {	base.AllowPaging = value;	}
		}
		[LocalizableCategory("DBWebControl"), DefaultValue(true)]
		public bool HandleColumnEvents
		{
			get { return this.handleColumnEvents; }
			set { this.handleColumnEvents = value;	 }
		}

		protected override void OnPageIndexChanged(DataGridPageChangedEventArgs e)
		{

			if (this.handlePagingEvents)
				UpdatePageIndex(e);
			base.OnPageIndexChanged(e);
		}

		protected override void OnItemCommand(DataGridCommandEventArgs e)
		{
			// An item index counts from the top of the current page, so the page offset is added.
			// With PageSize 10, CurrentPageIndex 2 and item 3, rowIndex is 23.
			if (this.handleColumnEvents && (e.CommandName == "Select"))
			{
				//	If paging enabled need to calculate row number in resultset
				int rowIndex = e.Item.ItemIndex;
				if ((this.AllowPaging == true) && this.CurrentPageIndex > 0)
					rowIndex = rowIndex + (this.PageSize * this.CurrentPageIndex);

				this.proxy.AddToSession(this.TableName, TableName + ":_SetCurrentRow" , Convert.ToString(rowIndex));
			}
			base.OnItemCommand(e);
		}
		protected override void OnEditCommand(DataGridCommandEventArgs e)
		{
			if (this.handleColumnEvents)
			{
				int rowIndex = e.Item.ItemIndex;
				if ((this.AllowPaging == true) && this.CurrentPageIndex > 0)
					rowIndex = rowIndex + (this.PageSize * this.CurrentPageIndex);

				this.proxy.AddToSession(this.TableName, TableName + ":_SetCurrentRow" , Convert.ToString(rowIndex));
			}
			base.OnEditCommand(e);
		}
		protected override void OnCancelCommand(DataGridCommandEventArgs e)
		{
			if (this.handleColumnEvents)
			{
				this.proxy.AddToSession(this.TableName, TableName + ":_CancelChange" , "true");
			}
			base.OnCancelCommand(e);
		}
		protected override void OnDeleteCommand(DataGridCommandEventArgs e)
		{
			int rowIndex = -1;
			
			if (this.handleColumnEvents)
			{
				rowIndex = e.Item.ItemIndex;
				if ((this.AllowPaging == true) && this.CurrentPageIndex > 0)
					rowIndex = rowIndex + (this.PageSize * this.CurrentPageIndex);
				this.proxy.AddToSession(this.TableName, TableName + ":_DeleteRow" , Convert.ToString(rowIndex));
			}
			base.OnDeleteCommand(e);
		}

		/// <summary>
		/// Moves the stored row by PageSize for each page stepped, kept within 0 and rowCount - 1.
		/// If the session values are missing, the row defaults to 0 and the count to PageSize. With
		/// PageSize 10, row 5, count 23, moving from page 0 to page 2 gives 15 and then min(25, 22)
		/// = 22.
		/// </summary>
		public void UpdatePageIndex(DataGridPageChangedEventArgs e)
		{
			int newPageIndex = e.NewPageIndex;
			int rowIndex = 0;
			int rowCount = this.PageSize;
			object _rowIndex = this.Page.Session[TableName + "RowIndex"];
			if ( _rowIndex != null)
				rowIndex = Convert.ToInt32(_rowIndex);
			object _rowCount = this.Page.Session[TableName + "RowCount"];
			if ( _rowCount != null)
			{
				rowCount = Convert.ToInt32(_rowCount);
			}
			// Each pass moves CurrentPageIndex one step toward newPageIndex, so the loop ends when
			// the two are equal.
			while (newPageIndex != this.CurrentPageIndex)
			{
				if (newPageIndex > this.CurrentPageIndex)
				{
					rowIndex = Math.Min(rowIndex + this.PageSize, rowCount - 1);
					this.CurrentPageIndex = this.CurrentPageIndex + 1;
				}
				else if (newPageIndex < this.CurrentPageIndex)
				{
					rowIndex = Math.Max(0, rowIndex - this.PageSize);
					this.CurrentPageIndex = this.CurrentPageIndex - 1;
				}
			}
			this.proxy.AddToSession(this.TableName, TableName + ":_SetCurrentRow" , Convert.ToString(rowIndex));

		}
		private void CopyProperties()
		{
			userDataGrid.AllowCustomPaging = AllowCustomPaging;
			userDataGrid.AllowPaging = AllowPaging;
			userDataGrid.PageSize = PageSize;
			userDataGrid.PagerStyle.Visible = this.Visible;
			userDataGrid.PageSize = PageSize;
			userDataGrid.CellPadding = this.CellPadding;
			userDataGrid.CellSpacing = this.CellSpacing;
			ClassUtils.SetAppearanceProperties(userDataGrid, this);
			ClassUtils.SetBehaviorProperties(userDataGrid, this);
			ClassUtils.SetControlProps(userDataGrid, this);
		}
		
		/// <summary>
		/// Splits an absolute row into a page and an index within that page. With PageSize 10,
		/// index 23 sets CurrentPageIndex to 2 and returns 3. A negative index gives page 0 and is
		/// returned unchanged, and rows is not used. With paging off, the index comes back as it is
		/// and the page is left alone.
		/// </summary>
		private int UpdatePage(int index, int rows)
		{
			if (AllowPaging == false)
				return index;

			this.CurrentPageIndex = 0;
			while (index >= this.PageSize)
			{
				index = index - PageSize;
				this.CurrentPageIndex = this.CurrentPageIndex + 1;
			}
			return index;
		}
		public override void DataBind()
		{
			try
			{
				// The first bind uses whatever source is already set; the grid is bound again
				// below after its data source and row are set.
				base.DataBind();
				if (proxy.IsDataBound)
				{
					object dataSource = iproxy.DBDataSource.GetDataSource(this.Page);

					if (dataSource != null)
					{ 
						object controlDataSource = iproxy.DBDataSource.GetTableOrView(this.Page, iproxy.TableName);
						isDesignTime = true;
						// The finally block resets the flag even if the assignment throws, so
						// later outside assignments are still ignored.
						try
						{
							this.DataSource = controlDataSource;
						}
						finally
						{
							isDesignTime = false;
						}

						int currentRow = iproxy.DBDataSource.GetDisplayRow(this.Page, iproxy.TableName);
						int rows = iproxy.DBDataSource.GetRowCount(this.Page, iproxy.TableName);
						currentRow = UpdatePage(currentRow, rows);
						
						this.SelectedIndex = currentRow;
						// The selected row also becomes the edit row only when the grid can be
						// edited; -1 turns edit mode off.
						if (this.Enabled && !this.ReadOnly)
							this.EditItemIndex = currentRow;
						else
							this.EditItemIndex = -1;

						base.DataBind();
					}
				}
			}
			catch (Exception e)
			{
				// Unlike the check box, this path does not end the response, so the page keeps
				// rendering after the error text.
				if (!ClassUtils.IsDesignTime(this.Page))
				{
					// Prevent DesignMode exceptions from being muted.
					this.Page.Response.Write(ClassUtils.GetInternalError(this.Page, iproxy, e, this.ID));
				}
				else
				{
					throw new Exception(e.Message);
				}
			}
		}
		protected override void Render(HtmlTextWriter output) 
		{
			// In the designer with no binding, the placeholder grid is rendered with its first row
			// in edit mode, in place of this grid.
			if (ClassUtils.IsDesignTime(this.Page) && (!this.proxy.IsDataBound))
			{
				userDataGrid.EditItemIndex = 0;
				userDataGrid.DataSource = this.myDataTable;
				userDataGrid.DataBind();
				userDataGrid.RenderControl(output);
				return;
			}
			bool isError = ClassUtils.OutputErrors(this.Page, output, iproxy);
			if (isError && (((DBWebDataSource) iproxy.DBDataSource).ErrorOption == ErrorHtmlOption.logOnErrorPage))
			{
				ClassUtils.OutputOKButton(output);
				this.Page.Response.End();
			}
			else
				base.Render(output);
		}
	}
}
