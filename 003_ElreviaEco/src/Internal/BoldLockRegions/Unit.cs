/*
 * Resolves an object's list for one association end and can subscribe to it; the class also holds
 * region constants, a log handler field and two slots. NavigateObjectList forwards straight to
 * GetObjectList. GetObjectList first checks that the object's class IsA the end's owner, then
 * reads the matching property, returns its collection as an object list and registers any
 * subscriber on that property. The static constructor forces eighteen Unit classes to initialize
 * first.
 */
namespace Elrevia.Eco.Internal.BoldLockRegions
{
	using Elrevia.Eco.ObjectRepresentation;
	using Elrevia.Eco.UmlRt;
	using Elrevia.Eco.Subscription;
	using Elrevia.Eco.Internal.BoldBase;
	using Elrevia.Eco.Internal.BoldSystem;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldLogHandler;
	using Elrevia.Eco.Internal.BoldDomainElement;
	using Elrevia.Eco.Internal.BoldRegionDefinitions;
	using Elrevia.Vcl.SysUtils;
	using Elrevia.Eco.Internal.BoldUtils;
	using Elrevia.Eco.Internal.BoldIndex;
	using Elrevia.Eco.Internal.BoldValueInterfaces;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.Internal.BoldDefaultId;
	using Elrevia.Eco.Internal.BoldHashIndexes;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BORepresentationConst;
	using Elrevia.Eco.Internal.BoldElements;
	
	public class Unit
	{
		
		/// <summary>
		/// These three byte codes are distinct: 0, 1 and 2. Because they are constants, their
		/// values are copied into calling code, so callers must be rebuilt if a value changes here.
		/// </summary>
		public const byte breNone = 0;
		
		public const byte breParentsChanged = 1;
		
		public const byte breSubregionsChanged = 2;
		
		/// <summary>
		/// Starts null, and any code can assign a handler, so code that reads it must allow for it
		/// being unset.
		/// </summary>
		public static Elrevia.Eco.Internal.BoldLogHandler.TBoldLogHandler BoldRegionExpansionDebugLogHandler = null;
		
		/// <summary>
		/// Field initializers run before the static constructor body, so both slots are already -1
		/// when the dependency initializers below are forced.
		/// </summary>
		internal static int FirstIndexSlot = -1;
		
		internal static int SecondIndexSlot = -1;
		
		static Unit()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDomainElement.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldRegionDefinitions.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLogHandler.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndex.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultId.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldHashIndexes.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			Unit.cme();
		}
		
		/// <summary>
		/// Returns null when the object's class fails the IsA test against the end's owner, so
		/// callers must handle a null list. The subscriber is attached only on the success path.
		/// </summary>
		internal static Elrevia.Eco.ObjectRepresentation.IObjectList GetObjectList(Elrevia.Eco.ObjectRepresentation.IObject obj, Elrevia.Eco.UmlRt.IAssociationEnd associationEnd, Elrevia.Eco.Subscription.ISubscriber subscriber)
		{
			Elrevia.Eco.ObjectRepresentation.IObjectList result;
			
			// Both casts are direct. An obj that does not implement IObjectContainer, or an end
			// that is not an IFeature, raises InvalidCastException instead of yielding null.
			if (((Elrevia.Eco.UmlRt.IEcoClassifier)(((Elrevia.Eco.ObjectRepresentation.IObjectContainer)(obj)).UmlClass.EcoClass)).IsA(((Elrevia.Eco.UmlRt.IFeature)(associationEnd)).Owner))
			{
				Elrevia.Eco.ObjectRepresentation.IProperty property = ((Elrevia.Eco.ObjectRepresentation.IFeatured)(obj)).Properties[((Elrevia.Eco.UmlRt.IStructuralFeature)(associationEnd))];
				// Because this uses as, a collection that is not an IObjectList gives null here,
				// yet the subscription below still happens.
				result = ((Elrevia.Eco.ObjectRepresentation.IElement)(property)).GetAsCollection() as Elrevia.Eco.ObjectRepresentation.IObjectList;
				// With a null subscriber, the property is only read and nothing is registered on
				// it.
				if (((Elrevia.Eco.Subscription.ISubscriber)(subscriber)) != null)
					((Elrevia.Eco.ObjectRepresentation.IElement)(property)).SubscribeToValue(subscriber);
			}
			else
				result = null;
			return result;
		}
		
		internal static Elrevia.Eco.ObjectRepresentation.IObjectList NavigateObjectList(Elrevia.Eco.ObjectRepresentation.IObject obj, Elrevia.Eco.UmlRt.IAssociationEnd associationEnd, Elrevia.Eco.Subscription.ISubscriber subscriber)
		{
			// Adds nothing of its own: both methods give the same result for the same arguments.
			return Elrevia.Eco.Internal.BoldLockRegions.Unit.GetObjectList(obj, associationEnd, subscriber);
		}
		
		public static void cme()
		{
		}
	}
}
