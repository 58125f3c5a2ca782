/*
 * Declares the resource keys for persistence messages, each marked with TResourceKeyString. Every
 * value is the namespace, a colon and the constant's own name, so each key is unique and points
 * back to its constant. The static constructor only forces the static initialisation of
 * Elrevia.Delphi.System.Unit before calling the empty ciy.
 */
namespace Elrevia.Eco.Internal.PersistenceConst
{
    using Elrevia.Delphi.System;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        /// <summary>
        /// Being const, each key is copied into the compiled code of every assembly that references
        /// it. A changed value therefore reaches those assemblies only after they are rebuilt.
        /// </summary>
        [TResourceKeyString]
        public const string sPMTimeForTimestampNotSupported = "Elrevia.Eco.Internal.PersistenceConst:sPMTimeForTimestampNotSupported";

        [TResourceKeyString]
        public const string sActionNotAllowedOnActiveHandle = "Elrevia.Eco.Internal.PersistenceConst:sActionNotAllowedOnActiveHandle";

        [TResourceKeyString]
        public const string sFetchingObjects = "Elrevia.Eco.Internal.PersistenceConst:sFetchingObjects";

        [TResourceKeyString]
        public const string sRetrievingIDs = "Elrevia.Eco.Internal.PersistenceConst:sRetrievingIDs";

        [TResourceKeyString]
        public const string sUpdatingDB = "Elrevia.Eco.Internal.PersistenceConst:sUpdatingDB";

        [TResourceKeyString]
        public const string sOptimisticLockingFailed = "Elrevia.Eco.Internal.PersistenceConst:sOptimisticLockingFailed";

        [TResourceKeyString]
        public const string sImpossibleWithoutModel = "Elrevia.Eco.Internal.PersistenceConst:sImpossibleWithoutModel";

        [TResourceKeyString]
        public const string sGenerateDatabaseSchema = "Elrevia.Eco.Internal.PersistenceConst:sGenerateDatabaseSchema";

        [TResourceKeyString]
        public const string sSchemaGenerationAborted = "Elrevia.Eco.Internal.PersistenceConst:sSchemaGenerationAborted";

        [TResourceKeyString]
        public const string sTimeStringNotWellFormed = "Elrevia.Eco.Internal.PersistenceConst:sTimeStringNotWellFormed";

        [TResourceKeyString]
        public const string sCannotSetPropertyOnActiveHandle = "Elrevia.Eco.Internal.PersistenceConst:sCannotSetPropertyOnActiveHandle";

        [TResourceKeyString]
        public const string sSQLConfigMissing = "Elrevia.Eco.Internal.PersistenceConst:sSQLConfigMissing";

        [TResourceKeyString]
        public const string sSQLConfigEmpty = "Elrevia.Eco.Internal.PersistenceConst:sSQLConfigEmpty";

        [TResourceKeyString]
        public const string sCreateSchema = "Elrevia.Eco.Internal.PersistenceConst:sCreateSchema";

        [TResourceKeyString]
        public const string sUnknownParameterMode = "Elrevia.Eco.Internal.PersistenceConst:sUnknownParameterMode";

        [TResourceKeyString]
        public const string sSQLError = "Elrevia.Eco.Internal.PersistenceConst:sSQLError";

        [TResourceKeyString]
        public const string sNeverCallFirst = "Elrevia.Eco.Internal.PersistenceConst:sNeverCallFirst";

        [TResourceKeyString]
        public const string sCannotReuseParameters = "Elrevia.Eco.Internal.PersistenceConst:sCannotReuseParameters";

        [TResourceKeyString]
        public const string sNoConnectionStringSet = "Elrevia.Eco.Internal.PersistenceConst:sNoConnectionStringSet";

        [TResourceKeyString]
        public const string sNoConnectionSet = "Elrevia.Eco.Internal.PersistenceConst:sNoConnectionSet";

        [TResourceKeyString]
        public const string sCannotChangeWhileAdapterActive = "Elrevia.Eco.Internal.PersistenceConst:sCannotChangeWhileAdapterActive";

        [TResourceKeyString]
        public const string sGetPrimaryIndexNotImplemented = "Elrevia.Eco.Internal.PersistenceConst:sGetPrimaryIndexNotImplemented";

        /// <summary>
        /// A new key should follow the same namespace-colon-name pattern. Renaming a constant
        /// without changing its string leaves the old name in the key.
        /// </summary>
        [TResourceKeyString]
        public const string sXMLFileReadError = "Elrevia.Eco.Internal.PersistenceConst:sXMLFileReadError";

        /// <summary>
        /// The constants need no initialisation because they are compile-time values. The only work
        /// here is to run Elrevia.Delphi.System.Unit's type initialiser if it has not run yet.
        /// </summary>
        static Unit()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            ciy();
        }

        public static void ciy()
        {
        }
    }
}
