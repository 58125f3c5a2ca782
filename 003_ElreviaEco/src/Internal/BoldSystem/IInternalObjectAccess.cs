/*
 * Lets a caller get the TBoldObjectLocator an implementer returns from GetInternalLocator.
 */
namespace Elrevia.Eco.Internal.BoldSystem
{
    using Elrevia.Delphi;
    using System;

    public interface IInternalObjectAccess
    {
        TBoldObjectLocator GetInternalLocator();
    }
}

