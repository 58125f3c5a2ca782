/*
 * Bundles a metadata source, a name pattern and a collection for table names in one struct.
 */
using System.Collections.Specialized;
using Elrevia.Data.Schema;

namespace Elrevia.Eco.Persistence.Internal.RenverelInterfaces
{
    #region Classes
    internal struct TableListContext
    {
        public ISQLMetaData MetaData;
        public string Pattern;
        public StringCollection TableNameList;
    }
    #endregion
}
