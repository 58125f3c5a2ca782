using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.IO;
using System.Drawing;
using System.Drawing.Design;


namespace Elrevia.Data.Web
{
// begin class DBWebLabeledTextBox
	/// <summary>
	/// A Web control that creates a text box and an associated caption.
	/// </summary>
	/// <remarks>
	/// <para>The text box of the DBWebLabeledTextBox control is 
	/// data-bound to the column specified in the <see cref="ColumnName"/> property, 
	/// in the data source specified in the <see cref="TableName"/> property.</para>
	/// <para>Position the caption relative to the text box
	/// with the <see cref="CaptionPosition"/> property. 
	/// Set the share of the width taken by the text box with the 
	/// <see cref="TextBoxPortion"/> property. 
	/// If the caption is above or below the text box, 
	/// then both the caption and the text box take the WebControl's
	/// <see cref="System.Web.UI.WebControls.WebControl.Width"/> property, 
	/// and the value of the <see cref="TextBoxPortion"/> property is ignored.</para>
	/// </remarks>
	/// <seealso cref="IDBWebColumnLink.ColumnName"/><seealso cref="System.Web.UI.WebControls.WebControl.Width"/>
	/// <seealso cref="CaptionPosition"/><seealso cref="TableName"/><seealso cref="TextBoxPortion"/>
	/// <seealso cref="CaptionFontBold"/><seealso cref="CaptionFontItalic"/>
	/// <seealso cref="CaptionFontUnderline"/><seealso cref="CaptionFontOverline"/>
	/// <seealso cref="CaptionFontSize"/>

    [ToolboxData("<{0}:DBWebLabeledTextBox runat=server></" + 
        "{0}:DBWebLabeledTextBox>")]
    [Designer("Elrevia.Data.Web.DBWebControlDesigner")]
    [ToolboxBitmap(typeof(DBWebLabeledTextBox), "Elrevia.Data.Web.DBWebLabeledTextBox.bmp")]
    public class DBWebLabeledTextBox : System.Web.UI.WebControls.WebControl, 
        IDBWebColumnLink, IPostBackDataHandler
    {
        /// <summary>
        /// Holds a percentage string such as "50%"; only values that parsePercentage accepts (1 to
        /// 100) are ever stored.
        /// </summary>
        private string m_sTextBoxPortion;
        private LabelPosition m_LabelPosition;
        private Label lbl = new Label();
        private Panel panel = new Panel();
        private Color m_captionBackColor;
        private Color m_captionForeColor;

		private DBWebColumnLink fLink;
		private IDBWebColumnLink fIColumnLink;

        /// <summary>
        /// The inner text box that renders the column value; its ID is set to this control's ID in
        /// DataBind, so the posted value arrives under the same key.
        /// </summary>
        private TextBox TB = new System.Web.UI.WebControls.TextBox();
        private bool fReadOnly;
        private bool fCaptionFontBold;
        private bool fCaptionFontItalic;
        private bool fCaptionFontOverline;
        private bool fCaptionFontUnderline;
        private FontUnit fCaptionFontSize;

        /// <summary>
        /// Defaults: the text box takes the whole width until a caption is set, the caption sits to
        /// the left, and the width is 120 pixels.
        /// </summary>
        public DBWebLabeledTextBox() : base()
        {
            m_sTextBoxPortion = "100%";
            m_LabelPosition = LabelPosition.LabelToLeft;

            fLink = new DBWebColumnLink(this);
            fIColumnLink = (IDBWebColumnLink)fLink;

            fReadOnly = false;

            this.Width = Unit.Parse(System.Convert.ToString(120) + "px");
        }

        protected override void OnPreRender(EventArgs args)
        {
            base.OnPreRender(args);

            // A request carrying this query key skips binding and the hidden-field registration,
            // so such requests render without data.
            string requestKey = Page.Request.QueryString["elreviaimageid"];
            if (requestKey != null)
                // requestKey is null when called from outside of client view
                return;

            // Binding happens here, late in the page cycle, so the value shown reflects post data
            // and changes handled earlier in the request.
            DataBind();

            // Read-only boxes register no hidden field, so they are not reported as column-linked
            // controls on the next post.
            if (!ReadOnly)
                // always register this so the Page object knows that I'm a column-linked
                // control. This is needed by ExecuteSql since POST will not have
                // any control values even when the controls are databound.
                Page.RegisterHiddenField("DBWid_"+this.ID,
                    fIColumnLink.TableName + ":" + fIColumnLink.ColumnName);
        }

         protected override void OnInit(EventArgs e)
         {
             base.OnInit(e);
             // Registering for postback makes LoadPostData run on every post, even when no form
             // field matches this control.
             if (Page != null)
                 Page.RegisterRequiresPostBack(this);
         }

        /// <summary>
        /// Always returns false, so RaisePostDataChangedEvent is never triggered; posted values go
        /// only to the session through the link.
        /// </summary>
        bool IPostBackDataHandler.LoadPostData(String postDataKey, NameValueCollection postCollection)
        {
			if (Visible)
	            fLink.LoadPostData(postDataKey, postCollection);
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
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
				return fIColumnLink.TableName;
			}
			set
			{
				fIColumnLink.TableName = value;
			}
		}

		string IDBWebDataLink.TableName
		{
			get
			{
				return fIColumnLink.TableName;
			}
			set
			{
				fIColumnLink.TableName = value;
			}
		}

        /// <summary>
        /// Defines an instance of a <see cref="DBWebDataSource"/> class, which declares 
		/// a data source. This is typically set to the id of a DBWebDataSource control.
		/// </summary>
        [LocalizableCategory("DBWebControl"),
         DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDBDataSource DBDataSource
		{
			get
			{
				return fIColumnLink.DBDataSource;
			}
			set
			{
				fIColumnLink.DBDataSource = value;
			}
		}

		IDBDataSource IDBWebDataLink.DBDataSource
		{
			get
			{
				return fIColumnLink.DBDataSource;
			}
			set
			{
				fIColumnLink.DBDataSource = value;
			}
		}

		string IDBWebColumnLink.ColumnName
		{
			get
			{
				return fIColumnLink.ColumnName;
			}
			set
			{
				fIColumnLink.ColumnName = value;
			}
		}

        /// <summary>
        /// Defines a column from the table obtained from <see cref="IDBDataSource.GetDataSource"/>.
        /// </summary>
        [ LocalizableCategory("DBWebControl"),
         DefaultValue(null),
         Editor(typeof(ColumnNamePropEditor), typeof(UITypeEditor))]
        public string ColumnName
		{
			get
			{
				return fIColumnLink.ColumnName;
			}
			set
			{
				fIColumnLink.ColumnName = value;
			}
		}

		/// <summary>
		/// Determines if the data in the text column is displayed, but cannot be edited.
		/// </summary>
        [LocalizableCategory("Behavior"), DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return fReadOnly;
            }
            set
            {
                fReadOnly = value;
            }
        }

        protected string ChildPrefix
        {
            get
            {
                return ("TB_");
            }
        }

        /// <summary>
        /// Returns the number before the first '%' when it is in 1..100, otherwise -1. For example,
        /// "40%" gives 40, while "0%", "150%", "abc" or a string without '%' give -1.
        /// </summary>
        private int parsePercentage(string sValue)
        {
            try
            {

                int iPercent = sValue.IndexOf("%");
                string sAmount = sValue.Substring(0, iPercent);
                int iReturn = System.Convert.ToInt32(sAmount);
                if (iReturn > 0 && iReturn < 101)
                    return iReturn;
            }
            catch { }
            return -1;
        }

        /// <summary>
        /// An optional property that defines the caption for the control.
        /// </summary>
        [ LocalizableCategory("Caption"),
         DefaultValue ("")]
        public string Caption
        {
            get
            {
                return lbl.Text;
            }
            set
            {
                // When a caption is first set, a full-width text box is cut to half so the caption
                // has room. A portion chosen explicitly is left alone.
                if (lbl.Text != value)
                {
                    lbl.Text = value;
                    if (m_sTextBoxPortion == "100%")
                        m_sTextBoxPortion = "50%";
                }
            }
        }

        /// <summary>
        /// Defines the location of the caption relative to the data-bound text
        /// box.
        /// </summary>
        [  LocalizableCategory("Caption"),
           DefaultValue("LabelPosition.LabelAbove")]
        public LabelPosition CaptionPosition
        {
            get
            {
                return m_LabelPosition;
            }
            set
            {
                m_LabelPosition = value;
            }
        }

        /// <summary>
        /// Defines the portion that the text box component occupies within the
        /// data-bound TextBox control.
        /// </summary>
        [LocalizableCategory("Caption"),DefaultValue("100%")]
        public string TextBoxPortion
        {
            get
            {
                return m_sTextBoxPortion;
            }
            // A bare number gets a '%' appended, so "30" is stored as "30%". Values that do not
            // parse to 1..100 are silently ignored and the old value stays.
            set
            {
                if (m_sTextBoxPortion != value)
                {
                    int iPercent = value.IndexOf("%");
                    if (iPercent < 0)
                        value += "%";
                    int iVal = parsePercentage(value);
                    if (iVal != -1)
                        m_sTextBoxPortion = value;
                }
            }
        }
        /// <summary>
        /// The background color of the caption.
        /// </summary>
        [ LocalizableCategory("Caption")]
        public Color CaptionBackColor
        {
            get
            {
                return m_captionBackColor;
            }
            set
            {
                m_captionBackColor = value;
            }
        }

        /// <summary>
        /// The foreground color of the caption.
        /// </summary>
        [LocalizableCategory("Caption")]
        public Color CaptionForeColor
        {
            get
            {
                return m_captionForeColor;
            }
            set
            {
                m_captionForeColor = value;
            }
        }

        /// <summary>
        /// When true, the caption font is italicized.
        /// </summary>
        [ LocalizableCategory("Caption")]
        public bool CaptionFontItalic
        {
            get
            {
                return fCaptionFontItalic;
            }
            set
            {
                fCaptionFontItalic = value;
            }
        }
        /// <summary>
        /// When true, the caption font is underlined.
        /// </summary>
        [ LocalizableCategory("Caption")]
        public bool CaptionFontUnderline
        {
            get
            {
                return fCaptionFontUnderline;
            }
            set
            {
                fCaptionFontUnderline = value;
            }
        }
        /// <summary>
        /// When true, the caption font is overlined.
        /// </summary>
        [ LocalizableCategory("Caption")]
        public bool CaptionFontOverline
        {
            get
            {
                return fCaptionFontOverline;
            }
            set
            {
                fCaptionFontOverline = value;
            }
        }
        /// <summary>
        /// Defines the size of the font used for the caption.
        /// </summary>
        public FontUnit CaptionFontSize
        {
            get
            {
                return fCaptionFontSize;
            }
            set
            {
                fCaptionFontSize = value;
            }
        }
        /// <summary>
        /// When true, the caption font is in boldface.
        /// </summary>
        [ LocalizableCategory("Caption")]
        public bool CaptionFontBold
        {
            get
            {
                return fCaptionFontBold;
            }
            set
            {
                fCaptionFontBold = value;
            }
        }

        public string ControlID()
        {
            return ChildPrefix + ID;
        }

        /// <summary>
        /// Sets a child's pixel width to its share of the control width, minus both borders and 2
        /// px padding on each side. For example, with a width of 200, 50% and BorderWidth 1, the
        /// result is 200/2 - 6 = 94px. The digits after the decimal point are cut off as text, and a
        /// share too small for the borders and padding gives 0px.
        /// </summary>
        private void setWidth(WebControl webControl, int iPercent)
        {
            double amount = (100.0 / System.Convert.ToDouble(iPercent));
            // Widths under 120 are raised to 120 px before the split, and this also changes the
            // control's own Width.
            if (Width.Value < 120)
                Width = Unit.Parse(System.Convert.ToString(120) + "px");
            double dPixels = ((Width.Value / amount) - ((2 + BorderWidth.Value) * 2));
            if (dPixels < 0)
                dPixels = 0;
            string sPixels = dPixels.ToString();
            int decimalPoint = sPixels.IndexOf(".");
            if (decimalPoint > 0)
                sPixels = sPixels.Substring(0, decimalPoint);
            webControl.Width = Unit.Parse(sPixels + "px");
        }

        private void setCaptionColors()
        {
            lbl.BackColor = m_captionBackColor;
            lbl.ForeColor = m_captionForeColor;
        }

        private void setCaptionVariances()
        {
            // For stacked layouts both parts take the full width and TextBoxPortion is ignored.
            // For side-by-side layouts the caption gets the rest of the text box percentage, and
            // an invalid portion falls back to 50.
            if ((m_LabelPosition == LabelPosition.LabelAbove) ||
                (m_LabelPosition == LabelPosition.LabelBelow))
            {
                panel.Wrap = true;
                TB.Width = Unit.Parse(Width.Value.ToString() + "px");
                lbl.Width = Unit.Parse(Width.Value.ToString() + "px");
            }
            else
            {
                panel.Wrap = false;
                int percentage = parsePercentage(m_sTextBoxPortion);
                if (percentage == -1)
                    percentage = 50;
                setWidth(TB, percentage);

                if (!ClassUtils.IsEmpty(Caption))
                    setWidth(lbl, 100 - percentage);
            }
            setCaptionColors();
        }

        private void setCaptionFonts()
        {
            lbl.Font.Bold = fCaptionFontBold;
            lbl.Font.Italic = fCaptionFontItalic;
            lbl.Font.Overline = fCaptionFontOverline;
            lbl.Font.Underline = fCaptionFontUnderline;
            lbl.Font.Size = fCaptionFontSize;
        }

        /// <summary>
        /// Copies this control's properties onto the panel, caption and text box, then loads the
        /// column value of the current row. At design time errors are rethrown; at run time they
        /// are written into the response.
        /// </summary>
        public override void DataBind()
        {
            try
			{
                TB.ReadOnly = ReadOnly;
                TB.ID = ID;

                base.DataBind();
                ClassUtils.SetBehaviorProperties(panel,this);
                ClassUtils.SetOuterAppearanceProperties(panel,this);
                ClassUtils.SetSizeProperties(panel,this);

                if (!ClassUtils.IsEmpty(lbl.Text))
                {
                    ClassUtils.SetInnerAppearanceProperties(lbl, this);
                    setCaptionVariances();
                    setCaptionFonts();
                    // The text is cleared here, so without a bound source a captioned box renders
                    // empty.
                    TB.Text = null;
                }

                if ((fIColumnLink.DBDataSource != null) &&
                    (fIColumnLink.DBDataSource.IsDataBound(fIColumnLink.TableName)))
                {

                    ClassUtils.SetBehaviorProperties(TB, this);
                    ClassUtils.SetAppearanceProperties(TB, this);
                    ClassUtils.SetSizeProperties(TB, this);
                    object result =
                        fIColumnLink.DBDataSource.GetColumnValue(Page, fIColumnLink.TableName,
                        fIColumnLink.ColumnName);

                    // A null column value shows as an empty box, not as the text of null.
                    if (result != null)
                    {
                        TB.Text = result.ToString();
    
                    }
                    else
                        TB.Text = "";

                    TB.DataBind();
                }
            }
            catch(Exception e)
            {
               if (!ClassUtils.IsDesignTime(Page))
               {
       	            Page.Response.Write(ClassUtils.GetInternalError(Page, fIColumnLink, e, ID));
               }
               else
                   throw new Exception(e.Message);

            } // catch
		}
        
        protected override void Render(HtmlTextWriter output)
        {
            bool errorsPresent = ClassUtils.OutputErrors(Page, output, fIColumnLink);
            // With errors under the error-page option, only the error output and an OK button are
            // sent and the response ends. This control's markup is never rendered in that case.
            if (errorsPresent && ((fIColumnLink.DBDataSource as DBWebDataSource).ErrorOption == 
                Elrevia.Data.Web.ErrorHtmlOption.logOnErrorPage))
            {
                ClassUtils.OutputOKButton(output);
                Page.Response.End();
            }
            else
            output.Write(Text);
        }
        
        /// <summary>
        /// Builds the complete HTML of the panel, caption and text box as one string. The caption's
        /// order depends on CaptionPosition.
        /// </summary>
        protected string Text
        {
            get
            {
                StringWriter writer = new StringWriter();
                HtmlTextWriter panelWriter = new HtmlTextWriter(writer);

                ClassUtils.AddStyleToPanel(panel, Style);
                panel.RenderBeginTag(panelWriter);
                String strBegin = writer.ToString();

                // Without a caption the text box takes the whole size of the control.
                if (ClassUtils.IsEmpty(lbl.Text))
                {
                    TB.Width = Width;
                    TB.Height = Height;
                }
                // LabelAbove puts the caption first; every other position renders it after the text
                // box.
                if (m_LabelPosition == LabelPosition.LabelAbove)
                {
                    if (!ClassUtils.IsEmpty(lbl.Text))
                        lbl.RenderControl(panelWriter);
                    TB.RenderControl(panelWriter);
                }
                else
                {
                    TB.RenderControl(panelWriter);
                    if (!ClassUtils.IsEmpty(lbl.Text))
                        lbl.RenderControl(panelWriter);
                }
                if (strBegin != null)
                    strBegin = writer.ToString();
                panel.RenderEndTag(panelWriter);
                if (strBegin != null)
                    strBegin = writer.ToString();
                return writer.ToString();
            } // get
        } // Text

    }
// end class DBWebLabeledTextBox
}
