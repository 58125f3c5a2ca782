/*
 * Holds runtime-model helpers: two cached index fields that start at -1, and a conversion that
 * turns a boxed integer element into a boxed float. The type initializer sets the indexes, runs
 * its dependencies' static constructors with BoldSystem last, and ends with cmt, which has no
 * body. BoldSystem's own initializer also requests this type's initializer, so the two are
 * initialized as a pair.
 */
using Elrevia.Delphi.System;
using Elrevia.Delphi;

namespace Elrevia.Eco.Internal.BoldSystemRT
{
    public class Unit
    {
        /// <summary>
        /// Both fields start at -1 and are assigned before any dependency initializes, so a
        /// dependency reaching back into this type sees -1 rather than 0.
        /// </summary>
        internal static int cachedIndex;
        internal static int secondCachedIndex;

        static Unit()
        {
            cachedIndex = -1;
            secondCachedIndex = -1;
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMetaElementList.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMeta.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUMLTypes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldTaggedValueSupport.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultStreamNames.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.RTModelConst.Unit).TypeHandle);
            // BoldSystem's initializer in turn requests this type's. If that request comes while
            // this constructor is still running on the same thread, the CLR returns at once, and
            // BoldSystem sees only what has been set so far, here the two -1 indexes.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
            cmt();
        }

        internal static object IntegerElementToFloat(Elrevia.Eco.UmlRt.IClassifier classifier, Elrevia.Eco.ObjectRepresentation.IElement element)
        {
            // The element's object is unboxed through TBoxedInteger.UnBox with cm.bez as it
            // stands, and the result is held as a double; for example, 7 becomes 7.0.
            double value = Elrevia.Eco.Internal.BoldPortTemp.TBoxedInteger.UnBox(Elrevia.Eco.Internal.BoldPortTemp.TBoxedInteger.cm.bez, (object)element.AsObject);
            // The double is boxed again through TBoxedFloat.Box with ct.bfg as it stands, so
            // callers receive an object rather than a double.
            return Elrevia.Eco.Internal.BoldPortTemp.TBoxedFloat.Box(Elrevia.Eco.Internal.BoldPortTemp.TBoxedFloat.ct.bfg, value);
        }

        /// <summary>
        /// Widens a number element to the type it converts to: an integer to a decimal, a decimal to a float.
        /// </summary>
        internal static object NumberElementTo(Elrevia.Eco.UmlRt.IClassifier classifier, Elrevia.Eco.ObjectRepresentation.IElement element) =>
            System.Convert.ChangeType(element.AsObject, ((TBoldAttributeTypeInfo)classifier).BoxedContentType);

        /// <summary>
        /// Called last by the static constructor and has no body; code added here runs after every
        /// dependency listed above has been initialized or started.
        /// </summary>
        public static void cmt()
        {
        }
    }
}
