using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.IBXMLHeader
{
    /// <summary>
    /// The IBXMLHeader unit: the XML output library's fetch (ibxml.dll). No library serves it here:
    /// the client library loader finds none (IsStarted stays false) and a call raises
    /// DllNotFoundException.
    /// </summary>
    public class Unit
    {
        [DllImport("ibxml.dll", EntryPoint = "isc_dsql_xml_buffer_fetch")]
        internal static extern int _isc_dsql_xml_buffer_fetch(IntPtr status, IntPtr stmt_handle, IntPtr buffer, int buffer_size, int da_version, IntPtr xsqlda, ref Tib_xmlda xmlda);

        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
        }
    }
}
