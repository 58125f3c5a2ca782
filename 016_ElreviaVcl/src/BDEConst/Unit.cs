/*
 * Defines string constants that serve as resource keys, each tagged with
 * TResourceKeyStringAttribute, and a static constructor that sets up load order for the class. The
 * constructor first forces Elrevia.Delphi.System.Unit's class constructor to run, then calls
 * Initialize, whose body is empty. Reading one of these constants never triggers that constructor,
 * because C# compiles a const's value straight into the calling code. Only a call to Initialize,
 * or another access that needs the type initialized, runs the constructor.
 */
using System.Runtime.CompilerServices;
using Elrevia.Delphi.System;
using Elrevia.Delphi;

namespace Elrevia.Vcl.BDEConst
{
	/// <summary>
	/// Holds resource keys, not message text. Each value is "Elrevia.Vcl.BDEConst:" followed by
	/// the constant's own name, and the attribute marks the field so the localized string is looked
	/// up by that key. A new entry must keep the same pattern and needs a matching resource, or the
	/// lookup will not find its text.
	/// </summary>
	public class Unit
	{
		/// <summary>
		/// Worked example: this value is the prefix "Elrevia.Vcl.BDEConst:" followed by
		/// "SAutoSessionExclusive". Renaming the field without editing the string would break the
		/// name-equals-suffix rule that every entry below keeps.
		/// </summary>
		[TResourceKeyStringAttribute]
		public const string SAutoSessionExclusive = "Elrevia.Vcl.BDEConst:SAutoSessionExclusive";

		[TResourceKeyStringAttribute]
		public const string SAutoSessionExists = "Elrevia.Vcl.BDEConst:SAutoSessionExists";

		[TResourceKeyStringAttribute]
		public const string SAutoSessionActive = "Elrevia.Vcl.BDEConst:SAutoSessionActive";

		[TResourceKeyStringAttribute]
		public const string SDuplicateDatabaseName = "Elrevia.Vcl.BDEConst:SDuplicateDatabaseName";

		[TResourceKeyStringAttribute]
		public const string SDuplicateSessionName = "Elrevia.Vcl.BDEConst:SDuplicateSessionName";

		[TResourceKeyStringAttribute]
		public const string SInvalidSessionName = "Elrevia.Vcl.BDEConst:SInvalidSessionName";

		[TResourceKeyStringAttribute]
		public const string SDatabaseNameMissing = "Elrevia.Vcl.BDEConst:SDatabaseNameMissing";

		[TResourceKeyStringAttribute]
		public const string SSessionNameMissing = "Elrevia.Vcl.BDEConst:SSessionNameMissing";

		[TResourceKeyStringAttribute]
		public const string SDatabaseOpen = "Elrevia.Vcl.BDEConst:SDatabaseOpen";

		[TResourceKeyStringAttribute]
		public const string SDatabaseClosed = "Elrevia.Vcl.BDEConst:SDatabaseClosed";

		[TResourceKeyStringAttribute]
		public const string SDatabaseHandleSet = "Elrevia.Vcl.BDEConst:SDatabaseHandleSet";

		[TResourceKeyStringAttribute]
		public const string SSessionActive = "Elrevia.Vcl.BDEConst:SSessionActive";

		[TResourceKeyStringAttribute]
		public const string SHandleError = "Elrevia.Vcl.BDEConst:SHandleError";

		[TResourceKeyStringAttribute]
		public const string SInvalidFloatField = "Elrevia.Vcl.BDEConst:SInvalidFloatField";

		[TResourceKeyStringAttribute]
		public const string SInvalidIntegerField = "Elrevia.Vcl.BDEConst:SInvalidIntegerField";

		/// <summary>
		/// Because these are const fields, callers in other assemblies hold their own copy of each
		/// string. A changed value only reaches them once they are rebuilt.
		/// </summary>
		[TResourceKeyStringAttribute]
		public const string STableMismatch = "Elrevia.Vcl.BDEConst:STableMismatch";

		[TResourceKeyStringAttribute]
		public const string SFieldAssignError = "Elrevia.Vcl.BDEConst:SFieldAssignError";

		[TResourceKeyStringAttribute]
		public const string SNoReferenceTableName = "Elrevia.Vcl.BDEConst:SNoReferenceTableName";

		[TResourceKeyStringAttribute]
		public const string SCompositeIndexError = "Elrevia.Vcl.BDEConst:SCompositeIndexError";

		[TResourceKeyStringAttribute]
		public const string SInvalidBatchMove = "Elrevia.Vcl.BDEConst:SInvalidBatchMove";

		[TResourceKeyStringAttribute]
		public const string SEmptySQLStatement = "Elrevia.Vcl.BDEConst:SEmptySQLStatement";

		[TResourceKeyStringAttribute]
		public const string SNoParameterValue = "Elrevia.Vcl.BDEConst:SNoParameterValue";

		[TResourceKeyStringAttribute]
		public const string SNoParameterType = "Elrevia.Vcl.BDEConst:SNoParameterType";

		[TResourceKeyStringAttribute]
		public const string SLoginError = "Elrevia.Vcl.BDEConst:SLoginError";

		[TResourceKeyStringAttribute]
		public const string SInitError = "Elrevia.Vcl.BDEConst:SInitError";

		[TResourceKeyStringAttribute]
		public const string SDatabaseEditor = "Elrevia.Vcl.BDEConst:SDatabaseEditor";

		[TResourceKeyStringAttribute]
		public const string SExplore = "Elrevia.Vcl.BDEConst:SExplore";

		[TResourceKeyStringAttribute]
		public const string SLinkDetail = "Elrevia.Vcl.BDEConst:SLinkDetail";

		[TResourceKeyStringAttribute]
		public const string SLinkMasterSource = "Elrevia.Vcl.BDEConst:SLinkMasterSource";

		[TResourceKeyStringAttribute]
		public const string SLinkMaster = "Elrevia.Vcl.BDEConst:SLinkMaster";

		[TResourceKeyStringAttribute]
		public const string SGQEVerb = "Elrevia.Vcl.BDEConst:SGQEVerb";

		[TResourceKeyStringAttribute]
		public const string SBindVerb = "Elrevia.Vcl.BDEConst:SBindVerb";

		/// <summary>
		/// The name stays as written. Its value is still the prefix plus the exact field name, with
		/// no change of case or spelling.
		/// </summary>
		[TResourceKeyStringAttribute]
		public const string SIDAPILangID = "Elrevia.Vcl.BDEConst:SIDAPILangID";

		[TResourceKeyStringAttribute]
		public const string SDisconnectDatabase = "Elrevia.Vcl.BDEConst:SDisconnectDatabase";

		[TResourceKeyStringAttribute]
		public const string SBDEError = "Elrevia.Vcl.BDEConst:SBDEError";

		[TResourceKeyStringAttribute]
		public const string SLookupSourceError = "Elrevia.Vcl.BDEConst:SLookupSourceError";

		[TResourceKeyStringAttribute]
		public const string SLookupTableError = "Elrevia.Vcl.BDEConst:SLookupTableError";

		[TResourceKeyStringAttribute]
		public const string SLookupIndexError = "Elrevia.Vcl.BDEConst:SLookupIndexError";

		[TResourceKeyStringAttribute]
		public const string SParameterTypes = "Elrevia.Vcl.BDEConst:SParameterTypes";

		[TResourceKeyStringAttribute]
		public const string SInvalidParamFieldType = "Elrevia.Vcl.BDEConst:SInvalidParamFieldType";

		[TResourceKeyStringAttribute]
		public const string STruncationError = "Elrevia.Vcl.BDEConst:STruncationError";

		/// <summary>
		/// Plural names such as this one and SParameterTypes still hold a single key string, shaped
		/// like every other entry.
		/// </summary>
		[TResourceKeyStringAttribute]
		public const string SDataTypes = "Elrevia.Vcl.BDEConst:SDataTypes";

		[TResourceKeyStringAttribute]
		public const string SResultName = "Elrevia.Vcl.BDEConst:SResultName";

		[TResourceKeyStringAttribute]
		public const string SDBCaption = "Elrevia.Vcl.BDEConst:SDBCaption";

		[TResourceKeyStringAttribute]
		public const string SParamEditor = "Elrevia.Vcl.BDEConst:SParamEditor";

		[TResourceKeyStringAttribute]
		public const string SIndexFilesEditor = "Elrevia.Vcl.BDEConst:SIndexFilesEditor";

		[TResourceKeyStringAttribute]
		public const string SNoIndexFiles = "Elrevia.Vcl.BDEConst:SNoIndexFiles";

		[TResourceKeyStringAttribute]
		public const string SIndexDoesNotExist = "Elrevia.Vcl.BDEConst:SIndexDoesNotExist";

		[TResourceKeyStringAttribute]
		public const string SNoTableName = "Elrevia.Vcl.BDEConst:SNoTableName";

		[TResourceKeyStringAttribute]
		public const string SNoDataSetField = "Elrevia.Vcl.BDEConst:SNoDataSetField";

		[TResourceKeyStringAttribute]
		public const string SBatchExecute = "Elrevia.Vcl.BDEConst:SBatchExecute";

		[TResourceKeyStringAttribute]
		public const string SNoCachedUpdates = "Elrevia.Vcl.BDEConst:SNoCachedUpdates";

		[TResourceKeyStringAttribute]
		public const string SInvalidAliasName = "Elrevia.Vcl.BDEConst:SInvalidAliasName";

		[TResourceKeyStringAttribute]
		public const string SNoFieldAccess = "Elrevia.Vcl.BDEConst:SNoFieldAccess";

		[TResourceKeyStringAttribute]
		public const string SUpdateSQLEditor = "Elrevia.Vcl.BDEConst:SUpdateSQLEditor";

		[TResourceKeyStringAttribute]
		public const string SNoDataSet = "Elrevia.Vcl.BDEConst:SNoDataSet";

		[TResourceKeyStringAttribute]
		public const string SUntitled = "Elrevia.Vcl.BDEConst:SUntitled";

		[TResourceKeyStringAttribute]
		public const string SUpdateWrongDB = "Elrevia.Vcl.BDEConst:SUpdateWrongDB";

		[TResourceKeyStringAttribute]
		public const string SUpdateFailed = "Elrevia.Vcl.BDEConst:SUpdateFailed";

		[TResourceKeyStringAttribute]
		public const string SSQLGenSelect = "Elrevia.Vcl.BDEConst:SSQLGenSelect";

		[TResourceKeyStringAttribute]
		public const string SSQLNotGenerated = "Elrevia.Vcl.BDEConst:SSQLNotGenerated";

		[TResourceKeyStringAttribute]
		public const string SSQLDataSetOpen = "Elrevia.Vcl.BDEConst:SSQLDataSetOpen";

		[TResourceKeyStringAttribute]
		public const string SLocalTransDirty = "Elrevia.Vcl.BDEConst:SLocalTransDirty";

		[TResourceKeyStringAttribute]
		public const string SMissingDataSet = "Elrevia.Vcl.BDEConst:SMissingDataSet";

		[TResourceKeyStringAttribute]
		public const string SNoProvider = "Elrevia.Vcl.BDEConst:SNoProvider";

		[TResourceKeyStringAttribute]
		public const string SNotAQuery = "Elrevia.Vcl.BDEConst:SNotAQuery";

		/// <summary>
		/// The last key in the class. The order of these constants has no effect on any code here.
		/// </summary>
		[TResourceKeyStringAttribute]
		public const string SInvalidStreamOffset = "Elrevia.Vcl.BDEConst:SInvalidStreamOffset";

		/// <summary>
		/// Runs at most once per application domain, the first time the type needs initialization.
		/// It does not run when only a const is read.
		/// </summary>
		static Unit()
		{
			// Forces the base runtime unit's class constructor to run before this unit's own
			// setup. Any state that unit prepares is therefore in place before Initialize runs. If
			// the type has already been initialized, RunClassConstructor does nothing more.
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
			// Called only after the dependency above, so any setup added to Initialize can rely on
			// the base unit being ready.
			Initialize();
		}

		/// <summary>
		/// Public and empty. Calling it is a way to force this class's static constructor to run,
		/// since a const read cannot do that. Code added here runs once from the static constructor
		/// and again on each direct call, so it must tolerate repeated calls.
		/// </summary>
		public static void Initialize()
		{
		}
	}
}
