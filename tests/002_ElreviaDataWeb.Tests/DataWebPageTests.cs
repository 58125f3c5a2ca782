/*
 * Drives the example page through a PageClient over HTTP: a test opens a page with a GET, posts
 * navigator buttons, field values, grid links or calendar events, and reads back labels, input
 * values and grid rows from the returned HTML. Some tests write altered copies of Default.aspx or
 * data.xml into the site's root; data.xml is restored in a finally block, so later tests read the
 * original data. A few tests call ClassUtils and the property editors directly, with no site
 * involved. DropDown plays the designer's drop-down service for those editors, and Bytes cuts the
 * start of a fetched image.
 */
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Text.RegularExpressions;
using Elrevia.Data.Web;
using Xunit;

/// <summary>
/// The example page (Default.aspx over data.xml) driven through HTTP postbacks, one browser
/// session per test.
/// </summary>
public class DataWebPageTests : IClassFixture<WebSite>
{
	/// <summary>
	/// One WebSite is shared by every test of the class, so its root, the pages written there and
	/// saved.xml are shared too; a test that reads saved.xml checks what its own Apply wrote just
	/// before.
	/// </summary>
	readonly WebSite site;

	public DataWebPageTests(WebSite site) { this.site = site; }

	/// <summary>
	/// A fresh client and a first GET, so each test starts from the page's initial state; later
	/// posts carry the state this page returned.
	/// </summary>
	PageClient Open()
	{
		var page = new PageClient(site.Url);
		page.Get();
		return page;
	}

	/// <summary>
	/// Joins the calendar's title text (the 70% wide header cell) with the day number of the first
	/// day link in a cell whose style ends "color:White;width:14%;", giving e.g. "2004 March 15".
	/// </summary>
	static string CalendarDay(PageClient page)
	{
		return Regex.Match(page.Html, "<td align=\"center\" style=\"width:70%;\">(.*?)</td>").Groups[1].Value + " " +
			Regex.Match(page.Html, "color:White;width:14%;\"><a[^>]*>(\\d+)<").Groups[1].Value;
	}

	[Fact]
	public void GridAndEverySingleFieldControlShowTheCurrentRow()
	{
		var page = Open();
		// Each grid row is its cells' texts joined by "|"; the brackets around a phone mark the
		// row that is current, as they move to Bruno's row after Next.
		Assert.Equal(new[] { "Select|Delete|1|Ada|[555-0101]", "Select|Delete|2|Bruno|555-0102" }, page.GridRows());
		Assert.Equal("1", page.Label("IdLabel"));
		Assert.Equal("Ada", page.Value("NameBox"));
		Assert.Equal("London", page.Value("CityBox"));
		Assert.Equal("First", page.Value("NotesMemo"));
		// A checked box posts "on"; an unchecked one has no value, read as null below.
		Assert.Equal("on", page.Value("ActiveBox"));
		Assert.Equal("1", page.Value("CountryList"));
		Assert.Equal("2", page.Value("CountryDrop"));
		Assert.Equal("3", page.Value("CountryRadio"));
		Assert.Equal("2004 March 15", CalendarDay(page));
		string src = Regex.Match(page.Html, "<img id=\"PhotoImg\" src=\"([^\"]*)\"").Groups[1].Value;
		// The image's source is fetched and its first four bytes must be the start of the PNG
		// signature, so the photo is served and not just referenced.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, page.Fetch(src).AsSpanStart(4));

		page.Post("Customers:Next", "Next");
		Assert.Equal(new[] { "Select|Delete|1|Ada|555-0101", "Select|Delete|2|Bruno|[555-0102]" }, page.GridRows());
		Assert.Equal("2", page.Label("IdLabel"));
		Assert.Equal("Bruno", page.Value("NameBox"));
		Assert.Equal("Rome", page.Value("CityBox"));
		Assert.Equal("Second", page.Value("NotesMemo"));
		Assert.Null(page.Value("ActiveBox"));
		Assert.Equal("4", page.Value("CountryRadio"));
		Assert.Equal("2005 June 1", CalendarDay(page));
	}

	[Fact]
	public void AnImageUrlKeepsTheSchemeAndPortThePageWasReachedBy()
	{
		// The page as a browser reaches it over https through a proxy, on the site's own port;
		// once served from the session and once from a cached file.
		File.WriteAllText(Path.Combine(site.Root, "Cached.aspx"), File.ReadAllText(Path.Combine(site.Root, "Default.aspx"))
			.Replace("id=\"PhotoImg\"", "id=\"PhotoImg\" UseCacheFile=\"true\""));
		// The expected prefix takes its scheme from the X-Forwarded-Proto header and its port from
		// the site's own URL.
		string https = "https://127.0.0.1:" + new System.Uri(site.Url).Port + "/";
		foreach (string page in new[] { "Default.aspx", "Cached.aspx" })
		{
			var req = (HttpWebRequest)WebRequest.Create(site.Url.Replace("Default.aspx", page));
			req.KeepAlive = false;	// the proxy's scheme stays with the connection it came on
			req.Headers.Add("X-Forwarded-For", "192.0.2.1");
			req.Headers.Add("X-Forwarded-Proto", "https");
			string html;
			using (var resp = req.GetResponse())
			using (var r = new StreamReader(resp.GetResponseStream()))
				html = r.ReadToEnd();
			string src = Regex.Match(html, "<img id=\"PhotoImg\" src=\"([^\"]*)\"").Groups[1].Value;
			Assert.StartsWith(https, src);
			// From the session the image is a query on the page itself; with UseCacheFile it is a
			// file named after the control.
			Assert.Contains(page == "Default.aspx" ? "Default.aspx?elreviaimageid=PhotoImg" : "/_DBWebImgPhotoImg", src);
		}
	}

	[Fact]
	public void ACaptionBesideAFullWidthTextBoxLeavesTheValueShown()
	{
		// A text box portion of 100% leaves the caption no room; the value must still render with
		// no internal error.
		string page = Path.Combine(site.Root, "Caption.aspx");
		File.WriteAllText(page, File.ReadAllText(Path.Combine(site.Root, "Default.aspx"))
			.Replace("Caption=\"City\"", "Caption=\"City\" TextBoxPortion=\"100%\""));
		var client = new PageClient(site.Url.Replace("Default.aspx", "Caption.aspx"));
		client.Get();
		Assert.Equal("London", client.Value("CityBox"));
		Assert.DoesNotContain("InternalError", client.Html);
	}

	[Fact]
	public void TrueBooleanTextsCompareEqualWhateverTheirCase()
	{
		// With the Boolean type name the texts compare as booleans whatever their case, and
		// differing values stay unequal.
		Assert.True(ClassUtils.CompareObjects("true", "True", "System.Boolean"));
		Assert.False(ClassUtils.CompareObjects("no", "YES", "System.Boolean"));
	}

	[Fact]
	public void AnUnchangedTrueInTheGridIsNoEditForUndo()
	{
		// The page with the grid editing the Active column in place of the check box; it posts a
		// true value back as "True".
		string page = Path.Combine(site.Root, "Active.aspx");
		// The check box line is dropped and Active becomes a grid column, so each postback posts
		// the unchanged true back as "True".
		File.WriteAllText(page, Regex.Replace(File.ReadAllText(Path.Combine(site.Root, "Default.aspx")), "<dbw:DBWebCheckBox [^\n]*\n", "")
			.Replace("<asp:BoundColumn DataField=\"Phone\" />", "<asp:BoundColumn DataField=\"Phone\" /><asp:BoundColumn DataField=\"Active\" />"));
		var client = new PageClient(site.Url.Replace("Default.aspx", "Active.aspx"));
		client.Get();
		client.Post("NameBox", "Ann");
		client.Post("Customers:Next", "Next");
		client.Post("Customers:Next", "Next");
		client.Post("Customers:Next", "Next");
		// The three Next posts each carry the grid's unchanged "True"; one Undo must still reach
		// the name edit, so those posts left no undo entries.
		client.Post("Customers:Undo", "Undo");
		Assert.Equal("Ada", client.Value("NameBox"));
	}

	[Fact]
	public void ClosingTheTableOrColumnListWithoutAPickLeavesAValueThatNamesNone()
	{
		var data = new DataSet();
		data.Tables.Add("Customers").Columns.Add("Name", typeof(string));
		data.Tables.Add("Countries");
		// A drop-down that closes with no pick makes both editors return an empty string, while a
		// pick of 0 selects the first table and its first column.
		var box = new DBWebTextBox { DBDataSource = new DBWebDataSource { DataSource = data }, TableName = "Customers" };
		DropDown closed = new DropDown(box, -1), first = new DropDown(box, 0);
		Assert.Equal("", new TableNamePropEditor().EditValue(closed, closed, ""));
		Assert.Equal("", new ColumnNamePropEditor().EditValue(closed, closed, ""));
		Assert.Equal("Customers", new TableNamePropEditor().EditValue(first, first, ""));
		Assert.Equal("Name", new ColumnNamePropEditor().EditValue(first, first, ""));
	}

	[Fact]
	public void NavigatorMovesFirstPriorNextAndLast()
	{
		var page = Open();
		// With five rows, Prev on the first row wraps round to the last.
		page.Post("Customers:Prev", "Prev");
		Assert.Equal("5", page.Label("IdLabel"));
		page.Post("Customers:First", "First");
		Assert.Equal("1", page.Label("IdLabel"));
		page.Post("Customers:Last", "Last");
		Assert.Equal("5", page.Label("IdLabel"));
		page.Post("Customers:Prev", "Prev");
		Assert.Equal("Dirk", page.Value("NameBox"));
		page.Post("Customers:Next", "Next");
		Assert.Equal("Elena", page.Value("NameBox"));
	}

	[Fact]
	public void NavigatorInsertsAndDeletesRows()
	{
		var page = Open();
		page.Post("Customers:Insert", "Insert");
		Assert.Equal("", page.Value("NameBox"));
		// The inserted row shows second in the grid with an empty id and name.
		Assert.StartsWith("Select|Delete|&nbsp;|&nbsp;|", page.GridRows()[1]);
		page.Post("NameBox", "Fay", "CityBox", "Oslo");
		// Moving away and back to the last row shows the values posted into the inserted row were
		// kept.
		page.Post("Customers:First", "First");
		page.Post("Customers:Last", "Last");
		Assert.Equal("Fay", page.Value("NameBox"));
		Assert.Equal("Oslo", page.Value("CityBox"));

		page.Post("Customers:First", "First");
		page.Post("Customers:Delete", "Delete");
		Assert.Equal("Bruno", page.Value("NameBox"));
		// Deleting Ada leaves Bruno current and first on the grid's page.
		Assert.Equal(new[] { "Select|Delete|2|Bruno|[555-0102]", "Select|Delete|3|Chloe|555-0103" }, page.GridRows());
		page.Post("Customers:Prev", "Prev");
		// Prev from Bruno, now first, wraps to the inserted Fay at the end.
		Assert.Equal("Fay", page.Value("NameBox"));
	}

	[Fact]
	public void PostedEditsChangeTheDataAndSurviveTheNextPostback()
	{
		var page = Open();
		// A null value leaves ActiveBox out of the post, which unchecks it.
		page.Post("NameBox", "Ann", "NotesMemo", "Changed", "ActiveBox", null, "CountryDrop", "5");
		page.Post("__EVENTTARGET", "SinceCal", "__EVENTARGUMENT", "1600");
		page.Post("Customers:Next", "Next");
		Assert.Equal("Bruno", page.Value("NameBox"));
		page.Post("Customers:Prev", "Prev");
		Assert.Equal("Ann", page.Value("NameBox"));
		Assert.Equal("Changed", page.Value("NotesMemo"));
		Assert.Null(page.Value("ActiveBox"));
		Assert.Equal("5", page.Value("CountryDrop"));
		// The calendar postback's argument changed the date that the row shows after leaving and
		// coming back.
		Assert.Equal("2004 May 19", CalendarDay(page));
		Assert.Equal("Select|Delete|1|Ann|[555-0101]", page.GridRows()[0]);
	}

	[Fact]
	public void AKeyWithoutParentRowsGivesBackAnOldValueWithCommas()
	{
		// A key built with no parent rows and an old value containing a comma must give back the
		// table, row 0, column 2 and the whole old value.
		string key = ClassUtils.GenKeyName("DbxDelta", "Customers", 0, 2, "London, UK", new ArrayList());
		string table, old;
		int row, col;
		Assert.Empty(ClassUtils.GetRowColFromKey(key, out table, out row, out col, out old));
		Assert.Equal("Customers 0 2 London, UK", table + " " + row + " " + col + " " + old);
	}

	[Fact]
	public void UndoTakesBackEditsAndApplyWritesThemIntoTheDataSet()
	{
		var page = Open();
		page.Post("NameBox", "Ann");
		page.Post("CityBox", "Leeds");
		// Undo takes back only the latest edit, the city; the name stays Ann.
		page.Post("Customers:Undo", "Undo");
		Assert.Equal("Ann", page.Value("NameBox"));
		Assert.Equal("London", page.Value("CityBox"));
		page.Post("Customers:Insert", "Insert");
		// UndoAll drops the inserted row, so Last reaches Elena again, and also takes back the Ann
		// edit.
		page.Post("Customers:UndoAll", "UndoAll");
		page.Post("Customers:Last", "Last");
		Assert.Equal("Elena", page.Value("NameBox"));
		page.Post("Customers:First", "First");
		Assert.Equal("Ada", page.Value("NameBox"));

		page.Post("NameBox", "Amy");
		page.Post("Customers:Next", "Next");
		page.Post("Customers:Delete", "Delete");
		// After Apply the edits and the delete are written, so the following UndoAll has nothing
		// to take back: Amy stays and Bruno stays deleted.
		page.Post("Customers:ApplyToServer", "ApplyToServer");
		page.Post("Customers:UndoAll", "UndoAll");
		page.Post("Customers:First", "First");
		Assert.Equal("Amy", page.Value("NameBox"));
		page.Post("Customers:Next", "Next");
		Assert.Equal("Chloe", page.Value("NameBox"));
		string saved = File.ReadAllText(Path.Combine(site.Root, "saved.xml"));
		Assert.Contains("<Name>Amy</Name>", saved);
		Assert.DoesNotContain("<Name>Bruno</Name>", saved);
	}

	[Fact]
	public void ApplyRecordsTheValuesPostedWithItBeforeWritingThem()
	{
		var page = Open();
		// The name and Apply arrive in one post; the name must be recorded before the write so
		// that saved.xml holds it.
		page.Post("NameBox", "Vesna", "Customers:ApplyToServer", "ApplyToServer");
		Assert.Equal("Vesna", page.Value("NameBox"));
		Assert.Contains("<Name>Vesna</Name>", File.ReadAllText(Path.Combine(site.Root, "saved.xml")));
	}

	[Fact]
	public void ARefusedValueIsDroppedAloneAndTheShownRowStaysCurrent()
	{
		// The site's data with the Name column required: its schema element without minOccurs="0".
		string data = Path.Combine(site.Root, "data.xml"), original = File.ReadAllText(data);
		// Dropping minOccurs makes Name required.
		File.WriteAllText(data, original.Replace("name=\"Name\" type=\"xs:string\" minOccurs=\"0\"", "name=\"Name\" type=\"xs:string\""));
		try
		{
			var page = Open();
			page.Post("CityBox", "Split", "Customers:Next", "Next");
			page.Post("CityBox", "Bergen", "Customers:Next", "Next");
			// The empty name is refused with an error and Dirk stays current, while the earlier
			// city edits survive to the save.
			page.Post("NameBox", "", "Customers:Next", "Next");
			Assert.Contains("Column &#39;Name&#39; does not allow nulls.", page.Html);
			Assert.Equal("Dirk", page.Value("NameBox"));
			page.Post("Customers:First", "First");
			page.Post("Customers:ApplyToServer", "ApplyToServer");
		}
		finally
		{
			File.WriteAllText(data, original);
		}
		var saved = new DataSet();
		saved.ReadXml(Path.Combine(site.Root, "saved.xml"));
		// The saved data keeps both city edits and Dirk's name.
		Assert.Equal("Ada/Split Bruno/Bergen Chloe/Paris Dirk/Bonn Elena/Madrid",
			string.Join(" ", saved.Tables["Customers"].Rows.Cast<DataRow>().Select(r => r["Name"] + "/" + r["City"])));
	}

	[Fact]
	public void AValueItsColumnRefusesKeepsTheActionThatPostedItOnTheRow()
	{
		var page = Open();
		page.Post("Customers:Last", "Last");
		// "lots" is not a number for the country column: the error shows and Prev is not carried
		// out, so Elena stays current.
		page.Post("CountryDrop", "lots", "Customers:Prev", "Prev");
		Assert.Contains("Input string was not in a correct format", page.Html);
		Assert.Equal("Elena", page.Value("NameBox"));
		// The corrected value is posted with Apply and written to the fifth row.
		page.Post("CountryDrop", "2", "Customers:ApplyToServer", "ApplyToServer");
		var saved = new DataSet();
		saved.ReadXml(Path.Combine(site.Root, "saved.xml"));
		Assert.Equal(2, saved.Tables["Customers"].Rows[4]["ShipCountryId"]);
	}

	[Fact]
	public void ARefusedValueIsShownAsTextInTheErrorList()
	{
		// The site's data with the Name column unique.
		string data = Path.Combine(site.Root, "data.xml"), original = File.ReadAllText(data);
		// Adds a unique constraint on Name inside the schema's element.
		File.WriteAllText(data, original.Replace("    </xs:element>\n  </xs:schema>",
			"      <xs:unique name=\"UniqueName\"><xs:selector xpath=\".//Customers\" /><xs:field xpath=\"Name\" /></xs:unique>\n    </xs:element>\n  </xs:schema>"));
		try
		{
			var page = Open();
			page.Post("NameBox", "Smith & Sons", "Customers:Next", "Next");
			// The same name on the next row is refused, and the message shows the value
			// HTML-encoded.
			page.Post("NameBox", "Smith & Sons", "Customers:Next", "Next");
			Assert.Contains("Value &#39;Smith &amp; Sons&#39; is already present.", page.Html);
		}
		finally
		{
			File.WriteAllText(data, original);
		}
	}

	[Fact]
	public void AControlsBindingErrorIsShownAsText()
	{
		// The page with a host handler on the label's binding (once its data source is bound) that
		// refuses the row by its name.
		string bind = Path.Combine(site.Root, "Bind.aspx");
		// The script throws from the label's data binding once its source is set, putting the
		// posted name in the message.
		File.WriteAllText(bind, File.ReadAllText(Path.Combine(site.Root, "Default.aspx"))
			.Replace("<html>", "<script runat=\"server\">void RefuseName(object sender, System.EventArgs e) { if (IdLabel.DBDataSource != null) throw new System.ApplicationException(\"No id for \" + DBWebDataSource1.GetColumnValue(this, \"Customers\", \"Name\")); }</script>\n<html>")
			.Replace("id=\"IdLabel\"", "id=\"IdLabel\" OnDataBinding=\"RefuseName\""));
		var page = new PageClient(site.Url.Replace("Default.aspx", "Bind.aspx"));
		page.Get();
		page.Post("NameBox", "Smith & Sons");
		// The exception's text reaches the page HTML-encoded.
		Assert.Contains("No id for Smith &amp; Sons", page.Html);
	}

	[Fact]
	public void GridPagesSelectsEditsAndDeletesRows()
	{
		var page = Open();
		// The grid's "&gt;" pager link shows rows 3 and 4 and makes Chloe current.
		page.Post("__EVENTTARGET", page.GridLink(0, "&gt;"));
		Assert.Equal(new[] { "Select|Delete|3|Chloe|[555-0103]", "Select|Delete|4|Dirk|555-0104" }, page.GridRows());
		Assert.Equal("Chloe", page.Value("NameBox"));
		// Select on the second shown row makes Dirk current.
		page.Post("__EVENTTARGET", page.GridLink(1, "Select"));
		Assert.Equal("Dirk", page.Value("NameBox"));
		// The edit cell takes Dirk's new phone; leaving and returning to his row shows it kept.
		page.Post(page.EditCell(), "555-7777");
		page.Post("Customers:First", "First");
		page.Post("__EVENTTARGET", page.GridLink(0, "&gt;"));
		page.Post("Customers:Next", "Next");
		Assert.Equal("Select|Delete|4|Dirk|[555-7777]", page.GridRows()[1]);
		// Deleting the first shown row removes Chloe and leaves Bruno current, so Next from Bruno
		// reaches Dirk.
		page.Post("__EVENTTARGET", page.GridLink(0, "Delete"));
		Assert.Equal("Bruno", page.Value("NameBox"));
		page.Post("Customers:Next", "Next");
		Assert.Equal("Dirk", page.Value("NameBox"));
	}

	[Fact]
	public void TwoTablesWhoseNamesShareABeginningKeepTheirChangesApart()
	{
		// Binds the grid to CustomersOld and the text box to Customers, two tables whose names
		// share a beginning.
		File.WriteAllText(Path.Combine(site.Root, "Prefix.aspx"), @"<%@ Page Language=""C#"" %>
<%@ Import Namespace=""System.Data"" %><%@ Import Namespace=""Elrevia.Data.Web"" %>
<%@ Register TagPrefix=""dbw"" Namespace=""Elrevia.Data.Web"" Assembly=""Elrevia.Data.Web"" %>
<script runat=""server"">
protected DBWebDataSource Src;
protected override void OnInit(EventArgs e)
{
	DataSet data = new DataSet();
	data.Tables.Add(""Customers"").Columns.Add(""Name"");
	data.Tables[0].Rows.Add(""Ada"");
	data.Tables.Add(""CustomersOld"").Columns.Add(""Name"");
	data.Tables[1].Rows.Add(""Otto"");
	Src = new DBWebDataSource();
	Src.DataSource = data;
	base.OnInit(e);
}
</script>
<html><body><form runat=""server"">
<dbw:DBWebGrid id=""Grid"" TableName=""CustomersOld"" AutoGenerateColumns=""false"" DBDataSource='<%# Src %>' runat=""server"">
<Columns><asp:BoundColumn DataField=""Name"" /></Columns></dbw:DBWebGrid>
<dbw:DBWebTextBox id=""NameBox"" TableName=""Customers"" ColumnName=""Name"" DBDataSource='<%# Src %>' runat=""server"" />
<span id=""HasDelta""><%= Src.HasDelta(this, ""Customers"") %></span>
<span id=""Changes""><%= string.Join("" "", ClassUtils.ChangesForTable(this, ""Customers"").AllKeys) %></span>
</form></body></html>");
		var page = new PageClient(site.Url.Replace("Default.aspx", "Prefix.aspx"));
		page.Get();
		// A grid edit to CustomersOld with Customers' name unchanged must not count as a change of
		// Customers.
		page.Post(page.EditCell(), "Olga", "NameBox", "Ada");
		Assert.Equal("Ada", page.Value("NameBox"));
		Assert.Equal("False", page.Label("HasDelta"));
		page.Post("NameBox", "Ann");
		// Only the later Ann edit is listed as a change of Customers.
		Assert.Equal("DbxDeltaCustomers:_:0,0_pr_0,0,_epr_Ada", page.Label("Changes"));
	}

	[Fact]
	public void AStalePostIsRedirectedAndNotApplied()
	{
		var page = Open();
		string before = page.Html;
		page.Post("Customers:Next", "Next");
		// Puts back the first page's HTML so the next post carries stale page state.
		page.Html = before;
		page.Post("Customers:Next", "Next");
		// The stale Next is redirected and not applied, so Bruno stays current instead of moving
		// to Chloe.
		Assert.Equal("Bruno", page.Value("NameBox"));
	}
}

/// <summary>A property drop-down in the designer that the user closes with the given pick, or none (-1).</summary>
class DropDown : ITypeDescriptorContext, IWindowsFormsEditorService
{
	readonly object instance;
	readonly int pick;
	public DropDown(object instance, int pick) { this.instance = instance; this.pick = pick; }
	public IContainer Container { get { return null; } }
	public object Instance { get { return instance; } }
	public PropertyDescriptor PropertyDescriptor { get { return null; } }
	public bool OnComponentChanging() { return true; }
	public void OnComponentChanged() { }
	/// <summary>
	/// Hands itself out as the editor service, so an editor's drop-down goes through
	/// DropDownControl below.
	/// </summary>
	public object GetService(System.Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
	public void CloseDropDown() { }
	/// <summary>
	/// A pick of -1 leaves the list with no selection, as when the user closes it without choosing.
	/// </summary>
	public void DropDownControl(Control control) { if (pick >= 0) ((ListBox)control).SelectedIndex = pick; }
	/// <summary>
	/// Any dialog an editor opens is cancelled.
	/// </summary>
	public DialogResult ShowDialog(Form dialog) { return DialogResult.Cancel; }
}

static class Bytes
{
	/// <summary>
	/// Copies the first n bytes; an array shorter than n makes Array.Copy throw.
	/// </summary>
	public static byte[] AsSpanStart(this byte[] b, int n) { var r = new byte[n]; System.Array.Copy(b, r, n); return r; }
}
