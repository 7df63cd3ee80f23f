/*
 * Runs the KBpCenva client against a separate server process for each test, and checks its
 * answers, the COMException it raises on failure, and what it does after the server restarts.
 * Entrar logs in first because the server rejects other calls before a login. Reiniciar restarts
 * the server, which drops its rows and its session.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace KBpCenvaBD.Tests {
    /// <summary>
    /// Each test drives a real KBpCenva against its own stand-in server (stubs/KBpCenvaWCF), started
    /// under mono on a free loopback port; stopping it drops the session.
    /// </summary>
    public class KBpCenvaTests : IDisposable {
        /// <summary>
        /// The only provider passed on the server's command line, so it is the whole list the
        /// server reports.
        /// </summary>
        private const string Proveedor = "Clientes";
        private readonly KBpCenva kbp = new KBpCenva();
        private readonly string puerto;
        private Process servidor;
        private object owner;

        public KBpCenvaTests() {
            // Port 0 lets the OS pick a free loopback port; the listener stops at once so the
            // server can bind that number.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            puerto = ((IPEndPoint)libre.LocalEndpoint).Port.ToString();
            libre.Stop();
            Iniciar();
            kbp.Set_Appserver("localhost", puerto);
        }

        private void Iniciar() {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/KBpCenvaWCF/bin/Debug/net48/KBpCenvaWCF.exe");
            servidor = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + puerto + " " + Proveedor) { UseShellExecute = false, RedirectStandardOutput = true });
            // The server prints a line only after its host has opened, so this read waits until
            // the endpoint accepts connections.
            servidor.StandardOutput.ReadLine();
        }

        private void Reiniciar() {
            servidor.Kill();
            // Makes sure the old process is gone before a new one binds the same port.
            servidor.WaitForExit();
            Iniciar();
        }

        private int Login(string usuario, out object datos, out string error) {
            return kbp.ProgramLogin(new object[] { usuario, "clave" }, out datos, out error);
        }

        private void Entrar() {
            object datos;
            string error;
            Assert.Equal(0, Login("ana", out datos, out error));
        }

        private string Registros(object parametros, out int recs) {
            // Count -1 makes the server return every row.
            object registros = kbp.AS_GetRecords(Proveedor, -1, out recs, 0, null, ref parametros, ref owner);
            // Whatever is passed in as Params, the client hands back an object[] through the ref.
            Assert.IsType<object[]>(parametros);
            return Encoding.UTF8.GetString((byte[])registros);
        }

        public void Dispose() {
            kbp.Dispose();
            servidor.Kill();
        }

        [Fact]
        public void Login_AceptadoYRechazado() {
            object datos;
            string error;
            Assert.Equal(0, Login("ana", out datos, out error));
            Assert.Equal("ana", ((object[])datos)[0]);
            Assert.Equal(1, Login("", out datos, out error));
            Assert.Equal("Falta el usuario", error);
        }

        [Fact]
        public void Registros_AplicadosVuelvenConRecsOutYTodoParams() {
            Entrar();
            int errores, recs;
            // The server returns null from an apply, which the client gives back as DBNull.Value;
            // the bytes split on newlines into two rows.
            Assert.Same(DBNull.Value, kbp.AS_ApplyUpdates(Proveedor, Encoding.UTF8.GetBytes("uno\ndos"), 0, out errores, ref owner));
            foreach (object parametros in new object[] { DBNull.Value, 5, new object[] { 1, "a" } }) {
                Assert.Equal("uno\ndos", Registros(parametros, out recs));
                Assert.Equal(2, recs);
            }
        }

        [Fact]
        public void LlamadasDelProveedor() {
            Entrar();
            object parametros = null;
            Assert.Equal(Proveedor, kbp.AS_GetProviderNames());
            kbp.AS_Execute(Proveedor, "tres", ref parametros, ref owner);
            // Execute stored its text as one row, and GetParams answers the row count of this
            // fresh server.
            Assert.Equal(1, kbp.AS_GetParams(Proveedor, ref owner));
            Assert.Equal("fila", kbp.AS_RowRequest(Proveedor, "fila", 0, ref owner));
            Assert.Equal("a,1", kbp.AS_DataRequest(Proveedor, new object[] { "a", 1 }));
            // The server comma-joins the data it receives, so DBNull.Value yields an empty string.
            Assert.Equal("", kbp.AS_DataRequest(Proveedor, DBNull.Value));
        }

        [Fact]
        public void LlamadasDelPrograma() {
            Entrar();
            object datos;
            string error;
            Assert.Equal(2, kbp.Generic(new object[] { "x", 2 }, out datos));
            Assert.Equal(new object[] { "x", 2 }, datos);
            // The server echoes what it receives, so DBNull.Value reaches it as an array holding
            // one empty string.
            Assert.Equal(1, kbp.Generic(DBNull.Value, out datos));
            Assert.Equal(new object[] { "" }, datos);
            Assert.InRange(kbp.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
            kbp.AsignaEmpresa(new object[] { "01" });
            Assert.Equal(0, kbp.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error));
            Assert.Equal(new object[] { "01", "SELECT 1" }, datos);
            kbp.ActualizarSalidas("PROG1");
            // Skips the line the server printed for AsignaEmpresa.
            servidor.StandardOutput.ReadLine();
            Assert.Equal("Salida del programa PROG1 (ana)", servidor.StandardOutput.ReadLine());
            kbp.BuscarPathProgramaArreglo(new object[] { "P1" }, "", "A", "ana", out datos);
            Assert.Equal(new object[] { "A/ana/P1" }, datos);
            Assert.Equal(3, kbp.GenerarRMT(new object[] { 1, 2, 3 }));
        }

        [Fact]
        public void Errores_FallaDelServidorYEntradaNoArreglo() {
            Entrar();
            // The server's fault text reaches the caller inside the COMException message.
            Assert.Contains("Proveedor desconocido: Otro", Assert.Throws<COMException>(() => kbp.AS_GetParams("Otro", ref owner)).Message);
            Assert.Contains("InvalidCastException", Assert.Throws<COMException>(() => kbp.AS_DataRequest(Proveedor, "texto")).Message);
        }

        [Fact]
        public void Reconexion_AS_GetRecordsEntraDeNuevoConElLoginGuardado() {
            Entrar();
            Reiniciar();
            int recs;
            // The restarted server has no rows and rejects calls before a login, so an empty
            // answer with 0 records shows the client logged in again with the login it kept.
            Assert.Equal("", Registros(DBNull.Value, out recs));
            Assert.Equal(0, recs);
        }

        [Fact]
        public void Reconexion_ConLoginRechazadoDaElTextoDelServidor() {
            Entrar();
            object datos;
            string error;
            // This rejected login replaces the kept one, so the replay after the restart sends an
            // empty user.
            Login("", out datos, out error);
            Reiniciar();
            int recs;
            Assert.Equal("Falta el usuario", Assert.Throws<COMException>(() => Registros(DBNull.Value, out recs)).Message);
        }

        [Fact]
        public void SesionCaida_GenericAvisaInactividadYDisposeCierraElCanal() {
            Entrar();
            Reiniciar();
            // Unlike AS_GetRecords, Generic fails after the restart, with a COMException whose
            // message tells of inactivity.
            Assert.Contains("El tiempo de inactividad", Assert.Throws<COMException>(() => kbp.Generic(new object[] { 1 }, out _)).Message);
            kbp.Dispose();
            // After Dispose, a call fails with a COMException naming ObjectDisposedException.
            Assert.Contains("ObjectDisposedException", Assert.Throws<COMException>(() => kbp.GenerarRMT(new object[] { 1 })).Message);
        }
    }
}
