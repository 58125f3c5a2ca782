/*
 * Holds two process-wide settings: a multilink consistency check switch and a limit that goes with
 * it. The static constructor gives them their starting values, true and 5000, and then forces
 * eighteen Unit classes to initialize. Because the values are set before that chain runs, any
 * initializer in it that reads these settings sees true and 5000 rather than false and 0.
 */
namespace Elrevia.Eco.Internal.BoldLinks
{
	using Elrevia.Eco.Internal.BoldSystem;
	using Elrevia.Eco.Internal.BoldEcoSpaceLists;
	using Elrevia.Eco.Internal.BoldDomainElement;
	using Elrevia.Eco.Internal.BoldId;
	using Elrevia.Eco.Internal.BoldElements;
	using Elrevia.Eco.Internal.BoldUtils;
	using Elrevia.Eco.Internal.BoldStreams;
	using Elrevia.Eco.Internal.BoldValueSpaceInterfaces;
	using Elrevia.Eco.Internal.BoldDefaultStreamNames;
	using Elrevia.Eco.Internal.BoldSorter;
	using Elrevia.Eco.Internal.BoldDefs;
	using Elrevia.Eco.Internal.BoldValueInterfaces;
	using Elrevia.Eco.Internal.BoldIndexableList;
	using Elrevia.Eco.Internal.BoldSystemRT;
	using Elrevia.Eco.Internal.BoldPortTemp;
	using Elrevia.Eco.Internal.BORepresentationConst;
	using Elrevia.Eco.Internal.BoldCommonConst;
	
	public class Unit
	{
		
		/// <summary>
		/// This field is public and mutable, so any code can turn it off or on at run time. It
		/// defaults to true.
		/// </summary>
		public static bool BoldPerformMultilinkConsistencyCheck;
		
		/// <summary>
		/// Paired with the switch above, it defaults to 5000. Nothing here validates it, so it
		/// accepts any int, including zero or negative values.
		/// </summary>
		public static int BoldPerformMultiLinkConsistenceCheckLimit;
		
		static Unit()
		{
			BoldPerformMultilinkConsistencyCheck = true;
			BoldPerformMultiLinkConsistenceCheckLimit = 5000;
			// RunClassConstructor runs each listed type initializer once. If a type has already
			// been initialized, or its initializer is running on this thread, the call returns
			// without running it again.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystem.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldEcoSpaceLists.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDomainElement.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldId.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldElements.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldStreams.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueSpaceInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultStreamNames.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSorter.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldValueInterfaces.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSystemRT.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BORepresentationConst.Unit).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldCommonConst.Unit).TypeHandle);
			Unit.clz();
		}
		
		/// <summary>
		/// Calling this from another class forces the static constructor above to have completed
		/// first. The body itself does nothing.
		/// </summary>
		public static void clz()
		{
		}
	}
}
