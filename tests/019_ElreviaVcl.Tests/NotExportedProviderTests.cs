// Tests of a provider that is not exported, asked for through a local connection and through a DCOM connection.
using System;
using System.Runtime.InteropServices;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.DataBkr;
using Elrevia.Vcl.MConnect;
using Elrevia.Vcl.Provider;
using Elrevia.Vcl.TConnect;
using Xunit;

namespace Elrevia.Vcl.DBClient.Tests
{
    /// <summary>An application server whose one provider is not exported.</summary>
    [ComVisible(true), Guid("3C8E2F71-5A9D-4B6E-8F20-7D1C4A9B0E52")]
    public class HiddenServer : TRemoteDataModule
    {
        public HiddenServer() : base(null, 0, default(ModuleCreateOptions))
        {
            var provider = new TDataSetProvider(this) { DataSet = ClientDataSetTests.Goods(this), Exported = false };
            TComponentHelper.SetName(provider, "HiddenProv");
        }
    }

    [Collection("client datasets")]
    public class NotExportedProviderTests
    {
        static NotExportedProviderTests() => System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.MidasLib.Unit).TypeHandle);

        [Fact]
        public void AProviderThatIsNotExportedIsRefusedThroughEitherConnection()
        {
            var owner = new Owner();
            var provider = new TDataSetProvider(owner) { DataSet = ClientDataSetTests.Goods(owner), Exported = false };
            TComponentHelper.SetName(provider, "HiddenProv");
            var local = new TLocalConnection(owner);
            var dcom = new TDCOMConnection(owner) { ServerGUID = "{3C8E2F71-5A9D-4B6E-8F20-7D1C4A9B0E52}" };
            foreach (TCustomRemoteServer connection in new TCustomRemoteServer[] { local, dcom })
            {
                var client = new TClientDataSet(null) { RemoteServer = connection, ProviderName = "HiddenProv" };
                Exception e = Assert.ThrowsAny<Exception>(() => client.Open());
                Assert.Contains("SProviderNotExported", e.Message);
            }
        }
    }
}
