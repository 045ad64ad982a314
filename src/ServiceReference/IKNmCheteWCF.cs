namespace KNmCheteBD.ServiceReference {
    /// <summary>
    /// Interfaz de los metodos publicos del servidor, se crea una interfaz con la ServiceContract para permitir el uso del WCF
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", SessionMode=System.ServiceModel.SessionMode.Required, ConfigurationName="ServiceReference.IKNmCheteWCF")]
    public interface IKNmCheteWCF {
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="Delta">Un objeto que contiene los deltas: (AdoDs, DataSet)</param>
        /// <param name="MaxErrors">Indica cuantos errores deben suceder antes de abortar</param>
        /// <param name="ErrorCount">Identifica la cantidad de errores que sucedieron</param>
        /// <param name="OwnerData">Data provista por la aplicación </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKNmCheteWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="Count">Max numerto de registros a retornar</param>
        /// <param name="RecsOut">Numero de registros que fueron obtenidos</param>
        /// <param name="Options">Mascara que indica como la data debe ser retornada</param>
        /// <param name="CommandText">Optional query transaction</param>
        /// <param name="Params">Parametros opcionales </param>
        /// <param name="OwnerData">Data provista por la aplicación</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/AS_GetRecords", ReplyAction="http://kactus/IKNmCheteWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="ProviderName">Identifica el provider de los datos</param>
        /// <param name="Data">Información que avisa que tipo de información se necesita</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/AS_DataRequest", ReplyAction="http://kactus/IKNmCheteWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKNmCheteWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="OwnerData">Objeto que contiene la información de los parametros y sus valores</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/AS_GetParams", ReplyAction="http://kactus/IKNmCheteWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="Row">Objeto que contiene el/los filtros para la busqueda</param>
        /// <param name="RequestType">Identifica que tipo de opción se quiere obtener</param>
        /// <param name="OwnerData">Objeto con la información provista por la aplicación</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/AS_RowRequest", ReplyAction="http://kactus/IKNmCheteWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="ProviderName">nombre que identifica que provider debe accesar</param>
        /// <param name="CommandText">nombre que contiene la instrucción a ejecutar</param>
        /// <param name="Params">nombre que contiene los parametros que se van a usar</param>
        /// <param name="OwnerData">nombre de la tabla donde debe aplicar los cambios</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/AS_Execute", ReplyAction="http://kactus/IKNmCheteWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="pDataIN">objeto que contiene los datos de Usuario de conexión y Password, Aplicación </param>
        /// <param name="pDataOUT">valores de respuesta del login donde indica el estado de la misma</param>
        /// <param name="pStError">Error que indica el problema de la conexión</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/ProgramLogin", ReplyAction="http://kactus/IKNmCheteWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="pDataIN">Data que el usuario quiere pasar</param>
        /// <param name="pDataOUT">Data que el servidor pasa como retorno</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/Generic", ReplyAction="http://kactus/IKNmCheteWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKNmCheteWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="pStCodProg"></param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/ActualizarSalidas", ReplyAction="http://kactus/IKNmCheteWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="pArrPrograma"></param>
        /// <param name="pStParams"></param>
        /// <param name="pStTipUsua"></param>
        /// <param name="pStCodUsua"></param>
        /// <param name="pDataOUT"></param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKNmCheteWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="pDataIN"></param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/GenerarRMT", ReplyAction="http://kactus/IKNmCheteWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="pDataIN"></param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/AsignaEmpresa", ReplyAction="http://kactus/IKNmCheteWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);
        
        /// <summary>
        /// Interfaz del server 
        /// </summary>
        /// <param name="pDataIN"></param>
        /// <param name="pDataOUT"></param>
        /// <param name="pStError"></param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKNmCheteWCF/EjecutarSQL", ReplyAction="http://kactus/IKNmCheteWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
