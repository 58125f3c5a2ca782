using System.Collections;

namespace CaliberRMAddin.Control
{
    /// <summary>
    /// Method that will find any synch keys in
    /// a solution.
    /// </summary>
    public delegate ArrayList FindSynchKeysInSolutionDelegate();
}
