/*
 * Runs the rescvt converter in-process on text, .resx and binary .resources files inside a scratch
 * directory that is made fresh for each test instance and deleted on dispose. Run calls
 * Program.Main with console output captured. FileOf makes paths, and optionally files, in the
 * scratch directory. Read loads every entry a reader returns so results can be checked by name.
 * One test calls ResourceConverter.ConvertFiles directly to merge inputs and read its error
 * buffer.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using Elrevia.Delphi.Compiler;
using Xunit;

public partial class ResourceConverterTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own uniquely named
	/// directory.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "rescvt-" + Guid.NewGuid().ToString("N"));

	public ResourceConverterTests() { Directory.CreateDirectory(dir); }
	public void Dispose() { Directory.Delete(dir, true); }

	string FileOf(string name, string text = null)
	{
		string path = Path.Combine(dir, name);
		if (text != null) File.WriteAllText(path, text);
		return path;
	}

	/// <summary>
	/// Console.Out is process-wide; the finally block restores it even when Main throws, so later
	/// output is not swallowed by this writer.
	/// </summary>
	static (int status, string output) Run(params string[] args)
	{
		var old = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try { return (Program.Main(args), output.ToString()); }
		finally { Console.SetOut(old); }
	}

	/// <summary>
	/// A key seen twice keeps its last value. The reader is closed so the file can be rewritten or
	/// deleted along with the directory.
	/// </summary>
	static Hashtable Read(IResourceReader reader)
	{
		var all = new Hashtable();
		foreach (DictionaryEntry entry in reader) all[entry.Key] = entry.Value;
		reader.Close();
		return all;
	}

	[Fact]
	public void TextGoesToResourcesAndBackWithEscapesCommentsAndSpaces()
	{
		// The comment line and the indented line yield no entries, which is why four are expected.
		// A value starts after the first '=' and one following space, so "Lead =  one space kept"
		// keeps a single space.
		string text = FileOf("in.txt", "# a comment\n  indented = skipped\nGreeting = Hello\\tWorld\\n\nPath=C:\\\\dir\nSum = a=b\nLead =  one space kept\n");
		string resources = FileOf("out.resources");
		Assert.Equal(0, Run(text, resources).status);

		var all = Read(new ResourceReader(resources));
		Assert.Equal(4, all.Count);
		Assert.Equal("Hello\tWorld\n", all["Greeting"]);
		Assert.Equal("C:\\dir", all["Path"]);
		Assert.Equal("a=b", all["Sum"]);
		Assert.Equal(" one space kept", all["Lead"]);

		string back = FileOf("back.drcil");
		Assert.Equal(0, Run(resources, back).status);
		string[] lines = File.ReadAllLines(back);
		// Entries may come back in any order, so the written lines are sorted before comparing.
		// Lead is written with two spaces so that reading it again restores the single kept space.
		Array.Sort(lines, StringComparer.Ordinal);
		Assert.Equal(new[] { "Greeting=Hello\\tWorld\\n", "Lead=  one space kept", "Path=C:\\\\dir", "Sum=a=b" }, lines);
	}

	[Fact]
	public void ResxGoesToResourcesAndTextAndSwitchesWinOverExtensions()
	{
		string text = FileOf("strings.dat", "A = 1\nB = two\n");
		string resx = FileOf("strings.xml");
		// The switches set both formats here, whatever the .dat and .xml extensions would suggest.
		Assert.Equal(0, Run("-it", "-ox", text, resx).status);
		Assert.Equal("two", Read(new ResXResourceReader(resx))["B"]);

		string resources = FileOf("strings.bin");
		Assert.Equal(0, Run("-ix", "-or", resx, resources).status);
		Assert.Equal("1", Read(new ResourceReader(resources))["A"]);

		string resxAgain = FileOf("again.resx");
		// Only the input format is given by a switch; the output format comes from the .resx
		// extension.
		Assert.Equal(0, Run("-ir", resources, resxAgain).status);
		Assert.Equal("two", Read(new ResXResourceReader(resxAgain))["B"]);

		string txt = FileOf("again.txt");
		Assert.Equal(0, Run(resxAgain, txt).status);
		Assert.Contains("B=two", File.ReadAllLines(txt));
	}

	[Theory]
	[InlineData()]
	[InlineData("only-one.txt")]
	[InlineData("-q", "a.txt", "b.resx")]
	[InlineData("a.txt", "b.resx", "c.resx")]
	public void WrongArgumentsPrintTheUsage(params string[] args)
	{
		var (status, output) = Run(args);
		Assert.Equal(1, status);
		Assert.Contains("Usage: rescvt", output);
		// Every case must return 1 and print the same usage text of nine non-empty lines.
		Assert.Equal(9, output.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Length);
	}

	[Fact]
	public void BadInputEndsInTheConvertersOwnMessage()
	{
		var (status, output) = Run(FileOf("noeq.txt", "ok = 1\nno equals here\n"), FileOf("o1.resx"));
		Assert.Equal(1, status);
		Assert.Contains("noeq.txt(2): '=' expected", output);
		// A failed conversion leaves no output file behind.
		Assert.False(File.Exists(FileOf("o1.resx")));

		(status, output) = Run(FileOf("esc.txt", "key = a\\qb\n"), FileOf("o2.resx"));
		Assert.Contains("unsupported escape sequence '\\q' in resource key", output);

		(status, output) = Run(FileOf("in.txt", "a = 1\n"), FileOf("out.unknown"));
		Assert.Equal(1, status);
		Assert.Contains("Unknown file extension '.unknown'", output);

		(status, output) = Run(FileOf("missing.txt"), FileOf("o3.resx"));
		Assert.Contains("missing.txt: invalid file format", output);
	}

	[Fact]
	public void ConvertFilesMergesInputsAndRefusesADuplicateName()
	{
		var converter = new ResourceConverter();
		byte[] message = new byte[256];
		// ConvertFiles reports through a caller-supplied byte buffer: length receives the
		// message's byte count and status receives 0 or 1.
		int length = 0, status = 0;
		string merged = FileOf("merged.resources");
		string[] inputs = { FileOf("a.txt", "A = 1\n"), FileOf("b.txt", "B = 2\n") };
		converter.ConvertFiles(ResourceFileFormat.Text, 2, inputs, ResourceFileFormat.Resources, merged, message, message.Length, ref length, ref status);
		Assert.Equal(0, status);
		Assert.Equal(2, Read(new ResourceReader(merged)).Count);

		string clash = FileOf("clash.resources");
		inputs[1] = FileOf("c.txt", "C = 3\nA = again\n");
		converter.ConvertFiles(ResourceFileFormat.Text, 2, inputs, ResourceFileFormat.Resources, clash, message, message.Length, ref length, ref status);
		Assert.Equal(1, status);
		// The message is decoded with Encoding.Default and followed by a zero byte, so the buffer
		// must be longer than the message.
		Assert.Equal("Duplicate resource name: A", Encoding.Default.GetString(message, 0, length));
		Assert.Equal(0, message[length]);
		// The name A is in both inputs, so the merged output is not written at all.
		Assert.False(File.Exists(clash));
	}

	[Fact]
	public void SwitchLettersWinOverAKnownExtension()
	{
		string form = FileOf("form.txt");
		File.Copy(sample, form);
		string resx = FileOf("form.resx");
		// -if reads the .txt copy as a form, and nothing is printed on success.
		Assert.Equal((0, ""), Run("-if", form, resx));
		Assert.Single(Read(new ResXResourceReader(resx)));

		string resources = FileOf("s.resx");
		Assert.Equal((0, ""), Run("-or", FileOf("s.txt", "A = 1\n"), resources));
		// The file starts with binary bytes and reads back through ResourceReader, so -or
		// overruled the .resx name.
		Assert.Equal(new byte[] { 0xCE, 0xCA, 0xEF, 0xBE }, File.ReadAllBytes(resources).Take(4));
		Assert.Equal("1", Read(new ResourceReader(resources))["A"]);
	}
}
