// The class references of the client datasets and the connection broker, under the names the design packages
// call; each links to its parent class's class reference.
namespace Elrevia.Vcl.DBClient
{
    public partial class TCustomClientDataSet
    {
        /// <summary>
        /// Class reference for TCustomClientDataSet, built on TDataSet's class reference type.
        /// </summary>
        public class __n6141dcc4ae5f752665c5e65f : Elrevia.Vcl.Db.TDataSet.DataSetClass
        {
            public static __n6141dcc4ae5f752665c5e65f __nb235c1e93c71e7796b98d39c = new __n6141dcc4ae5f752665c5e65f();
            /// <summary>
            /// Records the instance type and takes TDataSet's class reference from
            /// TObjectHelper.ClassOf as the parent.
            /// </summary>
            public __n6141dcc4ae5f752665c5e65f() { FInstanceTypeHandle = typeof(TCustomClientDataSet).TypeHandle; FClassParent = Elrevia.Delphi.System.TObjectHelper.ClassOf(typeof(Elrevia.Vcl.Db.TDataSet)); }
        }
    }

    public partial class TClientDataSet
    {
        /// <summary>
        /// Derives from TCustomClientDataSet's class reference, so TClientDataSet's class reference
        /// is also a TCustomClientDataSet class reference.
        /// </summary>
        public class __n8cd2ae813dc21f9c4b5fc607 : TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f
        {
            public static __n8cd2ae813dc21f9c4b5fc607 __nb235c1e93c71e7796b98d39c = new __n8cd2ae813dc21f9c4b5fc607();
            /// <summary>
            /// The parent is the shared TCustomClientDataSet reference instance, so a parent walk
            /// goes TClientDataSet, TCustomClientDataSet, TDataSet.
            /// </summary>
            public __n8cd2ae813dc21f9c4b5fc607() { FInstanceTypeHandle = typeof(TClientDataSet).TypeHandle; FClassParent = TCustomClientDataSet.__n6141dcc4ae5f752665c5e65f.__nb235c1e93c71e7796b98d39c; }
        }
    }

    public partial class TConnectionBroker
    {
        /// <summary>
        /// Built on TCustomRemoteServer's class reference and inherits its CreateConnection
        /// unchanged.
        /// </summary>
        public class __n1358f27e6ba0d07040c24e8f : TCustomRemoteServer.__n160d4c74e5497ec96cc07b88
        {
            /// <summary>
            /// The one shared instance, created when the type initializes.
            /// </summary>
            public static __n1358f27e6ba0d07040c24e8f __nb235c1e93c71e7796b98d39c = new __n1358f27e6ba0d07040c24e8f();
            public __n1358f27e6ba0d07040c24e8f() { FInstanceTypeHandle = typeof(TConnectionBroker).TypeHandle; FClassParent = TCustomRemoteServer.__n160d4c74e5497ec96cc07b88.__nb235c1e93c71e7796b98d39c; }
        }
    }
}
