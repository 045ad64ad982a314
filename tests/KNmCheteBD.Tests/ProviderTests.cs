using System;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using KNmCheteBD;
using Xunit;

[Collection("AppServer")]
public class ProviderTests {

    /// <summary>
    /// Gives the named column's value from each row of the packet, in row order; a packet with no
    /// table gives an empty array, because Rows then adds an empty one.
    /// </summary>
    static object[] Column(object packet, string name) {
        return AppServerFixture.Rows(packet).Cast<DataRow>().Select(r => r[name]).ToArray();
    }

    [Fact]
    public void AS_GetProviderNamesNamesTheTables() {
        KNmChete chete = AppServerFixture.SignIn();
        // The names are compared as one comma-joined string, so their order counts as well as
        // which names appear.
        Assert.Equal("USUARIOS,PROGRAMAS,SALIDAS,RMT2ACCESS", chete.AS_GetProviderNames());
        chete.Dispose();
    }

    [Fact]
    public void AS_GetRecordsGivesAllRowsAtMostCountOrThoseOfTheCommand() {
        KNmChete chete = AppServerFixture.SignIn();
        int recsOut;
        // The test expects the call to replace the ref Params with an empty string, both when it
        // starts as DBNull.Value and, further on, when it holds an array of values.
        object parameters = DBNull.Value;
        object ownerData = null;
        object packet = chete.AS_GetRecords("PROGRAMAS", -1, out recsOut, 0, null, ref parameters, ref ownerData);
        Assert.Equal("", parameters);
        // Assert.Subset takes the superset second, so all three seeded codes must be among those
        // returned, while rows that other tests store may also appear.
        Assert.Subset(Column(packet, "COD_PROG").ToHashSet(), new object[] { "NM001", "NM002", "NM003" }.ToHashSet());
        Assert.Equal(AppServerFixture.Rows(packet).Count, recsOut);
        // An empty CommandText reads the whole table just as null does, and Count 2 caps the rows
        // at two.
        packet = chete.AS_GetRecords("PROGRAMAS", 2, out recsOut, 0, "", ref parameters, ref ownerData);
        Assert.Equal(2, recsOut);
        Assert.Equal(2, AppServerFixture.Rows(packet).Count);
        parameters = new object[] { "N" };
        // The array's items are bound to the ? placeholders in order; NM003 is expected to be the
        // only program whose VIGENTE is N.
        packet = chete.AS_GetRecords("PROGRAMAS", -1, out recsOut, 0, "SELECT * FROM PROGRAMAS WHERE VIGENTE = ?", ref parameters, ref ownerData);
        Assert.Equal(new object[] { "NM003" }, Column(packet, "COD_PROG"));
        Assert.Equal("", parameters);
        chete.Dispose();
    }

    [Fact]
    public void AS_ApplyUpdatesStoresTheRowsOrCountsTheFailures() {
        KNmChete chete = AppServerFixture.SignIn();
        int errorCount;
        object ownerData = null;
        string delta = "<NewDataSet><Table><COD_PROG>AP01</COD_PROG><PATH>a/AP01.exe</PATH><VIGENTE>S</VIGENTE></Table>"
            + "<Table><COD_PROG>AP02</COD_PROG><PATH>a/AP02.exe</PATH><VIGENTE>S</VIGENTE></Table></NewDataSet>";
        // A delta whose rows all store without error is expected to come back as DBNull.Value.
        Assert.Equal(DBNull.Value, chete.AS_ApplyUpdates("PROGRAMAS", delta, 0, out errorCount, ref ownerData));
        Assert.Equal(0, errorCount);
        int recsOut;
        object parameters = new object[] { "a/%" };
        // The LIKE pattern picks only the rows just stored, and ORDER BY fixes their order for the
        // array comparison.
        object packet = chete.AS_GetRecords("PROGRAMAS", -1, out recsOut, 0, "SELECT * FROM PROGRAMAS WHERE PATH LIKE ? ORDER BY COD_PROG", ref parameters, ref ownerData);
        Assert.Equal(new object[] { "AP01", "AP02" }, Column(packet, "COD_PROG"));
        // AP04 and AP05 carry no VIGENTE, so the test expects each of them to fail on a NOT NULL
        // rule while AP03 stores.
        delta = "<NewDataSet><Table><COD_PROG>AP03</COD_PROG><PATH>b/AP03.exe</PATH><VIGENTE>S</VIGENTE></Table>"
            + "<Table><COD_PROG>AP04</COD_PROG><PATH>b/AP04.exe</PATH></Table>"
            + "<Table><COD_PROG>AP05</COD_PROG><PATH>b/AP05.exe</PATH></Table></NewDataSet>";
        Assert.Contains("NOT NULL", (string)chete.AS_ApplyUpdates("PROGRAMAS", delta, -1, out errorCount, ref ownerData));
        Assert.Equal(2, errorCount);
        chete.Dispose();
    }

    [Fact]
    public void AS_GetParamsGivesTheColumnNames() {
        KNmChete chete = AppServerFixture.SignIn();
        object ownerData = null;
        // Column names come joined by commas in the table's column order.
        Assert.Equal("COD_PROG,FECHA", chete.AS_GetParams("SALIDAS", ref ownerData));
        chete.Dispose();
    }

    [Fact]
    public void AS_RowRequestGivesTheRowsOfTheFirstColumnsValue() {
        KNmChete chete = AppServerFixture.SignIn();
        object ownerData = null;
        // The Row value is matched against the table's first column, here COD_PROG.
        Assert.Equal(new object[] { "nomina/NM002.exe" }, Column(chete.AS_RowRequest("PROGRAMAS", "NM002", 0, ref ownerData), "PATH"));
        chete.Dispose();
    }

    [Fact]
    public void AS_DataRequestCountsTheRowsOfAValueOrAllRows() {
        KNmChete chete = AppServerFixture.SignIn();
        // The first item of an array is the value to count; DBNull.Value counts every row, and
        // USUARIOS is expected to hold one row.
        Assert.Equal(1, chete.AS_DataRequest("PROGRAMAS", new object[] { "NM001" }));
        Assert.Equal(1, chete.AS_DataRequest("USUARIOS", DBNull.Value));
        // A plain string instead of an array is expected to raise an InvalidCastException itself,
        // not the COMException that other failures give.
        Assert.Throws<InvalidCastException>(() => chete.AS_DataRequest("PROGRAMAS", "NM001"));
        chete.Dispose();
    }

    [Fact]
    public void AS_ExecuteGivesTheRowsAffectedInOwnerData() {
        KNmChete chete = AppServerFixture.SignIn();
        // A single value that is not an array is bound as the one placeholder value.
        object parameters = "NM003";
        object ownerData = null;
        // PATH = PATH leaves the data unchanged but still counts the one matched row, so ownerData
        // receives 1.
        chete.AS_Execute("PROGRAMAS", "UPDATE PROGRAMAS SET PATH = PATH WHERE COD_PROG = ?", ref parameters, ref ownerData);
        Assert.Equal(1, ownerData);
        chete.Dispose();
    }

    [Fact]
    public void AProviderThatIsNotATableGivesTheFaultsMessage() {
        KNmChete chete = AppServerFixture.SignIn();
        object ownerData = null;
        // The server's fault text reaches the caller unchanged as the COMException's message.
        COMException ex = Assert.Throws<COMException>(() => chete.AS_GetParams("NO_TABLE", ref ownerData));
        Assert.Equal("El provider NO_TABLE no existe", ex.Message);
        chete.Dispose();
    }
}
