using System;
using System.Configuration;
using KNmCheteBD;

/// <summary>
/// What a client program does: signs in with the user and password of its command line, keeps a company,
/// prints the server's date and the vigente programs, and closes the channel
/// </summary>
public static class Example {

    public static int Main(string[] args) {
        KNmChete chete = new KNmChete();
        chete.Set_Appserver(ConfigurationManager.AppSettings["Folder"], ConfigurationManager.AppSettings["Interface"]);
        try {
            object dataOut;
            string error;
            if (chete.ProgramLogin(new object[] { args[0], args[1] }, out dataOut, out error) != 0) {
                Console.WriteLine(error);
                return 1;
            }
            chete.AsignaEmpresa(new object[] { "01" });
            Console.WriteLine("Fecha del servidor: " + chete.BuscarFechaServidor());
            chete.EjecutarSQL(new object[] { "SELECT COD_PROG, PATH FROM PROGRAMAS WHERE VIGENTE = ?", "S" }, out dataOut, out error);
            Console.WriteLine(((object[])dataOut)[0]);
            return 0;
        }
        finally {
            chete.Dispose();
        }
    }
}
