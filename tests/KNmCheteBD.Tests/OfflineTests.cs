using System.Runtime.InteropServices;
using KNmCheteBD;
using Xunit;

public class OfflineTests {

    [Fact]
    public void ACallBeforeSetAppserverNamesTheNullChannel() {
        // Without SetAppserver there is no channel, so the call fails and is wrapped in a
        // COMException.
        KNmChete chete = new KNmChete();
        COMException ex = Assert.Throws<COMException>(() => chete.BuscarFechaServidor());
        // The COMException message starts with the wrapped exception's type name.
        Assert.StartsWith("System.NullReferenceException", ex.Message);
    }
}
