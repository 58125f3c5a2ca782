/*
 * A nested metaclass gives one shared object that builds TClientDatasetActions, so callers need
 * not call its constructors directly. Its constructor records the target's type handle and a
 * parent value, and its static constructor runs the target class's own static setup.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;

namespace Elrevia.Vcl.DBClientActnRes {
    
    
    public partial class TClientDatasetActions : Elrevia.Vcl.Classes.TDataModule {
        
        #pragma warning disable 1591
      
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public class MetaTClientDatasetActions : TDataModule.__ncd3e8ee23cdc877b289c611b
        {
            public static MetaTClientDatasetActions Instance = new MetaTClientDatasetActions();

            public override object __n44d8890f883820620ec58307(System.ComponentModel.Component /* TComponent */ AOwner) {
                return new TClientDatasetActions(AOwner);
            }
            
            /// <summary>
            /// When a caller leaves them out, Dummy defaults to 0 and Options to its enum's at
            /// member; both go unchanged to the three-argument constructor.
            /// </summary>
            public override object __n031d950c2947446590b0e203(System.ComponentModel.Component /* TComponent */ AOwner, [DefaultParameterValue(0)] System.Int32 Dummy, [In] [DefaultParameterValue(Elrevia.Vcl.Classes.__n081bc1d260ec6ec8fd98741a.at)] Elrevia.Vcl.Classes.__n081bc1d260ec6ec8fd98741a Options) {
                return new TClientDatasetActions(AOwner, Dummy, Options);
            }
            
            public MetaTClientDatasetActions() {
                FInstanceTypeHandle = typeof(TClientDatasetActions).TypeHandle;
                FClassParent = TDataModule.__ncd3e8ee23cdc877b289c611b.__nb235c1e93c71e7796b98d39c;
            }
            
            /// <summary>
            /// Forces TClientDatasetActions' static constructor to run. Static field initializers
            /// run before this body, so Instance above already exists by then.
            /// </summary>
            static MetaTClientDatasetActions() {
                RuntimeHelpers.RunClassConstructor(typeof(TClientDatasetActions).TypeHandle);
            }
        }
    }
}
