namespace Elrevia.Eco.Internal.BoldMetaElementList
{
    using Elrevia.Delphi;
    using System.Windows.Forms;
    using Elrevia.Eco.Internal.BoldElements;
    using Elrevia.Eco.Internal.BoldIndexableList;
    using Elrevia.Eco.Internal.BoldHashIndexes;
    using Elrevia.Eco.Internal.BoldUtils;
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        /// <summary>
        /// -1 marks a role persistence code that has not been determined yet. Any real code must
        /// therefore differ from -1.
        /// </summary>
        internal static   int UnknownRolePersistenceCode  =    -1    ;
        /// <summary>
        /// The same -1 sentinel applies to attributes. Both fields are mutable statics, so they are
        /// shared across the process.
        /// </summary>
        internal static   int UnknownAttributePersistenceCode  =    -1    ;
    }
}
