/*
 * Runs the example web application for the tests and drives it as a browser would. WebSite copies
 * the example into a new temporary folder, starts a Mono FastCGI server and lighttpd on two free
 * loopback ports, and returns once the page answers; Dispose stops both processes and deletes the
 * folder. PageClient keeps its cookies across requests and parses the page held in Html, so Get
 * must come before Post or any reader.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

/// <summary>
/// A copy of the example site served on loopback ports by fastcgi-mono-server4 behind lighttpd,
/// started for the tests and stopped after them.
/// </summary>
public class WebSite : IDisposable
{
	public readonly string Root;
	public readonly string Url;
	readonly Process fastCgi, lighttpd;

	public WebSite()
	{
		// The path is relative to the test assembly's folder, so the examples folder must lie five
		// levels above it.
		string example = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(WebSite).Assembly.Location), "../../../../../examples/002_ElreviaDataWeb"));
		Root = Path.Combine(Path.GetTempPath(), "002web" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(Root, "bin"));
		foreach (string f in new[] { "Default.aspx", "web.config", "data.xml", "lighttpd.conf" })
			File.Copy(Path.Combine(example, f), Path.Combine(Root, f));
		// As behind a proxy that ends TLS: the scheme it was reached by comes in X-Forwarded-Proto.
		File.AppendAllText(Path.Combine(Root, "lighttpd.conf"), "server.modules += ( \"mod_extforward\" )\n" +
			"extforward.forwarder = ( \"127.0.0.1\" => \"trust\" )\nextforward.headers = ( \"X-Forwarded-For\", \"X-Forwarded-Proto\" )\n");
		foreach (string f in Directory.GetFiles(Path.Combine(example, "bin"), "*.dll"))
			File.Copy(f, Path.Combine(Root, "bin", Path.GetFileName(f)));
		int webPort = FreePort(), fcgiPort = FreePort();
		Url = "http://127.0.0.1:" + webPort + "/Default.aspx";
		// The application root "/" is served from the copy, on the TCP port that lighttpd receives
		// as FCGI_PORT.
		fastCgi = Start("fastcgi-mono-server4", "--applications=/:" + Root + " --socket=tcp:127.0.0.1:" + fcgiPort, null);
		var env = new Dictionary<string, string> { { "WEB_ROOT", Root }, { "WEB_PORT", "" + webPort }, { "FCGI_PORT", "" + fcgiPort } };
		// -D keeps lighttpd in the foreground, so this Process is the server itself and Kill stops
		// it.
		lighttpd = Start("lighttpd", "-D -f " + Path.Combine(Root, "lighttpd.conf"), env);
		// Only a WebException is retried, after a 500 ms pause; the failure at i = 121 is
		// rethrown, so the wait gives up after about a minute.
		for (int i = 0; ; i++)
		{
			try { new PageClient(Url).Get(); break; }
			catch (WebException) { if (i > 120) throw; System.Threading.Thread.Sleep(500); }
		}
	}

	/// <summary>
	/// Port 0 lets the system pick an unused loopback port; the listener is stopped at once so that
	/// a server can bind the port.
	/// </summary>
	static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>
	/// Both streams are read asynchronously into empty handlers, so the child's output is discarded
	/// while its pipes keep draining.
	/// </summary>
	static Process Start(string file, string args, Dictionary<string, string> env)
	{
		var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
		if (env != null)
			foreach (var e in env) psi.EnvironmentVariables[e.Key] = e.Value;
		var p = Process.Start(psi);
		p.OutputDataReceived += delegate { };
		p.ErrorDataReceived += delegate { };
		p.BeginOutputReadLine();
		p.BeginErrorReadLine();
		return p;
	}

	/// <summary>
	/// An error for a process that has already exited is ignored, and so is an IOException while
	/// deleting the folder.
	/// </summary>
	public void Dispose()
	{
		foreach (var p in new[] { lighttpd, fastCgi })
		{
			try { if (!p.HasExited) { p.Kill(); p.WaitForExit(5000); } } catch (InvalidOperationException) { }
		}
		try { Directory.Delete(Root, true); } catch (IOException) { }
	}
}

/// <summary>
/// One browser session on the page: it posts the form back as a browser would, with its hidden
/// fields (__VIEWSTATE, _RequestID, ...), text boxes, checked boxes and selected options.
/// </summary>
public class PageClient
{
	readonly string url;
	readonly CookieContainer cookies = new CookieContainer();
	/// <summary>
	/// Set by Get and Post but not by Fetch; every reader below parses it.
	/// </summary>
	public string Html;

	public PageClient(string url) { this.url = url; }

	public byte[] Fetch(string address)
	{
		var req = (HttpWebRequest)WebRequest.Create(address);
		req.CookieContainer = cookies;
		using (var resp = req.GetResponse())
		using (var ms = new MemoryStream())
		{
			resp.GetResponseStream().CopyTo(ms);
			return ms.ToArray();
		}
	}

	public string Get()
	{
		return Html = Encoding.UTF8.GetString(Fetch(url));
	}

	/// <summary>
	/// Arguments come as name, value pairs: each name first removes every field of that name, then
	/// its value is appended unless it is null, which leaves the field out as an unchecked box
	/// would; a trailing unpaired name is ignored.
	/// </summary>
	public string Post(params string[] nameValues)
	{
		var fields = Fields();
		for (int i = 0; i + 1 < nameValues.Length; i += 2)
		{
			fields.RemoveAll(f => f.Key == nameValues[i]);
			if (nameValues[i + 1] != null)
				fields.Add(new KeyValuePair<string, string>(nameValues[i], nameValues[i + 1]));
		}
		string body = string.Join("&", fields.Select(f => HttpUtility.UrlEncode(f.Key) + "=" + HttpUtility.UrlEncode(f.Value)));
		var req = (HttpWebRequest)WebRequest.Create(url);
		req.CookieContainer = cookies;
		req.Method = "POST";
		req.ContentType = "application/x-www-form-urlencoded";
		byte[] data = Encoding.UTF8.GetBytes(body);
		using (var s = req.GetRequestStream()) s.Write(data, 0, data.Length);
		using (var resp = req.GetResponse())
		using (var r = new StreamReader(resp.GetResponseStream()))
			return Html = r.ReadToEnd();
	}

	static string Attr(string tag, string name)
	{
		// \b stops "type" from matching inside "subtype="; only double-quoted values are found,
		// and they are HTML-decoded.
		var m = Regex.Match(tag, "\\b" + name + "=\"([^\"]*)\"");
		return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
	}

	/// <summary>
	/// Fields are grouped as inputs, then text areas, then selects. An input without a type counts
	/// as text; nameless inputs, submits and images are skipped; a checkbox or radio counts only
	/// when its tag contains "checked", and a checkbox posts "on".
	/// </summary>
	public List<KeyValuePair<string, string>> Fields()
	{
		var list = new List<KeyValuePair<string, string>>();
		foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
		{
			string type = Attr(m.Value, "type") ?? "text", name = Attr(m.Value, "name");
			if (name == null || type == "submit" || type == "image" || ((type == "checkbox" || type == "radio") && !m.Value.Contains("checked")))
				continue;
			list.Add(new KeyValuePair<string, string>(name, type == "checkbox" ? "on" : Attr(m.Value, "value") ?? ""));
		}
		foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>\r?\n?(.*?)</textarea>", RegexOptions.Singleline))
			list.Add(new KeyValuePair<string, string>(m.Groups[1].Value, HttpUtility.HtmlDecode(m.Groups[2].Value)));
		foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
		{
			// Only selected="selected" written before value is matched; a select without such an
			// option posts nothing.
			var sel = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
			if (sel.Success)
				list.Add(new KeyValuePair<string, string>(m.Groups[1].Value, sel.Groups[1].Value));
		}
		return list;
	}

	/// <summary>The posted value of a field, or null when the form would not post it.</summary>
	public string Value(string name)
	{
		var f = Fields().Where(kv => kv.Key == name).ToList();
		return f.Count == 0 ? null : f[0].Value;
	}

	public string Label(string id)
	{
		// Returns the empty string, not null, when no span has exactly this id.
		return Regex.Match(Html, "<span id=\"" + id + "\">(.*?)</span>").Groups[1].Value;
	}

	/// <summary>The grid's data rows as cell texts; the row in edit shows its text box values.</summary>
	public List<string> GridRows()
	{
		// The first bare <tr> is skipped as the header. A cell with a value attribute shows that
		// value in brackets, other cells lose their tags, and a row is kept when its text starts
		// with Select: a Select link, a text box holding Emma and the text 12 give
		// "Select|[Emma]|12".
		string grid = Regex.Match(Html, "<table[^>]*id=\"Grid\".*?</table>", RegexOptions.Singleline).Value;
		return Regex.Matches(grid, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
			.Select(r => string.Join("|", Regex.Matches(r.Groups[1].Value, "<td>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
				.Select(c => { var t = Regex.Match(c.Groups[1].Value, "value=\"([^\"]*)\""); return t.Success ? "[" + t.Groups[1].Value + "]" : Regex.Replace(c.Groups[1].Value, "<[^>]+>", ""); })))
			.Where(r => r.StartsWith("Select")).ToList();
	}

	/// <summary>The postback target of a link in the grid: row item (0-based on the page) and command.</summary>
	public string GridLink(int item, string text)
	{
		var links = Regex.Matches(Html, "__doPostBack\\(&#39;(Grid[^&]*)&#39;,&#39;&#39;\\)\">" + text + "<").Cast<Match>().ToList();
		return links[item].Groups[1].Value;
	}

	public string EditCell()
	{
		return Fields().First(f => f.Key.StartsWith("Grid$")).Key;
	}
}
