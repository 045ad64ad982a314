#pragma warning disable 1591

using System;

namespace KNmCheteBD {
    
    /// <summary>
    /// Declaración de interfaz de automatización para objeto KNmChete
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("6658C7B2-DC88-45DE-8A11-50645E6C429D")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ProgIdAttribute("KNmCheteBD.KNmChete")]
    public class KNmChete : IKNmChete, Midas.IAppServer, System.IDisposable {
        
        /// <summary>
        /// Channel to the server. Only Set_Appserver assigns it, so every call below needs
        /// Set_Appserver to have run first. InicializaServer replaces it after a dropped or
        /// timed-out connection.
        /// </summary>
        private ServiceReference.IKNmCheteWCF com;

        /// <summary>
        /// Login input and output from the last ProgramLogin. They are kept so InicializaServer can
        /// sign in again on a new channel without asking the caller.
        /// </summary>
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;
        /// <summary>
        /// Arguments of the last Set_Appserver call, reused by InicializaServer to rebuild the same
        /// channel.
        /// </summary>
        private string g_carpeta;
        private string g_interfaz;

        #region ApplyUpdates
        /// <summary>
        /// Metodo encargado de aplicar los cambios a la base de datos
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="Delta">Un objeto que contiene los deltas: (AdoDs, DataSet)</param>
        /// <param name="MaxErrors">Indica cuantos errores deben suceder antes de abortar</param>
        /// <param name="ErrorCount">Identifica la cantidad de errores que sucedieron</param>
        /// <param name="OwnerData">Data provista por la aplicación </param>
        /// <returns>Si la operación se ejecuto correctamente</returns>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            // Each wrapper turns server and channel errors into COMException so COM clients get an
            // HRESULT. Server faults keep only their message.
            try {
                object retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // COM clients cannot take a null reference as a variant result, so a null reply
                // becomes DBNull.
                return retorno == null ? System.DBNull.Value : retorno;
            } 
            catch (System.ServiceModel.FaultException faultEx) {
                throw new System.Runtime.InteropServices.COMException(faultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                // A communication error or timeout rebuilds the channel, signs in again and
                // retries the call once. The retry is not inside a try, so an exception from it
                // leaves this method unwrapped.
                InicializaServer();
                object retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return retorno == null ? System.DBNull.Value : retorno;
            }
            catch (System.TimeoutException) {
                InicializaServer();
                object retorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                return retorno == null ? System.DBNull.Value : retorno;
            }
            catch (System.Exception ex) {
                // Any other error is prefixed with its full type name, for example
                // "System.InvalidCastException" plus the message.
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #endregion

        #region AS_GetRecords
        /// <summary>
        /// Metodo que serializa los datos a enviar a los metodos de GetRecords
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="Count">Max numerto de registros a retornar</param>
        /// <param name="RecsOut">Numero de registros que fueron obtenidos</param>
        /// <param name="Options">Mascara que indica como la data debe ser retornada</param>
        /// <param name="CommandText">Optional query transaction</param>
        /// <param name="Params">Parametros opcionales </param>
        /// <param name="OwnerData">Data provista por la aplicación</param>
        /// <returns></returns>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) {
            // The contract expects a string, so a missing CommandText is sent as an empty string.
            if (CommandText == null) {
                CommandText = "";
            }
            // DBNull is replaced with an empty string before wrapping, so the server gets a
            // one-element array holding "" instead of DBNull.
            if (Params is System.DBNull) {
                Params = "";
            }

            object[] op;

            // An array from the caller is passed as is. Any other value, such as a single
            // parameter, is wrapped in a one-element array because the contract takes object[].
            if ((Params is object[]) && !(Params is System.DBNull)) {
                op = (object[])Params;
            }
            else {
                op = new object[1];
                op[0] = Params;
            }
            try {
                object retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref  op, ref OwnerData);
                // Params is reset to an empty string after the call. The caller gets "" back, not
                // the array sent or the array the server returned.
                Params = "";
                return retorno;
            } 
            catch (System.ServiceModel.FaultException faultEx) {
                throw new System.Runtime.InteropServices.COMException(faultEx.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                InicializaServer();
                object retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref  op, ref OwnerData);
                Params = "";
                return retorno;
            }
            catch (System.TimeoutException) {
                InicializaServer();
                object retorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref  op, ref OwnerData);
                Params = "";
                return retorno;
            }
            catch (System.Exception ex) {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }

        }
        #endregion

        #region AS_DataRequest
        /// <summary>
        /// Metodo que serializa los datos a enviar a los metedos de DataRequest
        /// </summary>
        /// <param name="ProviderName">Identifica el provider de los datos</param>
        /// <param name="Data">Información que avisa que tipo de información se necesita</param>
        /// <returns></returns>
        public object AS_DataRequest(string ProviderName, object Data) {
            // Data must be an object[] or DBNull. The cast runs before the try, so a cast failure
            // is not turned into a COMException here.
            object[] op;
            if (!(Data is System.DBNull)) {
                op = (object[])Data;
            }
            else {
                op = new object[1];
                op[0] = "";
            }
            try {
                return com.AS_DataRequest(ProviderName, op);
            } 
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                // Only a communication error leads to reconnecting and retrying once. A timeout is
                // reported to the caller with the session message.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, op);
            }
            catch (System.TimeoutException e) {
                // The text is the type name plus the fixed Message field, not the exception's own
                // message, so the user is told to sign in again.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion

        #region AS_GetProviderNames
        /// <summary>
        /// Metodo que obtiene el listado de provider que estan exportados por el servidor
        /// </summary>
        /// <returns></returns>
        public object AS_GetProviderNames() {
            try {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion

        #region AS_GetParams
        /// <summary>
        /// Metodo que obtiene el listado de parametros que están siendo usados en el servidor
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="OwnerData">Objeto que contiene la información de los parametros y sus valores</param>
        /// <returns></returns>
        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            try {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion

        #region AS_RowRequest
        /// <summary>
        /// Metodo que obtiene un registro de un provider en particular
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="Row">Objeto que contiene el/los filtros para la busqueda</param>
        /// <param name="RequestType">Identifica que tipo de opción se quiere obtener</param>
        /// <param name="OwnerData">Objeto con la información provista por la aplicación</param>
        /// <returns></returns>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            try {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException) {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion

        #region AS_Execute
        /// <summary>
        /// Metodo encargado de ejecutar una instrucción en el servidor SQL
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="CommandText">nombre que contiene la instrucción a ejecutar</param>
        /// <param name="Params">nombre que contiene los parametros que se van a usar</param>
        /// <param name="OwnerData">nombre de la tabla donde debe aplicar los cambios</param>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            // Unlike the record calls, this call is never retried after a dropped connection;
            // every channel error goes straight back to the caller.
            try {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion

        #region ProgramLogin
        /// <summary>
        /// Metodo encargado de realizar el login en el servidor
        /// </summary>
        /// <param name="p_data_in">objeto que contiene los datos de Usuario de conexión y Password, Aplicación </param>
        /// <param name="p_data_out">valores de respuesta del login donde indica el estado de la misma</param>
        /// <param name="p_txtError">Error que indica el problema de la conexión</param>
        /// <returns></returns>
        public Int32 ProgramLogin(System.Object p_data_in, out System.Object p_data_out, out System.String p_txtError) {
            // The input is stored before the cast, so a later reconnect reuses exactly what the
            // caller passed, even if this attempt fails.
            try {
                g_data_in = p_data_in;
                // p_data_in must be an object[]. The cast failure is caught by the general handler
                // below.
                Object[] pDataIN = (Object[])p_data_in;
                Object[] pDataOUT;
                int retorno = com.ProgramLogin(pDataIN, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return retorno;
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {

                // Channel errors do not throw here. The caller gets 0, the data out set to 0 and
                // the error text. InicializaServer also relies on this path.
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (System.TimeoutException e) {
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
        }
        #endregion

        #region Generic
        /// <summary>
        /// metodo generico que utilizan los programas para llamar el procedimiento en comun
        /// </summary>
        /// <param name="pDataIN">Data que el usuario quiere pasar</param>
        /// <param name="pDataOUT">Data que el servidor pasa como retorno</param>
        /// <returns></returns>
        public Int32 Generic(System.Object pDataIN, out System.Object pDataOUT) {
            // DBNull input is sent as a one-element array holding "", the same convention as
            // AS_DataRequest.
            Object[] pDATA;
            if (pDataIN is System.DBNull) {
                pDATA = new Object[1];
                pDATA[0] = "";
            }else{
                pDATA = (Object[])pDataIN;
            }
            try {
                Object[] retorno;
                int result = com.Generic(pDATA, out retorno);
                pDataOUT = retorno;
                return result;
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                // No reconnect happens here. Channel errors and timeouts go back as COMException
                // with the session message.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + this.Message);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + e.Message);
            }
        }
        #endregion

        #region BuscarFechaServidor
        /// <summary>
        /// Metodo que busca en el servidor la fecha que tiene configurado
        /// </summary>
        /// <returns></returns>
        public DateTime BuscarFechaServidor() {
            try {
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                // The session message is separated from the type name by two spaces.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion

        #region ActualizarSalidas
        /// <summary>
        /// Metodo que llama la actualizacion de los reportes en el servidor
        /// </summary>
        /// <param name="pStCodProg"></param>
        public void ActualizarSalidas(System.String pStCodProg) {
            try {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion

        #region BuscarPathProgramaArreglo
        /// <summary>
        /// Metodo que obtiene de un arreglo de programas los que estan vigentes
        /// </summary>
        /// <param name="pArrPrograma"></param>
        /// <param name="pStParams"></param>
        /// <param name="pStTipUsua"></param>
        /// <param name="pStCodUsua"></param>
        /// <param name="pDataOUT"></param>
        public void BuscarPathProgramaArreglo(System.Object pArrPrograma, System.String pStParams, System.String pStTipUsua, System.String pStCodUsua, out System.Object pDataOUT) {
            try {
                Object[] pData = (Object[])pArrPrograma;
                Object[] pDataO;
                com.BuscarPathProgramaArreglo(pData, pStParams, pStTipUsua, pStCodUsua, out pDataO);
                pDataOUT = pDataO;
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion

        #region GenerarRMT
        /// <summary>
        /// permite generar en el servidor el RMT2ACCESS
        /// </summary>
        /// <param name="pDataIN"></param>
        /// <returns></returns>
        public Int32 GenerarRMT(System.Object pDataIN) {
            try {
                Object[] pData = (Object[])pDataIN;
                return com.GenerarRMT(pData);
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion

        #region AsignaEmpresa
        /// <summary>
        /// mantiene en memoria del servidor la empresa en uso
        /// </summary>
        /// <param name="pDataIN"></param>
        public void AsignaEmpresa(System.Object pDataIN) {
            try {
                Object[] pData = (Object[])pDataIN;
                com.AsignaEmpresa(pData);
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.TimeoutException e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + this.Message);
            }
            catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion

        #region EjecutarSQL
        /// <summary>
        /// metodo encargado de ejecutar SQL individuales en el servidor
        /// </summary>
        /// <param name="pDataIN"></param>
        /// <param name="pDataOUT"></param>
        /// <param name="pStError"></param>
        /// <returns></returns>
        public Int32 EjecutarSQL(System.Object pDataIN, out System.Object pDataOUT, out System.String pStError) {
            // EjecutarSQL retries after both communication errors and timeouts, like
            // AS_ApplyUpdates and AS_GetRecords.
            try {
                Object[] pDATA = (Object[])pDataIN;
                Object[] pDataO;
                int retorno = com.EjecutarSQL(pDATA, out pDataO, out pStError);
                pDataOUT = pDataO;
                return retorno;
            }
            catch (System.ServiceModel.FaultException e) {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            } catch (System.ServiceModel.CommunicationException) {
                InicializaServer();
                // The input is cast again because the variables from the try block are out of
                // scope in this handler.
                Object[] pDATA = (Object[])pDataIN;
                Object[] pDataO;
                int retorno = com.EjecutarSQL(pDATA, out pDataO, out pStError);
                pDataOUT = pDataO;
                return retorno;
            }
            catch (System.TimeoutException) {
                InicializaServer();
                Object[] pDATA = (Object[])pDataIN;
                Object[] pDataO;
                int retorno = com.EjecutarSQL(pDATA, out pDataO, out pStError);
                pDataOUT = pDataO;
                return retorno;
            }catch (System.Exception e) {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + e.Message);
            }
        }
        #endregion

        #region Metodos de COM
        /// <summary>
        /// metodo que me crea el objeto de comunicación para comunicarse con el servidor
        /// </summary>
        /// <param name="pStCarpeta">carpeta a buscar en el servidor </param>
        /// <param name="pStInterfaz">interfaz del sistema que busca </param>
        public void Set_Appserver(string pStCarpeta, string pStInterfaz) {
            // These are stored first so InicializaServer can rebuild the same endpoint later.
            g_carpeta = pStCarpeta;
            g_interfaz = pStInterfaz;
            // The wrapper's Channel becomes the only channel used. The wrapper itself is not kept,
            // and any earlier channel is aborted, so a reconnect does not leave it open.
            KactusDiscovery.ServiceWrapper<ServiceReference.IKNmCheteWCF> svcProxy = new KactusDiscovery.ServiceWrapper<ServiceReference.IKNmCheteWCF>(pStCarpeta, pStInterfaz);
            if (com != null) {
                ((System.ServiceModel.IClientChannel)com).Abort();
            }
            com = svcProxy.Channel;
        }

        /// <summary>
        /// Message del error del canal del servidor
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

        /// <summary>
        /// Not subscribed to anything in this class. Faults are only handled in each method's catch
        /// blocks.
        /// </summary>
        private void OnChannelFaulted(object sender, EventArgs e) {
        }

        /// <summary>
        /// Metodo que inicializa el servidor
        /// </summary>
        private void InicializaServer() {
            // The channel is rebuilt before signing in, because the login has to go over the new
            // channel.
            Set_Appserver(g_carpeta, g_interfaz);
            // Only a login result of 1 is treated as failure. A 0 returned by ProgramLogin's own
            // channel handlers does not raise here, and the caller's retry then goes ahead.
            if ((ProgramLogin(g_data_in, out g_data_out, out g_Txterror)) == 1) {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Metodo que permite cerrar el canal de conexión con el servidor
        /// </summary>
        public void Dispose() {

            // The channel is null if Set_Appserver never ran.
            if (com != null) {
                // A faulted WCF channel throws on Close, so it is aborted instead; any other state
                // is closed normally.
                if (((System.ServiceModel.IClientChannel)com).State == System.ServiceModel.CommunicationState.Faulted) {
                    ((System.ServiceModel.IClientChannel)com).Abort();
                }
                else {
                    ((System.ServiceModel.IClientChannel)com).Close();
                }
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
