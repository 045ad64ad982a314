using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using KNmCheteBD;
using Xunit;

/// <summary>
/// The stand-in application server, started as the README starts it, once for the tests that need it;
/// a test can end it and start it again on the same address
/// </summary>
public class AppServerFixture : IDisposable {

    Process server;

    public AppServerFixture() {
        Start();
    }

    public void Start() {
        string root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "README.md"))) {
            root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
        }
        server = Process.Start(new ProcessStartInfo("mono", "stubs/AppServer/bin/Debug/net48/AppServer.exe") {
            WorkingDirectory = root, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
        Assert.StartsWith("Listening at", server.StandardOutput.ReadLine());
    }

    public void Stop() {
        server.Kill();
        server.WaitForExit();
    }

    public void Dispose() {
        Stop();
    }

    /// <summary>
    /// A client with its channel set, as a client program makes it
    /// </summary>
    public static KNmChete Connect() {
        // Mono's net.tcp listener can lose a connection that comes while the last session still closes
        System.Threading.Thread.Sleep(300);
        KNmChete chete = new KNmChete();
        chete.Set_Appserver(ConfigurationManager.AppSettings["Folder"], ConfigurationManager.AppSettings["Interface"]);
        return chete;
    }

    public static KNmChete SignIn() {
        KNmChete chete = Connect();
        object dataOut;
        string error;
        Assert.Equal(0, chete.ProgramLogin(new object[] { "ana", "secreto" }, out dataOut, out error));
        return chete;
    }

    /// <summary>
    /// The rows of a packet; a packet with no rows has no table
    /// </summary>
    public static DataRowCollection Rows(object packet) {
        DataSet set = new DataSet();
        set.ReadXml(new StringReader((string)packet));
        return (set.Tables.Count == 0 ? set.Tables.Add() : set.Tables[0]).Rows;
    }

    /// <summary>
    /// The rows of an EjecutarSQL query
    /// </summary>
    public static DataRowCollection Query(KNmChete chete, params object[] sqlAndValues) {
        object dataOut;
        string error;
        Assert.Equal(0, chete.EjecutarSQL(sqlAndValues, out dataOut, out error));
        return Rows(((object[])dataOut)[0]);
    }
}

[CollectionDefinition("AppServer")]
public class AppServerCollection : ICollectionFixture<AppServerFixture> {
}
