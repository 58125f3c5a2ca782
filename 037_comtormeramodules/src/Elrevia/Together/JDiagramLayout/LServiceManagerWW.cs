/*
 * Registers the layout module's services and hands them out by interface class. Constructing an
 * instance runs registerServices, which maps LayoutFactoryManager to LayoutFactoryManagerImpl for
 * getImplementation and builds one list of LService entries per interface for services. Each of
 * the factory manager and the vertex, edge and label helpers gets one entry, and Algorithm gets
 * seven. getImplementation creates a new object of the mapped class on each call, while services
 * walks a registered list through a ServiceEnumeration. Both maps are static, so every instance
 * reads whatever the most recent constructor built.
 */
using System;
using java.util;
namespace Elrevia.Together.JDiagramLayout
{
    using ArrayList = java.util.ArrayList;
    using HashMap = java.util.HashMap;
    using Enumeration = java.util.Enumeration;
    using Iterator = java.util.Iterator;
    using Class = java.lang.Class;
    using InstantiationException = java.lang.InstantiationException;
    using IllegalAccessException = java.lang.IllegalAccessException;
    using LayoutFactoryManagerImpl = com.tormera.modules.impl.nlayout.LayoutFactoryManagerImpl;
    using LabelHelperImpl = com.tormera.modules.impl.nlayout.LabelHelperImpl;
    using EdgeHelperImpl = com.tormera.modules.impl.nlayout.EdgeHelperImpl;
    using VertexHelperImpl = com.tormera.modules.impl.nlayout.VertexHelperImpl;
    using SugiyamaAlgorithm = com.tormera.modules.impl.nlayout.alg.sugiyama.SugiyamaAlgorithm;
    using UCLayoutAlgorithm = com.tormera.modules.impl.nlayout.alg.sugiyama.uc.UCLayoutAlgorithm;
    using SpringEmbedder = com.tormera.modules.impl.nlayout.alg.sugiyama.SpringEmbedder;
    using SimpleOrthogonalAlgorithmDummy = com.tormera.modules.impl.nlayout.alg.orthogonal.SimpleOrthogonalAlgorithmDummy;
    using SimpleOrthogonalAlgorithmTree = com.tormera.modules.impl.nlayout.alg.orthogonal.SimpleOrthogonalAlgorithmTree;
    using SimpleOrthogonalAlgorithmBalanced = com.tormera.modules.impl.nlayout.alg.orthogonal.SimpleOrthogonalAlgorithmBalanced;
    using LegacyAlgorithm = com.tormera.modules.impl.nlayout.alg.legacy.LegacyAlgorithm;
    using Algorithm = com.tormera.modules.nlayout.algorithm.Algorithm;
    using EdgeHelper = com.tormera.modules.nlayout.EdgeHelper;
    using LabelHelper = com.tormera.modules.nlayout.LabelHelper;
    using LayoutFactoryManager = com.tormera.modules.nlayout.LayoutFactoryManager;
    using LService = com.tormera.modules.nlayout.LService;
    using LServiceManager = com.tormera.modules.nlayout.LServiceManager;
    using VertexHelper = com.tormera.modules.nlayout.VertexHelper;
    /// <summary>
    /// Both lookups below return null for a null class. For a class nothing was registered for,
    /// getImplementation returns null and services returns an empty enumeration.
    /// </summary>
    public class LServiceManagerWW : LServiceManager
    {
        /// <summary>
        /// Static, so every instance registers into the one map shared by all instances.
        /// </summary>
        private static HashMap implementations = new HashMap();
        /// <summary>
        /// Maps an interface Class to an ArrayList of LService entries. registerServices assigns a
        /// fresh map on each construction, replacing the lists built by earlier instances.
        /// </summary>
        private static HashMap serviceLists;
        /// <summary>
        /// Returned for unregistered classes. It holds no state, so one instance serves all
        /// callers.
        /// </summary>
        private static Enumeration emptyServices = new EmptyEnumeration();
        public LServiceManagerWW()
        {
            LServiceManagerWW manager = this;
            // The constructor is the only caller of registerServices, so an instance's lookups
            // always run after the maps are filled.
            manager.registerServices();
        }
        public override System.Object getImplementation(Class classToImplement)
        {
            if (((System.Object)classToImplement == null))
            {
                return null;
            }
            // Only LayoutFactoryManager has an entry here, so every other class gives null.
            Class implementationClass = ((Class)implementations.get(((System.Object)classToImplement)));
            if (((System.Object)implementationClass == null))
            {
                return null;
            }
            try
            {
                // Uses the class's no-argument constructor. A new object is made on each call and
                // nothing is cached.
                return implementationClass.newInstance();
            }
            catch (InstantiationException)
            {
            }
            catch (IllegalAccessException)
            {
            }
            // Reached only when newInstance threw InstantiationException or
            // IllegalAccessException. Those failures are reported as null, the same as a missing
            // mapping, while other exceptions still propagate.
            return null;
        }
        public override Enumeration services(Class serviceClass)
        {
            if (((System.Object)serviceClass == null))
            {
                return null;
            }
            // The list is taken straight from the shared map, so the enumeration walks the same
            // ArrayList that registerServices filled.
            ArrayList list = ((ArrayList)serviceLists.get(((System.Object)serviceClass)));
            if (((System.Object)list == null))
            {
                // An unknown class gets the shared empty enumeration, while a null class gets
                // null. AlgorithmsKeeperImpl.loadAlgorithms calls hasMoreElements directly on the
                // result.
                return emptyServices;
            }
            // Each call builds a new enumeration with its own iterator, so several callers can
            // walk the same list independently.
            return new LServiceManagerWW.ServiceEnumeration(this, list);
        }
        private void registerServices()
        {
            // put replaces any earlier value for the same key, so repeated construction still
            // leaves one entry in the static map.
            implementations.put(((System.Object)Class.FromType(typeof(LayoutFactoryManager))), ((System.Object)Class.FromType(typeof(LayoutFactoryManagerImpl))));
            // A new map is made on every call, while enumerations made earlier keep iterating the
            // old lists.
            serviceLists = new HashMap();
            ArrayList list = new ArrayList();
            list.add(((System.Object)new LServiceManagerWW.LayoutFactoryManagerService(this)));
            serviceLists.put(((System.Object)Class.FromType(typeof(LayoutFactoryManager))), ((System.Object)list));
            list = new ArrayList();
            list.add(((System.Object)new LServiceManagerWW.VertexHelperService(this)));
            serviceLists.put(((System.Object)Class.FromType(typeof(VertexHelper))), ((System.Object)list));
            list = new ArrayList();
            list.add(((System.Object)new LServiceManagerWW.EdgeHelperService(this)));
            serviceLists.put(((System.Object)Class.FromType(typeof(EdgeHelper))), ((System.Object)list));
            list = new ArrayList();
            list.add(((System.Object)new LServiceManagerWW.LabelHelperService(this)));
            serviceLists.put(((System.Object)Class.FromType(typeof(LabelHelper))), ((System.Object)list));
            // Algorithm entries are added in a fixed order that AlgorithmsKeeperImpl keeps when
            // loading. getBestAlgorithmInfo replaces its pick only on a strictly higher quality,
            // so on a tie the earlier entry here wins.
            list = new ArrayList();
            // The second argument is what getLocalisedPropertyValue("algname") returns, which
            // AlgorithmInfoImpl.getName uses and AlgorithmsKeeperImpl matches names against. The
            // "algname" property set below is a separate value reachable only through
            // getPropertyValue.
            AlgorithmLService sugiyama = new AlgorithmLService(Class.FromType(typeof(SugiyamaAlgorithm)), "sugiyama");
            // AlgorithmInfoImpl splits "layoutquality" and "layouttype" on spaces and pairs them
            // by position. Here the type named CLASS gets 95 and COMPONENT gets 80.
            sugiyama.putProerty("layoutquality", "95 80");
            sugiyama.putProerty("layouttype", "CLASS COMPONENT");
            sugiyama.putProerty("algname", "algorithm_sugiyama_name");
            list.add(((System.Object)sugiyama));
            AlgorithmLService useCaseSugiyama = new AlgorithmLService(Class.FromType(typeof(UCLayoutAlgorithm)), "sugiyama for UC");
            // The split drops the trailing spaces in both values, leaving one pair, USECASE with
            // 95. This entry has no CLASS or COMPONENT, so getQuality returns sbyte.MinValue for
            // those and the keeper skips it there.
            useCaseSugiyama.putProerty("layoutquality", "95 ");
            useCaseSugiyama.putProerty("layouttype", "USECASE ");
            useCaseSugiyama.putProerty("algname", "algorithm_use_case_sugiyama_name");
            list.add(((System.Object)useCaseSugiyama));
            AlgorithmLService springEmbedder = new AlgorithmLService(Class.FromType(typeof(SpringEmbedder)), "spring embedder");
            springEmbedder.putProerty("layoutquality", "95 80");
            springEmbedder.putProerty("layouttype", "CLASS COMPONENT");
            springEmbedder.putProerty("algname", "spring_embedder_name");
            list.add(((System.Object)springEmbedder));
            AlgorithmLService orthogonalDummy = new AlgorithmLService(Class.FromType(typeof(SimpleOrthogonalAlgorithmDummy)), "simple orth smart");
            orthogonalDummy.putProerty("layoutquality", "95 80");
            orthogonalDummy.putProerty("layouttype", "CLASS COMPONENT");
            orthogonalDummy.putProerty("algname", "algorithm_orthogonal_name_dummy");
            list.add(((System.Object)orthogonalDummy));
            AlgorithmLService orthogonalTree = new AlgorithmLService(Class.FromType(typeof(SimpleOrthogonalAlgorithmTree)), "simple orth tree based");
            orthogonalTree.putProerty("layoutquality", "95 80");
            orthogonalTree.putProerty("layouttype", "CLASS COMPONENT");
            orthogonalTree.putProerty("algname", "algorithm_orthogonal_name_tree");
            list.add(((System.Object)orthogonalTree));
            AlgorithmLService orthogonalBalanced = new AlgorithmLService(Class.FromType(typeof(SimpleOrthogonalAlgorithmBalanced)), "simple orth balanced");
            orthogonalBalanced.putProerty("layoutquality", "95 80");
            orthogonalBalanced.putProerty("layouttype", "CLASS COMPONENT");
            orthogonalBalanced.putProerty("algname", "algorithm_orthogonal_name_balanced");
            list.add(((System.Object)orthogonalBalanced));
            AlgorithmLService legacy = new AlgorithmLService(Class.FromType(typeof(LegacyAlgorithm)), "kipatkoff");
            // 98 is the highest CLASS quality in the list, so getBestAlgorithmInfo picks this
            // entry for CLASS. For COMPONENT, every entry that has it says 80, so the first such
            // entry, sugiyama, is kept.
            legacy.putProerty("layoutquality", "98 80");
            legacy.putProerty("layouttype", "CLASS COMPONENT");
            legacy.putProerty("algname", "algorithm_legacy_name");
            list.add(((System.Object)legacy));
            serviceLists.put(((System.Object)Class.FromType(typeof(Algorithm))), ((System.Object)list));
        }
        /// <summary>
        /// An LService for one layout algorithm. It holds the algorithm class, a free-form property
        /// map and the name given at construction.
        /// </summary>
        private class AlgorithmLService : LService
        {
            public AlgorithmLService(Class algorithmClass, String localizedAlgorithmName)
            {
                serviceClass = null;
                properties = new HashMap();
                serviceClass = algorithmClass;
                localizedName = localizedAlgorithmName;
            }
            private Class serviceClass;
            private HashMap properties;
            private System.String localizedName;
            public virtual System.String getLocalisedPropertyValue(System.String name)
            {
                // Only the key "algname" is answered, and it returns the constructor name rather
                // than the stored "algname" property. Any other key, or null, gives null.
                return name == null || !name.Equals("algname")?null:localizedName;
            }
            public virtual System.String getPropertyValue(System.String name)
            {
                // Returns null for a null name or for a key that was never put.
                return name == null?null:(System.String) properties.get(name);
            }
            public virtual Class getServiceClass()
            {
                return serviceClass;
            }
            /// <summary>
            /// A null name is ignored. A repeated name replaces the earlier value, and a null value
            /// is stored as given.
            /// </summary>
            public virtual void  putProerty(System.String name, System.String value)
            {
                if (name != null)
                {
                    properties.put(name, value);
                }
            }
        }
        
        /// <summary>
        /// An enumeration with no elements. nextElement returns null instead of throwing, so a
        /// caller that skips hasMoreElements gets null.
        /// </summary>
        public class EmptyEnumeration : Enumeration
        {
            #region Enumeration Members

            public virtual bool hasMoreElements()
            {
                return false;
            }

            public virtual object nextElement()
            {
                return null;
            }

            #endregion

            public EmptyEnumeration()
            {
            
            }
        }

        /// <summary>
        /// Enumerates one registered service list. The iterator is made in the constructor, so each
        /// enumeration can be walked only once.
        /// </summary>
        public class ServiceEnumeration : Enumeration
        {
            private Iterator iterator;
            private LServiceManagerWW owner;
            /// <summary>
            /// This is the list stored in the manager's map, not a copy.
            /// </summary>
            public readonly ArrayList services;
            #region Enumeration Members

            public virtual bool hasMoreElements()
            {
                return iterator.hasNext();
            }

            public virtual object nextElement()
            {
                // Forwards to the iterator, so reading past the end throws the iterator's
                // exception, unlike EmptyEnumeration, which returns null.
                return iterator.next();
            }

            #endregion

            public ServiceEnumeration(LServiceManagerWW manager, ArrayList list)
            {
                owner = manager;
                services = list;
                iterator = services.iterator();
            }
        }
        
        /// <summary>
        /// The service entry for the layout factory manager. It carries no properties, so both
        /// property lookups return null, and its class is the implementation rather than the
        /// interface.
        /// </summary>
        public class LayoutFactoryManagerService : LService
        {
            private LServiceManagerWW owner;
            public LayoutFactoryManagerService(LServiceManagerWW manager)
            {
                owner = manager;
            }
            public virtual System.String getLocalisedPropertyValue(System.String name)
            {
                return null;
            }
            public virtual System.String getPropertyValue(System.String name)
            {
                return null;
            }
            public virtual Class getServiceClass()
            {
                return Class.FromType(typeof(LayoutFactoryManagerImpl));
            }
        }

        /// <summary>
        /// Same shape as LayoutFactoryManagerService, but it names VertexHelperImpl.
        /// </summary>
        public class VertexHelperService : LService
        {
            private LServiceManagerWW owner;
            public VertexHelperService(LServiceManagerWW manager)
            {
                owner = manager;
            }
            public virtual System.String getLocalisedPropertyValue(System.String name)
            {
                return null;
            }
            public virtual System.String getPropertyValue(System.String name)
            {
                return null;
            }
            public virtual Class getServiceClass()
            {
                return Class.FromType(typeof(VertexHelperImpl));
            }
        }

        /// <summary>
        /// Same shape as LayoutFactoryManagerService, but it names EdgeHelperImpl.
        /// </summary>
        public class EdgeHelperService : LService
        {
            private LServiceManagerWW owner;
            public EdgeHelperService(LServiceManagerWW manager)
            {
                owner = manager;
            }
            public virtual System.String getLocalisedPropertyValue(System.String name)
            {
                return null;
            }
            public virtual System.String getPropertyValue(System.String name)
            {
                return null;
            }
            public virtual Class getServiceClass()
            {
                return Class.FromType(typeof(EdgeHelperImpl));
            }
        }

        /// <summary>
        /// Same shape as LayoutFactoryManagerService, but it names LabelHelperImpl.
        /// </summary>
        public class LabelHelperService : LService
        {
            private LServiceManagerWW owner;
            public LabelHelperService(LServiceManagerWW manager)
            {
                owner = manager;
            }
            public virtual System.String getLocalisedPropertyValue(System.String name)
            {
                return null;
            }
            public virtual System.String getPropertyValue(System.String name)
            {
                return null;
            }
            public virtual Class getServiceClass()
            {
                return Class.FromType(typeof(LabelHelperImpl));
            }
        }
    }
}
