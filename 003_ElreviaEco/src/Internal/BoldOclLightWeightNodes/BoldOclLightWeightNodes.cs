/*
 * Serializes the lightweight OCL node tree to and from XML nodes, with one streamer class per node
 * kind. Each concrete streamer names its element through get_StreamName, builds a blank node in
 * CreateObject, fills a node from XML in ReadObject and writes one out in WriteObject. Every Write
 * and Read override calls the base first. As a result, TBoldXMLOLWNodeStreamer puts Position ahead
 * of each kind's own fields, and the iteration streamer adds its loop variable after the operation
 * streamer's fields. Child nodes and node lists are handed whole to WriteSubNodeObject and
 * ReadSubNodeObject rather than written field by field. Each static constructor makes the Unit
 * class constructor run first.
 */
namespace Elrevia.Eco.Internal.BoldOclLightWeightNodes
{
    using Elrevia.Eco.Internal.BoldXMLStreaming;
    using System;

    /// <summary>
    /// Streams a type node: its type name and topological sort index, after the inherited Position.
    /// </summary>
    internal class TBoldXMLOLWTypeNodeStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWTypeNode";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWTypeNode node = (TBoldOLWTypeNode) Obj;
            // WriteObject reads the TypeName and TopSortedIndex properties, while ReadObject
            // assigns the FTypeName and FTopSortedIndex fields directly. The sub-node names must
            // stay identical on both sides, or a field is not restored from what was written.
            Node.WriteSubNodeString("TypeName", node.TypeName);
            Node.WriteSubNodeInteger("TopSortedIndex", node.TopSortedIndex);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWTypeNode node = (TBoldOLWTypeNode) Obj;
            node.FTypeName = Node.ReadSubNodeString("TypeName");
            node.FTopSortedIndex = Node.ReadSubNodeInteger("TopSortedIndex");
        }

        /// <summary>
        /// The 0, empty name and -1 are only starting values. ReadObject replaces the type name and
        /// sort index with the streamed ones.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWTypeNode(0, "", -1);

        static TBoldXMLOLWTypeNodeStreamer()
        {
            // Forces the static constructor of Unit in this namespace to run before this type is
            // used. RunClassConstructor does nothing if that constructor has already run.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Common base for the OLW node streamers. It adds only the Position sub-node on top of
    /// TBoldXMLObjectStreamer and defines no StreamName or CreateObject here.
    /// </summary>
    internal abstract class TBoldXMLOLWNodeStreamer : TBoldXMLObjectStreamer
    {
        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWNode node = (TBoldOLWNode) Obj;
            // Position follows whatever TBoldXMLObjectStreamer writes and comes before any
            // subclass field, because every subclass calls base before writing its own sub-nodes.
            Node.WriteSubNodeInteger("Position", node.FPosition);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWNode node = (TBoldOLWNode) Obj;
            // The cast to TBoldOLWNode means this base only handles objects of that node type. Any
            // other object throws InvalidCastException.
            node.FPosition = Node.ReadSubNodeInteger("Position");
        }

        static TBoldXMLOLWNodeStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams a list coercion, which holds a single child node beside its Position.
    /// </summary>
    internal class TBoldXMLOLWListCoercionStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWListCoercion";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWListCoercion coercion = (TBoldOLWListCoercion) Obj;
            // The child is written as a nested object with an empty type hint. On read it is cast
            // to TBoldOLWNode, so a non-null streamed object of another type makes the cast throw
            // InvalidCastException.
            Node.WriteSubNodeObject("Child", "", coercion.FChild);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWListCoercion coercion = (TBoldOLWListCoercion) Obj;
            coercion.FChild = (TBoldOLWNode) Node.ReadSubNodeObject("Child", "");
        }

        /// <summary>
        /// The null child is a starting value that ReadObject replaces with the streamed child.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWListCoercion(0, null);

        static TBoldXMLOLWListCoercionStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams an operation node: its argument list and operation name.
    /// </summary>
    internal class TBoldXMLOLWOperationStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWOperation";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWOperation operation = (TBoldOLWOperation) Obj;
            // Args goes out as one nested object with an empty type hint and is cast back to
            // TBoldOLWNodeList in ReadObject. The hint passed here and in ReadObject must match.
            Node.WriteSubNodeObject("Args", "", operation.FArgs);
            Node.WriteSubNodeString("OperationName", operation.FOperationName);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWOperation operation = (TBoldOLWOperation) Obj;
            operation.FArgs = (TBoldOLWNodeList) Node.ReadSubNodeObject("Args", "");
            operation.FOperationName = Node.ReadSubNodeString("OperationName");
        }

        /// <summary>
        /// The empty operation name is replaced by ReadObject.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWOperation(0, "");

        static TBoldXMLOLWOperationStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Derives from the operation streamer, so an iteration carries Position, Args and
    /// OperationName before its loop variable.
    /// </summary>
    internal class TBoldXMLOLWIterationStreamer : TBoldXMLOLWOperationStreamer
    {
        public override string get_StreamName() => 
            "OLWIteration";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWIteration iteration = (TBoldOLWIteration) Obj;
            // The loop variable goes through Unit.WriteVariableBinding and comes back through
            // Unit.ReadVariableBinding, rather than through a named sub-node here. The variable
            // reference streamer uses the same pair.
            Unit.WriteVariableBinding(iteration.FLoopVar, Node);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWIteration iteration = (TBoldOLWIteration) Obj;
            iteration.FLoopVar = Unit.ReadVariableBinding(Node);
        }

        /// <summary>
        /// Empty name and null loop variable are starting values; ReadObject fills both from the
        /// stream.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWIteration(0, "", null);

        static TBoldXMLOLWIterationStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams a member access: index, name, the node it is a member of, an optional qualifier list
    /// and a boolean flag.
    /// </summary>
    internal class TBoldXMLOLWMemberStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWMember";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWMember member = (TBoldOLWMember) Obj;
            Node.WriteSubNodeInteger("MemberIndex", member.FMemberIndex);
            Node.WriteSubNodeString("MemberName", member.FMemberName);
            // MemberOf is written with an empty type hint, while Qualifier is written with
            // "OLWNodeList". ReadObject passes the same hints, so changing a hint on one side
            // needs the same change on the other.
            Node.WriteSubNodeObject("MemberOf", "", member.FMemberOf);
            Node.WriteSubNodeObject("Qualifier", "OLWNodeList", member.FQualifier);
            Node.WriteSubNodeBoolean("IsBoolean", member.FIsBoolean);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWMember member = (TBoldOLWMember) Obj;
            member.FMemberIndex = Node.ReadSubNodeInteger("MemberIndex");
            member.FMemberName = Node.ReadSubNodeString("MemberName");
            member.FMemberOf = (TBoldOLWNode) Node.ReadSubNodeObject("MemberOf", "");
            member.FQualifier = (TBoldOLWNodeList) Node.ReadSubNodeObject("Qualifier", "OLWNodeList");
            // The five sub-nodes are read back under exactly the names WriteObject used. Adding a
            // member field means adding it to both methods.
            member.FIsBoolean = Node.ReadSubNodeBoolean("IsBoolean");
        }

        /// <summary>
        /// Zero index, empty name, null owner and qualifier, and false are starting values that
        /// ReadObject overwrites.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWMember(0, "", null, null, false);

        static TBoldXMLOLWMemberStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams a variable binding: variable name, sort index, loop-variable flag and reference
    /// count.
    /// </summary>
    internal class TBoldXMLOLWVariableBindingStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWVariableBinding";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWVariableBinding binding = (TBoldOLWVariableBinding) Obj;
            Node.WriteSubNodeString("VariableName", binding.FVariableName);
            Node.WriteSubNodeInteger("TopSortedIndex", binding.FTopSortedIndex);
            Node.WriteSubNodeBoolean("IsLoopVar", binding.FIsLoopVar);
            // RefCount is stored and restored as is, so a binding read back keeps the count it had
            // when written.
            Node.WriteSubNodeInteger("RefCount", binding.FRefCount);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWVariableBinding binding = (TBoldOLWVariableBinding) Obj;
            binding.FVariableName = Node.ReadSubNodeString("VariableName");
            binding.FTopSortedIndex = Node.ReadSubNodeInteger("TopSortedIndex");
            binding.FIsLoopVar = Node.ReadSubNodeBoolean("IsLoopVar");
            binding.FRefCount = Node.ReadSubNodeInteger("RefCount");
        }

        /// <summary>
        /// The empty name and -1 index are starting values replaced by ReadObject.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWVariableBinding(0, "", -1);

        static TBoldXMLOLWVariableBindingStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams a variable reference, whose only own field is the binding it points to.
    /// </summary>
    internal class TBoldXMLOLWVariableReferenceStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWVariableReference";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWVariableReference reference = (TBoldOLWVariableReference) Obj;
            // Uses the same Unit.WriteVariableBinding and Unit.ReadVariableBinding pair as the
            // iteration streamer, so a binding is serialized the same way wherever it appears.
            Unit.WriteVariableBinding(reference.FVariableBinding, Node);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWVariableReference reference = (TBoldOLWVariableReference) Obj;
            reference.FVariableBinding = Unit.ReadVariableBinding(Node);
        }

        public override object CreateObject() => 
            new TBoldOLWVariableReference(0, null);

        static TBoldXMLOLWVariableReferenceStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams a string literal as a single StrValue sub-node.
    /// </summary>
    internal class TBoldXMLOLWStrLiteralStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWStrLiteral";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWStrLiteral literal = (TBoldOLWStrLiteral) Obj;
            Node.WriteSubNodeString("StrValue", literal.FStrValue);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWStrLiteral literal = (TBoldOLWStrLiteral) Obj;
            literal.FStrValue = Node.ReadSubNodeString("StrValue");
        }

        public override object CreateObject() => 
            new TBoldOLWStrLiteral(0, "");

        static TBoldXMLOLWStrLiteralStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams a date literal through a boxed value rather than a plain sub-node type.
    /// </summary>
    internal class TBoldXMLOLWDateLiteralStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWDateLiteral";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWDateLiteral literal = (TBoldOLWDateLiteral) Obj;
            // The DateTime is boxed with TBoxedDateTime and its Factory and then handed to
            // WriteSubNodeBoxed.
            Node.WriteSubNodeBoxed("DateValue", Elrevia.Eco.Internal.BoldPortTemp.TBoxedDateTime.Box(Elrevia.Eco.Internal.BoldPortTemp.TBoxedDateTime.Factory, literal.DateValue));
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWDateLiteral literal = (TBoldOLWDateLiteral) Obj;
            // Reading reverses the write. MetaType tells ReadSubNodeBoxed which boxed type to
            // expect, and UnBox turns the result back into a DateTime.
            literal.DateValue = Elrevia.Eco.Internal.BoldPortTemp.TBoxedDateTime.UnBox(Elrevia.Eco.Internal.BoldPortTemp.TBoxedDateTime.Factory, Node.ReadSubNodeBoxed("DateValue", Elrevia.Eco.Internal.BoldPortTemp.TBoxedDateTime.MetaType(Elrevia.Eco.Internal.BoldPortTemp.TBoxedDateTime.Factory)));
        }

        /// <summary>
        /// DateTime.MinValue is a starting value that ReadObject replaces.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWDateLiteral(0, DateTime.MinValue);

        static TBoldXMLOLWDateLiteralStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams a time literal as a boxed TimeSpan, in the same way the date literal is streamed.
    /// </summary>
    internal class TBoldXMLOLWTimeLiteralStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWTimeLiteral";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWTimeLiteral literal = (TBoldOLWTimeLiteral) Obj;
            // The TimeSpan is boxed with TBoxedTimeSpan; ReadObject uses that same type's MetaType
            // and UnBox.
            Node.WriteSubNodeBoxed("TimeValue", Elrevia.Eco.Internal.BoldPortTemp.TBoxedTimeSpan.Box(Elrevia.Eco.Internal.BoldPortTemp.TBoxedTimeSpan.Factory, literal.TimeValue));
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWTimeLiteral literal = (TBoldOLWTimeLiteral) Obj;
            literal.TimeValue = Elrevia.Eco.Internal.BoldPortTemp.TBoxedTimeSpan.UnBox(Elrevia.Eco.Internal.BoldPortTemp.TBoxedTimeSpan.Factory, Node.ReadSubNodeBoxed("TimeValue", Elrevia.Eco.Internal.BoldPortTemp.TBoxedTimeSpan.MetaType(Elrevia.Eco.Internal.BoldPortTemp.TBoxedTimeSpan.Factory)));
        }

        /// <summary>
        /// TimeSpan.Zero is a starting value that ReadObject replaces.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWTimeLiteral(0, TimeSpan.Zero);

        static TBoldXMLOLWTimeLiteralStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams a float literal as a boxed value through TBoxedFloat.
    /// </summary>
    internal class TBoldXMLOLWFloatLiteralStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWFloatLiteral";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWFloatLiteral literal = (TBoldOLWFloatLiteral) Obj;
            // Box and UnBox use the same TBoxedFloat Factory on both sides, so the written and
            // read value types match.
            Node.WriteSubNodeBoxed("FloatValue", Elrevia.Eco.Internal.BoldPortTemp.TBoxedFloat.Box(Elrevia.Eco.Internal.BoldPortTemp.TBoxedFloat.Factory, literal.FFloatValue));
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWFloatLiteral literal = (TBoldOLWFloatLiteral) Obj;
            literal.FFloatValue = Elrevia.Eco.Internal.BoldPortTemp.TBoxedFloat.UnBox(Elrevia.Eco.Internal.BoldPortTemp.TBoxedFloat.Factory, Node.ReadSubNodeBoxed("FloatValue", Elrevia.Eco.Internal.BoldPortTemp.TBoxedFloat.MetaType(Elrevia.Eco.Internal.BoldPortTemp.TBoxedFloat.Factory)));
        }

        public override object CreateObject() => 
            new TBoldOLWFloatLiteral(0, 0);

        static TBoldXMLOLWFloatLiteralStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams an integer literal as a single IntValue sub-node.
    /// </summary>
    internal class TBoldXMLOLWIntLiteralStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWIntLiteral";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWIntLiteral literal = (TBoldOLWIntLiteral) Obj;
            Node.WriteSubNodeInteger("IntValue", literal.FIntValue);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWIntLiteral literal = (TBoldOLWIntLiteral) Obj;
            literal.FIntValue = Node.ReadSubNodeInteger("IntValue");
        }

        public override object CreateObject() => 
            new TBoldOLWIntLiteral(0, 0);

        static TBoldXMLOLWIntLiteralStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }

    /// <summary>
    /// Streams an enum literal as its name plus its integer value.
    /// </summary>
    internal class TBoldXMLOLWEnumLiteralStreamer : TBoldXMLOLWNodeStreamer
    {
        public override string get_StreamName() => 
            "OLWEnumLiteral";

        public override void WriteObject(object Obj, TBoldXMLNode Node)
        {
            base.WriteObject(Obj, Node);
            TBoldOLWEnumLiteral literal = (TBoldOLWEnumLiteral) Obj;
            Node.WriteSubNodeString("Name", literal.FName);
            Node.WriteSubNodeInteger("IntValue", literal.FIntValue);
        }

        public override void ReadObject(object Obj, TBoldXMLNode Node)
        {
            base.ReadObject(Obj, Node);
            TBoldOLWEnumLiteral literal = (TBoldOLWEnumLiteral) Obj;
            literal.FName = Node.ReadSubNodeString("Name");
            literal.FIntValue = Node.ReadSubNodeInteger("IntValue");
        }

        /// <summary>
        /// Only a name is passed to the constructor; IntValue is set solely by ReadObject from the
        /// stream.
        /// </summary>
        public override object CreateObject() => 
            new TBoldOLWEnumLiteral(0, "");

        static TBoldXMLOLWEnumLiteralStreamer()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldOclLightWeightNodes.Unit).TypeHandle);
        }
    }
}
