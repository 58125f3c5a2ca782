using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldOclClasses;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    #region TBOS_IncludesAll
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_IncludesAll : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abj : yx
        {
            /// <summary>
            /// The class reference for TBOS_IncludesAll that the evaluator uses to create this
            /// symbol. Every class in this file follows the same pattern, so a change here should
            /// be made in all of them.
            /// </summary>
            public abj(): base()
            {
                // Ties this reference to the concrete symbol type. A handle copied from a
                // neighbouring region would make this reference describe the wrong operation.
                this.FInstanceTypeHandle = typeof(TBOS_IncludesAll).TypeHandle;
                // Gives the parent class reference. cbe must already hold its instance when this
                // runs, or the link would be null.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            /// <summary>
            /// Runs once per type, before the first use of abj.
            /// </summary>
            static abj()
            {
				// Stores the instance before the symbol's own type initializer is forced. Code
				// started by that initializer then sees cdq already set.
				cdq = new abj();
                // Forces the type initializer of TBOS_IncludesAll to run. The runtime runs it at
                // most once, so a repeat call does nothing.
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_IncludesAll).TypeHandle);
            }

            /// <summary>
            /// Factory override. Each call returns a new symbol bound to the given Help, and
            /// nothing is cached between calls.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_IncludesAll(Help);
            }
        }
        #endregion
    }

    #region TBOS_isEmpty
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_isEmpty : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abk : yx
        {
            /// <summary>
            /// Class reference for TBOS_isEmpty, built the same way as the one for
            /// TBOS_IncludesAll.
            /// </summary>
            public abk(): base()
            {
                // The handle must name TBOS_isEmpty, because the factory below builds that type.
                this.FInstanceTypeHandle = typeof(TBOS_isEmpty).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abk()
            {
				// Must be assigned before the forced initializer below, for the same ordering
				// reason as in abj.
				cdr = new abk();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_isEmpty).TypeHandle);
            }

            /// <summary>
            /// Returns a fresh TBOS_isEmpty for each call, passing Help through unchanged.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_isEmpty(Help);
            }
        }
        #endregion
    }

    #region TBOS_isNull
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_isNull : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abl : yx
        {
            /// <summary>
            /// Class reference for TBOS_isNull.
            /// </summary>
            public abl(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_isNull).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abl()
            {
				// The instance is stored first, so the symbol's type initializer never sees cds
				// unset.
				cds = new abl();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_isNull).TypeHandle);
            }

            /// <summary>
            /// Creates a new TBOS_isNull for every request.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_isNull(Help);
            }
        }
        #endregion
    }

    #region TBOS_NotEmpty
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_NotEmpty : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abm : yx
        {
            /// <summary>
            /// Class reference for TBOS_NotEmpty.
            /// </summary>
            public abm(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_NotEmpty).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abm()
            {
				// Assigned before the class constructor of TBOS_NotEmpty is forced.
				cdt = new abm();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_NotEmpty).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_NotEmpty(Help);
            }
        }
        #endregion
    }

    #region TBOS_Sum
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_Sum : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abn : yx
        {
            /// <summary>
            /// Class reference for TBOS_Sum. Its parent is the shared base reference, not another
            /// operation.
            /// </summary>
            public abn(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Sum).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abn()
            {
				// Assigned before the class constructor of TBOS_Sum is forced.
				cdu = new abn();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Sum).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_Sum(Help);
            }
        }
        #endregion
    }

    #region TBOS_Maxvalue
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_Maxvalue : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abo : yx
        {
            /// <summary>
            /// Class reference for TBOS_Maxvalue. The handle and the factory must name the same
            /// type.
            /// </summary>
            public abo(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Maxvalue).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abo()
            {
				cdv = new abo();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Maxvalue).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_Maxvalue(Help);
            }
        }
        #endregion
    }

    #region TBOS_MinValue
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_MinValue : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abp : yx
        {
            /// <summary>
            /// Class reference for TBOS_MinValue. The handle and the factory must name the same
            /// type.
            /// </summary>
            public abp(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_MinValue).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abp()
            {
				cdw = new abp();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_MinValue).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_MinValue(Help);
            }
        }
        #endregion
    }

    #region TBOS_Average
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_Average : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abq : yx
        {
            /// <summary>
            /// Class reference for TBOS_Average.
            /// </summary>
            public abq(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Average).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abq()
            {
				cdx = new abq();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Average).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_Average(Help);
            }
        }
        #endregion
    }

    #region TBOS_Exists
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code methods and mathematical form for this symbol.
    /// </summary>
    internal partial class TBOS_Exists : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abr : yx
        {
            /// <summary>
            /// Class reference for TBOS_Exists.
            /// </summary>
            public abr(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Exists).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abr()
            {
				cdy = new abr();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Exists).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_Exists(Help);
            }
        }
        #endregion
    }

    #region TBOS_ForAll
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_ForAll : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abs : yx
        {
            /// <summary>
            /// Class reference for TBOS_ForAll.
            /// </summary>
            public abs(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_ForAll).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abs()
            {
				cdz = new abs();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_ForAll).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_ForAll(Help);
            }
        }
        #endregion
    }

    #region TBOS_union
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_union : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abt : yx
        {
            /// <summary>
            /// Class reference for TBOS_union.
            /// </summary>
            public abt(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_union).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abt()
            {
				// cea gets its value here, once for the lifetime of the type.
				cea = new abt();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_union).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_union(Help);
            }
        }
        #endregion
    }

    #region TBOS_Intersection
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_Intersection : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abu : yx
        {
            /// <summary>
            /// Class reference for TBOS_Intersection.
            /// </summary>
            public abu(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Intersection).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abu()
            {
				ceb = new abu();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Intersection).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_Intersection(Help);
            }
        }
        #endregion
    }

    #region TBOS_difference
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_difference : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abv : yx
        {
            /// <summary>
            /// Class reference for TBOS_difference.
            /// </summary>
            public abv(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_difference).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abv()
            {
				cec = new abv();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_difference).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_difference(Help);
            }
        }
        #endregion
    }

    #region TBOS_Including
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_Including : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abw : yx
        {
            /// <summary>
            /// Class reference for TBOS_Including.
            /// </summary>
            public abw(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Including).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abw()
            {
				ced = new abw();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Including).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_Including(Help);
            }
        }
        #endregion
    }
    #region TBOS_excluding
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_excluding : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abx : yx
        {
            /// <summary>
            /// Class reference for TBOS_excluding.
            /// </summary>
            public abx(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_excluding).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abx()
            {
				cee = new abx();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_excluding).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_excluding(Help);
            }
        }
        #endregion
    }

    #region TBOS_SymmetricDifference
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_SymmetricDifference : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class aby : yx
        {
            /// <summary>
            /// Class reference for TBOS_SymmetricDifference.
            /// </summary>
            public aby(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_SymmetricDifference).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static aby()
            {
				cef = new aby();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_SymmetricDifference).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_SymmetricDifference(Help);
            }
        }
        #endregion
    }

    #region TBOS_Select
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_Select : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class abz : yx
        {
            /// <summary>
            /// Class reference for TBOS_Select.
            /// </summary>
            public abz(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Select).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static abz()
            {
				ceg = new abz();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Select).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_Select(Help);
            }
        }
        #endregion
    }

    #region TBOS_reject
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_reject : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class aca : yx
        {
            /// <summary>
            /// Class reference for TBOS_reject.
            /// </summary>
            public aca(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_reject).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static aca()
            {
				ceh = new aca();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_reject).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_reject(Help);
            }
        }
        #endregion
    }

    #region TBOS_collect
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code methods and mathematical form for this symbol.
    /// </summary>
    internal partial class TBOS_collect : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acb : yx
        {
            /// <summary>
            /// Class reference for TBOS_collect.
            /// </summary>
            public acb(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_collect).TypeHandle;
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static acb()
            {
				cei = new acb();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_collect).TypeHandle);
            }

            /// <summary>
            /// Like every factory here, the result is typed as object, so callers cast it to the
            /// symbol type they expect.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_collect(Help);
            }
        }
        #endregion
    }
}
