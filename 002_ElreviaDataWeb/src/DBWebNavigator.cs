/*
 * Renders a table's navigation buttons as submit or image inputs and passes postbacks to a
 * DBWebDataLink. The constructor creates the link, which holds the table name and data source.
 * OnInit registers the control for postback so LoadPostData runs on each post and can hand the
 * form to the link. Before rendering, DataBind runs, and Render writes one input per entry of
 * Buttons inside a span.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Elrevia.Data.Web
{
	/// <summary>
	/// Row of buttons that move through, insert, delete, undo, apply and refresh the rows of one
	/// table. Each button posts as TableName + ":" + its name, which the data source reads.
	/// </summary>
	[ToolboxData("<{0}:DBWebNavigator runat=server></{0}:DBWebNavigator>")]
	[Designer("Elrevia.Data.Web.DBWebControlDesigner")]
	public class DBWebNavigator : WebControl, IDBWebDataLink, IPostBackDataHandler, INavigatorDesignAccess
	{
		/// <summary>
		/// Button names in render order. Symbols is matched to this array by index, so both arrays
		/// must keep the same length and order.
		/// </summary>
		private static readonly string[] Buttons =
			{ "First", "Prev", "Next", "Last", "Insert", "Delete", "Undo", "UndoAll", "ApplyToServer", "RefreshData" };
		private static readonly string[] Symbols = { "|<", "<", ">", ">|", "+", "-", "~", "~~", "!", "@" };
		private DBWebDataLink proxy;
		/// <summary>
		/// The same link object as proxy, seen through its interface; the table name and data
		/// source are read and set through it.
		/// </summary>
		private IDBWebDataLink iproxy;
		private NavigatorButtonType buttonType = NavigatorButtonType.ButtonText;
		private string imagesVirtualPath;

		public DBWebNavigator()
		{
			proxy = new DBWebDataLink(this);
			iproxy = proxy;
			// The cast is needed to call the explicitly implemented method, which gives
			// "DBWebImages".
			imagesVirtualPath = ((INavigatorDesignAccess)this).GetDefaultImagesVirtualPath();
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// The buttons post under their own names, not the control's UniqueID. Without this
			// registration ASP.NET would not call LoadPostData for the control.
			if (Page != null)
				Page.RegisterRequiresPostBack(this);
		}

		[LocalizableCategory("DBWebControl"), DefaultValue(null), Editor(typeof(TableNamePropEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string TableName
		{
			get { return iproxy.TableName; }
			set { iproxy.TableName = value; }
		}

		[LocalizableCategory("DBWebControl"), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IDBDataSource DBDataSource
		{
			get { return iproxy.DBDataSource; }
			set { iproxy.DBDataSource = value; }
		}

		[LocalizableCategory("DBWebControl"), DefaultValue(NavigatorButtonType.ButtonText)]
		public NavigatorButtonType ButtonType
		{
			get { return buttonType; }
			set { buttonType = value; }
		}

		/// <summary>
		/// Virtual directory of the button images, for ButtonIcons.
		/// </summary>
		[LocalizableCategory("DBWebControl"), Editor(typeof(DBWebSelectFile), typeof(System.Drawing.Design.UITypeEditor))]
		public string ImagesVirtualPath
		{
			get { return imagesVirtualPath; }
			set { imagesVirtualPath = value; }
		}

		string INavigatorDesignAccess.GetDefaultImagesVirtualPath()
		{
			return "DBWebImages";
		}

		string INavigatorDesignAccess.GetButtonFileName()
		{
			return "First.gif";
		}

		/// <summary>
		/// Hands the post to the link, which keeps it for the data source to read the clicked
		/// button from.
		/// </summary>
		bool IPostBackDataHandler.LoadPostData(string postDataKey, NameValueCollection postCollection)
		{
			if (Visible)
				proxy.LoadPostData(postDataKey, postCollection);
			// Returning false means RaisePostDataChangedEvent is never called for this control,
			// which is why it is empty.
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			DataBind();
		}

		protected override void Render(HtmlTextWriter output)
		{
			output.Write("<span id=\"" + ClientID + "\">");
			for (int i = 0; i < Buttons.Length; i++)
			{
				// A null TableName gives names such as ":First".
				string name = TableName + ":" + Buttons[i];
				// ButtonIcons shows Buttons[i] + ".gif" under ImagesVirtualPath, by default
				// DBWebImages/First.gif and so on. Otherwise the caption is the symbol for
				// ButtonSymbols, or the button name for any other type.
				if (buttonType == NavigatorButtonType.ButtonIcons)
					output.Write("<input type=\"image\" name=\"" + HttpUtility.HtmlAttributeEncode(name) + "\" alt=\"" + Buttons[i] +
						"\" src=\"" + HttpUtility.HtmlAttributeEncode(imagesVirtualPath + "/" + Buttons[i] + ".gif") + "\"/>");
				else
					output.Write("<input type=\"submit\" name=\"" + HttpUtility.HtmlAttributeEncode(name) + "\" value=\"" +
						HttpUtility.HtmlAttributeEncode(buttonType == NavigatorButtonType.ButtonSymbols ? Symbols[i] : Buttons[i]) + "\"/>");
			}
			output.Write("</span>");
		}
	}
}
