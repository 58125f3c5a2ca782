/*
 * Four metaclasses each give one shared factory object: one for a reconcile data link and three
 * for client dataset actions. Each records its target's type handle and a parent value read from
 * its base metaclass. Its static constructor then runs the target class's static setup. The
 * data-link metaclass builds with no arguments, while the three action metaclasses share one base
 * and build from an owner alone.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.DBActns;

namespace Elrevia.Vcl.DBClientActns {
    
    
    public partial class TReconcileActionLink : Elrevia.Vcl.Db.TDataLink {
        
        #pragma warning disable 1591
      
        [ComVisibleAttribute(false)]
        [CLSCompliantAttribute(false)]
        public class MetaTReconcileActionLink : TDataLink.DataLinkMetaclass
        {
            /// <summary>
            /// Created once, on first use of the metaclass, before the static constructor body
            /// below runs.
            /// </summary>
            public static MetaTReconcileActionLink Instance = new MetaTReconcileActionLink();

            /// <summary>
            /// Unlike the action metaclasses below, this factory takes no owner and calls the
            /// parameterless constructor.
            /// </summary>
            public override object CreateInstance() {
                return new TReconcileActionLink();
            }
            
            public MetaTReconcileActionLink() {
                FInstanceTypeHandle = typeof(TReconcileActionLink).TypeHandle;
                FClassParent = TDataLink.DataLinkMetaclass.nr;
            }
            
            /// <summary>
            /// Makes sure TReconcileActionLink's static constructor has run; RunClassConstructor
            /// does nothing if it already has.
            /// </summary>
            static MetaTReconcileActionLink() {
                RuntimeHelpers.RunClassConstructor(typeof(TReconcileActionLink).TypeHandle);
            }
        }
    }
}


namespace Elrevia.Vcl.DBClientActns
{
    public partial class TClientDataSetApply : Elrevia.Vcl.DBActns.TDataSetAction
    {
        
        #pragma warning disable 1591
      
        /// <summary>
        /// Shares its base metaclass with the revert and undo metaclasses below, so all three set
        /// the same parent value.
        /// </summary>
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public class MetaTClientDataSetApply : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static MetaTClientDataSetApply Instance = new MetaTClientDataSetApply();

            /// <summary>
            /// The Owner argument is passed on exactly as given, with no null check here.
            /// </summary>
            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ Owner) {
                return new TClientDataSetApply(Owner);
            }
            
            public MetaTClientDataSetApply() {
                FInstanceTypeHandle = typeof(TClientDataSetApply).TypeHandle;
                FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c;
            }
            
            static MetaTClientDataSetApply() {
                RuntimeHelpers.RunClassConstructor(typeof(TClientDataSetApply).TypeHandle);
            }
        }
    }
}


namespace Elrevia.Vcl.DBClientActns
{
    public partial class TClientDataSetRevert : Elrevia.Vcl.DBActns.TDataSetAction
    {
        
        #pragma warning disable 1591
      
        /// <summary>
        /// Same shape as MetaTClientDataSetApply, differing only in the type it records and builds.
        /// </summary>
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public class MetaTClientDataSetRevert : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static MetaTClientDataSetRevert Instance = new MetaTClientDataSetRevert();

            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner) {
                return new TClientDataSetRevert(AOwner);
            }
            
            public MetaTClientDataSetRevert() {
                FInstanceTypeHandle = typeof(TClientDataSetRevert).TypeHandle;
                FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c;
            }
            
            static MetaTClientDataSetRevert() {
                RuntimeHelpers.RunClassConstructor(typeof(TClientDataSetRevert).TypeHandle);
            }
        }
    }
}


namespace Elrevia.Vcl.DBClientActns
{
    public partial class TClientDataSetUndo : Elrevia.Vcl.DBActns.TDataSetAction
    {
        
        #pragma warning disable 1591
      
        /// <summary>
        /// Third of the action metaclasses; Unit.Register passes the Instance of each of the three
        /// to its action registration.
        /// </summary>
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public class MetaTClientDataSetUndo : TDataSetAction.__n2bd18979d5b0297d6caef719
        {
            public static MetaTClientDataSetUndo Instance = new MetaTClientDataSetUndo();

            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner) {
                return new TClientDataSetUndo(AOwner);
            }
            
            public MetaTClientDataSetUndo() {
                FInstanceTypeHandle = typeof(TClientDataSetUndo).TypeHandle;
                FClassParent = TDataSetAction.__n2bd18979d5b0297d6caef719.__nb235c1e93c71e7796b98d39c;
            }
            
            /// <summary>
            /// Running the action's static constructor here means TClientDataSetUndo's static
            /// fields are set before any instance is built through Instance.
            /// </summary>
            static MetaTClientDataSetUndo() {
                RuntimeHelpers.RunClassConstructor(typeof(TClientDataSetUndo).TypeHandle);
            }
        }
    }
}
