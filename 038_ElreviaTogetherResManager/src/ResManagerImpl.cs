/*
 * Resolves localized strings, bitmaps and other objects for model elements from assembly
 * resources. ResManagerImpl keeps a list of registered ResourceInfo entries; a lookup builds a
 * ResourceKey from an element's properties, scores it against every registered key, and reads the
 * object from the provider bound to the best entry's location. Providers are cached per assembly
 * full name in AssembliesCache, and each one searches the assembly's manifest resources through
 * per-resource ResourceManagers whose ResourceSets are cached by culture name. The internal
 * ResourceManager listens for startup notifications and registers the resources offered by loaded
 * resource extension providers through the published ResManager. Setting CurrentCulture empties
 * the provider cache so providers are rebuilt for the new culture.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Resources;
using System.Drawing;
using System.Windows.Forms;

using Elrevia.Together.OpenAPI3;
using Elrevia.Together.OpenAPI3.Model;
using Elrevia.Together.OpenAPI3.Model.Elements;
using Elrevia.Together.OpenAPI3.Resources;
using Elrevia.Together.OpenAPI3.Notify;
using Elrevia.Together.OpenAPI3.ModuleManager.ExtensionProvider;

using Elrevia.Together.CoreResources;


namespace Elrevia.Together.ResManager
{
    public class ResManagerImpl : IResManager
    {
        /// <summary>
        /// Property names read from a model element to fill the matching fields of a lookup key.
        /// </summary>
        private const string PROP_STEREOTYPE = "@stereotype";
        private const string PROP_ORIENTATION = "$orientation";
        private const string PROP_SHORTCUT = "Shortcut";
        private const string PROP_VIEWTYPE = "ViewType";

        /// <summary>
        /// Init runs only when no ResManager has been published yet, and only then does the new
        /// instance become the default in ResourcesAccess.
        /// </summary>
        public ResManagerImpl(Boolean blnSetupMode)
        {
			// if this is the first ResManager instantiated
			if (ResourcesAccess.ResManager == null)
			{
				// Init only runs for the first instance, so the culture, assemblies cache and core
				// assembly are set up only on that one.
				Init(blnSetupMode);
			
				// push itself as the default ResManager
				ResourcesAccess.ResManager = this;
			}
        }
        public ResManagerImpl()
            : this(false)
        {
        }

        public IResProvider CoreResourceProvider()
        {
            // The core assembly is the one that holds AssemblyDetector, captured in Init.
            return this.GetResourceProvider(m_objCoreResourcesAssembly);
        }

        public IResProvider AssemblyResourceProvider(Assembly objAssembly)
        {
            return this.GetResourceProvider(objAssembly);
        }

        public IResProvider CallerResourceProvider()
        {
            // GetCallingAssembly here yields the assembly of the code that called
            // CallerResourceProvider, so each caller gets its own assembly's provider.
            return this.GetResourceProvider(Assembly.GetCallingAssembly());
        }

        public void RegisterResource(ResourceInfo resource)
        {
            // The list is already created at its declaration; this keeps registration working if
            // it is ever null.
            if (m_allResourceInfo == null)
            {
                m_allResourceInfo = new ArrayList();
            }

            // The provider is bound once, at registration, under the culture current at that
            // moment; a later CurrentCulture change clears the cache but this entry keeps the
            // provider it got here. A null assembly leaves Resource null.
            resource.Location.Resource = GetResourceProvider(resource.Location.Assembly);

            m_allResourceInfo.Add(resource);
        }

        public Bitmap GetBitmap(Together.OpenAPI3.Model.Elements.Element element, BitmapType size)
        {
            Bitmap bitmap = null;

            if (element != null)
            {
                // Every key field that can narrow a bitmap is filled; PropertyName stays unset, so
                // only registered entries with no property name score an exact match on it.
                ResourceKey key = new ResourceKey();
                key.Metaclass = element.getUniqueName().getMetaclass();
                key.Stereotype = element.getPropertyValue(PROP_STEREOTYPE);
                key.Size = size;
                key.Orientation = element.getPropertyValue(PROP_ORIENTATION);
                key.Shortcut = element.getPropertyValue(PROP_SHORTCUT);
                key.Viewtype = element.getPropertyValue(PROP_VIEWTYPE);
                key.Type = ResourceType.BITMAP;

                bitmap = GetObject(key) as Bitmap;
            }

            return bitmap;
        }

        public string GetMetaclassString(Together.OpenAPI3.Model.Elements.Element element)
        {
            string metaclass = null;

            if (element != null)
            {
                // Only metaclass and viewtype narrow a metaclass string; the other string fields
                // stay null and so match any registered value.
                ResourceKey key = new ResourceKey();
                key.Metaclass = element.getUniqueName().getMetaclass();
                key.Viewtype = element.getPropertyValue(PROP_VIEWTYPE);
                key.Type = ResourceType.STRING;

                metaclass = GetObject(key) as string;
            }

            return metaclass;
        }

        public string GetPropertyString(Together.OpenAPI3.Model.Elements.Element element, string propertyName)
        {
            string property = null;

            if (element != null)
            {
                // Property strings are keyed by metaclass and property name only; viewtype and
                // stereotype stay null and act as wildcards.
                ResourceKey key = new ResourceKey();
                key.Metaclass = element.getUniqueName().getMetaclass();
                key.PropertyName = propertyName;
                key.Type = ResourceType.STRING;

                property = GetObject(key) as string;
            }

            return property;
        }

        public object GetObject(ResourceKey key)
        {
            object o = null;
            int maxWeight = 0;
            ResourceInfo ri = null;
            // Linear scan over every registered entry; the cost grows with the number of
            // registrations.
            IEnumerator enumerator = m_allResourceInfo.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int weight = 0;
                ResourceInfo resourceInfo = enumerator.Current as ResourceInfo;
                weight = GetKeyWeight(resourceInfo.Key, key);
                // A zero weight means some field did not match at all. The strict comparison keeps
                // the earliest registered entry when two entries score the same.
                if (weight > 0 && weight > maxWeight)
                {
                    maxWeight = weight;
                    ri = enumerator.Current as ResourceInfo;
                }
            }

            if (ri != null)
            {
                ResourcePath rp = ri.Location;

                if (rp != null)
                {
                    // The registered location names the provider and the resource ID; the provider
                    // searches its assembly's manifest resources under its own culture.
                    o = rp.Resource.GetObject(rp.ID);
                }
            }

            return o;
        }

        /// <summary>
        /// Gets the key weight.
        /// </summary>
        /// <param name="registered">The key a resource was registered under.</param>
        /// <param name="requested">The key looked up.</param>
        private int GetKeyWeight(ResourceKey registered, ResourceKey requested)
        {
            int order = 0;

            // Each field scores 0, 1 or 2 and is scaled to its own decimal place, and any 0
            // rejects the whole key. Because no place exceeds 2, places never carry, so totals
            // compare field by field in priority order: property name, type, metaclass,
            // stereotype, size, orientation, shortcut, viewtype. Example: every field exact except
            // size (registered ALL_SIZES, requested a specific size) and shortcut (registered
            // null) gives 20000000+2000000+200000+20000+1000+200+10+2 = 22221212; the highest
            // possible total is 22222222, well inside int range.
            int typeWeight = GetTypeWeight(registered.Type, requested.Type) * 1000000;
            if (typeWeight == 0)
                return order;

            int metaclassWeight = GetStringWeight(registered.Metaclass, requested.Metaclass) * 100000;
            if (metaclassWeight == 0)
                return order;

            int stereotypeWeight = GetStringWeight(registered.Stereotype, requested.Stereotype) * 10000;
            if (stereotypeWeight == 0)
                return order;

            int sizeWeight = GetBitmapTypeWeight(registered.Size, requested.Size) * 1000;
            if (sizeWeight == 0)
                return order;

            int orientationWeight = GetStringWeight(registered.Orientation, requested.Orientation) * 100;
            if (orientationWeight == 0)
                return order;

            int shortcutWeight = GetStringWeight(registered.Shortcut, requested.Shortcut) * 10;
            if (shortcutWeight == 0)
                return order;

            int viewtypeWeight = GetStringWeight(registered.Viewtype, requested.Viewtype);
            if (viewtypeWeight == 0)
                return order;

            // Property name is checked last but carries the largest multiplier, so it outranks
            // type and every other field in the comparison.
            int propertyNameWeight = GetStringWeight(registered.PropertyName, requested.PropertyName) * 10000000;
            if (propertyNameWeight == 0)
                return order;

            order = typeWeight + metaclassWeight + stereotypeWeight + sizeWeight + orientationWeight + shortcutWeight + viewtypeWeight+propertyNameWeight;
            return order;
        }

        private int GetTypeWeight(ResourceType registered, ResourceType requested)
        {
            int order = 0;//two key entry is not match 
            // Resource type has no wildcard: it is either an exact match or a rejection.
            if (registered.Equals(requested))
                order = 2;
            return order;
        }
        private int GetBitmapTypeWeight(BitmapType registered, BitmapType requested)
        {
            int order = 0;
            // ALL_SIZES on either side acts as a wildcard scoring 1; both ALL_SIZES scores 2; two
            // different specific sizes score 0 and reject the entry.
            if (registered == BitmapType.ALL_SIZES)
            {
                if (requested == BitmapType.ALL_SIZES)
                    order = 2;//equal
                else
                    order = 1;//can not find the specify size , but has such resource for all sizes

            }
            else
            {
                if (requested == BitmapType.ALL_SIZES)
                    order = 1;//can not find the specify size , but has such resource for all sizes
                else if (registered.Equals(requested))
                    order = 2;//equal
            }
            return order;
        }

        private int GetStringWeight(String registered, String requested)
        {
            int order = 0;
            // A null on either side is a wildcard scoring 1, both null score 2, and two non-null
            // strings score 2 only when String.Equals, an ordinal case-sensitive comparison,
            // holds; otherwise 0 rejects the entry.
            if (registered == null)
            {
                if (requested == null)
                    order = 2;//equal
                else
                    order = 1;//not get the specify string , but has such resource for all the string of this kind
            }
            else
            {
                if (requested == null)
                    order = 1;//not get the specify string , but has such resource for all the string of this kind
                else if (registered.Equals(requested))
                    order = 2;//equal
            }
            return order;
        }

        public CultureInfo CurrentCulture
        {
            get
            {
                return m_objCultureInfo;
            }
            set
            {
                // Providers store their culture when constructed, so the cache must be emptied for
                // new lookups to build providers for this culture; providers already handed out
                // keep the old one.
                m_objCultureInfo = value;
                // Flush the cache
                m_objAssembliesCache.ClearCache();
            }
        }

        private void Init(Boolean blnSetupMode)
        {
            // The culture is taken from the thread that creates the first instance.
            m_objCultureInfo = Thread.CurrentThread.CurrentCulture;
            m_objAssembliesCache = new AssembliesCache();
            m_objCoreResourcesAssembly = typeof(AssemblyDetector).Assembly;

            if (blnSetupMode == false)
            {
                // Constructing it subscribes it to startup notifications, which is how extension
                // resources get registered; setup mode skips this, so no extension resources are
                // registered then.
                ResourceManager resourceManager = new ResourceManager();
            }
        }

        private IResProvider GetResourceProvider(Assembly objAssembly)
        {
            IResProvider resourceProvider = null;
            if (objAssembly != null)
            {
                // Providers are shared per assembly; a null assembly yields a null provider rather
                // than an exception.
                resourceProvider = m_objAssembliesCache.GetResourceProvider(objAssembly, CurrentCulture);
            }
            return resourceProvider;
        }
        
        private AssembliesCache m_objAssembliesCache;
        
        private CultureInfo m_objCultureInfo;

        private Assembly m_objCoreResourcesAssembly;

        // ResourceInfo objects list
        private ArrayList m_allResourceInfo = new ArrayList();
    }

    /// <summary>
    /// Summary description for AssembliesCache.
    /// </summary>
    internal class AssembliesCache
    {
        public IResProvider GetResourceProvider(Assembly objAssembly, CultureInfo objCultureInfo)
        {
            // Keyed by the assembly's full name. The culture argument is used only when a provider
            // is created, so a cached provider keeps its original culture regardless of what is
            // passed later.
            IResProvider resourceProvider = m_objAssembliesCache[objAssembly.FullName] as IResProvider;
            if (resourceProvider == null)
            {
                // Create and add the resources cache for this assembly
                resourceProvider = new ResProviderImpl(objAssembly, objCultureInfo);
                m_objAssembliesCache.Add(objAssembly.FullName, resourceProvider);
            }
            return resourceProvider;
        }

        public void ClearCache()
        {
            m_objAssembliesCache.Clear();
        }

        private Hashtable m_objAssembliesCache = new Hashtable();
    }

    /// <summary>
    /// Summary description for AsmResourcesCache.
    /// </summary>
    internal class AsmResourcesCache
    {
        public AsmResourcesCache(Assembly objAssembly)
        {
            // One cache per manifest resource name, in the order the assembly reports them;
            // streams that are not .resources files still get an entry, and their failures are
            // absorbed at lookup time.
            String[] objResourceNames = objAssembly.GetManifestResourceNames();

            for (int i = 0; i < objResourceNames.Length; i++)
            {
                AsmResCulturesCache asmResCulturesCache = new AsmResCulturesCache(objAssembly, objResourceNames[i]);
                m_objAssemblyResources.Add(asmResCulturesCache);
            }
        }

        public String GetString(String sKey, CultureInfo objCultureInfo)
        {
            string objValue = null;

            // The first manifest resource that returns a non-null value wins, so a key present in
            // several resources resolves to the earliest one.
            for (int i = 0; i < m_objAssemblyResources.Count; i++)
            {
                AsmResCulturesCache objAsmResCulturesCache = m_objAssemblyResources[i] as AsmResCulturesCache;
                objValue = objAsmResCulturesCache.GetString(sKey, objCultureInfo);
				if (objValue != null)
				{
					break;
				}
            }

            return objValue;
        }

        public object GetObject(String sKey, CultureInfo objCultureInfo)
        {
            object objValue = null;

            for (int i = 0; i < m_objAssemblyResources.Count; i++)
            {
                AsmResCulturesCache objAsmResCulturesCache = m_objAssemblyResources[i] as AsmResCulturesCache;
                objValue = objAsmResCulturesCache.GetObject(sKey, objCultureInfo);
                if (objValue != null)
				{
					break;
				}
            }

            return objValue;
        }

        private ArrayList m_objAssemblyResources = new ArrayList();
    }

    /// <summary>
    /// Summary description for AsmResCulturesCache.
    /// </summary>
    internal class AsmResCulturesCache
    {
        public AsmResCulturesCache(Assembly objAssembly, String sResourceName)
        {
            // ResourceManager expects the base name without the suffix, e.g.
            // "Foo.Strings.resources" becomes "Foo.Strings"; iPos > 0 leaves a name that starts
            // with the suffix unchanged.
            int iPos = sResourceName.LastIndexOf(".resources");
            if (iPos > 0)
            {
                sResourceName = sResourceName.Substring(0, iPos);
            }

            m_objResManager = new System.Resources.ResourceManager(sResourceName, objAssembly);
        }

        public String GetString(String sKey, CultureInfo objCultureInfo)
        {
            String sValue = null;

            try
            {
                // Any failure, such as a missing manifest resource or a null resource set, becomes
                // null so the caller moves on to the next resource.
                sValue = GetResourceSet(objCultureInfo).GetString(sKey);
            }
            catch (Exception)
            {
                sValue = null;
            }

            return sValue;
        }

        public object GetObject(String sKey, CultureInfo objCultureInfo)
        {
            object objValue = null;

            try
            {
                objValue = GetResourceSet(objCultureInfo).GetObject(sKey);
            }
            catch (Exception)
            {
                objValue = null;
            }
            return objValue;
        }

        private ResourceSet GetResourceSet(CultureInfo objCultureInfo)
        {
            // Resource sets are cached by culture name; a null result is not cached, so a missing
            // set is looked up again on every call.
            ResourceSet resourceSet = m_objCultures[objCultureInfo.Name] as ResourceSet;

            if (resourceSet == null)
            {
                // createIfNotExists loads the set when needed, and tryParents falls back through
                // parent cultures to the neutral resources.
                resourceSet = m_objResManager.GetResourceSet(objCultureInfo, true, true);
                if (resourceSet != null)
                {
                    m_objCultures.Add(objCultureInfo.Name, resourceSet);
                }
            }
            return resourceSet;
        }

        private Hashtable m_objCultures = new Hashtable();

        private System.Resources.ResourceManager m_objResManager;
    }

    internal class ResourceManager : EventListener
    {
        private const int CATEGORY_START = 12;
        private const int MSG_START_TYPELOAD_COMPLETE = 1;
        private const int MSG_START_AFTERANDINITIALISATION = 2;

        public ResourceManager()
        {
            // Subscribes only to the startup category; other categories are ignored in Notify.
            NotificationControllerAccess.GetInstance().SubscribeToNotifications(CATEGORY_START, this);
        }

        //Implementation of EventListener
        public int Notify(TgEvent objEvent)
        {
            int category = objEvent.Category;

            if (category == CATEGORY_START)
            {
                int message = objEvent.Message;

                // Both startup messages run the same registration, so if both arrive every
                // extension resource is registered twice; duplicates do not change lookup results
                // because ties keep the first entry.
                switch (message)
                {
                    case MSG_START_AFTERANDINITIALISATION:
                        Do();
                        break;

                    case MSG_START_TYPELOAD_COMPLETE:
                        Do();
                        break;
                }
            }

            // The same value is returned for every event, whether or not it was handled.
            return 0x00000001;
        }

        public string GetEventListenerID()
        {
            return this.GetType().FullName;
        }

        public int GetEventListenerKind()
        {
            return (0);
        }

        private void Do()
        {
            // Only providers loaded for the resource extension type are asked; a null enumerator
            // means none, and nothing is registered.
            IEnumerator loadedList = Together.OpenAPI3.ModuleManager.ModuleManagerAccess.Manager.GetLoadedProviders("Module.ExtType.Resource");
            if (loadedList == null )
                return;
            while (loadedList.MoveNext())
            {
                // Loaded providers that do not implement IResourceExtensionProvider are skipped,
                // as are ones with no resource array.
                IResourceExtensionProvider rep = loadedList.Current as IResourceExtensionProvider;

                if (rep != null)
                {
                    ResourceInfo[] resources = rep.Resources;

                    if (resources != null)
                    {
                        for (int i = 0; i < resources.Length; i++)
                        {
                            this.RegisterResourceInfo(resources[i]);
                        }
                    }
                }
            }
        }

        private void RegisterResourceInfo(ResourceInfo resourceInfo)
        {
            // Registration goes to the published ResManager, which is the first ResManagerImpl
            // created, not necessarily the one that created this listener.
            ResourcesAccess.ResManager.RegisterResource(resourceInfo);
        }
    }

    /// <summary>
    /// Summary description for ResProviderImpl.
    /// </summary>
    public class ResProviderImpl : IResProvider
    {
        public ResProviderImpl(Assembly objAssembly, CultureInfo objCultureInfo)
        {
            // The culture is fixed for the life of this provider, and all manifest resources of
            // the assembly are enumerated immediately.
            m_objAsmResources = new AsmResourcesCache(objAssembly);
            m_objCultureInfo = objCultureInfo;
        }

        public string GetString(String sKey)
        {
            String sValue = m_objAsmResources.GetString(sKey, m_objCultureInfo);
            if (sValue == null)
            {
                // GetString never returns null: a missing key yields a readable error text that
                // includes the key.
                sValue = "Error loading resource: " + sKey;
            }

            return sValue;
        }

        public object GetObject(String sKey)
        {
            return m_objAsmResources.GetObject(sKey, m_objCultureInfo);
        }

        public Bitmap GetBitmap(String sKey)
        {
            // Returns null both when the key is missing and when the stored object is not a
            // Bitmap; GetIcon and GetImageList behave the same for their types.
            return m_objAsmResources.GetObject(sKey, m_objCultureInfo) as Bitmap;
        }

        public Icon GetIcon(String sKey)
        {
            return m_objAsmResources.GetObject(sKey, m_objCultureInfo) as Icon;
        }

        public ImageList GetImageList(String sKey)
        {
            return m_objAsmResources.GetObject(sKey, m_objCultureInfo) as ImageList;
        }

        private AsmResourcesCache m_objAsmResources;
        
        private CultureInfo m_objCultureInfo;
    }
}
