/*
 * Runs a command-line client against KBpCenva: it reads host, port, user, password, provider name
 * and any rows from the arguments, points the object at that server and logs in. If the login code
 * is not zero it disposes the object and stops. Otherwise it calls each remote operation in turn
 * and prints what comes back. The rows are sent as one UTF-8 block with one row per line. A
 * COMException ends the sequence early, and the object is disposed at the end.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using KBpCenvaBD;

namespace Cliente {
    /// <summary>
    /// Drives KBpCenva as a COM client does; with no COM here, the class is created directly.
    /// Cliente.exe HOST PORT USER PASSWORD PROVIDER [ROW...]
    /// </summary>
    public class Program {
        public static void Main(string[] args) {
            KBpCenva kbp = new KBpCenva();
            string proveedor = args[4];
            // At least five arguments are needed, and any extra ones become rows; with seven
            // arguments, two rows are copied starting at index 5.
            string[] filas = new string[args.Length - 5];
            Array.Copy(args, 5, filas, 0, filas.Length);
            kbp.Set_Appserver(args[0], args[1]);
            object datos;
            string error;
            // The login payload is user then password; the server's output array and error text
            // come back through datos and error.
            int codigo = kbp.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error);
            Console.WriteLine("ProgramLogin: " + codigo + " " + Texto(datos) + " '" + error + "'");
            // A rejected login returns here, so Dispose must be called before leaving.
            if (codigo != 0) {
                kbp.Dispose();
                return;
            }
            try {
                object owner = null;
                object parametros = DBNull.Value;
                int cuenta;
                Console.WriteLine("AS_GetProviderNames: " + kbp.AS_GetProviderNames());
                // Rows are joined with newlines and encoded as UTF-8; with no rows the delta is an
                // empty byte array.
                object delta = Encoding.UTF8.GetBytes(string.Join("\n", filas));
                Console.WriteLine("AS_ApplyUpdates: " + kbp.AS_ApplyUpdates(proveedor, delta, 0, out cuenta, ref owner).GetType().Name + ", errores " + cuenta);
                // A count of -1 asks for every row; the reply is read as UTF-8 bytes, and its
                // newlines are printed as commas, so rows a and b show as [a, b].
                object registros = kbp.AS_GetRecords(proveedor, -1, out cuenta, 0, "", ref parametros, ref owner);
                Console.WriteLine("AS_GetRecords: " + cuenta + " [" + Encoding.UTF8.GetString((byte[])registros).Replace("\n", ", ") + "]");
                Console.WriteLine("AS_GetParams: " + kbp.AS_GetParams(proveedor, ref owner));
                // Under Mono an object parameter carries a primitive only, not the array AS_GetRecords handed back.
                parametros = "";
                kbp.AS_Execute(proveedor, "fila ejecutada", ref parametros, ref owner);
                Console.WriteLine("AS_Execute: hecho");
                Console.WriteLine("AS_RowRequest: " + kbp.AS_RowRequest(proveedor, "fila", 0, ref owner));
                Console.WriteLine("AS_DataRequest: " + kbp.AS_DataRequest(proveedor, new object[] { "a", 1 }));
                Console.WriteLine("Generic: " + kbp.Generic(new object[] { "x", 2 }, out datos) + " " + Texto(datos));
                Console.WriteLine("BuscarFechaServidor: " + kbp.BuscarFechaServidor());
                kbp.AsignaEmpresa(new object[] { "01" });
                Console.WriteLine("AsignaEmpresa: hecho");
                kbp.ActualizarSalidas("PROG1");
                Console.WriteLine("ActualizarSalidas: hecho");
                kbp.BuscarPathProgramaArreglo(new object[] { "P1", "P2" }, "", "A", args[2], out datos);
                Console.WriteLine("BuscarPathProgramaArreglo: " + Texto(datos));
                Console.WriteLine("GenerarRMT: " + kbp.GenerarRMT(new object[] { 1, 2, 3 }));
                codigo = kbp.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error);
                Console.WriteLine("EjecutarSQL: " + codigo + " " + Texto(datos) + " '" + error + "'");
            } catch (COMException ex) {
                Console.WriteLine("COMException: " + ex.Message);
            }
            kbp.Dispose();
        }

        /// <summary>
        /// Renders an object array as "{ x, 2 }" and anything else through Convert.ToString, which
        /// gives an empty string for null.
        /// </summary>
        private static string Texto(object valor) {
            object[] arreglo = valor as object[];
            return arreglo != null ? "{ " + string.Join(", ", arreglo) + " }" : Convert.ToString(valor);
        }
    }
}
