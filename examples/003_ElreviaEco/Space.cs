using System;
using System.Collections.Specialized;
using Elrevia.Eco.Internal.BoldLockRegions;
using Elrevia.Eco.Internal.BoldSystem;
using Elrevia.Eco.Internal.DefaultImpl;
using Elrevia.Eco.ObjectRepresentation;
using Elrevia.Eco.Services;
using Elrevia.Eco.UmlCodeAttributes;

// The example's object space, named by its package.
[EcoSpace("Shop")]
[EcoSpacePackage(typeof(ShopPackage))]
public class ShopEcoSpace { }

// The start-up's jobs, with the example playing the host that holds an object space: the default implementation of an
// object space makes the type system of the space's packages, validates the model, is set active (the start-up
// registers the OCL evaluator, the streamers and the mappers, and the region definitions of the model are parsed for
// the region factory the new system holds), serves the system's services, shows an object's lock regions, and is set
// inactive again. With a file it is given an XML file persistence handle: its dirty objects are saved there and a new
// space reads them back.
static class Space
{
    static string Regions(TBoldRegionLookup regions)
    {
        var names = new System.Collections.Generic.List<string>();
        foreach (TBoldRegion region in regions.Regions)
            names.Add(region.CoreDefinition.Name + " of " + region.Root.get_BoldMemberByExpressionName("Code").get_AsObject());
        names.Sort(StringComparer.Ordinal);
        return "[" + string.Join(", ", names) + "]";
    }

    // With a file, the space keeps its objects there through an XML file persistence handle.
    static IDefaultEcoSpaceImpl NewSpace(ITypeSystemService typeService, string file)
    {
        IDefaultEcoSpaceImpl space = new Elrevia.Eco.AbstractEcoSpace.EcoSpaceImpl();
        if (file != null)
        {
            space.SetPersistenceHandle(new Elrevia.Eco.Internal.BoldPersistenceHandleFileXML.PersistenceHandleFileXML { FileName = file });
            space.ConfigurePersistenceHandle(typeService);
        }
        return space;
    }

    public static int Run(string file)
    {
        if (file != null && System.IO.File.Exists(file))
            System.IO.File.Delete(file);
        ITypeSystemService typeService = new Elrevia.Eco.AbstractEcoSpace.EcoSpaceImpl().MakeTypeService(typeof(ShopEcoSpace));
        IDefaultEcoSpaceImpl space = NewSpace(typeService, file);
        Console.WriteLine("type system " + typeService.GetTypeSystem().Name + (typeService.GetTypeSystem().IsRunnable ? ", runnable" : ", not runnable"));
        StringCollection errors = new StringCollection();
        Console.WriteLine("model valid: " + typeService.ValidateModel(errors, null) + ", " + errors.Count + " errors");
        Console.WriteLine("inactive: OCL service " + (space.GetEcoService(typeof(IOclService), typeService) != null) + ", object factory " + (space.GetEcoService(typeof(IObjectFactoryService), typeService) != null));

        space.SetActive(true, typeService);
        IEcoServiceProvider services = new Provider(space, typeService);
        Console.WriteLine("active: " + space.GetActive() + ", persistent " + space.Persistent + ", OCL service " + (space.GetEcoService(typeof(IOclService), typeService) != null));
        Customer ann = new Customer(services) { Code = "C1", Name = "Ann", Age = 30 };
        Order first = new Order(services) { Code = "O1", Total = 12.5m };
        ((TBoldObjectReference)TBoldSystemUtils.BoldObjectForIObject(first.AsIObject()).get_BoldMemberByExpressionName("Customer")).Locator =
            TBoldSystemUtils.BoldObjectForIObject(ann.AsIObject()).BoldObjectLocator;
        IOclService ocl = (IOclService)space.GetEcoService(typeof(IOclService), typeService);
        Console.WriteLine("evaluate: Customer.allInstances.orders->size = " + ocl.EvaluateAndSubscribe(null, "Customer.allInstances.orders->size", null, null).AsObject);

        TBoldObject customer = TBoldSystemUtils.BoldObjectForIObject(ann.AsIObject());
        TBoldRegionFactory factory = (TBoldRegionFactory)customer.BoldSystem.RegionFactory;
        for (int i = 0; i < factory.RegionDefinitions.Count; i++)
            Console.WriteLine("region " + factory.RegionDefinitions[i].Name + ": " + factory.RegionDefinitions[i].ConcreteDefinitions[0].RootClass.ExpressionName
                + ", " + factory.RegionDefinitions[i].ConcreteDefinitions[0].Members.Count + " members, " + factory.RegionDefinitions[i].ConcreteDefinitions[0].SubregionReferences.Count + " subregion references");
        TBoldObject order = TBoldSystemUtils.BoldObjectForIObject(first.AsIObject());
        Console.WriteLine("regions of Ann's name: " + Regions(factory.GetRegionsForElement(customer.get_BoldMemberByExpressionName("Name"))));
        Console.WriteLine("regions of Ann's title (in no region): " + Regions(factory.GetRegionsForElement(customer.get_BoldMemberByExpressionName("displayTitle"))));
        TBoldRegionLookup regions = factory.GetRegionsForElement(order.get_BoldMemberByExpressionName("Total"));
        Console.WriteLine("regions of O1's total: " + Regions(regions));
        factory.ExpandRegions(regions, true);
        Console.WriteLine("with their parents: " + Regions(regions));
        regions = factory.GetRegionsForElement(customer);
        factory.ExpandRegions(regions, false);
        Console.WriteLine("Ann's regions with their subregions: " + Regions(regions));

        if (space.Persistent)
        {
            IDirtyListService dirty = (IDirtyListService)space.GetEcoService(typeof(IDirtyListService), typeService);
            Console.WriteLine("dirty objects: " + ((IObjectContainer)dirty.AllDirtyObjects()).Count);
            ((IPersistenceService)space.GetEcoService(typeof(IPersistenceService), typeService)).UpdateDatabaseWithList(dirty.AllDirtyObjects());
            Console.WriteLine("saved to " + file + ", dirty objects left: " + dirty.HasDirtyObjects());
        }
        space.SetActive(false, typeService);
        Console.WriteLine("inactive again: " + !space.GetActive());
        if (file != null)
        {
            IDefaultEcoSpaceImpl other = NewSpace(typeService, file);
            other.SetActive(true, typeService);
            IOclService loaded = (IOclService)other.GetEcoService(typeof(IOclService), typeService);
            Console.WriteLine("a new space reads the file: " + loaded.EvaluateAndSubscribe(null, "Customer.allInstances->first.name", null, null).AsObject
                + " with " + loaded.EvaluateAndSubscribe(null, "Customer.allInstances->first.orders->size", null, null).AsObject + " order");
            other.SetActive(false, typeService);
        }
        return 0;
    }

    // The services of the active space, as the host's object space hands them on.
    class Provider : IEcoServiceProvider
    {
        readonly IDefaultEcoSpaceImpl space;
        readonly ITypeSystemService typeService;
        public Provider(IDefaultEcoSpaceImpl space, ITypeSystemService typeService) { this.space = space; this.typeService = typeService; }
        public object GetEcoService(Type serviceType) => space.GetEcoService(serviceType, typeService);
    }
}
