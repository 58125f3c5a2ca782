/*
 * Wraps one TMoldClass in a struct field named UMLClass.
 */
using Elrevia.Eco.Internal.BoldMeta;

namespace Elrevia.Eco.ModelValidatorOcl
{
    #region Classes
    internal struct UmlClassContext
    {
        public TMoldClass UMLClass;
    }
    #endregion
}
