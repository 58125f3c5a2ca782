using System;
using System.Data;
using System.Web.UI;
using Elrevia.Data.Web;

namespace DataWebExample
{
	/// <summary>
	/// The host's part: a data source over a DataSet read from data.xml, saved to saved.xml
	/// when the navigator's Apply writes the changes into it.
	/// </summary>
	public class DefaultPage : Page
	{
		protected DBWebDataSource DBWebDataSource1;

		protected override void OnInit(EventArgs e)
		{
			DataSet dataSet = new DataSet();
			dataSet.ReadXml(Server.MapPath("data.xml"));
			DBWebDataSource1 = new DBWebDataSource();
			DBWebDataSource1.DataSource = dataSet;
			DBWebDataSource1.AfterPost += delegate(object sender, WebControlEventArgs args)
			{
				args.DataSet.WriteXml(Server.MapPath("saved.xml"), XmlWriteMode.WriteSchema);
			};
			base.OnInit(e);
		}
	}
}
