/*
 * Drives the rescvt entry point on Delphi form files and compares the single resource it writes
 * against byte streams built by hand. Convert runs the program, requires a clean exit and exactly
 * one entry, and returns that entry's bytes. Stream assembles the expected binary form. The shared
 * Run, Read and FileOf helpers come from the other half of this partial class.
 */
using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Text;
using Elrevia.Delphi.Compiler;
using Xunit;

// rescvt's form input (.dfm/.nfm) through the form converter stand-in copied beside it.
public partial class ResourceConverterTests
{
	/// <summary>
	/// The sample form is looked up next to the test assembly, so it must be copied to the build
	/// output directory.
	/// </summary>
	static readonly string sample = Path.Combine(Path.GetDirectoryName(typeof(ResourceConverterTests).Assembly.Location), "sample.dfm");

	// The form converted to .resources through rescvt: its one entry, named after the form
	byte[] Convert(string form, string entry)
	{
		string resources = FileOf("form.resources");
		Assert.Equal((0, ""), Run(form, resources));
		var all = Read(new ResourceReader(resources));
		Assert.Single(all);
		return (byte[]) all[entry];
	}

	// Binary form stream pieces: a string is a name (length byte, characters), an int one byte, a byte[] itself
	static byte[] Stream(params object[] parts)
	{
		var bytes = new MemoryStream();
		foreach (object part in parts)
		{
			if (part is string s) { bytes.WriteByte((byte) s.Length); bytes.Write(Encoding.ASCII.GetBytes(s), 0, s.Length); }
			else if (part is int b) bytes.WriteByte((byte) b);
			else bytes.Write((byte[]) part, 0, ((byte[]) part).Length);
		}
		return bytes.ToArray();
	}

	static readonly byte[] Signature = Encoding.ASCII.GetBytes("TPF0");

	[Fact]
	public void TextFormGoesToResourcesAndResxWithEveryKindOfValue()
	{
		byte[] expected = Stream(Signature, "TForm1", "Form1",
			"Left", 3, new byte[] { 200, 0 }, "Top", 2, 0xFD, "Width", 4, new byte[] { 0xA0, 0x86, 1, 0 },
			"Caption", 18, new byte[] { 15, 0, 0, 0 }, Encoding.Unicode.GetBytes("Orders \u2013 '2024'"),
			"Color", 7, "clBtnFace", "Font.Style", 11, "fsBold", "fsItalic", 0, "Scaled", 8,
			"Hint", 6, "first part, second part", 0,
			"TPanel", "Panel1", "Align", 7, "alTop", "Ratio", 5, new byte[] { 0, 0, 0, 0, 0, 0, 0, 0xC0, 0xFF, 0x3F }, 0,
			"TMemo", "Memo1", "Lines.Strings", 1, 6, "one", 6, "two", 0, "ReadOnly", 9, 0, 0, 0,
			"TDBGrid", "Grid1", "Columns", 14, 1, "FieldName", 6, "ID", "Width", 2, 40, 0, 1, "FieldName", 6, "NAME", 0, 0, 0, 0,
			"TImage", "Image1", "Picture.Data", 10, new byte[] { 11, 0, 0, 0 }, "TBitmap", new byte[] { 0, 1, 0xFF }, 0, 0,
			0);
		Assert.Equal(expected, Convert(sample, "TForm1"));

		string resx = FileOf("form.resx");
		Assert.Equal(0, Run(sample, resx).status);
		// The .resx output must carry the very same bytes as the .resources output, under the same
		// entry name.
		Assert.Equal(expected, Read(new ResXResourceReader(resx))["TForm1"]);
	}

	[Fact]
	public void FormInBinaryFormPassesThroughWithOrWithoutItsResourceHeader()
	{
		byte[] form = Convert(sample, "TForm1");
		string binary = FileOf("binary.nfm");
		File.WriteAllBytes(binary, form);
		// A form that is already binary is passed through unchanged.
		Assert.Equal(form, Convert(binary, "TForm1"));

		// The 16-byte prefix is 3 leading bytes, the six characters of TFORM1, 3 more bytes and
		// the four-byte form length. The entry then takes the header's upper-case name rather than
		// the class name inside the stream.
		byte[] withHeader = new byte[form.Length + 16];
		Stream(0xFF, 10, 0, Encoding.ASCII.GetBytes("TFORM1"), 0, 0x30, 0x10, BitConverter.GetBytes(form.Length)).CopyTo(withHeader, 0);
		form.CopyTo(withHeader, 16);
		File.WriteAllBytes(binary, withHeader);
		Assert.Equal(form, Convert(binary, "TFORM1"));
	}

	[Fact]
	public void IntegersStringsAndObjectFlagsTakeTheirBinaryForms()
	{
		// The text exercises an inherited object with an index, an inline child, a collection item
		// with an index, nil, a doubled quote and #-character codes. The expected "it's" plus CR
		// LF shows '' read as one quote and #13#$0A read as a carriage return and a line feed.
		string form = FileOf("flags.dfm", "inherited Frame2: TFrame2 [3]\n  A = ( 127 128 -129 32768 $80000000 )\n"
			+ "  B = '" + new string('x', 256) + "'\n  C = 'it''s'#13#$0A\n"
			+ "  Items = <\n    item [7]\n      V = nil\n    end>\n  inline Sub: TSub\n  end\nend\n");
		// The 256-character string is too long for Stream's one-byte length, so its length and
		// characters are given as raw byte arrays.
		byte[] expected = Stream(Signature, 0xF3, 2, 3, "TFrame2", "Frame2",
			"A", 1, 2, 127, 3, new byte[] { 128, 0 }, 3, new byte[] { 0x7F, 0xFF }, 4, new byte[] { 0, 0x80, 0, 0 },
			19, new byte[] { 0, 0, 0, 0x80, 0, 0, 0, 0 }, 0,
			"B", 12, new byte[] { 0, 1, 0, 0 }, Encoding.ASCII.GetBytes(new string('x', 256)), "C", 6, "it's\r\n",
			"Items", 14, 2, 7, 1, "V", 13, 0, 0, 0,
			0xF4, "TSub", "Sub", 0, 0, 0);
		Assert.Equal(expected, Convert(form, "TFrame2"));
	}

	[Fact]
	public void FileThatIsNotAFormEndsInTheConvertersOwnMessage()
	{
		string notForm = FileOf("notes.dfm", "Left = 10\n");
		var (status, output) = Run(notForm, FileOf("notes.resx"));
		Assert.Equal(1, status);
		Assert.Equal("Form conversion failed: " + notForm + "(1): 'object' expected", output.Trim());
		Assert.False(File.Exists(FileOf("notes.resx")));
	}
}
