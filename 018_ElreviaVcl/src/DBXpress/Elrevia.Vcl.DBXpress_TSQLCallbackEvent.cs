/*
 * Declares the callback handler signature, which answers with a CBRType.
 */
namespace Elrevia.Vcl.DBXpress
{
    using System;

    /// <summary>
    /// CallType is int while CBType is uint, so comparisons need a cast; CBInfo is a raw pointer.
    /// </summary>
    public delegate CBRType TSQLCallbackEvent(int CallType, IntPtr CBInfo);
}
