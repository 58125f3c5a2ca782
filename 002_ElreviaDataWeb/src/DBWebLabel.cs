namespace Elrevia.Data.Web
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI;

    /// <summary>
    /// A Label class. Each instance of this class is attached to a database tuple
    /// element via the <TableName,ColumnName> pair.
    ///</summary>

    [ToolboxData("<{0}:DBWebLabel runat=server></{0}:DBWebLabel>")]
        [Designer("Elrevia.Data.Web.DBWebControlDesigner")]
    public class DBWebLabel : Label, IDBWebColumnLink, IPostBackDataHandler
    {
        DBWebColumnLink dbWebColumnLink;
        IDBWebColumnLink dbLink;

        public DBWebLabel()
        {
            this.dbWebColumnLink = new DBWebColumnLink(this);
            this.dbLink = dbWebColumnLink;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.Page != null)
            {
                // Registering ensures LoadPostData is called on every postback, even though a
                // label posts no form field of its own.
                this.Page.RegisterRequiresPostBack(this);
            }
        }

        // -- Start IDBWebDataLink --
        string IDBWebDataLink.TableName
        {
            get { return this.dbLink.TableName; }
            set { this.dbLink.TableName = value; }
        }

        IDBDataSource IDBWebDataLink.DBDataSource
        {
            get { return this.dbLink.DBDataSource; }
            set { this.dbLink.DBDataSource = value; }
        }

        string IDBWebColumnLink.ColumnName
        {
            get { return this.dbLink.ColumnName; }
            set { this.dbLink.ColumnName = value; }
        }
        // -- End IDBWebDataLink --

        /// <summary>
        /// This	 string is the name of a table in the dbDataSource
        ///</summary>
        [Editor(typeof(TableNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))]
            [LocalizableCategory("DBWebControl")]
            [DefaultValue(null)]
        public string TableName
        {
            get
            {

                return this.dbLink.TableName;
            }
            set
            {
                this.dbLink.TableName = value;
            }
        }

        [LocalizableCategory("DBWebControl")]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [DefaultValue(null)]
        public IDBDataSource DBDataSource
        {
            get
            {
                return this.dbLink.DBDataSource;
            }
            set
            {
                this.dbLink.DBDataSource = value;
            }
        }

        ///<summary>
        /// This	 string is the name of the column,
        /// in the given table, for the data base
        /// to use. This column hold the label
        /// text we display.
        ///</summary>
        [Editor(typeof(ColumnNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))]
            [LocalizableCategory("DBWebControl")]
            [DefaultValue(null)]
        public string ColumnName
        {
            get
            {
                return this.dbLink.ColumnName;
            }
            set
            {
                this.dbLink.ColumnName = value;
            }
        }

        protected string ChildPrefix
        {
            get
            {
                return "TB_";
            }
        }

        /// <summary>
        /// Only a visible label forwards post data to the link. Returning false means no change
        /// event is ever raised.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(string postDataKey,
            NameValueCollection postCollection)
        {
            if (this.Visible)
            {
                this.dbWebColumnLink.LoadPostData(postDataKey, postCollection);
            }

            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
            // none for now
        }

        ///<summary>
        ///	The method is called just before our rendering, after the row is
        ///	known we can bind it before rendering the HTML form. 
        ///</summary>
        protected override void OnPreRender(EventArgs args)
        {
            base.OnPreRender(args);

            // "elreviaimageid" query string replaces any DB data
            // with DataImage images.

            String imgbind = this.Page.Request.QueryString["elreviaimageid"];
            // Any value of the query key, even an empty one, leaves the label unbound for this
            // request.
            if (imgbind != null)
            {
                return;
            }

            this.DataBind();
        }

        ///<summary>
        /// We define our own custom rendering function. First we output any data
        /// errors, then we let the base class render the standard WebControl output.
        ///</summary>
        protected override void Render(HtmlTextWriter output)
        {
            bool anyError = ClassUtils.OutputErrors(this.Page, output, dbLink);
            // The cast assumes the data source is a DBWebDataSource; another IDBDataSource throws
            // during rendering.
            if (anyError &&
                ((DBWebDataSource)dbLink.DBDataSource).ErrorOption
                == ErrorHtmlOption.logOnErrorPage)
            {
                ClassUtils.OutputOKButton(output);

                // stop generating the rest of the page content
                this.Page.Response.End();
                return;
            }

            base.Render(output);
        }

        ///<summary>
        /// We override the standard DataBind method and substitute our own data binding
        /// from the selected row in our dataset.
        ///</summary>
        public override void DataBind()
        {
            try
            {
                if (!dbWebColumnLink.IsDataBound)
                {
                    if (ClassUtils.IsDesignTime(this.Page))
                    {
                        // At design time an unbound label is given a fixed width so it stays
                        // visible on the design surface with empty text.
                        this.Width = Unit.Parse("100px");
                    }
                    this.Text = null;
                }

                base.DataBind();

                if (this.dbWebColumnLink.IsDataBound)
                {
                    object objValue = dbLink.DBDataSource.
                        GetColumnValue(this.Page, dbLink.TableName, dbLink.ColumnName);

                    string stringValue = "";
                    if (objValue != null)
                    {
                        stringValue = objValue.ToString();
                    }

                    // Label renders Text without encoding, so the column value is encoded here;
                    // for example "a<b" is shown as "a&lt;b".
                    this.Text = HttpUtility.HtmlEncode(stringValue);

                    // The second base call reruns binding expressions after Text has been set from
                    // the row.
                    base.DataBind();
                }
            }
            catch (Exception ex)
            {
                // At run time the error text is written into the response and rendering goes on;
                // at design time only the message is rethrown for the designer.
                if (!ClassUtils.IsDesignTime(this.Page))
                {
                    this.Page.Response.Write(
                        ClassUtils.GetInternalError(this.Page, dbLink, ex, this.ID));
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }




    }
}
