/*
 * COM-registered client object that keeps one WCF channel to the application server. Set_Appserver
 * opens the channel for a host and port and must run before any forwarding call. Dispose aborts a
 * faulted channel rather than closing it, because closing a faulted channel throws.
 */
using System;
using Midas;
using System.Runtime.InteropServices;
using KactusDiscovery;
namespace KBpCenvaBD {
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Guid("3C6B27F7-E3D8-44AE-ACD9-1379FFBE5AD5"), ProgId("KBpCenvaBD.KBpCenva")]
    public partial class KBpCenva : IKBpCenva, IDisposable {


        /// <summary>
        /// Fixed text used in COMException messages for lost connections and timeouts that are not
        /// retried.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary> 
        /// Constructor 
        /// </summary> 
        public KBpCenva() {
        }

        /// <summary>
        /// Rebuilds the channel from the stored host and port, then replays the stored login. A
        /// login result of 1 throws with the server's error text.
        /// </summary>
        private void InicializaServer() {
            Set_Appserver(g_host, g_port);

            int retorno = ProgramLogin(g_data_in, out g_data_out, out g_Txterror);
            if (retorno == 1) {
                throw new COMException(g_Txterror);
            }
        }

        public void Set_Appserver(string valueA, string valueB) {
            g_host = valueA;
            g_port = valueB;
            // The previous channel is aborted, which drops its connection and server session.
            if (com != null) {
                ((System.ServiceModel.IClientChannel)com).Abort();
            }
            com = new ServiceWrapper<ServiceReference.IKBpCenvaWCF>(valueA, valueB).Channel;
        }
        private void OnChannelFaulted(object sender, EventArgs e) {
        }
        public void Dispose() {
            if (com != null) {
                System.ServiceModel.IClientChannel channel = (System.ServiceModel.IClientChannel)com;
                if (channel.State == System.ServiceModel.CommunicationState.Faulted) {
                    channel.Abort();
                } else {
                    channel.Close();
                }
            }
        }
    }
}
