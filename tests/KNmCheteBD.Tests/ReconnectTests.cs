/*
 * Tests how KNmChete behaves when its connection drops, which Drop causes by killing the shared
 * server process and starting a new one on the same address, so the new process holds no signed-in
 * session. Some calls are expected to sign in again with the stored user and password and retry,
 * others to raise the session message, and a sign-in to a stopped server to report the channel
 * error. The tests of one xUnit collection run one after another, so a restart does not cut
 * another test's calls.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmCheteBD;
using Xunit;

/// <summary>
/// A dropped connection: the stand-in's process is ended and started again on the same address
/// </summary>
[Collection("AppServer")]
public class ReconnectTests {

    /// <summary>
    /// The text the session-lost failures carry after the exception's type name.
    /// </summary>
    const string SessionMessage = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

    readonly AppServerFixture server;

    public ReconnectTests(AppServerFixture server) {
        this.server = server;
    }

    void Drop() {
        server.Stop();
        server.Start();
    }

    [Fact]
    public void AS_GetRecordsAndEjecutarSQLSignInAgainAndRetry() {
        KNmChete chete = AppServerFixture.SignIn();
        // Keeps the client's private channel field, read by reflection, from before the drop;
        // renaming that field breaks this test.
        ICommunicationObject dropped = (ICommunicationObject)typeof(KNmChete)
            .GetField("com", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(chete);
        Drop();
        int recsOut;
        object parameters = DBNull.Value;
        object ownerData = null;
        chete.AS_GetRecords("USUARIOS", -1, out recsOut, 0, null, ref parameters, ref ownerData);
        // USUARIOS is expected to hold one row, so a count of 1 shows that the retry after signing
        // in again succeeded.
        Assert.Equal(1, recsOut);
        // the channel that the reconnect replaced is not left open
        Assert.Equal(CommunicationState.Closed, dropped.State);
        Drop();
        // A second drop checks that EjecutarSQL also signs in again and retries.
        Assert.Equal(1, AppServerFixture.Query(chete, "SELECT * FROM USUARIOS").Count);
        chete.Dispose();
    }

    [Fact]
    public void GenericAndBuscarFechaServidorRaiseTheSessionMessage() {
        KNmChete generic = AppServerFixture.SignIn();
        KNmChete fecha = AppServerFixture.SignIn();
        Drop();
        object dataOut;
        COMException ex = Assert.Throws<COMException>(() => generic.Generic(new object[] { "a" }, out dataOut));
        // Here the message follows the type name directly, while for BuscarFechaServidor the two
        // are separated by two spaces; each pattern accepts only its own form.
        Assert.Matches(@"^System\.[\w.]+Exception" + SessionMessage + "$", ex.Message);
        ex = Assert.Throws<COMException>(() => fecha.BuscarFechaServidor());
        Assert.Matches(@"^System\.[\w.]+Exception  " + SessionMessage + "$", ex.Message);
        generic.Dispose();
        fecha.Dispose();
    }

    [Fact]
    public void ProgramLoginGivesZeroAndTheChannelErrorWhenTheServerIsGone() {
        KNmChete chete = AppServerFixture.Connect();
        // a server ended before it has read the channel's opening resets the connection: Mono then raises an IOException
        chete.BuscarFechaServidor();
        server.Stop();
        try {
            object dataOut;
            string error;
            Assert.Equal(0, chete.ProgramLogin(new object[] { "ana", "secreto" }, out dataOut, out error));
            // Even with the server stopped the call is expected to return 0, put 0 into dataOut
            // and the channel's error text into error.
            Assert.Equal(0, dataOut);
            Assert.NotEmpty(error);
        }
        finally {
            // Restarting in finally leaves a server for the rest of the collection even when an
            // assertion fails.
            server.Start();
        }
    }

    [Fact]
    public void AReconnectWhoseSignInIsRefusedRaisesTheReason() {
        KNmChete chete = AppServerFixture.Connect();
        object dataOut;
        string error;
        // The refused sign-in still leaves its user and password stored, so the sign-in after the
        // drop is refused as well, and its reason becomes the COMException's message.
        Assert.Equal(1, chete.ProgramLogin(new object[] { "ana", "mala" }, out dataOut, out error));
        Drop();
        COMException ex = Assert.Throws<COMException>(() => chete.EjecutarSQL(new object[] { "SELECT 1" }, out dataOut, out error));
        Assert.Equal("Usuario o clave no validos", ex.Message);
        chete.Dispose();
    }

    [Fact]
    public void DisposeClosesTheChannel() {
        // Disposing a client whose channel was never set is expected not to throw.
        new KNmChete().Dispose();
        KNmChete chete = AppServerFixture.SignIn();
        chete.Dispose();
        COMException ex = Assert.Throws<COMException>(() => chete.BuscarFechaServidor());
        // After Dispose a call fails with ObjectDisposedException, wrapped in a COMException whose
        // message starts with that type name.
        Assert.StartsWith("System.ObjectDisposedException", ex.Message);
    }
}
