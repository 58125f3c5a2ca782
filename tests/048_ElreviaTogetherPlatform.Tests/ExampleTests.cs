using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>The example program run as the README runs it, on jobs of its own, in a fresh plug-in
/// directory; its output lines. (It plays the installer too, in Mono's registry: not beside the
/// platform's tests.)</summary>
[Collection("platform")]
public class ExampleTests : IDisposable
{
	private readonly string dir = Path.Combine(Path.GetTempPath(), "tgexample-" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		if (Directory.Exists(dir))
			Directory.Delete(dir, true);
	}

	private string[] Run(params string[] jobs)
	{
		string file = dir + ".jobs";
		File.WriteAllLines(file, jobs);
		string example = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ExampleTests).Assembly.Location), "../../../../../examples/ElreviaTogether/bin/Debug/net48"));
		ProcessStartInfo start = new ProcessStartInfo("mono", "Elrevia.Together.Example.exe \"" + dir + "\" \"" + file + "\"");
		start.WorkingDirectory = example;
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		try
		{
			using (Process process = Process.Start(start))
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output.Replace("\r", "").Split('\n');
			}
		}
		finally
		{
			File.Delete(file);
		}
	}

	[Fact]
	public void ToolboxJobReportsWhatItsCommandMade()
	{
		string[] output = Run("toolbox INTERFACE", "toolbox 7");
		Assert.Contains("toolbox INTERFACE => Interface Interface1 created in Orders", output);
		Assert.Contains("toolbox 7 => nothing created", output);
	}

	/// <summary>An option set at the diagram's level, not saved, is the diagram's when it is opened.</summary>
	[Fact]
	public void DiagramOptionReachesTheDiagram()
	{
		string[] output = Run("show Note n 23 17", "set diagram Diagram.SnapToGrid True", "open", "bounds n");
		Assert.Contains(output, line => line.StartsWith("bounds n => 20,20 "));
	}
}
