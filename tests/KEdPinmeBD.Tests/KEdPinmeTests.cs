/*
 * Tests KEdPinme end to end against a net.tcp host of KEdPinmeServicio on a free loopback port.
 * xUnit builds a new instance for each fact, so each test opens its own host in the constructor
 * and aborts it in Dispose, starting with a session that has not logged in. The tests call through
 * both Midas.IAppServer and IKEdPinme. They restart the host on the same port to check what the
 * client does when the connection drops, and check that server faults and a disposed channel reach
 * the caller as COMException.
 */
namespace KEdPinmeBD.Tests
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.InteropServices;
    using System.ServiceModel;
    using System.Text;
    using KEdPinmeServer;
    using Xunit;

    public class KEdPinmeTests : IDisposable
    {
        private int puerto;
        private ServiceHost host;
        private KEdPinme kedPinme = new KEdPinme();

        public KEdPinmeTests()
        {
            // Binding to port 0 makes the OS choose a free port. The listener is stopped right
            // away so the host can bind that port.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            this.puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            this.host = Program.Abrir(this.puerto);
            this.kedPinme.Set_Appserver("localhost", this.puerto.ToString());
        }

        public void Dispose()
        {
            // Abort tears the host down at once, without waiting for open sessions to close.
            this.host.Abort();
        }

        private int Ingresar(string usuario, out object dataOut, out string txtError)
        {
            return this.kedPinme.ProgramLogin(new object[] { usuario }, out dataOut, out txtError);
        }

        /// <summary>
        /// Logs in as "ana" and asserts success, for tests that need a logged-in session.
        /// </summary>
        private void Ingresar()
        {
            object dataOut;
            string txtError;
            Assert.Equal(0, this.Ingresar("ana", out dataOut, out txtError));
        }

        [Fact]
        public void ProgramLoginDevuelveElUsuarioYRechazaElVacio()
        {
            object dataOut;
            string txtError;
            // An empty user gives code 1 together with the error text, and a valid user gives 0
            // with the user echoed in dataOut.
            Assert.Equal(1, this.Ingresar("", out dataOut, out txtError));
            Assert.Equal("ProgramLogin: falta el usuario", txtError);
            Assert.Equal(0, this.Ingresar("ana", out dataOut, out txtError));
            Assert.Equal(new object[] { "ana" }, (object[])dataOut);
        }

        [Fact]
        public void LlamadasMidasPorIAppServer()
        {
            this.Ingresar();
            // Assigning to the interface checks that KEdPinme implements Midas.IAppServer.
            Midas.IAppServer appServer = this.kedPinme;
            byte[] paquete = Encoding.UTF8.GetBytes("<DATAPACKET/>");
            int errorCount, recsOut;
            object ownerData = null;
            object parametros = DBNull.Value;
            // A null result from the server reaches the caller as DBNull.Value.
            Assert.Equal(DBNull.Value, appServer.AS_ApplyUpdates("Empleados", paquete, 0, out errorCount, ref ownerData));
            Assert.Equal(0, errorCount);
            // parametros goes in as DBNull.Value and comes back as "".
            Assert.Equal(paquete, appServer.AS_GetRecords("Empleados", -1, out recsOut, 0, null, ref parametros, ref ownerData));
            Assert.Equal("", parametros);
            Assert.Equal("Empleados", appServer.AS_GetProviderNames());
            Assert.Equal("Empleados", appServer.AS_GetParams("Empleados", ref ownerData));
            Assert.Equal("", appServer.AS_DataRequest("Empleados", DBNull.Value));
            Assert.Equal(7, appServer.AS_RowRequest("Empleados", 7, 1, ref ownerData));
            // AS_Execute writes its command text into the ref Params argument.
            appServer.AS_Execute("Empleados", "DELETE", ref parametros, ref ownerData);
            Assert.Equal("DELETE", parametros);
        }

        [Fact]
        public void OperacionesKactusPorIKEdPinme()
        {
            this.Ingresar();
            IKEdPinme kactus = this.kedPinme;
            object[] datos = { "nomina", 2026 };
            object dataOut;
            string stError;
            // A DBNull.Value input comes back in dataOut as { "" }.
            Assert.Equal(0, kactus.Generic(DBNull.Value, out dataOut));
            Assert.Equal(new object[] { "" }, (object[])dataOut);
            // Duration gives the absolute difference, so a server clock that is ahead or behind
            // passes if it is within one minute.
            Assert.True((DateTime.Now - kactus.BuscarFechaServidor()).Duration() < TimeSpan.FromMinutes(1));
            kactus.ActualizarSalidas("NM001");
            kactus.BuscarPathProgramaArreglo(datos, "p", "t", "u", out dataOut);
            Assert.Equal(new object[] { "nomina", 2026, "p", "t", "u" }, (object[])dataOut);
            // The result is 2 because datos has two elements.
            Assert.Equal(2, kactus.GenerarRMT(datos));
            kactus.AsignaEmpresa(datos);
            Assert.Equal(0, kactus.EjecutarSQL(datos, out dataOut, out stError));
            Assert.Equal(datos, (object[])dataOut);
            Assert.Equal(0, kactus.Procesar(datos, out dataOut, out stError));
            Assert.Equal(datos, (object[])dataOut);
            Assert.Equal(0, kactus.Progreso(datos, out dataOut, out stError));
            Assert.Equal(datos, (object[])dataOut);
        }

        [Fact]
        public void ReconectaEIngresaDeNuevoCuandoElServidorReinicia()
        {
            this.Ingresar();
            // The reopened host has no login for this session, so a successful Progreso shows that
            // the client logged in again on its own.
            this.host.Close();
            this.host = Program.Abrir(this.puerto);
            object dataOut;
            string stError;
            Assert.Equal(0, this.kedPinme.Progreso(new object[] { "lote" }, out dataOut, out stError));
            Assert.Equal(new object[] { "lote" }, (object[])dataOut);
            this.host.Close();
            this.host = Program.Abrir(this.puerto);
            // After a second restart the call fails with a COMException whose message carries this
            // timeout text.
            COMException caida = Assert.Throws<COMException>(() => this.kedPinme.Generic(DBNull.Value, out dataOut));
            Assert.Contains("El tiempo de inactividad ha sido superado", caida.Message);
        }

        [Fact]
        public void LaReconexionFallaSiElServidorRechazaElIngreso()
        {
            object dataOut;
            string stError;
            // Here the login is rejected. After the restart, the client's repeated login fails
            // too, and its error text becomes the COMException message.
            this.Ingresar("", out dataOut, out stError);
            this.host.Close();
            this.host = Program.Abrir(this.puerto);
            COMException rechazo = Assert.Throws<COMException>(() => this.kedPinme.EjecutarSQL(new object[] { "x" }, out dataOut, out stError));
            Assert.Equal("ProgramLogin: falta el usuario", rechazo.Message);
        }

        [Fact]
        public void UnaLlamadaRechazadaLlegaComoCOMExceptionConLaRazon()
        {
            // With no login, the reason of the server fault becomes the COMException message word
            // for word.
            COMException rechazo = Assert.Throws<COMException>(() => this.kedPinme.AS_GetProviderNames());
            Assert.Equal("AS_GetProviderNames: la sesión no ha ingresado, llame primero ProgramLogin", rechazo.Message);
        }

        [Fact]
        public void DisposeCierraElCanal()
        {
            this.Ingresar();
            this.kedPinme.Dispose();
            // After Dispose, every call fails with a COMException whose message names
            // ObjectDisposedException.
            COMException cerrado = Assert.Throws<COMException>(() => this.kedPinme.BuscarFechaServidor());
            Assert.Contains("ObjectDisposedException", cerrado.Message);
        }
    }
}
