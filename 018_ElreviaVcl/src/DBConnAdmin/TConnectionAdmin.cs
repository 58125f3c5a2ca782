/*
 * Supplies a class-reference object for TConnectionAdmin. One shared MetaTConnectionAdmin records
 * the target type handle and builds new instances through __n44d8890f883820620ec58307, which calls
 * the parameterless constructor.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.Controls;
using Elrevia.Vcl.DBXpress;
using Elrevia.Vcl.Dialogs;
using Elrevia.Vcl.Graphics;
using Elrevia.Vcl.SysUtils;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;


namespace Elrevia.Vcl.DBConnAdmin
{
    public partial class TConnectionAdmin : IConnectionAdmin, IDisposable
    {
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class MetaTConnectionAdmin : __na21253d601aa31a4612b438b
        {
            internal static MetaTConnectionAdmin Instance;

            public MetaTConnectionAdmin()
            {
                this.FInstanceTypeHandle = typeof(TConnectionAdmin).TypeHandle;
            }
            public virtual object __n44d8890f883820620ec58307()
            {
                return new TConnectionAdmin();
            }
            static MetaTConnectionAdmin()
            {
                MetaTConnectionAdmin.Instance = new MetaTConnectionAdmin();
                // Runs TConnectionAdmin's static constructor after Instance has been assigned, so
                // the outer type's static setup is complete once this reference exists.
                RuntimeHelpers.RunClassConstructor(typeof(TConnectionAdmin).TypeHandle);
            }
        }
    }
}
