/*
 * Exercises the resource manager against a Host built in a fresh temp directory for each test,
 * which Dispose deletes with its contents. The constructor clears ResourcesAccess.ResManager and
 * then constructs a ResManagerImpl without keeping it, so tests reach the manager only through
 * that static, via Manager. Images appear once host.LoadModules runs the modules' resource
 * providers, or once Register records a key directly. Lookups then go by an element's metaclass
 * and a bitmap size.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using Elrevia.Together.CoreResources;
using Elrevia.Together.DesignPatterns;
using Elrevia.Together.DiagramBasics;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.ModuleManager.ExtensionProvider;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.ResManager;
using Xunit;

/// <summary>The host of Host.cs, whose one module registers the Note images, with the resource
/// manager started as the platform starts it.</summary>
public class ResManagerTests : IDisposable
{
	private readonly string dir = Path.Combine(Path.GetTempPath(), "tgres-" + Guid.NewGuid().ToString("N"));
	private readonly Host host;

	public ResManagerTests()
	{
		host = new Host(dir);
		// Clearing the static before constructing gives each test its own manager, instead of one
		// left behind by an earlier test in the same process.
		ResourcesAccess.ResManager = null;
		new ResManagerImpl();
	}

	public void Dispose()
	{
		Directory.Delete(dir, true);
	}

	private static IResManager Manager { get { return ResourcesAccess.ResManager; } }

	private Element Add(string sMetaclass)
	{
		return host.Model.addElement(host.Diagram, sMetaclass, sMetaclass);
	}

	/// <summary>
	/// Records one bitmap key directly, read from the assembly holding AssemblyDetector under
	/// resource ID sID. A null metaclass or BitmapType.ALL_SIZES act as wildcards, as
	/// ExactKeyOutweighsAWildcard shows.
	/// </summary>
	private static void Register(string sMetaclass, BitmapType size, string sID)
	{
		ResourceKey key = new ResourceKey();
		key.Type = ResourceType.BITMAP;
		key.Metaclass = sMetaclass;
		key.Size = size;
		Manager.RegisterResource(new ResourceInfo(key, new ResourcePath(typeof(AssemblyDetector).Assembly, sID)));
	}

	[Fact]
	public void ModulesImageIsFoundByMetaclassAndSize()
	{
		Element note = Add("Note");
		// Before LoadModules nothing is registered, so the lookup gives null. Afterwards the Note
		// module supplies 32 and 16 pixel images, but no transparent 16-bit one and nothing for
		// Class.
		Assert.Null(Manager.GetBitmap(note, BitmapType.Size32Bit));
		host.LoadModules();
		Assert.Equal(new Size(32, 32), Manager.GetBitmap(note, BitmapType.Size32Bit).Size);
		Assert.Equal(new Size(16, 16), Manager.GetBitmap(note, BitmapType.Size16Bit).Size);
		Assert.Null(Manager.GetBitmap(note, BitmapType.Size16BitTrans));
		Assert.Null(Manager.GetBitmap(Add("Class"), BitmapType.Size32Bit));
	}

	/// <summary>A second start (the platform started again in the same process) keeps the manager
	/// the first start made, so the modules' images still register and are found.</summary>
	[Fact]
	public void ModulesImagesAreFoundAfterASecondStart()
	{
		new ResManagerImpl();
		host.LoadModules();
		Assert.Equal(new Size(32, 32), Manager.GetBitmap(Add("Note"), BitmapType.Size32Bit).Size);
	}

	/// <summary>Each image 008's and 031's modules register is in the core resources.</summary>
	[Fact]
	public void EveryImageTheModulesRegisterIsHandedOut()
	{
		host.Modules.Add(new DiagramBasicsModule());
		host.Modules.Add(new PatternModule(false));
		host.LoadModules();
		// Walks every loaded resource provider and asks the manager for each bitmap key it
		// declared. The failure message carries the location ID, naming the resource that did not
		// load.
		IEnumerator providers = host.GetLoadedProviders("Module.ExtType.Resource");
		while (providers.MoveNext())
			foreach (ResourceInfo info in ((IResourceExtensionProvider)providers.Current).Resources)
				if (info.Key.Type == ResourceType.BITMAP)
					Assert.True(Manager.GetObject(info.Key) is Bitmap, info.Location.ID);
	}

	[Fact]
	public void UnknownKeysAnswerAsTheCodeDoes()
	{
		host.LoadModules();
		// A missing string comes back as an error text with the key appended, not as null, while a
		// missing bitmap and a null element both give null.
		Assert.Equal("Error loading resource: No.Such.Key", Manager.CoreResourceProvider().GetString("No.Such.Key"));
		Assert.Null(Manager.CoreResourceProvider().GetBitmap("No.Such.Key"));
		Assert.Null(Manager.GetBitmap(null, BitmapType.Size32Bit));
	}

	[Fact]
	public void ExactKeyOutweighsAWildcard()
	{
		// Traced: Note at 32 picks the exact Note/32 entry, 32 wide, over Note/all sizes. Note at
		// transparent 16-bit has only Note/all sizes, the 16-wide image. Class matches only the
		// null-metaclass entry, 32 wide.
		Register(null, BitmapType.ALL_SIZES, "note32");
		Register("Note", BitmapType.ALL_SIZES, "tb_note16");
		Register("Note", BitmapType.Size32Bit, "note32");
		Element note = Add("Note");
		Assert.Equal(32, Manager.GetBitmap(note, BitmapType.Size32Bit).Width);
		Assert.Equal(16, Manager.GetBitmap(note, BitmapType.Size16BitTrans).Width);
		Assert.Equal(32, Manager.GetBitmap(Add("Class"), BitmapType.Size16Bit).Width);
	}
}
