/*
 * Sets up streaming for OCL lightweight nodes. The type initializer runs the static constructors
 * of the units this code relies on, then registers XML streamers. Two helpers write and read
 * variable bindings so that each binding is stored in full only once per stream. Both share a
 * "Bindings" list kept as state on the XML node: the writer appends each new binding to it and the
 * reader appends in the same order, so a repeat can be written as just an index. Reading must meet
 * the bindings in the order they were written, or the indexes will not line up.
 */
using Elrevia.Delphi.System;
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldOclLightWeightNodes
{
    public class Unit
    {
        /// <summary>
        /// Reset to false at the very start of type initialization, before any dependency's
        /// constructor runs.
        /// </summary>
        internal static bool initializedFlag;

        static Unit()
        {
            initializedFlag = false;
            // Each call runs a dependency's static constructor if it has not run yet, so the
            // dependencies start in the order written here.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldStreams.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCondition.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Support.Xml.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldXMLStreaming.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclPMTricks.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultStreamNames.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclError.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclConst.Unit).TypeHandle);
            // Streamer registration comes after every dependency, so the types it touches have
            // already been initialized.
            cmx();
        }

        internal static void WriteVariableBinding(TBoldOLWVariableBinding binding, Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLNode node)
        {
            int bindingIndex;
            TBoldOLWNodeList bindings = (TBoldOLWNodeList)node.GetStateObject("Bindings");
            // A binding written earlier in this stream is found at its position in the list; a
            // binding not seen before gives -1.
            bindingIndex = bindings.get_IndexOf(binding);
            // The index is written even when it is -1, so the reader can always read it first and
            // decide from it what follows.
            node.WriteSubNodeInteger("BindingIndex", bindingIndex);
            // Only the first occurrence writes the full object. For example, writing A, B, A
            // stores -1 with A, then -1 with B, then just 0.
            if (bindingIndex == -1)
            {
                node.WriteSubNodeObject("Binding", "OLWVariableBinding", binding);
                // Appending after the write keeps each list position equal to the order of first
                // appearance, and the reader rebuilds the list the same way.
                bindings.Add(binding);
            }
        }

        internal static TBoldOLWVariableBinding ReadVariableBinding(Elrevia.Eco.Internal.BoldXMLStreaming.TBoldXMLNode node)
        {
            int bindingIndex;
            TBoldOLWNodeList bindings = (TBoldOLWNodeList)node.GetStateObject("Bindings");
            bindingIndex = node.ReadSubNodeInteger("BindingIndex");
            TBoldOLWVariableBinding binding;
            // Reading -1 with A, -1 with B, then 0 (the example above) returns A, B and then the A
            // already in the list, so a binding shared in memory stays shared after reading.
            if (bindingIndex != -1)
                binding = (TBoldOLWVariableBinding)(object)bindings[bindingIndex];
            else
            {
                binding = (TBoldOLWVariableBinding)node.ReadSubNodeObject("Binding", "OLWVariableBinding");
                // Must be appended exactly where the writer appended, or later indexes resolve to
                // the wrong binding.
                bindings.Add(binding);
            }

            return binding;
        }

        public static void cmx()
        {
            // Passes TBoldOclLightWeightNodesXMLStreamersInitialization.ms.bpb as it stands to
            // RegisterStreamers.
            TBoldOclLightWeightNodesXMLStreamersInitialization.RegisterStreamers(TBoldOclLightWeightNodesXMLStreamersInitialization.ms.bpb);
        }
    }
}
