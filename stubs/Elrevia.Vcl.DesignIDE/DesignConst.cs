// Stand-in for the IDE's design API, unit DesignConst: the resource keys of the messages the editors raise.
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Design.DesignConst
{
    public class Unit
    {
        [TResourceKeyString] public const string SInvalidPropertyValue = "Elrevia.Vcl.Design.DesignConst:SInvalidPropertyValue";
    }
}
