#pragma warning disable 1591

namespace KNmCheteBD {
    
    
    /// <summary>
    /// Interfaz KNmChete
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("E8933E70-B773-42B5-8669-867E26FF7219")]
    public interface IKNmChete {
        
        /// <summary>
        /// Must be called before any other member. It creates the channel that every call uses, and
        /// the channel that InicializaServer rebuilds.
        /// </summary>
        void Set_Appserver(string pStCarpeta, string pStInterfaz);
        
        /// <summary>
        /// Returns 0 on channel errors instead of throwing, with the reason in p_txtError. A result
        /// of 1 is treated as a failed login when reconnecting. The input must be an object array.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        
        /// <summary>
        /// metodo generico que utilizan los programas para llamar el procedimiento en comun
        /// </summary>
        /// <param name="pDataIN">Data que el usuario quiere pasar</param>
        /// <param name="pDataOUT">Data que el servidor pasa como retorno</param>
        /// <returns></returns>
        int Generic(object pDataIN, out object pDataOUT);
        
        /// <summary>
        /// Metodo que busca en el servidor la fecha que tiene configurado
        /// </summary>
        /// <returns></returns>
        System.DateTime BuscarFechaServidor();
        
        /// <summary>
        /// Metodo que llama la actualizacion de los reportes en el servidor
        /// </summary>
        /// <param name="pStCodProg"></param>
        void ActualizarSalidas(string pStCodProg);
        
        /// <summary>
        /// Metodo que obtiene de un arreglo de programas los que estan vigentes
        /// </summary>
        /// <param name="pArrPrograma"></param>
        /// <param name="pStParams"></param>
        /// <param name="pStTipUsua"></param>
        /// <param name="pStCodUsua"></param>
        /// <param name="pDataOUT"></param>
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        
        /// <summary>
        /// permite generar en el servidor el RMT2ACCESS
        /// </summary>
        /// <param name="pDataIN"></param>
        /// <returns></returns>
        int GenerarRMT(object pDataIN);
        
        /// <summary>
        /// mantiene en memoria del servidor la empresa en uso
        /// </summary>
        /// <param name="pDataIN"></param>
        void AsignaEmpresa(object pDataIN);
        
        /// <summary>
        /// metodo encargado de ejecutar SQL individuales en el servidor
        /// </summary>
        /// <param name="pDataIN"></param>
        /// <param name="pDataOUT"></param>
        /// <param name="pStError"></param>
        /// <returns></returns>
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
#pragma warning restore 1591
