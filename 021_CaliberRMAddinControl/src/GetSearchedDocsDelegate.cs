using System;
using System.Collections;

namespace CaliberRMAddin.Control
{
    /// <summary>
    /// Delegate for GetSearchedDocs
    /// </summary>
    public delegate ArrayList GetSearchedDocsDelegate();
}
