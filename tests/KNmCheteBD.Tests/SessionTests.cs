using System;
using System.Linq;
using System.Runtime.InteropServices;
using KNmCheteBD;
using Xunit;

[Collection("AppServer")]
public class SessionTests {

    [Fact]
    public void ProgramLoginSignsInAKnownUserAndGivesTheReasonOtherwise() {
        KNmChete chete = AppServerFixture.Connect();
        object dataOut;
        string error;
        Assert.Equal(1, chete.ProgramLogin(new object[] { "ana", "mala" }, out dataOut, out error));
        // A refused sign-in returns 1, an empty dataOut and the reason in error.
        Assert.Empty((object[])dataOut);
        Assert.Equal("Usuario o clave no validos", error);
        Assert.Equal(0, chete.ProgramLogin(new object[] { "ana", "secreto" }, out dataOut, out error));
        Assert.Equal(new object[] { "ana" }, (object[])dataOut);
        chete.Dispose();
    }

    [Fact]
    public void ACallBeforeSigningInGivesTheFaultText() {
        KNmChete chete = AppServerFixture.Connect();
        COMException ex = Assert.Throws<COMException>(() => chete.AsignaEmpresa(new object[] { "01" }));
        // Before ProgramLogin the server's fault text reaches the caller unchanged as the
        // COMException's message.
        Assert.Equal("La sesion no ha ingresado: llame primero ProgramLogin", ex.Message);
        chete.Dispose();
    }

    [Fact]
    public void GenericAnswersWithTheUserTheCompanyAndTheItemsSent() {
        KNmChete chete = AppServerFixture.SignIn();
        chete.AsignaEmpresa(new object[] { "07" });
        object dataOut;
        // Generic returns the number of items sent and answers with the user and the company,
        // followed by those items.
        Assert.Equal(2, chete.Generic(new object[] { "a", "b" }, out dataOut));
        Assert.Equal(new object[] { "ana", "07", "a", "b" }, (object[])dataOut);
        // DBNull.Value as the input is expected to arrive as a single empty-string item, so the
        // count is 1.
        Assert.Equal(1, chete.Generic(DBNull.Value, out dataOut));
        Assert.Equal(new object[] { "ana", "07", "" }, (object[])dataOut);
        chete.Dispose();
    }

    [Fact]
    public void BuscarFechaServidorGivesTheServersDate() {
        KNmChete chete = AppServerFixture.SignIn();
        // Client and server run on the same machine, so a window of one minute either way allows
        // for the call's delay.
        Assert.InRange(chete.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        chete.Dispose();
    }

    [Fact]
    public void ActualizarSalidasAddsARowForAKnownProgramOnly() {
        KNmChete chete = AppServerFixture.SignIn();
        string count = "SELECT COUNT(*) AS N FROM SALIDAS WHERE COD_PROG = ?";
        // Packet values come back as strings, hence the int.Parse here and the ToString comparison
        // below; reading a count first allows for rows already stored.
        int before = int.Parse((string)AppServerFixture.Query(chete, count, "NM002")[0]["N"]);
        chete.ActualizarSalidas("NM002");
        Assert.Equal((before + 1).ToString(), AppServerFixture.Query(chete, count, "NM002")[0]["N"]);
        COMException ex = Assert.Throws<COMException>(() => chete.ActualizarSalidas("XX999"));
        Assert.Equal("El programa XX999 no existe", ex.Message);
        chete.Dispose();
    }

    [Fact]
    public void BuscarPathProgramaArregloGivesTheVigentePathsInTheOrderAsked() {
        KNmChete chete = AppServerFixture.SignIn();
        object dataOut;
        // The paths keep the order of the codes asked; NM003, which is not vigente, and the
        // unknown XX999 are left out without any error.
        chete.BuscarPathProgramaArreglo(new object[] { "NM002", "NM003", "XX999", "NM001" }, "", "", "ana", out dataOut);
        Assert.Equal(new object[] { "nomina/NM002.exe", "nomina/NM001.exe" }, (object[])dataOut);
        chete.Dispose();
    }

    [Fact]
    public void GenerarRMTInsertsARowAnItem() {
        KNmChete chete = AppServerFixture.SignIn();
        chete.AsignaEmpresa(new object[] { "09" });
        // A fresh Guid keeps rows from other tests and runs out of the count, and sending it twice
        // stores two rows.
        string dato = Guid.NewGuid().ToString();
        Assert.Equal(2, chete.GenerarRMT(new object[] { dato, dato }));
        Assert.Equal(2, AppServerFixture.Query(chete, "SELECT * FROM RMT2ACCESS WHERE USUARIO = ? AND EMPRESA = ? AND DATO = ?", "ana", "09", dato).Count);
        chete.Dispose();
    }

    [Fact]
    public void EjecutarSQLRunsQueriesAndStatementsAndReportsBadSql() {
        KNmChete chete = AppServerFixture.SignIn();
        Assert.Equal(new[] { "NM003" }, AppServerFixture.Query(chete, "SELECT COD_PROG FROM PROGRAMAS WHERE VIGENTE = ?", "N").Cast<System.Data.DataRow>().Select(r => r[0]));
        object dataOut;
        string error;
        // A statement that returns no rows puts its count of affected rows, an int, as the only
        // item of dataOut.
        Assert.Equal(0, chete.EjecutarSQL(new object[] { "INSERT INTO SALIDAS (COD_PROG, FECHA) VALUES (?, ?)", "NM001", "2026-01-01" }, out dataOut, out error));
        Assert.Equal(new object[] { 1 }, (object[])dataOut);
        // Bad SQL returns 1, an empty dataOut and the SQLite message in error, instead of raising
        // an exception.
        Assert.Equal(1, chete.EjecutarSQL(new object[] { "SELECT * FROM NO_TABLE" }, out dataOut, out error));
        Assert.Empty((object[])dataOut);
        Assert.Contains("no such table: NO_TABLE", error);
        chete.Dispose();
    }
}
