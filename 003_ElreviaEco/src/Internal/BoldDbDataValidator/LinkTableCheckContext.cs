/*
 * Value-type record holding a link table name, a string collection named IdList and an object SQL
 * mapper.
 */
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldPMappersSQL;

namespace Elrevia.Eco.Internal.BoldDbDataValidator {
    [StructLayout(LayoutKind.Auto)]
    internal struct LinkTableCheckContext {
        public string LinkTable;
        public StringCollection IdList;
        public TBoldObjectSQLMapper ObjectSQLMapper;
    }
}
