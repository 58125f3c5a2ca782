/*
 * Builds the set of user-tunable Sugiyama layout settings as property descriptors from the shared
 * layout factory, each keyed by the name the descriptor reports. The constructor fills the map
 * once through init. The getters re-run init only while the map or module name is still null, so
 * none of them returns before the set exists. Callers read options either by iterating all
 * descriptors or by looking one up by name, and getModuleNameDescriptor names the algorithm the
 * set belongs to.
 */
using System;
using com.tormera.modules.nlayout;
using com.tormera.modules.nlayout.adjustment;

namespace com.tormera.modules.impl.nlayout.alg.sugiyama
{

    public class SugiyamaOptionsContainer
    {

        private java.util.HashMap optionsHash;
        private System.String optionsContainerFor;

        public SugiyamaOptionsContainer()
        {
            optionsHash = null;
            optionsContainerFor = null;
            init();
        }

        /// <summary>
        /// An existing map is cleared rather than replaced, so a repeat call rebuilds the same
        /// entries instead of piling up duplicates. A put under a name that is already present
        /// replaces the earlier descriptor.
        /// </summary>
        private void init()
        {
            if (optionsHash == null)
                optionsHash = new java.util.HashMap();
            else
                optionsHash.clear();
PropertyDescriptorFactory propertyDescriptorFactory =
	LayoutAccess.getLayoutFactoryManager().getPropertyDescriptorFactory();
			optionsContainerFor = "Sugiyama";
			
            SelectPropertyDescriptor justificationOption = propertyDescriptorFactory.createSelectPropertyDescriptor("option.justification");
	
       IntPropertyDescriptor minVerticalDistanceOption;
            IntPropertyDescriptor minHorizontalDistanceOption;
			java.util.ArrayList values = new java.util.ArrayList();
			values.add("Top");
			values.add("Center");
			values.add("Bottom");
			justificationOption.setValues(values);
			// Index 1 makes Center the default among Top, Center and Bottom.
			justificationOption.setDefaultValueIndex(1);
			optionsHash.put(justificationOption.getName(), justificationOption);
			
			
			SelectPropertyDescriptor inheritanceOption =
    propertyDescriptorFactory.createSelectPropertyDescriptor("option.inheritance");
			values = new java.util.ArrayList();
			values.add("Vertical");
			values.add("Horizontal");
			inheritanceOption.setValues(values);
			
			// Index 0 makes Vertical the default orientation.
			inheritanceOption.setDefaultValueIndex(0);
			optionsHash.put(inheritanceOption.getName(), inheritanceOption);
			
				//option to specify method to determine verticesOrder within each layer
			//on layer building step
			SelectPropertyDescriptor layerOrderingHeuristicsOption =
    propertyDescriptorFactory.createSelectPropertyDescriptor("option.layout.sugiyama.layerOrderingHeuristics");
			values = new java.util.ArrayList();
			values.add("Barycenter");
			values.add("Median");
			values.add("Hybrid");
			layerOrderingHeuristicsOption.setValues(values);
			// Barycenter is the default heuristic.
			layerOrderingHeuristicsOption.setDefaultValueIndex(0);			
			optionsHash.put(layerOrderingHeuristicsOption.getName(), layerOrderingHeuristicsOption);

			DoublePropertyDescriptor hybridProportionOption =
    propertyDescriptorFactory.createDoublePropertyDescriptor("option.layout.sugiyama.hybridProportionParameter");
            	// The hybrid proportion is bounded to 0.0 through 1.0 and defaults to 0.7.
            	hybridProportionOption.setMaxValue(1.0);
			    hybridProportionOption.setMinValue(0.0);
			    hybridProportionOption.setDefaultValue(0.7);
			optionsHash.put(hybridProportionOption.getName(), hybridProportionOption);
			
			
			minVerticalDistanceOption =
    propertyDescriptorFactory.createIntPropertyDescriptor("minVerticalDistance");
			// Both spacing options accept 20 to 1000 and default to 60.
			minVerticalDistanceOption.setMaxValue(1000);
			minVerticalDistanceOption.setMinValue(20);
			minVerticalDistanceOption.setDefaultValue(60);
			optionsHash.put(minVerticalDistanceOption.getName(), minVerticalDistanceOption);
			
			
			
			minHorizontalDistanceOption =
    propertyDescriptorFactory.createIntPropertyDescriptor("option.layout.sugiyama.minHorizontalDistance");
			minHorizontalDistanceOption.setMaxValue(1000);
			minHorizontalDistanceOption.setMinValue(20);
			minHorizontalDistanceOption.setDefaultValue(60);
			optionsHash.put(minHorizontalDistanceOption.getName(), minHorizontalDistanceOption);
        }

        /// <summary>
        /// A HashMap returns its values in no specified order, so callers must not expect
        /// descriptors in the order they were added here.
        /// </summary>
        public virtual java.util.Iterator getPropertyDescriptors()
        {
            if (optionsHash == null)
                init();
            return optionsHash.values().iterator();
        }

        /// <summary>
        /// Returns null for a name that has no descriptor, because HashMap.get yields null for a
        /// missing key.
        /// </summary>
        public virtual PropertyDescriptor getPropertyDescriptor(System.String propertyName)
        {
            if (optionsHash == null)
                init();
            return (PropertyDescriptor)optionsHash.get(propertyName);
        }

        public virtual System.String getModuleNameDescriptor()
        {
            if (optionsContainerFor == null)
                init();
            return optionsContainerFor;
        }
		
        /// <summary>
        /// Writes "sugiyama options:" and then one line per option: the name, a comma, and the
        /// descriptor's string form, in the map's unspecified order. With no map, "null" follows
        /// the header.
        /// </summary>
        public override System.String ToString()
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder("sugiyama options:");
            if (optionsHash == null)
            {
                buf.Append("null");
                return buf.ToString();
            }
            buf.Append("\n");
            java.util.Iterator it = optionsHash.keySet().iterator();
            while (it.hasNext())
            {
                System.Object key = it.next();
                buf.Append(key);
                buf.Append(", ");
                buf.Append(optionsHash.get(key));
                buf.Append("\n");
            }
            return buf.ToString();
        }
    }
}
