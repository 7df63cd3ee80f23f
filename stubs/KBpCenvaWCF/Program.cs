// Stand-in for the application server, which is not rebuilt here: it hosts IKBpCenvaWCF on
// net.tcp://localhost:PORT/IKBpCenvaWCF for the library's calls and computes each answer from what
// it is sent. Start: KBpCenvaWCF.exe PORT PROVIDER...
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using KBpCenvaBD.ServiceReference;

namespace KBpCenvaWCF {
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class Servidor : IKBpCenvaWCF {
        /// <summary> Rows of each provider, shared by all sessions. </summary>
        private static readonly Dictionary<string, List<string>> Proveedores = new Dictionary<string, List<string>>();
        private string usuario;
        private object empresa;

        public static void Main(string[] args) {
            foreach (string nombre in args.Skip(1)) {
                Proveedores[nombre] = new List<string>();
            }
            string direccion = "net.tcp://localhost:" + args[0] + "/IKBpCenvaWCF";
            ServiceHost host = new ServiceHost(typeof(Servidor));
            host.AddServiceEndpoint(typeof(IKBpCenvaWCF), new NetTcpBinding(SecurityMode.None), direccion);
            host.Open();
            Console.WriteLine("Escuchando en " + direccion);
            Thread.Sleep(Timeout.Infinite);
        }

        private void Sesion() {
            if (usuario == null) {
                throw new FaultException("La sesión no ha iniciado");
            }
        }

        private List<string> Filas(string ProviderName) {
            Sesion();
            List<string> filas;
            if (ProviderName == null || !Proveedores.TryGetValue(ProviderName, out filas)) {
                throw new FaultException("Proveedor desconocido: " + ProviderName);
            }
            return filas;
        }

        private void Agregar(string ProviderName, IEnumerable<string> nuevas) {
            List<string> filas = Filas(ProviderName);
            lock (filas) {
                filas.AddRange(nuevas);
            }
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData) {
            Agregar(ProviderName, Encoding.UTF8.GetString((byte[])Delta).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData) {
            List<string> filas = Filas(ProviderName);
            lock (filas) {
                List<string> salida = Count == -1 ? filas.ToList() : filas.Take(Count).ToList();
                RecsOut = salida.Count;
                return Encoding.UTF8.GetBytes(string.Join("\n", salida));
            }
        }

        public object AS_DataRequest(string ProviderName, object[] Data) {
            Filas(ProviderName);
            return string.Join(",", Data);
        }

        public object AS_GetProviderNames() {
            Sesion();
            return string.Join(",", Proveedores.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData) {
            List<string> filas = Filas(ProviderName);
            lock (filas) {
                return filas.Count;
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData) {
            Filas(ProviderName);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData) {
            Agregar(ProviderName, new[] { CommandText });
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            string usuarioNuevo = pDataIN != null && pDataIN.Length > 0 ? pDataIN[0] as string : null;
            if (string.IsNullOrEmpty(usuarioNuevo)) {
                pDataOUT = null;
                pStError = "Falta el usuario";
                return 1;
            }
            usuario = usuarioNuevo;
            pDataOUT = new object[] { usuario, OperationContext.Current.SessionId };
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT) {
            Sesion();
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor() {
            Sesion();
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg) {
            Sesion();
            Console.WriteLine("Salida del programa " + pStCodProg + " (" + usuario + ")");
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT) {
            Sesion();
            pDataOUT = pArrPrograma.Select(codigo => (object)(pStTipUsua + "/" + pStCodUsua + "/" + codigo)).ToArray();
        }

        public int GenerarRMT(object[] pDataIN) {
            Sesion();
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN) {
            Sesion();
            empresa = pDataIN[0];
            Console.WriteLine("Empresa " + empresa + " (" + usuario + ")");
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError) {
            Sesion();
            string sql = pDataIN[0] as string;
            if (string.IsNullOrEmpty(sql)) {
                pDataOUT = null;
                pStError = "La sentencia SQL está vacía";
                return 1;
            }
            pDataOUT = new object[] { empresa, sql };
            pStError = "";
            return 0;
        }
    }
}
