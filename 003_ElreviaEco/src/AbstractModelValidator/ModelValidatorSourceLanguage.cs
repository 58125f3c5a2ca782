/*
 * Byte-sized enum of source languages, with mvslNone as zero.
 */
namespace Elrevia.Eco.AbstractModelValidator
{
    using System;

    public enum ModelValidatorSourceLanguage : byte
    {
        mvslCpp = 2,
        mvslCSharp = 3,
        mvslDelphi = 1,
        mvslNone = 0
    }
}

