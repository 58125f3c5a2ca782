// Stand-in for the modelling host's open API (Elrevia.Together.OpenAPI3), resources namespace: the
// resource manager is implemented by a plug-in (038's ResManagerImpl), which publishes itself in
// ResourcesAccess; this holds its interfaces, the holder and the key and location types that modules
// register their resources with.
using System.Drawing;
using System.Reflection;
using Elrevia.Together.OpenAPI3.Model.Elements;

namespace Elrevia.Together.OpenAPI3.Resources
{
	public interface IResProvider
	{
		string GetString(string sKey);
		object GetObject(string sKey);
		Bitmap GetBitmap(string sKey);
	}

	public interface IResManager
	{
		IResProvider CoreResourceProvider();
		IResProvider CallerResourceProvider();
		void RegisterResource(ResourceInfo resource);
		Bitmap GetBitmap(Element element, BitmapType size);
		object GetObject(ResourceKey key);
	}

	public class ResourcesAccess
	{
		public static IResManager ResManager { get; set; }
	}

	/// <summary>ALL_SIZES, the value of a key that names no size, matches every size.</summary>
	public enum BitmapType
	{
		ALL_SIZES,
		Size16Bit,
		Size16BitTrans,
		Size32Bit,
		ICON,
		BIG = Size32Bit,
		SMALL = Size16Bit,
	}

	public enum ResourceType
	{
		BITMAP,
		STRING,
		NAME_AND_RESULT,
	}

	/// <summary>What a resource is registered for, or looked up by; a null string matches any value.</summary>
	public class ResourceKey
	{
		public ResourceType Type { get; set; }
		public string Metaclass { get; set; }
		public string Stereotype { get; set; }
		public BitmapType Size { get; set; }
		public string Orientation { get; set; }
		public string Shortcut { get; set; }
		public string Viewtype { get; set; }
		public string PropertyName { get; set; }
	}

	/// <summary>Where a resource is: its key (ID) in an assembly's resources, read through the
	/// assembly's provider, which the resource manager sets on registration.</summary>
	public class ResourcePath
	{
		public ResourcePath(Assembly objAssembly, string sID)
		{
			Assembly = objAssembly;
			ID = sID;
		}

		public Assembly Assembly { get; private set; }
		public string ID { get; private set; }
		public IResProvider Resource { get; set; }
	}

	public class ResourceInfo
	{
		public ResourceInfo(ResourceKey objKey, ResourcePath objLocation)
		{
			Key = objKey;
			Location = objLocation;
		}

		public ResourceKey Key { get; private set; }
		public ResourcePath Location { get; private set; }
	}
}
