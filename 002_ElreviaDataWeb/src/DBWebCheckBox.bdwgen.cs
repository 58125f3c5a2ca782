/*
 * A web check box bound to one column of a table through a DBWebColumnLink proxy, which holds the
 * table name, column name and data source. On each request that is not an image request, prerender
 * rebinds the box: the column value is read from the data source and the box is checked when its
 * lowercase text is found in the localized "TrueValues" resource string. A hidden field named
 * after the control ID then carries "table:column". Posted data is handed to the proxy, and an
 * unchecked box is stored in the session as "off". Render writes any errors first and may end the
 * response there.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Data;
using System.Web.Mail;
using System.Drawing.Design;

namespace Elrevia.Data.Web
{
	[Designer("Elrevia.Data.Web.DBWebControlDesigner")]

	[System.Drawing.ToolboxBitmapAttribute(typeof(DBWebCheckBox), "Elrevia.Data.Web.DBWebCheckBox.bmp")]
	[ToolboxData("<{0}:DBWebCheckBox runat=server></{0}:DBWebCheckBox>")]
	public class DBWebCheckBox : System.Web.UI.WebControls.CheckBox, IDBWebColumnLink, IDBWebDataLink, IPostBackDataHandler
	{
		/// <summary>
		/// Both fields refer to the same link object: proxy exposes its session and post-data
		/// methods, and iproxy is the interface view that backs TableName, ColumnName and
		/// DBDataSource.
		/// </summary>
		private DBWebColumnLink proxy;
		private IDBWebColumnLink iproxy;

		public DBWebCheckBox() 
		{
			proxy = new DBWebColumnLink(this);
			iproxy = (IDBWebColumnLink) proxy;
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (Page != null)
			{
				// Registering here makes LoadPostData run on every postback, even when the browser
				// posts nothing for an unchecked box, which is what lets the "off" branch below
				// run.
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
			this.DataBind();
			this.Page.RegisterHiddenField("DBWid_" + this.ID, iproxy.TableName + ":" + iproxy.ColumnName);
		}

		bool IPostBackDataHandler.LoadPostData(String postDataKey, NameValueCollection postCollection)
		{
			if (this.Visible == true)
			{
				proxy.LoadPostData(postDataKey, postCollection);
				// A browser sends no form value for an unchecked check box, so a missing key means
				// the user cleared it.
				if (postCollection[postDataKey] == null)
					proxy.AddToSession(this.TableName, this.ID, "off");
			}
			// Returning false means RaisePostDataChangedEvent is never called, so its empty body
			// has no effect.
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}
		[LocalizableCategory("DBWebControl"), DefaultValue(null), Editor(typeof(TableNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string TableName
		{
			get { return this.iproxy.TableName;   }
			set { this.iproxy.TableName = value;   }
		}
		[LocalizableCategory("DBWebControl"), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDBDataSource DBDataSource
		{
			get { return this.iproxy.DBDataSource;   }
			set { this.iproxy.DBDataSource = value;   }
		}
		[LocalizableCategory("DBWebControl"), DefaultValue(null), Editor(typeof(BooleanColumnPropEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ColumnName
		{
			get { return this.iproxy.ColumnName;   }
			set { this.iproxy.ColumnName = value;   }
		}

		protected override void Render(HtmlTextWriter output) 
		{
			bool isError = ClassUtils.OutputErrors(this.Page, output, iproxy);
			// When errors were written and the source is set to log on an error page, an OK button
			// is added and the response ends, so nothing else on the page renders.
			if (isError && (((DBWebDataSource) iproxy.DBDataSource).ErrorOption == ErrorHtmlOption.logOnErrorPage))
			{
				ClassUtils.OutputOKButton(output);
				this.Page.Response.End();
			}
			else
				base.Render(output);
		}
		public override void DataBind()
		{
			try
			{
				if (ClassUtils.IsDesignTime(this.Page) || (!this.proxy.IsDataBound))
				{
					this.Checked = false;
				}
				base.DataBind();
				if (proxy.IsDataBound)
				{
					// Cleared before the lookup so that a null column value leaves the box
					// unchecked.
					this.Checked = false;
					object data = this.iproxy.DBDataSource.GetColumnValue(this.Page, iproxy.TableName, iproxy.ColumnName);
					if (data != null)
					{
						string strData = data.ToString();
						String trueValues = BdwResources.GetString("TrueValues");
						// This is a substring search over the whole resource string, so a value
						// such as "True" becomes "true" and checks the box if that text appears
						// anywhere in TrueValues.
						if ((strData == null) || (trueValues.IndexOf(strData.ToLower()) >= 0))
							this.Checked = true;
					}
					base.DataBind();
				}
			}
			catch (Exception e)
			{
				// At run time the error text is written and the response ends; in the designer the
				// exception is thrown again with only its message.
				if (!ClassUtils.IsDesignTime(this.Page))
				{
					// Prevent DesignMode exceptions from being muted.
					this.Page.Response.Write(ClassUtils.GetInternalError(this.Page, iproxy, e, this.ID));
					this.Page.Response.End();
				}
				else
				{
					throw new Exception(e.Message);
				}
			}
		}
	}
}
