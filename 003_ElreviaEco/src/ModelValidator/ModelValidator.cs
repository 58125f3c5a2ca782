/*
 * Declares structs for collecting names, expression names and database names, for tracking whether
 * a class has been reported, and for holding one name.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Eco.Internal.BoldMeta;
using Elrevia.Delphi;

namespace Elrevia.Eco.ModelValidator
{
    #region Classes
    internal struct NameListsContext
    {
        public TStringList Names;
        public TStringList ExpressionNames;
        public TStringList DatabaseNames;
    }

    internal struct ClassReportContext
    {
        public bool reported;
        public TMoldClass aClass;
    }

    internal struct NameContext
    {
        public string Name;
    }
    #endregion
}
