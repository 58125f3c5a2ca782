/*
 * Delegate type for a parameterless callback that returns a DateTime.
 */
using System;

namespace Elrevia.Eco.Internal.BoldDefs {
    public delegate DateTime GetTimeEvent();
}
