/*
 * Checks the option levels (default, project and diagram), starting from a fresh plug-in directory
 * for each test. A value set at a level is saved by SaveAll, and calling ConfigInitializer.Startup
 * again re-reads every level from the files. Any value asserted after that call therefore came
 * from disk, not from memory. The class subscribes itself to notification 11 and records each
 * event, so the tests can check which changes were announced and which were refused.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elrevia.Together.Config;
using Elrevia.Together.OpenAPI3.Config;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.ResManager;
using Xunit;

/// <summary>The host of Host.cs, with the options started as the platform starts them, in a fresh
/// plug-in directory holding the shipped default options.</summary>
public class ConfigTests : IDisposable, EventListener
{
	/// <summary>
	/// Unique per test instance, so each test starts from the shipped defaults only.
	/// </summary>
	private readonly string dir = Path.Combine(Path.GetTempPath(), "tgconfig-" + Guid.NewGuid().ToString("N"));
	private readonly Host host;
	private readonly ArrayList events = new ArrayList();

	public ConfigTests()
	{
		host = new Host(dir);
		// The resource manager left by an earlier test is cleared before a new one is made.
		ResourcesAccess.ResManager = null;
		new ResManagerImpl();
		ConfigInitializer.Startup();
		NotificationControllerAccess.GetInstance().SubscribeToNotifications(11, this);
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	/// <summary>
	/// Records every event in arrival order and returns 1.
	/// </summary>
	public int Notify(TgEvent objEvent) { events.Add(objEvent); return 1; }

	private static IConfig Config { get { return ConfigAccess.getInstance(); } }
	private static IConfigLevel Project { get { return Config.getProjectLevel(Host.ProjectName); } }

	[Fact]
	public void DefaultOptionsAreReadWithTheirTypes()
	{
		IConfigLevel level = Config.getDefaultLevel();
		Assert.Equal(1f, level.getOption("Print.Zoom").ValueAsFloat);
		Assert.Equal(6, level.getOption("Print.PaperSize").ValueAsInteger);
		Assert.True(level.getOption("Print.PrintBorder").ValueAsBoolean);
		Assert.Equal("Printed by %user% (%longdate%)", level.getOption("Print.Footer").ValueAsString);
		Assert.Equal(9.75f, level.getOption("Print.Font").ValueAsFont.SizeInPoints);
		Assert.Null(level.getOption("No.Such.Option"));
	}

	[Fact]
	public void ProjectChangeIsSavedAndReadBack()
	{
		// Setting the option at the project level must not touch the default, which stays at 1.
		Project.getOption("Print.Zoom").SetValue(1.5f);
		Project.getOption("Print.Font").SetValue(new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold | FontStyle.Italic));
		Assert.Equal(1f, Config.getDefaultLevel().getOption("Print.Zoom").ValueAsFloat);
		Config.SaveAll();

		ConfigInitializer.Startup();
		Assert.Equal(1.5f, Project.getOption("Print.Zoom").ValueAsFloat);
		Font font = Project.getOption("Print.Font").ValueAsFont;
		Assert.Equal(12f, font.SizeInPoints);
		Assert.Equal(FontStyle.Bold | FontStyle.Italic, font.Style);
		Assert.Equal(1f, Config.getDefaultLevel().getOption("Print.Zoom").ValueAsFloat);
		// The project's file holds only what was changed there.
		string[] saved = File.ReadAllLines(Path.Combine(dir, "Model", Host.ProjectName + ".config"));
		// Only the two options set on the project, Print.Zoom and Print.Font, are written to its
		// file.
		Assert.Equal(2, Array.FindAll(saved, line => line.Contains("<Option ")).Length);
	}

	[Fact]
	public void DiagramLevelFallsBackToItsProjectThenTheDefault()
	{
		// The diagram level is keyed by the diagram's unique name. PaperSize is not set on the
		// diagram, so 9 comes from the project, and Zoom is set nowhere, so it falls back to the
		// default 1.
		IConfigLevel diagram = Config.getDiagramLevel(host.Diagram.getUniqueName().ToString());
		Project.getOption("Print.PaperSize").SetValue(9);
		Assert.Equal(9, diagram.getOption("Print.PaperSize").ValueAsInteger);
		Assert.Equal(1f, diagram.getOption("Print.Zoom").ValueAsFloat);

		// A value set on the diagram survives the reload and does not leak up to the project.
		diagram.getOption("Print.Zoom").SetValue(2f);
		Config.SaveAll();
		ConfigInitializer.Startup();
		Assert.Equal(2f, Config.getDiagramLevel(host.Diagram.getUniqueName().ToString()).getOption("Print.Zoom").ValueAsFloat);
		Assert.Equal(1f, Project.getOption("Print.Zoom").ValueAsFloat);
	}

	[Fact]
	public void OptionPageShowsItsCategoryAndStoresAValue()
	{
		// Page 7 holds 23 Print options and nothing from the Diagram group.
		var grid = Assert.IsAssignableFrom<PropertyGrid>(Config.getOptionPage(7));
		Form form = new Form();
		form.Controls.Add(grid);
		form.Show();
		Application.DoEvents();
		PropertyDescriptorCollection items = TypeDescriptor.GetProperties(grid.SelectedObject);
		Assert.Equal(23, items.Count);
		Assert.Null(items["Diagram.SnapToGrid"]);

		items["Print.Shadows"].SetValue(grid.SelectedObject, false);
		// ValidateChildren commits the grid edit before the form closes. The last event, message
		// 2, carries an enumerator of the changed options.
		form.ValidateChildren();
		form.Close();
		TgEvent changed = (TgEvent)events[events.Count - 1];
		Assert.Equal(2, changed.Message);
		IEnumerator options = (IEnumerator)changed.Parameters;
		Assert.True(options.MoveNext());
		Assert.Equal("Print.Shadows", ((IConfigOption)options.Current).Name);

		// After reloading, the value is read at the default level, which shows the page stored it
		// there.
		ConfigInitializer.Startup();
		Assert.False(Config.getDefaultLevel().getOption("Print.Shadows").ValueAsBoolean);
	}

	[Fact]
	public void ChangeBelowTheOptionsLevelIsRefused()
	{
		// Replaces the options file with a Locked option and one whose type cannot be resolved.
		File.WriteAllText(Path.Combine(dir, "Config", "TgNet.config"),
			"<TgConfig><Option Name='Locked' Type='System.Int32' Value='1' />" +
			"<Option Name='Unknown' Type='No.Such.Type' Value='1' /></TgConfig>");
		ConfigInitializer.Startup();
		// Setting Locked on the project is ignored: the value stays 1 and no event is sent.
		Project.getOption("Locked").SetValue(2);
		Assert.Equal(1, Project.getOption("Locked").ValueAsInteger);
		Assert.Empty(events);

		// The same change made at the default level is accepted, seen through the project, and
		// announced with message 1. The option of unknown type is never loaded.
		Config.getDefaultLevel().getOption("Locked").SetValue(3);
		Assert.Equal(3, Project.getOption("Locked").ValueAsInteger);
		Assert.Equal(1, ((TgEvent)events[0]).Message);
		Assert.Null(Config.getDefaultLevel().getOption("Unknown"));
	}
}
