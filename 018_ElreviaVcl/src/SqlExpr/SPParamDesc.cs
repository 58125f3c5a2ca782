/*
 * Gives SPParamDesc a shared class-reference object that stores its type handle and creates new
 * instances with the parameterless constructor through __n44d8890f883820620ec58307.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.SysUtils;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.SqlExpr
{
    public partial class SPParamDesc
    {
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaSPParamDesc : __na21253d601aa31a4612b438b
        {
            internal static MetaSPParamDesc Instance;

            public MetaSPParamDesc()
            {
                this.FInstanceTypeHandle = typeof(SPParamDesc).TypeHandle;
            }
            public virtual object __n44d8890f883820620ec58307()
            {
                return new SPParamDesc();
            }
            static MetaSPParamDesc()
            {
                // The singleton is created before the outer type's static constructor is forced,
                // so Instance is already set if that constructor reads it.
                MetaSPParamDesc.Instance = new MetaSPParamDesc();
                RuntimeHelpers.RunClassConstructor(typeof(SPParamDesc).TypeHandle);
            }
        }
    }
}
