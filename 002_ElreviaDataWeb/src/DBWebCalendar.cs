using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Drawing;
using System.Drawing.Design;

namespace Elrevia.Data.Web
{
  /// <summary>
    /// A Web control that creates a databound calendar. When the database column 
    /// for which the control is bound contains a date, 
    /// that date will appear selected in the calendar.
    /// </summary>
    [ToolboxBitmap(typeof(DBWebCalendar), "Elrevia.Data.Web.DBWebCalendar.bmp")]
    [ToolboxData("<{0}:DBWebCalendar runat=server></" + 
        "{0}:DBWebCalendar>")]
    [Designer("Elrevia.Data.Web.DBWebCalendarDesigner")]
    public class DBWebCalendar : System.Web.UI.WebControls.Calendar, 
        IDBWebColumnLink, IPostBackDataHandler

    {
		private IDBWebColumnLink fLink;
		private DBWebColumnLink fRegLink;

        /// <summary>
        /// Column binding and session storage of posted values are delegated to the link object.
        /// </summary>
        public DBWebCalendar() : base()
        {
			fRegLink = new DBWebColumnLink(this);
			fLink = (IDBWebColumnLink)fRegLink;
        }

         protected override void OnInit(EventArgs e)
         {
             base.OnInit(e);
             if (Page != null)
                 Page.RegisterRequiresPostBack(this);
         }

        /// <summary>
        /// Like the text box, this control skips work when the query key is present. Unlike the
        /// text box, it always registers its hidden field because it has no read-only mode.
        /// </summary>
        protected override void OnPreRender(EventArgs args)
        {
            base.OnPreRender(args);

            string requestKey = Page.Request.QueryString["elreviaimageid"];
            if (requestKey != null)
                // requestKey is null when called from outside of client view
                return;

			// a call to DataBind is required here to ensure that TableName and
			// ColumnName are registered
			DataBind();

            // always register this so the Page object knows that I'm a column-linked
            // control. This is needed by ExecuteSql since POST will
            // not have any control values even when the controls are databound.
            Page.RegisterHiddenField("DBWid_"+this.ID,
                fLink.TableName + ":" + fLink.ColumnName);
        }

        bool IPostBackDataHandler.LoadPostData(String postDataKey, NameValueCollection postCollection)
        {
			if (Visible)
			{
				// LoadPostData stores the whole post for the table, and LoadCalendarColumn then
				// adds the clicked date to that stored collection. The order matters because
				// AddToSession adds only to a collection that already exists.
				fRegLink.LoadPostData(postDataKey, postCollection);
				fRegLink.LoadCalendarColumn(postCollection);
			}
            // Returns false, so no change event is raised.
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
         }

		string IDBWebDataLink.TableName
		{
			get
			{
				return fLink.TableName;
			}
			set
			{
				fLink.TableName = value;
			}
		}

		IDBDataSource IDBWebDataLink.DBDataSource
		{
			get
			{
				return fLink.DBDataSource;
			}
			set
			{
				fLink.DBDataSource = value;
			}
		}

		string IDBWebColumnLink.ColumnName
		{
			get
			{
				return fLink.ColumnName;
			}
			set
			{
				fLink.ColumnName = value;
			}
		}

		/// <summary>
		/// Defines a table from a <see cref="IDBDataSource.GetDataSource"/>
		/// from which to pull columns.
		/// </summary>
        [LocalizableCategory("DBWebControl"),
            Editor(typeof(TableNamePropEditor), typeof(UITypeEditor)),
            DefaultValue(null)]
		public string TableName
		{
			get
			{
				return fLink.TableName;
			}
			set
			{
				fLink.TableName = value;
			}
		}

        /// <summary>
        /// Defines an instance of a <see cref="DBWebDataSource"/> class, which declares 
		/// a data source. This is typically set to the id of a <b>DBWebDataSource</b> control.
        /// </summary>
        [DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		LocalizableCategory("DBWebControl")]
		public IDBDataSource DBDataSource
		{
			get
			{
				return fLink.DBDataSource;
			}
			set
			{
				fLink.DBDataSource = value;
			}
		}

		/// <summary>
		/// Defines a column from the table obtained from <see cref="IDBDataSource.GetDataSource"/>.
		/// </summary>
		[DefaultValue(null),
		LocalizableCategory("DBWebControl"),
        Editor(typeof(DateTimeColumnPropEditor), typeof(UITypeEditor))]
		public string ColumnName
		{
			get
			{
				return fLink.ColumnName;
			}
			set
			{
				fLink.ColumnName = value;
			}
		}

		protected override void Render(HtmlTextWriter output)
		{
			bool errorsPresent = ClassUtils.OutputErrors(Page, output, fLink);
			if (errorsPresent && ((fLink.DBDataSource as DBWebDataSource).ErrorOption == 
				Elrevia.Data.Web.ErrorHtmlOption.logOnErrorPage))
			{
				ClassUtils.OutputOKButton(output);
				Page.Response.End();
			}
			else
				base.Render(output);
		}

		/// <summary>
		/// Retrieves information from the table specified in the <see cref="TableName"/>
		/// property of the data control, using the column specified in the 
		/// <see cref="ColumnName"/> property.
		/// </summary>
		public override void DataBind()
		{
					
			try
			{
				base.DataBind();
				// At design time an unbound calendar shows no selection and opens on the current
				// month.
				if (ClassUtils.IsDesignTime(Page) && 
					! fRegLink.IsDataBound)
				{
					SelectedDate = DateTime.MinValue;
					VisibleDate = DateTime.Now;
				}
				if (fRegLink.IsDataBound)
				{
					object result =
						fLink.DBDataSource.GetColumnValue(Page, fLink.TableName,
						fLink.ColumnName);

					// A null column value leaves the previous selection in place; otherwise the
					// visible month follows the selected date.
					if (result != null)
					{	
						// Convert.ToDateTime throws for values it cannot convert. That exception
						// goes to the catch below.
						SelectedDate = System.Convert.ToDateTime(result);
						VisibleDate = SelectedDate;
					}
					base.DataBind();
				}
			}
			catch(Exception e)
			{
				if (!ClassUtils.IsDesignTime(Page))
				{
					Page.Response.Write(ClassUtils.GetInternalError(Page, fLink, e, ID));
				}
				else
					throw new Exception(e.Message);

			} // catch
		}
    }
}
