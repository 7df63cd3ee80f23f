/*
 * Forwards each COM call on KBpCenva to the session-based WCF channel held in com. COM variants
 * (object, DBNull) are turned into the object arrays the service contract expects, and array
 * results are copied back into the out and ref parameters. Server faults become a COMException
 * carrying the fault text. AS_ApplyUpdates, AS_GetRecords and EjecutarSQL react to a
 * CommunicationException or TimeoutException by calling InicializaServer and repeating the call
 * once. AS_DataRequest, AS_GetProviderNames, AS_GetParams and AS_RowRequest do so only for a
 * CommunicationException. Set_Appserver and ProgramLogin must run first, because the reconnect
 * reuses the host, port and login data they stored.
 */
using System;
using System.Runtime.InteropServices;
using KBpCenvaBD.ServiceReference;
using KactusDiscovery;
using Midas;

namespace KBpCenvaBD {
    public partial class KBpCenva : IAppServer {
        /// <summary>
        /// Proxy for the current WCF session. Set_Appserver replaces it, so calls always go to the
        /// channel created last.
        /// </summary>
        private IKBpCenvaWCF com;
        /// <summary>
        /// Login payload from the latest ProgramLogin call, kept so that InicializaServer can log
        /// in again with the same data after rebuilding the channel.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// Receives the output of the login replayed by InicializaServer. A reconnect does not
        /// update the out value the original caller got.
        /// </summary>
        private object g_data_out;
        /// <summary>
        /// Error text from the replayed login. InicializaServer throws it as a COMException when
        /// that login returns 1.
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// Host and port as given to Set_Appserver, reused when InicializaServer rebuilds the
        /// channel.
        /// </summary>
        private string g_host;
        private string g_port;
        /// <summary>
        /// A null result from the service is returned as DBNull.Value, which COM interop hands to
        /// the caller as a Null variant. The repeated calls in the retry branches sit outside the
        /// try, so if one of them fails as well, its exception reaches the caller unconverted.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            object _lsRetorno = null;
            try {
                _lsRetorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (_lsRetorno == null) {
                    _lsRetorno = DBNull.Value;
                }
                return _lsRetorno;
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                InicializaServer();
                _lsRetorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (_lsRetorno == null) {
                    _lsRetorno = DBNull.Value;
                }
                return _lsRetorno;
            } catch (System.TimeoutException timeoutException) {
                InicializaServer();
                _lsRetorno = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (_lsRetorno == null) {
                    _lsRetorno = DBNull.Value;
                }
                return _lsRetorno;
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }


        /// <summary>
        /// The service needs a non-null CommandText and an object array for Params, so both are
        /// normalised first. Null text becomes "", DBNull becomes "", and any non-array value is
        /// wrapped in a one-element array. For example, Params = 5 is sent as {5} and DBNull as
        /// {""}. Afterwards Params holds an array even if the caller passed a scalar.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData) {
            if (CommandText == null) {
                CommandText = "";
            }

            if (Params is DBNull) {
                Params = "";
            }
            Object[] _arr;
            if (Params is Object[]) {
                _arr = (Object[])Params;
            } else {
                _arr = new Object[1];
                _arr[0] = Params;
            }
            object _lsRetorno;
            try {
                _lsRetorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _arr, ref OwnerData);
                // Params hands back the array as the server returns it.
                Params = _arr;
                return _lsRetorno;
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                InicializaServer();
                _lsRetorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _arr, ref OwnerData);
                Params = _arr;
                return _lsRetorno;
            } catch (System.TimeoutException timeoutException) {
                InicializaServer();
                _lsRetorno = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref _arr, ref OwnerData);
                Params = _arr;
                return _lsRetorno;
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// DBNull is replaced by {""}. Any other value must already be an object array; a failed
        /// cast is caught below and reported as a COMException naming InvalidCastException.
        /// </summary>
        public object AS_DataRequest(string ProviderName, object Data) {
            Object[] _arr = null;
            try {
                if (!(Data is DBNull)) {
                    _arr = (Object[])Data;
                } else {
                    _arr = new Object[1];
                    _arr[0] = "";
                }
                return com.AS_DataRequest(ProviderName, _arr);
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                InicializaServer();
                return com.AS_DataRequest(ProviderName, _arr);
            } catch (System.TimeoutException timeoutException) {
                // The COMException text is the exception type name followed by the fixed
                // inactivity text in Message, not the timeout's own message.
                throw new COMException(timeoutException.GetType().FullName + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Error handling matches AS_DataRequest: one reconnect and retry after a lost connection,
        /// none after a timeout.
        /// </summary>
        public object AS_GetProviderNames() {
            try {
                return com.AS_GetProviderNames();
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                InicializaServer();
                return com.AS_GetProviderNames();
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// OwnerData is passed by reference, so any change the service makes reaches the caller.
        /// Failures are handled as in AS_GetProviderNames.
        /// </summary>
        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            try {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Row is forwarded unchanged as an object, without the array normalisation used elsewhere.
        /// Failures are handled as in AS_GetProviderNames.
        /// </summary>
        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            try {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// Never reconnects. A lost connection is reported with that exception's own message, and a
        /// timeout with the fixed text in Message. Params and OwnerData are forwarded by reference
        /// without normalisation.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            try {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                throw new COMException(communicationException.Message);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// The input is stored in g_data_in before the call, so InicializaServer later replays it
        /// even if this login failed. p_data_in must be an object array; anything else is caught
        /// and rethrown as a COMException.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError) {
            try {
                g_data_in = p_data_in;
                Object[] _lsRetorno;
                int resultado = com.ProgramLogin((Object[])p_data_in, out _lsRetorno, out p_txtError);
                p_data_out = _lsRetorno;
                return resultado;
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                p_data_out = 0;
                p_txtError = communicationException.Message;
                return 0;
            } catch (System.TimeoutException timeoutException) {
                p_data_out = 0;
                p_txtError = timeoutException.Message;
                return 0;
            } catch (Exception ex) {
                throw new COMException(ex.Message);
            }
        }
        /// <summary>
        /// DBNull input becomes {""}. The cast of any other value runs before the try, so a
        /// non-array argument raises InvalidCastException itself rather than a COMException. There
        /// is no retry: lost connections and timeouts are both reported with the fixed text in
        /// Message.
        /// </summary>
        public int Generic(object pDataIN, out object pDataOUT) {
            Object[] Arreglo;
            if ((pDataIN is System.DBNull)) {
                Arreglo = new Object[1];
                Arreglo[0] = "";
            } else {
                Arreglo = (Object[])pDataIN;
            }
            try {
                Object[] __arr;
                int intValue = com.Generic(Arreglo, out __arr);
                pDataOUT = __arr;
                return intValue;

            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                throw new COMException(communicationException.GetType().FullName + Message);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }
        /// <summary>
        /// From here through AsignaEmpresa, methods never reconnect. Non-fault errors become
        /// COMException text made of the type name, two spaces, and either the fixed Message text
        /// (lost connection, timeout) or the exception's own message.
        /// </summary>
        public DateTime BuscarFechaServidor() {
            try {
                return com.BuscarFechaServidor();
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                throw new COMException(communicationException.GetType().FullName + "  " + Message);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + "  " + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        public void ActualizarSalidas(string pStCodProg) {
            try {
                com.ActualizarSalidas(pStCodProg);
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                throw new COMException(communicationException.GetType().FullName + "  " + Message);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + "  " + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// pArrPrograma must be an object array. The service's array result comes back through
        /// pDataOUT.
        /// </summary>
        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT) {
            try {
                Object[] _lsRetorno;
                com.BuscarPathProgramaArreglo((Object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out _lsRetorno);
                pDataOUT = _lsRetorno;
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                throw new COMException(communicationException.GetType().FullName + "  " + Message);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + "  " + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// The object-array cast of pDataIN happens inside the try, so a wrong type surfaces as a
        /// COMException naming InvalidCastException.
        /// </summary>
        public Int32 GenerarRMT(object pDataIN) {
            try {
                return com.GenerarRMT((Object[])pDataIN);
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                throw new COMException(communicationException.GetType().FullName + "  " + Message);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + "  " + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// Nothing is returned, so success shows only as the absence of an exception.
        /// </summary>
        public void AsignaEmpresa(object pDataIN) {
            try {
                com.AsignaEmpresa((Object[])pDataIN);
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                throw new COMException(communicationException.GetType().FullName + "  " + Message);
            } catch (System.TimeoutException timeoutException) {
                throw new COMException(timeoutException.GetType().FullName + "  " + Message);
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        /// <summary>
        /// Like AS_ApplyUpdates, both a lost connection and a timeout lead to one reconnect and a
        /// repeat with the same pDataIN, and a failure of the repeat is not converted. pStError
        /// carries the service's own error text, separate from any thrown exception.
        /// </summary>
        public Int32 EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError) {
            Object[] _lsRetorno;
            Int32 retorno;
            try {
                retorno = com.EjecutarSQL((Object[])pDataIN, out _lsRetorno, out pStError);
                pDataOUT = _lsRetorno;
                return retorno;
            } catch (System.ServiceModel.FaultException ex) {
                throw new COMException(ex.Message);
            } catch (System.ServiceModel.CommunicationException communicationException) {
                InicializaServer();
                retorno = com.EjecutarSQL((Object[])pDataIN, out _lsRetorno, out pStError);
                pDataOUT = _lsRetorno;
                return retorno;
            } catch (System.TimeoutException timeoutException) {
                InicializaServer();
                retorno = com.EjecutarSQL((Object[])pDataIN, out _lsRetorno, out pStError);
                pDataOUT = _lsRetorno;
                return retorno;
            } catch (Exception ex) {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
    }
}
