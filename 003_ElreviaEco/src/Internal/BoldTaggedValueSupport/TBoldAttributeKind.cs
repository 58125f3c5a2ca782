/*
 * Byte-sized enumerations for tagged-value settings; in TDelphiPropertyAccessKind pkNone is 0
 * though written after pkField, so values, not listing order, count.
 */
namespace Elrevia.Eco.Internal.BoldTaggedValueSupport
{
    using System;

    public enum TBoldAttributeKind : byte
    {
        bastBold = 0,
        bastDelphi = 1
    }

    public enum TBoldNationalCharConversion : byte
    {
        nccDefault = 0,
        nccFalse = 1,
        nccTrue = 2
    }

    public enum TDelphiPropertyAccessKind : byte
    {
        pkField = 1,
        pkNone = 0,
        pkPrivateMethod = 2,
        pkProtectedVirtualMethod = 3
    }
}

