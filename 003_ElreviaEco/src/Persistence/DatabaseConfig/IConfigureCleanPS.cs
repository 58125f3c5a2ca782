/*
 * Declares the decisions made when clearing a database: which tables to delete, whether to force
 * clearing, and whether to continue.
 */
using System.Collections.Specialized;

namespace Elrevia.Eco.Persistence.DatabaseConfig
{
    public interface IConfigureCleanPS
    {
        StringCollection DetermineTablesToDelete(StringCollection allTables,
            StringCollection knownTables, StringCollection SQLTables, bool ignoreUnknownTables);
        bool ForceCleanPS();
        bool ContinueClearPS(bool containsEcoTables);
    }
}
