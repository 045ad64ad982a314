// Stand-in for the application server that KNmChete reaches (not held by this repository, not rebuilt): a console
// program that serves the project's contract ServiceReference.IKNmCheteWCF over net.tcp from one SQLite database in
// memory, made at start from seed.sql, so that the library's code runs for real.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Mono.Data.Sqlite;
using KNmCheteBD.ServiceReference;

namespace AppServer {

    public static class Program {

        /// <summary>
        /// Listens at {Address}/{Folder}/{Interface} until standard input ends or a line is read
        /// </summary>
        public static void Main() {
            System.Collections.Specialized.NameValueCollection settings = ConfigurationManager.AppSettings;
            AppServer.Open(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["Seed"])));
            string endpoint = settings["Address"] + "/" + settings["Folder"] + "/" + settings["Interface"];
            ServiceHost host = new ServiceHost(typeof(AppServer));
            host.AddServiceEndpoint(typeof(IKNmCheteWCF), new NetTcpBinding(SecurityMode.None), endpoint);
            // Mono's WCF stops accepting clients after 10 open sessions unless the throttle says otherwise
            host.Description.Behaviors.Add(new System.ServiceModel.Description.ServiceThrottlingBehavior { MaxConcurrentSessions = 1000, MaxConcurrentCalls = 1000, MaxConcurrentInstances = 1000 });
            host.Open();
            Console.WriteLine("Listening at " + endpoint);
            Console.In.ReadLine();
            host.Close();
        }
    }

    /// <summary>
    /// One instance per client session: it keeps the signed-in user and the company. Mono's WCF sends a
    /// FaultException's own text to the client only with IncludeExceptionDetailInFaults
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServer : IKNmCheteWCF {

        static SqliteConnection db;
        string user;
        string company;

        public static void Open(string seed) {
            db = new SqliteConnection("Data Source=:memory:");
            db.Open();
            int affected;
            Run(seed, new object[0], -1, out affected);
        }

        /// <summary>
        /// Runs sql with values bound to its ? placeholders, one call at a time: a query gives its rows as
        /// strings, at most max of them (max &lt; 0: all); any other statement gives null and the rows affected
        /// </summary>
        static DataTable Run(string sql, IEnumerable<object> values, int max, out int affected) {
            lock (db) {
                using (SqliteCommand cmd = new SqliteCommand(sql, db)) {
                    foreach (object value in values) {
                        cmd.Parameters.Add(new SqliteParameter { Value = value });
                    }
                    using (SqliteDataReader reader = cmd.ExecuteReader()) {
                        affected = reader.RecordsAffected;
                        if (reader.FieldCount == 0) {
                            return null;
                        }
                        DataTable table = new DataTable("Table");
                        for (int i = 0; i < reader.FieldCount; i++) {
                            table.Columns.Add(reader.GetName(i), typeof(string));
                        }
                        while ((max < 0 || table.Rows.Count < max) && reader.Read()) {
                            table.Rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : Convert.ToString(reader.GetValue(i), System.Globalization.CultureInfo.InvariantCulture)).ToArray());
                        }
                        return table;
                    }
                }
            }
        }

        static DataTable Query(string sql, params object[] values) {
            int affected;
            return Run(sql, values, -1, out affected);
        }

        static int Execute(string sql, params object[] values) {
            int affected;
            Run(sql, values, -1, out affected);
            return affected;
        }

        /// <summary>
        /// A packet of rows: the XML of a DataSet
        /// </summary>
        static string Packet(DataTable table) {
            DataSet set = new DataSet();
            set.Tables.Add(table);
            return set.GetXml();
        }

        static string Quote(string name) {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        void SignedIn() {
            if (user == null) {
                throw new FaultException("La sesion no ha ingresado: llame primero ProgramLogin");
            }
        }

        /// <summary>
        /// The provider's table, quoted, once it is found among the database's tables
        /// </summary>
        string Provider(string name) {
            SignedIn();
            if (!((string)AS_GetProviderNames()).Split(',').Contains(name)) {
                throw new FaultException("El provider " + name + " no existe");
            }
            return Quote(name);
        }

        static string[] Columns(string table) {
            return Query("SELECT * FROM " + table + " LIMIT 0").Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            if (Query("SELECT USUARIO FROM USUARIOS WHERE USUARIO = ? AND CLAVE = ?", pDataIN[0], pDataIN[1]).Rows.Count == 0) {
                pDataOUT = new object[0];
                pStError = "Usuario o clave no validos";
                return 1;
            }
            user = (string)pDataIN[0];
            pDataOUT = new object[] { user };
            pStError = "";
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN) {
            SignedIn();
            company = Convert.ToString(pDataIN[0]);
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT) {
            SignedIn();
            pDataOUT = new object[] { user, company }.Concat(pDataIN).ToArray();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor() {
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg) {
            SignedIn();
            if (Query("SELECT COD_PROG FROM PROGRAMAS WHERE COD_PROG = ?", pStCodProg).Rows.Count == 0) {
                throw new FaultException("El programa " + pStCodProg + " no existe");
            }
            Execute("INSERT INTO SALIDAS (COD_PROG, FECHA) VALUES (?, ?)", pStCodProg, DateTime.Now);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT) {
            SignedIn();
            pDataOUT = pArrPrograma.SelectMany(cod => Query("SELECT PATH FROM PROGRAMAS WHERE COD_PROG = ? AND VIGENTE = 'S'", cod).Rows.Cast<DataRow>().Select(r => r[0])).ToArray();
        }

        public int GenerarRMT(object[] pDataIN) {
            SignedIn();
            return pDataIN.Sum(dato => Execute("INSERT INTO RMT2ACCESS (USUARIO, EMPRESA, DATO) VALUES (?, ?, ?)", user, company, dato));
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            SignedIn();
            try {
                int affected;
                DataTable rows = Run((string)pDataIN[0], pDataIN.Skip(1), -1, out affected);
                pDataOUT = new object[] { rows == null ? (object)affected : Packet(rows) };
                pStError = "";
                return 0;
            }
            catch (SqliteException e) {
                pDataOUT = new object[0];
                pStError = e.Message;
                return 1;
            }
        }

        public object AS_GetProviderNames() {
            SignedIn();
            return Query("SELECT group_concat(name, ',') FROM sqlite_master WHERE type = 'table'").Rows[0][0];
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData) {
            string table = Provider(ProviderName);
            int affected;
            DataTable rows = Run(string.IsNullOrEmpty(CommandText) ? "SELECT * FROM " + table : CommandText, Params.Where(p => p != null && !"".Equals(p)), Count, out affected);
            RecsOut = rows.Rows.Count;
            return Packet(rows);
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            string table = Provider(ProviderName);
            DataSet delta = new DataSet();
            delta.ReadXml(new StringReader((string)Delta));
            ErrorCount = 0;
            string first = null;
            foreach (DataRow row in delta.Tables.Cast<DataTable>().Take(1).SelectMany(t => t.Rows.Cast<DataRow>())) {
                DataColumn[] columns = row.Table.Columns.Cast<DataColumn>().ToArray();
                try {
                    Execute("INSERT OR REPLACE INTO " + table + " (" + string.Join(", ", columns.Select(c => Quote(c.ColumnName))) + ") VALUES (" + string.Join(", ", columns.Select(c => "?")) + ")", row.ItemArray);
                }
                catch (SqliteException e) {
                    ErrorCount++;
                    first = first ?? e.Message;
                    if (MaxErrors >= 0 && ErrorCount > MaxErrors) {
                        break;
                    }
                }
            }
            return first;
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            return string.Join(",", Columns(Provider(ProviderName)));
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            string table = Provider(ProviderName);
            return Packet(Query("SELECT * FROM " + table + " WHERE " + Quote(Columns(table)[0]) + " = ?", Row));
        }

        public object AS_DataRequest(string ProviderName, object[] Data) {
            string table = Provider(ProviderName);
            DataTable count = "".Equals(Data[0])
                ? Query("SELECT COUNT(*) FROM " + table)
                : Query("SELECT COUNT(*) FROM " + table + " WHERE " + Quote(Columns(table)[0]) + " = ?", Data[0]);
            return Convert.ToInt32(count.Rows[0][0]);
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            Provider(ProviderName);
            OwnerData = "".Equals(Params) ? Execute(CommandText) : Execute(CommandText, Params);
        }
    }
}
