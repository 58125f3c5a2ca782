using System;

namespace Elrevia.Together.XMIExchange.util
{
    /// <summary>
    /// Thrown when the user cancels the import (see Renamer.renameOrReplace); it ends the import.
    /// </summary>
    public class CancelException : XMIException
    {
        public CancelException(string keyValue) : base(keyValue)
        {
        }
    }
}
