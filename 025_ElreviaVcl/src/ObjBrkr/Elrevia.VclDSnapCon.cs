/*
 * Serializes and restores a list of application servers and picks one for each connection request,
 * alongside metaclass objects that create brokers, connections, exceptions and collection items
 * from a type reference. TSimpleObjectBroker owns a TServerCollection created in its constructors.
 * GetComputerForGUID and GetComputerForProgID both go through GetNextComputer, which asks that
 * collection for a name, while SetConnectStatus and GetPortForComputer look servers up by name in
 * the same collection. ServerData packs the collection into a byte array through SaveToStream and
 * rebuilds it through LoadFromStream. Each metaclass records its instance type and, in most cases,
 * its parent metaclass; its static constructor builds one metaclass object and then runs the
 * static constructor of the type it describes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.DBClient;
using Elrevia.Vcl.Midas;
using Elrevia.Vcl.MConnect;
using Elrevia.Vcl.ActiveX;

namespace Elrevia.Vcl.ObjBrkr
{
    public partial class TSimpleObjectBroker : TCustomObjectBroker, IDisposable
    {
        /// <summary>
        /// Created in each constructor with this broker as owner and never reassigned in this
        /// class; the Servers setter copies into it instead of replacing it.
        /// </summary>
        private @TServerCollection FServers;
        private Boolean FLoadBalanced;

        #region Methods and constructors

        /// <summary>
        /// Copies the items of Value into the existing collection, so references to Servers held
        /// elsewhere keep pointing at the live list.
        /// </summary>
        internal void AssignServers(TServerCollection Value)
        {
            Servers.Assign(Value);
        }

        internal Boolean HasServers()
        {
            return Servers.Count > 0;
        }

        /// <summary>
        /// Every lookup by GUID or ProgID ends here: GetBalancedName is used when LoadBalanced is
        /// true, otherwise GetNextName, and the caller's identifier plays no part in the choice.
        /// </summary>
        internal String GetNextComputer()
        {
            if (LoadBalanced)
                return Servers.GetBalancedName();
            else
                return Servers.GetNextName();
        }

        [return: OleVariant()]
        internal Object GetServerData()
        {
            TMemoryStream Stream;
            Object Result;
            Byte[] Data;
            Stream = new TMemoryStream();
            try
            {
                // The whole collection is written into the memory stream first, so the stream's
                // Size afterwards is the byte count of the serialized servers.
                this.SaveToStream((TStream)(Stream));
                int Size = (int)(((TStream)(Stream)).Size);
                // A negative size is clamped to zero, which gives an empty array instead of an
                // exception from the array constructor.
                Data = new Byte[(Size < 0) ? 0 : Size];
                Byte[] Memory = ((TCustomMemoryStream)(Stream)).Memory;
                // Only the first Size bytes of the backing buffer are copied, so a 40-byte stream
                // yields a 40-byte array whatever the buffer's length.
                Array.Copy(Memory, Data, Data.Length);
                Result = Data;
            }
            finally
            {
                ((TStream)(Stream)).Free();
            }
            return Result;
        }

        internal void SetServerData([In()] [OleVariant()] Object Value)
        {
            TMemoryStream Stream;
            Byte[] Data;
            // A null or empty variant means there is no data, so the list is cleared instead of
            // being loaded.
            if ((Elrevia.Vcl.Variants.Unit.VarIsNull(Value)) || (Elrevia.Vcl.Variants.Unit.VarIsClear(Value)))
            {
                Servers.Clear();
            }
            else
            {
                Stream = new TMemoryStream();
                try
                {
                    Data = (Byte[])(Value);
                    // A null array counts as 0 bytes for both the stream size and the write.
                    Stream.Size = (int)((!Object.Equals(Data, null)) ? (Data.Length) : 0);
                    Stream.Write(Data, (int)((!Object.Equals(Data, null)) ? (Data.Length) : 0));
                    // Write leaves the position at the end of the data, and LoadFromStream reads
                    // from the current position, so without this rewind it would start past the
                    // data.
                    Stream.Position = (long)(0);
                    this.LoadFromStream(Stream);
                }
                finally
                {
                    ((TStream)(Stream)).Free();
                }
            }
        }

        /// <summary>
        /// LoadBalanced starts false, so names are handed out by GetNextName until it is switched
        /// on.
        /// </summary>
        public TSimpleObjectBroker(Component AOwner) : 
            base(AOwner)
        {
            LoadBalanced = false;
            FServers = new @TServerCollection(this);
        }

        /// <summary>
        /// This constructor builds the broker without an owner component; it still creates its own
        /// server collection.
        /// </summary>
        public TSimpleObjectBroker()
        {
            LoadBalanced = false;
            FServers = new @TServerCollection(this);
        }

        /// <summary>
        /// The Disposed_ flag turns repeat calls into no-ops; the server collection is freed before
        /// the base class is disposed.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                Servers.Free();
                base.Dispose();
                Disposed_ = true;
            }
        }

        public void SaveToStream(TStream Stream)
        {
            // 1024 is the writer's buffer size; the finally block frees the writer even when
            // writing throws.
            TWriter a = new TWriter(Stream, 1024);
            try
            {
                a.WriteCollection(Servers);
            }
            finally
            {
                ((TFiler)(a)).Free();
            }
        }

        public void LoadFromStream(TStream Stream)
        {
            // Clearing first makes a load replace the current servers instead of appending to
            // them.
            Servers.Clear();
            TReader a = new TReader(Stream, 1024);
            try
            {
                // WriteCollection emits a value marker ahead of the items; ReadValue consumes it
                // so that ReadCollection starts at the first item, which keeps this method the
                // mirror of SaveToStream.
                a.ReadValue();
                a.ReadCollection(Servers);
            }
            finally
            {
                ((TFiler)(a)).Free();
            }
        }

        /// <summary>
        /// Hidden from the designer's property list; the byte array that get returns is the same
        /// form that set accepts.
        /// </summary>
        [BrowsableAttribute(false)]
        public Object ServerData
        {
            [return: OleVariantAttribute()]
            get
            {
                return GetServerData();
            }
            [param: InAttribute()]
            [param: OleVariantAttribute()]
            set
            {
                SetServerData(value);
            }
        }

        /// <remarks>
        /// <p>Call SetConnectStatus to record whether a particular connection attempt on ComputerName was successful.</p>
        /// <p>TSimpleObjectBroker implements SetConnectStatus by setting the HasFailed property of the TServerItem matching ComputerName to the opposite of Success.</p>
        /// </remarks>
        public override void SetConnectStatus(String ComputerName, Boolean Success)
        {
            // A name with no matching item is ignored, so a status reported for an unknown
            // computer changes nothing.
            TServerItem a = Servers.FindServer(ComputerName);
            if (!Object.ReferenceEquals(a, null))
            {
                a.HasFailed = !Success;
            }
        }

        /// <remarks>
        /// <p>Call GetComputerForGUID to retrieve the name of the application server for an application to connect to.</p>
        /// </remarks>
        public override String GetComputerForGUID(Guid GUID)
        {
            // The GUID is not used; the server is picked exactly as it is for a ProgID.
            return GetNextComputer();
        }

        /// <remarks>
        /// <p>Call GetComputerForProgID to retrieve the name of the application server for an application to connect to.</p>
        /// </remarks>
        public override String GetComputerForProgID([In()] Object ProgID)
        {
            return GetNextComputer();
        }

        /// <remarks>
        /// <p>Call GetPortForComputer to retrieve the port number of the socket that an application server listens to.</p>
        /// </remarks>
        public override Int32 GetPortForComputer([In()] String ComputerName)
        {
            // Returns 0 when no server in the list has this name.
            TServerItem a = Servers.FindServer(ComputerName);
            if (!Object.ReferenceEquals(a, null))
            {
                return a.Port;
            }
            return (int)(0);
        }

        public @TServerCollection Servers
        {
            get
            {
                return FServers;
            }
            set
            {
                AssignServers(value);
            }
        }

        /// <summary>
        /// True only when at least one server is listed, the same test that HasServers makes.
        /// </summary>
        public Boolean stored_Servers()
        {
            return Servers.Count > 0;
        }

        /// <summary>
        /// A plain flag with no side effects when set; GetNextComputer reads it on every call, so a
        /// change applies from the next pick onward.
        /// </summary>
        [BrowsableAttribute(true)]
        [DefaultValueAttribute((short)0)]
        public Boolean LoadBalanced
        {
            get
            {
                return FLoadBalanced;
            }
            set
            {
                FLoadBalanced = value;
            }
        }

        static TSimpleObjectBroker()
        {
            // Forces the static constructor of Unit to run before any broker member is used.
            RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
        }

        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class MetaTSimpleObjectBroker : TCustomObjectBroker.Metaclass
        {
            public MetaTSimpleObjectBroker()
            {
                // Each metaclass records the runtime type it stands for and its parent metaclass;
                // here the parent is the TCustomObjectBroker metaclass instance.
                FInstanceTypeHandle = typeof(TSimpleObjectBroker).TypeHandle;
                FClassParent = TCustomObjectBroker.Metaclass.Instance;
            }

            static MetaTSimpleObjectBroker()
            {
                // Builds one metaclass object the first time the metaclass type is used, then
                // makes sure the broker's own static setup, and through it Unit's, has run.
                ae = new TSimpleObjectBroker.MetaTSimpleObjectBroker();
                RuntimeHelpers.RunClassConstructor(typeof(TSimpleObjectBroker).TypeHandle);
            }

            /// <summary>
            /// The two Create overloads let code that holds only the metaclass build a broker,
            /// either with an owner component or without one.
            /// </summary>
            public override Object Create(Component AOwner)
            {
                return new @TSimpleObjectBroker(AOwner);
            }

            public override Object Create()
            {
                return new @TSimpleObjectBroker();
            }
        }

        #endregion
    }
}

namespace Elrevia.Vcl.MConnect
{
    public partial class TDispatchConnection : TCustomRemoteServer
    {
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class MetaTDispatchConnection : TCustomRemoteServer.__n160d4c74e5497ec96cc07b88
        {
            public MetaTDispatchConnection()
            {
                FInstanceTypeHandle = typeof(TDispatchConnection).TypeHandle;
                FClassParent = TCustomRemoteServer.__n160d4c74e5497ec96cc07b88.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTDispatchConnection()
            {
                x = new TDispatchConnection.MetaTDispatchConnection();
                RuntimeHelpers.RunClassConstructor(typeof(TDispatchConnection).TypeHandle);
            }

            /// <summary>
            /// Builds a TDispatchConnection for the given owner; the COM and DCOM metaclasses below
            /// override this method to build their own types.
            /// </summary>
            public override Object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new @TDispatchConnection(AOwner);
            }
        }
    }

    public partial class TCOMConnection : @TDispatchConnection
    {
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class MetaTCOMConnection : TDispatchConnection.MetaTDispatchConnection
        {
            public MetaTCOMConnection()
            {
                FInstanceTypeHandle = typeof(TCOMConnection).TypeHandle;
                // The parent link is the object built by MetaTDispatchConnection's static
                // constructor, so the parent chain follows the class hierarchy.
                FClassParent = TDispatchConnection.MetaTDispatchConnection.x;
            }

            static MetaTCOMConnection()
            {
                y = new TCOMConnection.MetaTCOMConnection();
                RuntimeHelpers.RunClassConstructor(typeof(TCOMConnection).TypeHandle);
            }

            public override Object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new @TCOMConnection(AOwner);
            }
        }
    }

    public partial class TDCOMConnection : @TCOMConnection
    {
        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class MetaTDCOMConnection : TCOMConnection.MetaTCOMConnection
        {
            public MetaTDCOMConnection()
            {
                FInstanceTypeHandle = typeof(TDCOMConnection).TypeHandle;
                // The same pattern one level further down: the parent is the object made in
                // MetaTCOMConnection's static constructor.
                FClassParent = TCOMConnection.MetaTCOMConnection.y;
            }

            static MetaTDCOMConnection()
            {
                z = new TDCOMConnection.MetaTDCOMConnection();
                RuntimeHelpers.RunClassConstructor(typeof(TDCOMConnection).TypeHandle);
            }

            public override Object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new @TDCOMConnection(AOwner);
            }
        }
    }
}
namespace Elrevia.Vcl.TConnect
{
    public partial class TLocalConnection : TCustomRemoteServer, IAppServer, ISupportErrorInfo
    {
        #region Type: TLocalConnection.MetaTLocalConnection

        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class MetaTLocalConnection : TCustomRemoteServer.__n160d4c74e5497ec96cc07b88
        {
            public MetaTLocalConnection()
            {
                // Like the dispatch connection metaclass, this one hangs directly under the
                // TCustomRemoteServer metaclass rather than under another connection metaclass.
                FInstanceTypeHandle = typeof(TLocalConnection).TypeHandle;
                FClassParent = TCustomRemoteServer.__n160d4c74e5497ec96cc07b88.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTLocalConnection()
            {
                aa = new TLocalConnection.MetaTLocalConnection();
                RuntimeHelpers.RunClassConstructor(typeof(TLocalConnection).TypeHandle);
            }

            public override Object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new @TLocalConnection(AOwner);
            }
        }

        #endregion
    }
}
namespace Elrevia.Vcl.ObjBrkr
{
    public partial class EBrokerException : Exception
    {
        #region Type: EBrokerException.MetaEBrokerException

        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class MetaEBrokerException : Elrevia.Delphi.System.ClassReference
        {
            public MetaEBrokerException()
            {
                // No parent metaclass is assigned here, unlike the other metaclasses in this file.
                FInstanceTypeHandle = typeof(EBrokerException).TypeHandle;
            }

            static MetaEBrokerException()
            {
                ab = new EBrokerException.MetaEBrokerException();
                RuntimeHelpers.RunClassConstructor(typeof(EBrokerException).TypeHandle);
            }

            /// <summary>
            /// The three overloads match the exception's constructors: no arguments, a message, and
            /// a message with an inner exception.
            /// </summary>
            public virtual Object __n44d8890f883820620ec58307()
            {
                return new EBrokerException();
            }

            public virtual Object __n44d8890f883820620ec58307(String message)
            {
                return new EBrokerException(message);
            }

            public virtual Object __n44d8890f883820620ec58307(String message, Exception innerException)
            {
                return new EBrokerException(message, innerException);
            }
        }

        #endregion
    }

    public partial class TServerItem : @TCollectionItem
    {
        #region Type: TServerItem.MetaTServerItem

        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class MetaTServerItem : TCollectionItem.CollectionItemClass
        {
            public MetaTServerItem()
            {
                FInstanceTypeHandle = typeof(TServerItem).TypeHandle;
                FClassParent = TCollectionItem.CollectionItemClass.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTServerItem()
            {
                ac = new TServerItem.MetaTServerItem();
                RuntimeHelpers.RunClassConstructor(typeof(TServerItem).TypeHandle);
            }

            /// <summary>
            /// Passes the owning collection to the new item's constructor, so each item is created
            /// for a specific collection.
            /// </summary>
            public override Object CreateInstance(@TCollection AOwner)
            {
                return new @TServerItem(AOwner);
            }
        }

        #endregion
    }

    public partial class TServerCollection : @TOwnedCollection
    {
        #region Type: TServerCollection.MetaTServerCollection

        [CLSCompliantAttribute(false)]
        [ComVisibleAttribute(false)]
        public partial class MetaTServerCollection : TOwnedCollection.__n8a68af197ef94bce945cea73
        {
            public MetaTServerCollection()
            {
                FInstanceTypeHandle = typeof(TServerCollection).TypeHandle;
                FClassParent = TOwnedCollection.__n8a68af197ef94bce945cea73.__nb235c1e93c71e7796b98d39c;
            }

            static MetaTServerCollection()
            {
                ad = new TServerCollection.MetaTServerCollection();
                RuntimeHelpers.RunClassConstructor(typeof(TServerCollection).TypeHandle);
            }

            /// <summary>
            /// Creates a server collection for the given owner, as the broker constructors do with
            /// the broker itself.
            /// </summary>
            public virtual Object __n44d8890f883820620ec58307(Component AOwner)
            {
                return new @TServerCollection(AOwner);
            }
        }

        #endregion
    }
}
