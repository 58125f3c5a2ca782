// Tests of client datasets served through 025's connections: a local connection to the providers beside it, and a
// DCOM connection whose server the simple object broker picks from its server list; a provider that is not exported.
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DataBkr;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.MConnect;
using Elrevia.Vcl.ObjBrkr;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.TConnect;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    /// <summary>An application server: a remote data module holding the goods provider, created by its CLSID.</summary>
    [ComVisible(true), Guid("6A1D5C9E-4B0F-4F43-9C1E-2D7B8E0A9F11")]
    public class GoodsServer : TRemoteDataModule
    {
        /// <summary>
        /// A DCOM client creates this module through the CLSID in its Guid attribute, and the
        /// provider is found under the name GoodsProvider.
        /// </summary>
        public GoodsServer() : base(null, 0, default(ModuleCreateOptions))
        {
            var provider = new TDataSetProvider(this) { DataSet = ClientDataSetTests.Goods(this), ResolveToDataSet = true };
            TComponentHelper.SetName(provider, "GoodsProvider");
        }
    }

    /// <summary>An application server whose one provider is not exported.</summary>
    [ComVisible(true), Guid("3C8E2F71-5A9D-4B6E-8F20-7D1C4A9B0E52")]
    public class HiddenServer : TRemoteDataModule
    {
        public HiddenServer() : base(null, 0, default(ModuleCreateOptions))
        {
            // With Exported false the provider is not offered to clients, which the refusal test
            // below relies on.
            var provider = new TDataSetProvider(this) { DataSet = ClientDataSetTests.Goods(this), Exported = false };
            TComponentHelper.SetName(provider, "HiddenProv");
        }
    }

    [Collection("client datasets")]
    public class ConnectionTests
    {
        static ConnectionTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        [Fact]
        public void ClientServedThroughLocalConnection()
        {
            var owner = new Owner();
            // The test keeps a reference to the provider so the edit can be checked on its own
            // dataset after applying.
            var provider = new TDataSetProvider(owner) { DataSet = ClientDataSetTests.Goods(owner), ResolveToDataSet = true };
            TComponentHelper.SetName(provider, "GoodsProvider");
            var connection = new TLocalConnection(owner);
            var names = new TStringList();
            // GoodsProvider is the only provider under the owner, so it is the first name
            // reported.
            connection.GetProviderNames(name => names.Add(name));
            Assert.Equal("GoodsProvider", names[0]);
            // The client has a null owner, so it can reach the provider only through RemoteServer.
            var client = new TClientDataSet(null) { RemoteServer = connection, ProviderName = "GoodsProvider" };
            client.Open();
            Assert.Equal(5, client.RecordCount);
            client.Edit();
            client.FieldByName("QTY").AsInteger = 9;
            client.Post();
            // The edited QTY of 9 is resolved into the provider's dataset, and Locate finds it
            // there.
            Assert.Equal(0, client.ApplyUpdates(0));
            Assert.True(provider.DataSet.Locate("QTY", 9, default(TLocateOptions)));
        }

        [Fact]
        public void ClientServedThroughTheObjectBrokersServerList()
        {
            var owner = new Owner();
            var broker = new TSimpleObjectBroker(owner);
            // "warehouse" is listed first and "localhost" second, so the broker tries "warehouse"
            // first.
            foreach (string computer in new[] { "warehouse", "localhost" })
                ((TServerItem)broker.Servers.Add()).ComputerName = computer;
            // The ServerGUID is the one in GoodsServer's Guid attribute.
            var connection = new TDCOMConnection(owner) { ServerGUID = "{6A1D5C9E-4B0F-4F43-9C1E-2D7B8E0A9F11}", ObjectBroker = broker };
            var client = new TClientDataSet(null) { RemoteServer = connection, ProviderName = "GoodsProvider" };
            client.Open();
            Assert.Equal(5, client.RecordCount);
            // The first server is marked as failed, and the connection takes the computer name of
            // the one that served the data.
            Assert.True(broker.Servers[0].HasFailed);
            Assert.Equal("localhost", connection.ComputerName);
        }

        [Fact]
        public void AProviderThatIsNotExportedIsRefusedThroughEitherConnection()
        {
            var owner = new Owner();
            var provider = new TDataSetProvider(owner) { DataSet = ClientDataSetTests.Goods(owner), Exported = false };
            TComponentHelper.SetName(provider, "HiddenProv");
            var local = new TLocalConnection(owner);
            // The GUID is HiddenServer's, so both connections reach a provider named HiddenProv
            // whose Exported is false.
            var dcom = new TDCOMConnection(owner) { ServerGUID = "{3C8E2F71-5A9D-4B6E-8F20-7D1C4A9B0E52}" };
            foreach (TCustomRemoteServer connection in new TCustomRemoteServer[] { local, dcom })
            {
                var client = new TClientDataSet(null) { RemoteServer = connection, ProviderName = "HiddenProv" };
                // ThrowsAny accepts an exception of any type, and the check then reads only its
                // message.
                Exception e = Assert.ThrowsAny<Exception>(() => client.Open());
                Assert.Contains("SProviderNotExported", e.Message);
            }
        }
    }
}
