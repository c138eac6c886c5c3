// Stand-in of the Kactus back end: every answer is computed from what the calls send.
// Each session logs in with ProgramLogin; AS_ApplyUpdates keeps the Delta under its provider name.
namespace KEdPinmeServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ServiceModel;
    using KEdPinmeBD.ServiceReference;

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class KEdPinmeServicio : IKEdPinmeWCF
    {
        private string usuario;
        private Dictionary<string, object> paquetes = new Dictionary<string, object>();

        private void Atender(string operacion, params object[] argumentos)
        {
            Console.WriteLine(operacion + " [" + this.usuario + "] " + string.Join(" | ", argumentos.Select(Texto)));
            if (this.usuario == null)
            {
                throw new FaultException(operacion + ": la sesión no ha ingresado, llame primero ProgramLogin");
            }
        }

        private static string Texto(object valor)
        {
            if (valor is object[])
            {
                return "{" + string.Join(", ", ((object[])valor).Select(Texto)) + "}";
            }
            if (valor is byte[])
            {
                return "byte[" + ((byte[])valor).Length + "]";
            }
            return Convert.ToString(valor);
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string usuarioIN = pDataIN == null || pDataIN.Length == 0 ? null : pDataIN[0] as string;
            Console.WriteLine("ProgramLogin " + Texto(pDataIN));
            if (string.IsNullOrEmpty(usuarioIN))
            {
                pDataOUT = null;
                pStError = "ProgramLogin: falta el usuario";
                return 1;
            }
            this.usuario = usuarioIN;
            pDataOUT = new object[] { usuarioIN };
            pStError = "";
            return 0;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            this.Atender("AS_ApplyUpdates", ProviderName, Delta, MaxErrors, OwnerData);
            this.paquetes[ProviderName] = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            this.Atender("AS_GetRecords", ProviderName, Count, Options, CommandText, Params, OwnerData);
            object paquete;
            RecsOut = this.paquetes.TryGetValue(ProviderName, out paquete) ? 1 : 0;
            return paquete;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            this.Atender("AS_DataRequest", ProviderName, Data);
            return string.Join(",", Data);
        }

        public object AS_GetProviderNames()
        {
            this.Atender("AS_GetProviderNames");
            return string.Join(",", this.paquetes.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            this.Atender("AS_GetParams", ProviderName, OwnerData);
            return ProviderName;
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            this.Atender("AS_RowRequest", ProviderName, Row, RequestType, OwnerData);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            this.Atender("AS_Execute", ProviderName, CommandText, Params, OwnerData);
            Params = CommandText;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            this.Atender("Generic", pDataIN);
            pDataOUT = pDataIN;
            return 0;
        }

        public DateTime BuscarFechaServidor()
        {
            this.Atender("BuscarFechaServidor");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            this.Atender("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            this.Atender("BuscarPathProgramaArreglo", pArrPrograma, pStParams, pStTipUsua, pStCodUsua);
            pDataOUT = pArrPrograma.Concat(new object[] { pStParams, pStTipUsua, pStCodUsua }).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            this.Atender("GenerarRMT", pDataIN);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            this.Atender("AsignaEmpresa", pDataIN);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            this.Atender("EjecutarSQL", pDataIN);
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            this.Atender("Procesar", pDataIn);
            pDataOut = pDataIn;
            pStError = "";
            return 0;
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            this.Atender("Progreso", pDataIn);
            pDataOut = pDataIn;
            pStError = "";
            return 0;
        }
    }
}
