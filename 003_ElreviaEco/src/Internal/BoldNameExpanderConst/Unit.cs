/*
 * Holds the resource keys of the name validation messages; each value is this namespace and the
 * constant's own name joined by ':'. The static constructor first makes sure the class constructor
 * of Elrevia.Delphi.System.Unit has run, then calls Initialization, whose body is empty.
 */
namespace Elrevia.Eco.Internal.BoldNameExpanderConst
{
    using Elrevia.Delphi;
    using Elrevia.Delphi.System;
    using System;
    using System.Runtime.CompilerServices;

    public class Unit
    {
        [TResourceKeyString]
        public const string sValidationErrorInvalidChars = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorInvalidChars";
        [TResourceKeyString]
        public const string sValidationErrorNameTooLong = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorNameTooLong";
        [TResourceKeyString]
        public const string sValidationErrorNameEmpty = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorNameEmpty";
        [TResourceKeyString]
        public const string sValidationErrorDelphiIllegalFirstChar = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorDelphiIllegalFirstChar";
        [TResourceKeyString]
        public const string sValidationErrorExpressionIllegalFirstChar = "Elrevia.Eco.Internal.BoldNameExpanderConst:sValidationErrorExpressionIllegalFirstChar";

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            // Initialization is public and empty, so calling it again, directly or through here,
            // changes nothing.
            Initialization();
        }

        public static void Initialization()
        {
        }
    }
}

