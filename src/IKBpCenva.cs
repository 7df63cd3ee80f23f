/*
 * COM interface with a fixed GUID that exposes the application-server operations to COM clients.
 * KBpCenva implements it by forwarding each call to the WCF service, casting the object parameters
 * to arrays there.
 */
using System;
using System.Runtime.InteropServices;
namespace KBpCenvaBD {
    [ComVisible(true), Guid("ED5852F3-F9F6-4016-BE9D-9EE6CB6BC473")]
    public interface IKBpCenva {
        void Set_Appserver(string valueA, string valueB);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
