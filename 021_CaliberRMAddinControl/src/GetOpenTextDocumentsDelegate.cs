using System;
using System.Collections;

namespace CaliberRMAddin.Control
{
    /// <summary>
    /// Delegate for the GetOpenTextDocuments method
    /// </summary>
    public delegate ArrayList GetOpenTextDocumentsDelegate();
}
