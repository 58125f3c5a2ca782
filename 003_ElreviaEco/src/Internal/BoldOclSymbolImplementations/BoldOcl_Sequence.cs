/*
 * Gives each of the fifteen symbol classes here a nested descriptor class that records the
 * symbol's runtime type handle and a link to its parent descriptor, and that builds a new symbol
 * object from a TBoldOclSymbolHelp. Each descriptor's static constructor stores one instance of
 * itself in a static field. It then forces the outer symbol class's static constructor to run.
 * Parent links follow the C# inheritance. TBOS_AsSequence, TBOS_AsBag and TBOS_AsSet link to the
 * TBOS__ListCopier descriptor. TBOS_orderby and TBOS_orderDescending link to the TBOS_GenericOrder
 * descriptor. The other ten link to TBoldOclSymbol.yx.cbe.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Eco.Internal.BoldOclClasses;

namespace Elrevia.Eco.Internal.BoldOclSymbolImplementations
{
    #region TBOS_AsSequence
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_AsSequence : TBOS__ListCopier
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acc : acd
        {
            /// <summary>
            /// The base call runs the acd constructor first, which sets both fields to the
            /// TBOS__ListCopier values. This body then overwrites them, so the values left are the
            /// ones assigned here.
            /// </summary>
            public acc(): base()
            {
                // The handle stored is that of the outer symbol class, not of this descriptor
                // class.
                this.FInstanceTypeHandle = typeof(TBOS_AsSequence).TypeHandle;
                // Uses the instance held in TBOS__ListCopier.acd.cek as the parent, matching
                // TBOS_AsSequence deriving from TBOS__ListCopier. If that field were still null
                // when read, the parent link would be null as well.
                this.FClassParent = TBOS__ListCopier.acd.cek;
            }

            /// <summary>
            /// Runs at most once, before acc is first used. After it, cej holds the single instance
            /// built here.
            /// </summary>
            static acc()
            {
				// Creating the instance runs the constructor above, so cej receives a descriptor
				// whose handle and parent are already set.
				cej = new acc();
                // Comes after cej is assigned, so anything read from that field during
                // TBOS_AsSequence's static initialization is already in place. If that static
                // constructor has already run, this call does not run it again.
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_AsSequence).TypeHandle);
            }

            /// <summary>
            /// Each call returns a new TBOS_AsSequence built from the given Help. No instance is
            /// cached, so two calls with the same Help give two distinct objects.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS_AsSequence(Help);
            }
        }
        #endregion
    }
    #region TBOS__ListCopier
    /// <summary>
    /// Symbolimplementation which is empty because everything is implemented in the inline code methods for this symbol.
    /// </summary>
    internal partial class TBOS__ListCopier : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acd : yx
        {
            /// <summary>
            /// acd follows the same pattern one level up, resetting the fields after the yx
            /// constructor has run.
            /// </summary>
            public acd(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS__ListCopier).TypeHandle;
                // With this link, the chain for TBOS_AsSequence runs from acc to acd to the
                // instance in TBoldOclSymbol.yx.cbe.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static acd()
            {
				// acc, ace and acf all read their FClassParent from this field, so the three
				// descriptors point at the object stored here.
				cek = new acd();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS__ListCopier).TypeHandle);
            }

            /// <summary>
            /// Returns a plain TBOS__ListCopier. The descriptors deriving from acd override this to
            /// return their own symbol class instead.
            /// </summary>
            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                return new TBOS__ListCopier(Help);
            }
        }
        #endregion
    }
    #region TBOS_AsBag
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_AsBag : TBOS__ListCopier
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class ace : acd
        {
            /// <summary>
            /// Same two-step setup as acc: the acd constructor runs first, then these assignments
            /// replace its values.
            /// </summary>
            public ace(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_AsBag).TypeHandle;
                // Points at the same parent as acc and acf, since TBOS_AsBag also derives from
                // TBOS__ListCopier.
                this.FClassParent = TBOS__ListCopier.acd.cek;
            }

            static ace()
            {
				cel = new ace();
                // Runs only after cel is assigned, keeping the same order as the other
                // descriptors.
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_AsBag).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_AsBag on every call.
                return new TBOS_AsBag(Help);
            }
        }
        #endregion
    }

    #region TBOS_AsSet
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_AsSet : TBOS__ListCopier
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acf : acd
        {
            public acf(): base()
            {
                // Records the TBOS_AsSet handle over the one the acd constructor wrote.
                this.FInstanceTypeHandle = typeof(TBOS_AsSet).TypeHandle;
                this.FClassParent = TBOS__ListCopier.acd.cek;
            }

            static acf()
            {
				// cem receives the only instance this static constructor creates.
				cem = new acf();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_AsSet).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_AsSet on every call.
                return new TBOS_AsSet(Help);
            }
        }
        #endregion
    }

    #region TBOS_Append
    internal partial class TBOS_Append : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acg : yx
        {
            public acg(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Append).TypeHandle;
                // Derives straight from yx, so the parent is the yx.cbe instance with no
                // intermediate descriptor.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static acg()
            {
				cen = new acg();
                // Forces TBOS_Append's static constructor to run once cen is set.
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Append).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_Append on every call.
                return new TBOS_Append(Help);
            }
        }
        #endregion
    }

    #region TBOS_Prepend
    internal partial class TBOS_Prepend : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class ach : yx
        {
            public ach(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_Prepend).TypeHandle;
                // TBOS_Prepend sits directly under yx.cbe, like TBOS_Append.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static ach()
            {
				ceo = new ach();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_Prepend).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_Prepend from Help on every call.
                return new TBOS_Prepend(Help);
            }
        }
        #endregion
    }

    #region TBOS_SubSequence
    internal partial class TBOS_SubSequence : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class aci : yx
        {
            public aci(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_SubSequence).TypeHandle;
                // TBOS_SubSequence also links straight to yx.cbe.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static aci()
            {
				cep = new aci();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_SubSequence).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_SubSequence on every call.
                return new TBOS_SubSequence(Help);
            }
        }
        #endregion
    }

    #region TBOS_at
    /// <summary>
    /// Empty implementation, because all functionality is implemented in the inlinecode method for this symbol.
    /// </summary>
    internal partial class TBOS_at : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acj : yx
        {
            public acj(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_at).TypeHandle;
                // TBOS_at links straight to yx.cbe, like the other direct subclasses of
                // TBoldOclSymbol.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static acj()
            {
				ceq = new acj();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_at).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_at on every call.
                return new TBOS_at(Help);
            }
        }
        #endregion
    }

    #region TBOS_first
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_first : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class ack : yx
        {
            public ack(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_first).TypeHandle;
                // TBOS_first links straight to yx.cbe.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static ack()
            {
				cer = new ack();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_first).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_first on every call.
                return new TBOS_first(Help);
            }
        }
        #endregion
    }

    #region TBOS_last
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_last : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acl : yx
        {
            public acl(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_last).TypeHandle;
                // TBOS_last links straight to yx.cbe.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static acl()
            {
				ces = new acl();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_last).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_last on every call.
                return new TBOS_last(Help);
            }
        }
        #endregion
    }

    #region TBOS_orderby
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_orderby : TBOS_GenericOrder
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acm : acn
        {
            /// <summary>
            /// The acn constructor runs first and sets the TBOS_GenericOrder values, which this
            /// body then replaces.
            /// </summary>
            public acm(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_orderby).TypeHandle;
                // Links to the instance held in TBOS_GenericOrder.acn.ceu, matching TBOS_orderby
                // deriving from TBOS_GenericOrder.
                this.FClassParent = TBOS_GenericOrder.acn.ceu;
            }

            static acm()
            {
				cet = new acm();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_orderby).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_orderby on every call.
                return new TBOS_orderby(Help);
            }
        }
        #endregion
    }
    #region TBOS_GenericOrder
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_GenericOrder : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acn : yx
        {
            public acn(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_GenericOrder).TypeHandle;
                // TBOS_GenericOrder links to yx.cbe, so the ordering chain runs from acm or aco to
                // acn to yx.cbe.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static acn()
            {
				// acm and aco both read their parent from ceu, which is set here.
				ceu = new acn();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_GenericOrder).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Returns a plain TBOS_GenericOrder. acm and aco override this to return their own
                // symbol classes.
                return new TBOS_GenericOrder(Help);
            }
        }
        #endregion
    }

    #region TBOS_orderDescending
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_orderDescending : TBOS_GenericOrder
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class aco : acn
        {
            public aco(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_orderDescending).TypeHandle;
                // Shares the ceu parent with acm, since TBOS_orderDescending also derives from
                // TBOS_GenericOrder.
                this.FClassParent = TBOS_GenericOrder.acn.ceu;
            }

            static aco()
            {
				cev = new aco();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_orderDescending).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_orderDescending on every call.
                return new TBOS_orderDescending(Help);
            }
        }
        #endregion
    }
    #region TBOS_asString
    internal partial class TBOS_asString : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acp : yx
        {
            public acp(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_asString).TypeHandle;
                // TBOS_asString links straight to yx.cbe.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static acp()
            {
				cew = new acp();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_asString).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_asString on every call.
                return new TBOS_asString(Help);
            }
        }
        #endregion
    }

    #region TBOS_TaggedValue
    /// <summary>
    /// This implementation is empty because everything is implemented in the inline code method for this symbol.
    /// </summary>
    internal partial class TBOS_TaggedValue : TBoldOclSymbol
    {
        [ComVisible(false), CLSCompliant(false)]
        protected internal partial class acq : yx
        {
            public acq(): base()
            {
                this.FInstanceTypeHandle = typeof(TBOS_TaggedValue).TypeHandle;
                // TBOS_TaggedValue links straight to yx.cbe.
                this.FClassParent = Elrevia.Eco.Internal.BoldOclClasses.TBoldOclSymbol.yx.cbe;
            }

            static acq()
            {
				// cex receives the single instance created here, before the outer class's static
				// constructor is forced to run.
				cex = new acq();
                RuntimeHelpers.RunClassConstructor(typeof(TBOS_TaggedValue).TypeHandle);
            }

            public override object __n44d8890f883820620ec58307(TBoldOclSymbolHelp Help)
            {
                // Builds a new TBOS_TaggedValue from Help on every call.
                return new TBOS_TaggedValue(Help);
            }
        }
        #endregion
    }
}
