/*
 * Holds the persistence mappers' message keys as string constants, each being the namespace, a
 * colon and the constant's own name.
 */
namespace Elrevia.Eco.Internal.BoldPMConsts
{
	/// <summary>The persistence mappers' resource keys; the runtime's lookup falls back to the key.</summary>
	public class Unit
	{
		/// <summary>
		/// Being const, each value is copied into its callers when they compile, so a changed value
		/// reaches a caller only once that caller is rebuilt.
		/// </summary>
		public const string sAskContinueCreateDB = "Elrevia.Eco.Internal.BoldPMConsts:sAskContinueCreateDB";
		public const string sAskCorrectMissingDBID = "Elrevia.Eco.Internal.BoldPMConsts:sAskCorrectMissingDBID";
		public const string sAskDeleteTable = "Elrevia.Eco.Internal.BoldPMConsts:sAskDeleteTable";
		public const string sCallToAbstractMethodOnCustomMapper = "Elrevia.Eco.Internal.BoldPMConsts:sCallToAbstractMethodOnCustomMapper";
		public const string sCannotFindSQLSymbol = "Elrevia.Eco.Internal.BoldPMConsts:sCannotFindSQLSymbol";
		public const string sCleaningPSAborted = "Elrevia.Eco.Internal.BoldPMConsts:sCleaningPSAborted";
		public const string sIllegalIndex = "Elrevia.Eco.Internal.BoldPMConsts:sIllegalIndex";
		public const string sLogAddingDBType = "Elrevia.Eco.Internal.BoldPMConsts:sLogAddingDBType";
		public const string sLogCannotPerformWithoutPHandle = "Elrevia.Eco.Internal.BoldPMConsts:sLogCannotPerformWithoutPHandle";
		/// <summary>
		/// The keys stand in ordinal order of name, uppercase before lowercase; so
		/// sLogDBHasClassNotInModel ("DB") comes before sLogDatabaseValidation ("Da").
		/// </summary>
		public const string sLogDBHasClassNotInModel = "Elrevia.Eco.Internal.BoldPMConsts:sLogDBHasClassNotInModel";
		public const string sLogDatabaseValidation = "Elrevia.Eco.Internal.BoldPMConsts:sLogDatabaseValidation";
		public const string sLogInconsistenciesFound = "Elrevia.Eco.Internal.BoldPMConsts:sLogInconsistenciesFound";
		public const string sLogModelHasClassWithNoDBID = "Elrevia.Eco.Internal.BoldPMConsts:sLogModelHasClassWithNoDBID";
		public const string sLogValidationFailed = "Elrevia.Eco.Internal.BoldPMConsts:sLogValidationFailed";
		public const string sNoDatabase = "Elrevia.Eco.Internal.BoldPMConsts:sNoDatabase";
		public const string sNoMappingFound = "Elrevia.Eco.Internal.BoldPMConsts:sNoMappingFound";
		public const string sNoPMapperDefinitionsInSQLDatabaseConfig = "Elrevia.Eco.Internal.BoldPMConsts:sNoPMapperDefinitionsInSQLDatabaseConfig";
		public const string sNoSingleColumnMappingFound = "Elrevia.Eco.Internal.BoldPMConsts:sNoSingleColumnMappingFound";
		public const string sNoTablesToSelectFrom = "Elrevia.Eco.Internal.BoldPMConsts:sNoTablesToSelectFrom";
		/// <summary>
		/// The text after the colon repeats the constant's name, so renaming a constant leaves its
		/// old key in place until the string is changed as well.
		/// </summary>
		public const string sSomeColumnsNotFoundInTable = "Elrevia.Eco.Internal.BoldPMConsts:sSomeColumnsNotFoundInTable";
	}
}
