// Does the Delphi client's part: KEdPinmeClient host port user text
namespace KEdPinmeClient
{
    using System;
    using System.Text;
    using KEdPinmeBD;

    public class Program
    {
        /// <summary>
        /// Runs one session against the server named by args[0] (host) and args[1] (port): it logs
        /// in as args[2] and goes on only when ProgramLogin returns 0. It then sends the UTF-8
        /// bytes of args[3] as the delta for provider Empleados and reads that provider's records
        /// back as bytes. Last it prints the provider names and the server date.
        /// </summary>
        public static void Main(string[] args)
        {
            KEdPinme appServer = new KEdPinme();
            appServer.Set_Appserver(args[0], args[1]);
            object dataOut;
            string txtError;
            int login = appServer.ProgramLogin(new object[] { args[2] }, out dataOut, out txtError);
            Console.WriteLine("ProgramLogin: " + login + " " + txtError);
            if (login == 0)
            {
                int errorCount, recsOut;
                object ownerData = null;
                object param = DBNull.Value;
                object applied = appServer.AS_ApplyUpdates("Empleados", Encoding.UTF8.GetBytes(args[3]), 0, out errorCount, ref ownerData);
                Console.WriteLine("AS_ApplyUpdates: " + applied.GetType().Name + ", ErrorCount " + errorCount);
                byte[] records = (byte[])appServer.AS_GetRecords("Empleados", -1, out recsOut, 0, null, ref param, ref ownerData);
                Console.WriteLine("AS_GetRecords: " + Encoding.UTF8.GetString(records));
                Console.WriteLine("AS_GetProviderNames: " + appServer.AS_GetProviderNames());
                Console.WriteLine("BuscarFechaServidor: " + appServer.BuscarFechaServidor());
            }
            // Runs whether or not the login succeeded, so the connection is released on both
            // paths.
            appServer.Dispose();
        }
    }
}
