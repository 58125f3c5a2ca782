/*
 * Three data-aware list controls (a list box, a radio button list and a drop-down list), each
 * backed by a DBWebLookupColumnLink, plus a designer that hides one property of DBWebDataSource.
 * Each control builds its link in the constructor and sends every data property through it. OnInit
 * registers the control for post data, so the link receives posted values on each postback.
 * OnPreRender rebuilds the items and selection from the data and writes a hidden field naming the
 * bound table and column. Render writes any data errors first, and may stop the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Data;
using System.Collections.Specialized;

namespace Elrevia.Data.Web {

	/// <include file="DBWebListBox.doc.xml" path="docs/class[@name=&quot;DBWebListBox&quot;]/*"/>
	[ToolboxBitmap(typeof(DBWebListBox),"Elrevia.Data.Web.DBWebListBox.bmp"),
	Designer("Elrevia.Data.Web.DBWebControlDesigner"),
   ToolboxData("<{0}:DBWebListBox runat=server></{0}:DBWebListBox>")]
	public class DBWebListBox : ListBox, IDBWebLookupColumnLink, IPostBackDataHandler
	{
		/// <summary>
		/// The concrete link, used where members beyond the interface are needed: LoadPostData,
		/// IsDataBound and passing it to ClassUtils.BindLookupControl.
		/// </summary>
		private DBWebLookupColumnLink _dataLink;
		/// <summary>
		/// Set to the same object as _dataLink in the constructor; all property reads and writes go
		/// through this interface view.
		/// </summary>
		private IDBWebLookupColumnLink _interfaceDataLink;

		/// <include file="DBWebListBox.doc.xml" path="docs/method[@name=&quot;DBWebListBox.DBWebListBox&quot;]/*"/>
		public DBWebListBox()
			: base()
		{
			// The link is given this control, and both link fields refer to it from here on.
			_dataLink = new DBWebLookupColumnLink(this);
			_interfaceDataLink = _dataLink;
		}

		protected override void OnInit (EventArgs e)
		{
			base.OnInit (e);
			if (this.Page != null)
			{
				// Registering makes ASP.NET call LoadPostData on each postback, even when the form
				// posts no field for this control, for example a list box with nothing selected.
				this.Page.RegisterRequiresPostBack(this);
			}
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			// A hidden control forwards nothing, so its link keeps whatever it held before this
			// postback.
			if (this.Visible)
			{
				_dataLink.LoadPostData(postDataKey, postCollection);
			}
			// Returning false means ASP.NET never calls RaisePostDataChangedEvent for this
			// control. Because the interface is re-implemented here, ListBox's own post-data
			// handling is not reached through it; DataBind in PreRender restores the selection
			// instead.
			return false;
		}

		/// <summary>
		/// Left empty; with LoadPostData always returning false it is not called by the postback
		/// cycle.
		/// </summary>
		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		/// <summary>
		/// The explicit interface members below forward straight to the link, so code holding the
		/// control as an IDBWebLookupColumnLink and the public properties see the same values.
		/// </summary>
		string IDBWebDataLink.TableName
		{
			get
			{
				return _interfaceDataLink.TableName;
			}
			set
			{
				_interfaceDataLink.TableName = value;
			}
		}

		IDBDataSource IDBWebDataLink.DBDataSource
		{
			get
			{
				return _interfaceDataLink.DBDataSource;
			}
			set
			{
				_interfaceDataLink.DBDataSource = value;
			}
		}

		string IDBWebColumnLink.ColumnName
		{
			get
			{
				return _interfaceDataLink.ColumnName;
			}
			set
			{
				_interfaceDataLink.ColumnName = value;
			}
		}

		string IDBWebLookupColumnLink.DataTextField
		{
			get
			{
				return _interfaceDataLink.DataTextField;
			}
			set
			{
				// Setting the column through the interface updates only the link, not
				// ListBox.DataTextField, while the public setter updates both.
				_interfaceDataLink.DataTextField = value;
			}
		}

		string IDBWebLookupColumnLink.DataValueField
		{
			get
			{
				return _interfaceDataLink.DataValueField;
			}
			set
			{
				_interfaceDataLink.DataValueField = value;
			}
		}

		string IDBWebLookupColumnLink.LookupTableName
		{
			get
			{
				return _interfaceDataLink.LookupTableName;
			}
			set
			{
				_interfaceDataLink.LookupTableName = value;
			}
		}

		#region DBWebControl properties

		/// <include file="DBWebListBox.doc.xml" path="docs/property[@name=&quot;DBWebListBox.TableName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(TableNamePropEditor),typeof(UITypeEditor))
		]
		public string TableName
		{
			get
			{
				return _interfaceDataLink.TableName;
			}
			set
			{
				_interfaceDataLink.TableName = value;
			}
		}

		/// <include file="DBWebListBox.doc.xml" path="docs/property[@name=&quot;DBWebListBox.DBDataSource&quot;]/*"/>
		[
		DefaultValue(null),
		LocalizableCategory("DBWebControl"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public IDBDataSource DBDataSource
		{
			get
			{
				return _interfaceDataLink.DBDataSource;
			}
			set
			{
				_interfaceDataLink.DBDataSource = value;
			}
		}

		/// <include file="DBWebListBox.doc.xml" path="docs/property[@name=&quot;DBWebListBox.ColumnName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(ColumnNamePropEditor),typeof(UITypeEditor))
		]
		public string ColumnName
		{
			get
			{
				return _interfaceDataLink.ColumnName;
			}
			set
			{
				_interfaceDataLink.ColumnName = value;
			}
		}
		#endregion

		#region Properties specific to this control

		/// <include file="DBWebListBox.doc.xml" path="docs/property[@name=&quot;DBWebListBox.LookupTableName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(TableNamePropEditor),typeof(UITypeEditor))
		]
		public string LookupTableName
		{
			get
			{
				return _interfaceDataLink.LookupTableName;
			}
			set
			{
				_interfaceDataLink.LookupTableName = value;
			}
		}

		/// <include file="DBWebListBox.doc.xml" path="docs/property[@name=&quot;DBWebListBox.DataTextField&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(""),
		Editor(typeof(LookupColumnNamePropEditor),typeof(UITypeEditor))
		]
		public override string DataTextField
		{
			get
			{
				return _interfaceDataLink.DataTextField;
			}
			set
			{
				// The base field is set as well as the link, so both of ListBox's DataBind calls
				// use the same text column that the link uses for the lookup.
				base.DataTextField = value;
				_interfaceDataLink.DataTextField = value;
			}
		}

		/// <include file="DBWebListBox.doc.xml" path="docs/property[@name=&quot;DBWebListBox.DataValueField&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(""),
		Editor(typeof(LookupColumnNamePropEditor),typeof(UITypeEditor))
		]
		public override string DataValueField
		{
			get
			{
				return _interfaceDataLink.DataValueField;
			}
			set
			{
				// Kept in step with the link for the same reason as DataTextField; the getter
				// reads only the link.
				base.DataValueField = value;
				_interfaceDataLink.DataValueField = value;
			}
		}
		#endregion

		protected override void OnPreRender(EventArgs args)
		{
			base.OnPreRender(args);
			// A request carrying the elreviaimageid query key skips binding and the hidden field
			// entirely, so no data access happens and no DBWid_ field is written on that request.
			string url = this.Page.Request.QueryString["elreviaimageid"];
			if (url != null){
				return;
			}

			// Binding runs on every request that reaches this point, postbacks included, and after
			// event handlers. Items and selection always reflect the data at render time rather
			// than view state.
			DataBind();

			// For ID "lbCity", TableName "Customers" and ColumnName "City" the form gets a hidden
			// field named "DBWid_lbCity" with value "Customers:City". A null name concatenates as
			// empty, giving for instance ":City".
			this.Page.RegisterHiddenField("DBWid_" + this.ID, _interfaceDataLink.TableName + ":" + _interfaceDataLink.ColumnName);
		}

		/// <include file="DBWebListBox.doc.xml" path="docs/method[@name=&quot;DBWebListBox.Render&quot;]/*"/>
		protected override void Render(HtmlTextWriter output)
		{
			// OutputErrors writes any errors held for this link before the control's markup and
			// reports whether it wrote any.
			bool errorsOutput = ClassUtils.OutputErrors(this.Page, output, _interfaceDataLink);
			// The control's markup is replaced only when errors were written and the web data
			// source asks for logOnErrorPage; otherwise any errors simply precede the normal list.
			if (((errorsOutput) && ((this._interfaceDataLink.DBDataSource as DBWebDataSource).ErrorOption == ErrorHtmlOption.logOnErrorPage)))
			{
				//output OK button
				ClassUtils.OutputOKButton(output);
				// Ending the response stops the page here, so no later controls or markup are sent
				// after the OK button.
				this.Page.Response.End();
				return;
			}
			base.Render(output);
		}

		/// <include file="DBWebListBox.doc.xml" path="docs/method[@name=&quot;DBWebListBox.DataBind&quot;]/*"/>
		public override void DataBind()
		{
			try{
				// Clearing the source and items before the first bind leaves the list empty, so
				// nothing from a previous bind or from view state survives into this one.
				DataSource = null;
				Items.Clear();
				base.DataBind();

				// When the link is not bound to data, the control stays with the empty list
				// produced above.
				if (_dataLink.IsDataBound)
				{
					//get the current data
					string selectedValue = ClassUtils.BindLookupControl(this.Page, _dataLink, this);

					// The second bind builds Items from the state BindLookupControl has just set
					// up. Without it the list would stay as empty as after the first bind, and
					// CurrentLookupIndex would find nothing.
					base.DataBind();//deliberately called twice

					if (selectedValue == null)
					{
						// A null current value means no row value to show, so no item is selected.
						this.SelectedIndex = -1;
					}
					else
					{
						// CurrentLookupIndex looks up the item that matches the current column
						// value among the items just bound, and that item becomes the selection.
						this.SelectedIndex = ClassUtils.CurrentLookupIndex(this, selectedValue);
					}
				}
			}
			catch (Exception e)
			{
				// In the designer the error is rethrown as a plain Exception carrying only the
				// message, so the original type and stack are dropped. At run time the error text
				// is written into the response and the page carries on.
				if (ClassUtils.IsDesignTime(this.Page))
				{
					throw new Exception (e.Message);
				}
				else
				{
					this.Page.Response.Write(ClassUtils.GetInternalError(this.Page, _interfaceDataLink, e, this.ID));
				}
			}
		}
	}

	/// <include file="DBWebControl.doc.xml" path="docs/class[@name=&quot;DBWebRadioButtonList&quot;]/*"/>
	[ToolboxBitmap(typeof(DBWebRadioButtonList),"Elrevia.Data.Web.DBWebRadioButtonList.bmp"),
	Designer("Elrevia.Data.Web.DBWebControlDesigner"),
	ToolboxData("<{0}:DBWebRadioButtonList runat=server></{0}:DBWebRadioButtonList>")]
	public class DBWebRadioButtonList : RadioButtonList, IDBWebLookupColumnLink, IPostBackDataHandler
	{
		private DBWebLookupColumnLink _dataLink;
		private IDBWebLookupColumnLink _interfaceDataLink;
		/// <summary>
		/// A separate sample list, rendered only in the designer while the control is not bound to
		/// data, so the control has visible entries.
		/// </summary>
		private RadioButtonList _baseControl;
		/// <summary>
		/// Three-row table that feeds the sample list.
		/// </summary>
		private DataTable _nullDataTable;

		public DBWebRadioButtonList()
			: base()
		{
			//The code below creates a dummy radioButtonList that will be passed an appearance, behavior and state
			_baseControl = new RadioButtonList();
			_nullDataTable = new DataTable();
			// The single column's name comes from resources, and both the text and value fields of
			// the sample list point at it.
			string strColName = BdwResources.GetString("defaultColumnName1");
			_nullDataTable.Columns.Add(strColName, System.Type.GetType("System.String"));
			// Loop for j = 0, 1, 2 adds a row and sets its one cell. For j = 0 the cell becomes
			// "value 1", so the sample shows "value 1", "value 2" and "value 3".
			for(int j=0; j<3; j++)
			{
				DataRow iRow = _nullDataTable.NewRow();
				_nullDataTable.Rows.Add(iRow);
				_nullDataTable.Rows[j][0] = "value " + System.Convert.ToString(j+1);
			}
			// Only the sample list uses this table; the real control's DataSource is reset in
			// DataBind.
			_baseControl.DataSource = _nullDataTable;
			_baseControl.DataTextField = strColName;
			_baseControl.DataValueField = strColName;
			//end dummy

			_dataLink = new DBWebLookupColumnLink(this);
			// As in the list box, both link fields refer to one object.
			_interfaceDataLink = _dataLink;
		}

		protected override void OnInit (EventArgs e)
		{
			base.OnInit (e);
			if (this.Page != null)
			{
				// Same registration as the list box, so LoadPostData runs on each postback even
				// when no radio button was chosen.
				this.Page.RegisterRequiresPostBack(this);
			}
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			if (this.Visible)
			{
				_dataLink.LoadPostData(postDataKey, postCollection);
			}
			// Returning false keeps RaisePostDataChangedEvent from being called; the selection
			// comes back through DataBind.
			return false;
		}
		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		/// <summary>
		/// These explicit members forward to the link with no other logic, like the public
		/// properties below.
		/// </summary>
		string IDBWebDataLink.TableName
		{
			get
			{
				return _interfaceDataLink.TableName;
			}
			set
			{
				_interfaceDataLink.TableName = value;
			}
		}
		IDBDataSource IDBWebDataLink.DBDataSource
		{
			get
			{
				return _interfaceDataLink.DBDataSource;
			}
			set
			{
				_interfaceDataLink.DBDataSource = value;
			}
		}
		string IDBWebColumnLink.ColumnName
		{
			get
			{
				return _interfaceDataLink.ColumnName;
			}
			set
			{
				_interfaceDataLink.ColumnName = value;
			}
		}
		string IDBWebLookupColumnLink.DataTextField
		{
			get
			{
				return _interfaceDataLink.DataTextField;
			}
			set
			{
				_interfaceDataLink.DataTextField = value;
			}
		}
		string IDBWebLookupColumnLink.LookupTableName
		{
			get
			{
				return _interfaceDataLink.LookupTableName;
			}
			set
			{
				_interfaceDataLink.LookupTableName = value;
			}
		}
		string IDBWebLookupColumnLink.DataValueField
		{
			get
			{
				return _interfaceDataLink.DataValueField;
			}
			set
			{
				_interfaceDataLink.DataValueField = value;
			}
		}

		#region DBWebControl properties

		/// <include file="DBWebRadioButtonList.doc.xml" path="docs/property[@name=&quot;DBWebRadioButtonList.TableName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(TableNamePropEditor),typeof(UITypeEditor))
		]
		public string TableName
		{
			get
			{
				return _interfaceDataLink.TableName;
			}
			set
			{
				_interfaceDataLink.TableName = value;
			}
		}

		/// <include file="DBWebRadioButtonList.doc.xml" path="docs/property[@name=&quot;DBWebRadioButtonList.DBDataSource&quot;]/*"/>
		[
		DefaultValue(null),
		LocalizableCategory("DBWebControl"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public IDBDataSource DBDataSource
		{
			get
			{
				return _interfaceDataLink.DBDataSource;
			}
			set
			{
				_interfaceDataLink.DBDataSource = value;
			}
		}

		/// <include file="DBWebRadioButtonList.doc.xml" path="docs/property[@name=&quot;DBWebRadioButtonList.ColumnName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(ColumnNamePropEditor),typeof(UITypeEditor))
		]
		public string ColumnName
		{
			get
			{
				return _interfaceDataLink.ColumnName;
			}
			set
			{
				_interfaceDataLink.ColumnName = value;
			}
		}
		#endregion

		#region Properties specific to this control

		/// <include file="DBWebRadioButtonList.doc.xml" path="docs/property[@name=&quot;DBWebRadioButtonList.LookupTableName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(TableNamePropEditor),typeof(UITypeEditor))
		]
		public string LookupTableName
		{
			get
			{
				return _interfaceDataLink.LookupTableName;
			}
			set
			{
				_interfaceDataLink.LookupTableName = value;
			}
		}

		/// <include file="DBWebRadioButtonList.doc.xml" path="docs/property[@name=&quot;DBWebRadioButtonList.DataTextField&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(""),
		Editor(typeof(LookupColumnNamePropEditor),typeof(UITypeEditor))
		]
		public override string DataTextField
		{
			get
			{
				return _interfaceDataLink.DataTextField;
			}
			set
			{
				// Assigned to both the base list and the link so both binds in DataBind use the
				// same text column.
				base.DataTextField = value;
				_interfaceDataLink.DataTextField = value;
			}
		}

		/// <include file="DBWebRadioButtonList.doc.xml" path="docs/property[@name=&quot;DBWebRadioButtonList.DataValueField&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(""),
		Editor(typeof(LookupColumnNamePropEditor),typeof(UITypeEditor))
		]
		public override string DataValueField
		{
			get
			{
				return _interfaceDataLink.DataValueField;
			}
			set
			{
				base.DataValueField = value;
				_interfaceDataLink.DataValueField = value;
			}
		}
		#endregion

		protected override void OnPreRender(EventArgs args)
		{
			base.OnPreRender(args);
			string url = this.Page.Request.QueryString["elreviaimageid"];
			if (url != null){
				return;
			}

			DataBind();
			// Same hidden-field format as the list box: "DBWid_" plus ID, with value TableName +
			// ":" + ColumnName.
			this.Page.RegisterHiddenField("DBWid_" + this.ID, _interfaceDataLink.TableName + ":" + _interfaceDataLink.ColumnName);
		}

		protected void SetBaseProperties()
		{
			// Per the constructor's note, the sample list takes on this control's appearance,
			// behavior and state settings, so the designer preview matches it. This must run
			// before the sample is bound and rendered.
			ClassUtils.SetAppearanceProperties(_baseControl, this);
			ClassUtils.SetBehaviorProperties(_baseControl, this);
			ClassUtils.SetControlProps(_baseControl, this);
		}

		/// <include file="DBWebRadioButtonList.doc.xml" path="docs/method[@name=&quot;DBWebRadioButtonList.Render&quot;]/*"/>
		protected override void Render(HtmlTextWriter output)
		{
			// In the designer, an unbound control renders the sample list and then its own output,
			// and skips error output entirely.
			if (ClassUtils.IsDesignTime(this.Page) && (!_dataLink.IsDataBound))
			{
				SetBaseProperties();
				this._baseControl.DataBind();
				_baseControl.RenderControl(output);
				base.Render(output);
				return;
			}

			// Outside that designer case, rendering follows the same error rule as the list box.
			bool errorsOutput = ClassUtils.OutputErrors(this.Page, output, _interfaceDataLink);
			if (((errorsOutput) && ((this._interfaceDataLink.DBDataSource as DBWebDataSource).ErrorOption == ErrorHtmlOption.logOnErrorPage)))
			{
				//output OK button
				ClassUtils.OutputOKButton(output);
				// Ending the response keeps anything after the OK button from being sent.
				this.Page.Response.End();
				return;
			}
			base.Render(output);
		}

		/// <include file="DBWebRadioButtonList.doc.xml" path="docs/method[@name=&quot;DBWebRadioButtonList.DataBind&quot;]/*"/>
		public override void DataBind()
		{
			try{
				DataSource = null;
				Items.Clear();
				base.DataBind();

				// An unbound control keeps the empty list from the first bind.
				if (_dataLink.IsDataBound)
				{
					//get the current data
					string selectedValue = ClassUtils.BindLookupControl(this.Page, _dataLink, this);

					// As in the list box, the second bind fills Items from what BindLookupControl
					// prepared, before the current value is matched.
					base.DataBind();//deliberately called twice

					if (selectedValue == null)
					{
						this.SelectedIndex = -1;
					}
					else
					{
						this.SelectedIndex = ClassUtils.CurrentLookupIndex(this, selectedValue);
					}
				}
			}
			catch(Exception e)
			{
				if (ClassUtils.IsDesignTime(this.Page))
				{
					// Designer errors surface as a message-only Exception; run-time errors are
					// written to the page instead.
					throw new Exception(e.Message);
				}
				else
				{
					this.Page.Response.Write(ClassUtils.GetInternalError(this.Page, _interfaceDataLink, e, this.ID));
				}
			}
		}
	}

	/// <include file="DBWebDropDownList.doc.xml" path="docs/class[@name=&quot;DBWebDropDownList&quot;]/*"/>
	[ToolboxBitmap(typeof(DBWebDropDownList),"Elrevia.Data.Web.DBWebDropDownList.bmp"),
	Designer("Elrevia.Data.Web.DBWebControlDesigner"),
	ToolboxData("<{0}:DBWebDropDownList runat=server></{0}:DBWebDropDownList>")]
	public class DBWebDropDownList : System.Web.UI.WebControls.DropDownList, IDBWebLookupColumnLink, IPostBackDataHandler
	{
		private DBWebLookupColumnLink _dataLink;
		private IDBWebLookupColumnLink _interfaceDataLink;

		public DBWebDropDownList()
			: base()
		{
			_dataLink = new DBWebLookupColumnLink(this);
			_interfaceDataLink = _dataLink;
		}

		protected override void OnInit (EventArgs e)
		{
			base.OnInit (e);
			if (this.Page != null)
			{
				// Same post-data registration as the other two controls.
				this.Page.RegisterRequiresPostBack(this);
			}
		}

		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			if (this.Visible)
			{
				_dataLink.LoadPostData(postDataKey, postCollection);
			}
			// Returning false: no post-data-changed event is raised; DataBind restores the
			// selection.
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		string IDBWebDataLink.TableName
		{
			get
			{
				return _interfaceDataLink.TableName;
			}
			set
			{
				// Unlike the other two controls, this explicit setter writes to the link only when
				// ClassUtils.SameValue reports the new value differs from the current one. The
				// public TableName setter below assigns unconditionally.
				if (!ClassUtils.SameValue(_interfaceDataLink.TableName, value))
				{
					_interfaceDataLink.TableName = value;
				}
			}
		}
		IDBDataSource IDBWebDataLink.DBDataSource
		{
			get
			{
				return _interfaceDataLink.DBDataSource;
			}
			set
			{
				_interfaceDataLink.DBDataSource = value;
			}
		}
		string IDBWebColumnLink.ColumnName
		{
			get
			{
				return _interfaceDataLink.ColumnName;
			}
			set
			{
				// Same compare-before-assign rule as TableName.
				if (!ClassUtils.SameValue(_interfaceDataLink.ColumnName, value))
				{
					_interfaceDataLink.ColumnName = value;
				}
			}
		}
		string IDBWebLookupColumnLink.DataTextField
		{
			get
			{
				return _interfaceDataLink.DataTextField;
			}
			set
			{
				// Changed values alone reach the link; ListBox-style dual assignment to the base
				// field happens only in the public DataTextField setter.
				if (!ClassUtils.SameValue(_interfaceDataLink.DataTextField, value))
				{
					_interfaceDataLink.DataTextField = value;
				}
			}
		}
		string IDBWebLookupColumnLink.LookupTableName
		{
			get
			{
				return _interfaceDataLink.LookupTableName;
			}
			set
			{
				// Same compare-before-assign rule for the lookup table name.
				if (!ClassUtils.SameValue(_interfaceDataLink.LookupTableName, value))
				{
					_interfaceDataLink.LookupTableName = value;
				}
			}
		}
		string IDBWebLookupColumnLink.DataValueField
		{
			get
			{
				return _interfaceDataLink.DataValueField;
			}
			set
			{
				// Same compare-before-assign rule for the value field.
				if (!ClassUtils.SameValue(_interfaceDataLink.DataValueField, value))
				{
					_interfaceDataLink.DataValueField = value;
				}
			}
		}

		#region DBWebControl properties

		/// <include file="DBWebDropDownList.doc.xml" path="docs/property[@name=&quot;DBWebDropDownList.TableName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(TableNamePropEditor),typeof(UITypeEditor))
		]
		public string TableName
		{
			get
			{
				return _interfaceDataLink.TableName;
			}
			set
			{
				_interfaceDataLink.TableName = value;
			}
		}

		/// <include file="DBWebDropDownList.doc.xml" path="docs/property[@name=&quot;DBWebDropDownList.DBDataSource&quot;]/*"/>
		[
		DefaultValue(null),
		LocalizableCategory("DBWebControl"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public IDBDataSource DBDataSource
		{
			get
			{
				return _interfaceDataLink.DBDataSource;
			}
			set
			{
				_interfaceDataLink.DBDataSource = value;
			}
		}

		/// <include file="DBWebDropDownList.doc.xml" path="docs/property[@name=&quot;DBWebDropDownList.ColumnName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(ColumnNamePropEditor),typeof(UITypeEditor))
		]
		public string ColumnName
		{
			get
			{
				return _interfaceDataLink.ColumnName;
			}
			set
			{
				_interfaceDataLink.ColumnName = value;
			}
		}
		#endregion

		#region Properties specific to this control

		/// <include file="DBWebDropDownList.doc.xml" path="docs/property[@name=&quot;DBWebDropDownList.LookupTableName&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(null),
		Editor(typeof(TableNamePropEditor),typeof(UITypeEditor))
		]
		public string LookupTableName
		{
			get
			{
				return _interfaceDataLink.LookupTableName;
			}
			set
			{
				_interfaceDataLink.LookupTableName = value;
			}
		}

		/// <include file="DBWebDropDownList.doc.xml" path="docs/property[@name=&quot;DBWebDropDownList.DataTextField&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(""),
		Editor(typeof(LookupColumnNamePropEditor),typeof(UITypeEditor))
		]
		public override string DataTextField
		{
			get
			{
				return _interfaceDataLink.DataTextField;
			}
			set
			{
				// Base and link are both updated so the lookup and the list's own binding agree on
				// the text column.
				base.DataTextField = value;
				_interfaceDataLink.DataTextField = value;
			}
		}

		/// <include file="DBWebDropDownList.doc.xml" path="docs/property[@name=&quot;DBWebDropDownList.DataValueField&quot;]/*"/>
		[LocalizableCategory("DBWebControl"),
		DefaultValue(""),
		Editor(typeof(LookupColumnNamePropEditor),typeof(UITypeEditor))
		]
		public override string DataValueField
		{
			get
			{
				return _interfaceDataLink.DataValueField;
			}
			set
			{
				// Base and link are both updated; the getter reads only the link.
				base.DataValueField = value;
				_interfaceDataLink.DataValueField = value;
			}
		}
		#endregion

		protected override void OnPreRender(EventArgs args)
		{
			base.OnPreRender(args);
			// As in the list box, a request carrying the elreviaimageid query key skips binding
			// and the hidden field.
			string url = this.Page.Request.QueryString["elreviaimageid"];
			if (url != null)
			{
				return;
			}

			DataBind();
			// Hidden field "DBWid_<ID>" carries "TableName:ColumnName", as for the other controls.
			this.Page.RegisterHiddenField("DBWid_" + this.ID, _interfaceDataLink.TableName + ":" + _interfaceDataLink.ColumnName);
		}

		/// <include file="DBWebDropDownList.doc.xml" path="docs/method[@name=&quot;DBWebDropDownList.Render&quot;]/*"/>
		protected override void Render(HtmlTextWriter output)
		{
			bool errorsOutput = ClassUtils.OutputErrors(this.Page, output, _interfaceDataLink);
			// Same error rule as the other controls: the OK button and end of response come only
			// with logOnErrorPage.
			if (((errorsOutput) && ((this._interfaceDataLink.DBDataSource as DBWebDataSource).ErrorOption == ErrorHtmlOption.logOnErrorPage)))
			{
				//output OK button
				ClassUtils.OutputOKButton(output);
				this.Page.Response.End();
				return;
			}
			base.Render(output);
		}

		/// <include file="DBWebDropDownList.doc.xml" path="docs/method[@name=&quot;DBWebDropDownList.DataBind&quot;]/*"/>
		public override void DataBind()
		{
			try{
				DataSource = null;
				Items.Clear();

				//This is a hack to make sure we get the correct size in the designer
				//with the static text
				if (ClassUtils.IsDesignTime(this.Page) && (!_dataLink.IsDataBound))
				{
					// An unset width has Value 0, and a width of 50px has Value 50; both become
					// 80px. Widths of 80 or more are left alone. This happens only in the designer
					// when unbound.
					if(this.Width.Value < 80)
					{
						Width = Unit.Parse("80px");
					}
				}
				base.DataBind();

				// When unbound, the drop-down stays empty after the single bind.
				if (_dataLink.IsDataBound)
				{
					//get the current data
					string selectedValue = ClassUtils.BindLookupControl(this.Page, _dataLink, this);

					// The second bind fills Items from what BindLookupControl prepared, so
					// CurrentLookupIndex has items to search.
					base.DataBind();//deliberately called twice

					if (selectedValue == null)
					{
						// A null current value leaves the drop-down with no selected index.
						this.SelectedIndex = -1;
					}
					else
					{
						this.SelectedIndex = ClassUtils.CurrentLookupIndex(this, selectedValue);
					}
				}
			}
			catch(Exception e)
			{
				// Designer errors are rethrown with the message only; at run time the error text
				// goes into the response and the page continues.
				if (ClassUtils.IsDesignTime(this.Page))
				{
					throw new Exception(e.Message);
				}
				else
				{
					this.Page.Response.Write(ClassUtils.GetInternalError(this.Page, _interfaceDataLink, e, this.ID));
				}
			}
		}

	}

	/// <summary>
	/// Custom Design for DBWebDataSource in order to remove the RelatedTables property
	/// as we do not want to allow the users to change them
	/// </summary>
	public class DBWebDataSourceDesigner : System.ComponentModel.Design.ComponentDesigner
	{
		public DBWebDataSourceDesigner(): base()
		{
		}

		/// <summary>
		/// The base filter runs first, then RelatedTables is taken out of the dictionary the
		/// designer builds its property list from. The property stays on the component; it is only
		/// absent at design time.
		/// </summary>
		protected override void PreFilterProperties(System.Collections.IDictionary properties)
		{
			base.PreFilterProperties(properties);
			// The Contains check means a component without that property passes through unchanged.
			if (properties.Contains("RelatedTables"))
			{
				properties.Remove("RelatedTables");
			}
		}
	}

}
