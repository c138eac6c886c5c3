/*
 * Wraps a WCF client channel (IKEdPinmeWCF) in a COM-visible class so that COM callers can reach
 * each service operation through object and variant-style parameters. Set_Appserver builds the
 * channel, and ProgramLogin records its input data in g_data_in. InicializaServer later uses those
 * stored values to rebuild the channel and log in again. Each forwarding method adapts COM values
 * such as DBNull or a non-array object into the object[] that the contract expects, then turns
 * service faults and other failures into COMException. Some methods reconnect and retry once on
 * communication or timeout errors, others fail straight away, and Dispose closes or aborts the
 * channel.
 */
namespace KEdPinmeBD
{
    using System;
    using System.ServiceModel;
    using System.Runtime.InteropServices;
    using KactusDiscovery;
    using KEdPinmeBD.ServiceReference;

    /// <summary>
    /// AutoDual makes COM build a class interface over all public members, for both early and late
    /// binding, so the AS_ methods are reachable even though IKEdPinme does not declare them; the
    /// Guid and ProgId are what COM clients register against and create by.
    /// </summary>
    [ComVisibleAttribute(true), Guid("E8EBEEC3-A2DE-4EAE-A524-B8A18F6A54E3"), ProgId("KEdPinmeBD.KEdPinme"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class KEdPinme : IKEdPinme, Midas.IAppServer, IDisposable
    {
        /// <summary>
        /// Fixed text that replaces the exception message when a communication or timeout failure
        /// is reported to the caller without a retry.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// Stays null until Set_Appserver runs; a call made before that throws
        /// NullReferenceException inside the try, which the last catch turns into a COMException
        /// starting with that type name.
        /// </summary>
        private IKEdPinmeWCF com;
        /// <summary>
        /// The login input saved by ProgramLogin; InicializaServer sends it again, so a reconnect
        /// only works after at least one ProgramLogin.
        /// </summary>
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        /// <summary>
        /// Endpoint values kept from the last Set_Appserver call so that InicializaServer can build
        /// a new channel with the same settings.
        /// </summary>
        string g_servidor;
        string g_puerto;

        #region constructor
        /// <summary>
        /// Creates no channel; Set_Appserver has to be called before any forwarding method.
        /// </summary>
        public KEdPinme()
        {
        }
        #endregion

        #region Methods APPserver
        /// <summary>
        /// Replaces the channel from the stored endpoint values and replays the stored login. It
        /// throws only when the login returns 1. A communication or timeout failure during this
        /// login makes ProgramLogin return 0, so no exception is raised here and the caller goes on
        /// to its retry.
        /// </summary>
        private void InicializaServer()
        {
            this.Set_Appserver(g_servidor, g_puerto);
            // Also writes g_data_out and g_Txterror, which the retry path reads only as the text
            // for the exception.
            int E = this.ProgramLogin(g_data_in, out g_data_out, out g_Txterror);

            if (E == 1)
            {
                throw new COMException(g_Txterror);
            }
        }


        /// <summary>
        /// Keeps both values for later reconnects and replaces the current channel with the Channel
        /// of a new ServiceWrapper; the old channel is not closed here.
        /// </summary>
        public void Set_Appserver(string valueA, string valueB)
        {

            g_servidor = valueA;
            g_puerto = valueB;

            this.com = new ServiceWrapper<IKEdPinmeWCF>(valueA, valueB).Channel;

        }
        #endregion

        /// <summary>
        /// The service's null result is handed to COM as DBNull.Value, so the caller receives a
        /// database null rather than an empty reference.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object ret = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (ret == null) return System.DBNull.Value;
                return ret;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Reconnects and tries once more; this second call sits outside the try, so an
                // exception from it, or from InicializaServer, reaches the caller unwrapped.
                this.InicializaServer();
                object ret = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (ret == null) return System.DBNull.Value;
                return ret;
            }
            catch (TimeoutException){
                this.InicializaServer();
                object ret = this.com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (ret == null) return System.DBNull.Value;
                return ret;
            }
            catch (Exception ex)
            {
                // The full type name is prefixed directly to the message with no separator, which
                // tells the caller which kind of failure occurred.
                throw new COMException(ex.GetType().FullName + ex.Message); 
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            // Normalizes COM inputs: a null CommandText becomes an empty string, and DBNull params
            // become an empty string, which is then wrapped. For example, Params = 5 gives par =
            // {5}, Params = DBNull gives par = {""}, and an object[] is passed through as it is.
            if (CommandText == null) CommandText = "";
            if (Params is System.DBNull) Params = "";
            object[] par;
            if (Params is object[] && !(Params is DBNull)) 
                par = (object[])Params;
            else { par = new object[1]; par[0] = Params; }

            try
            {
                object ret = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref par, ref OwnerData);
                // After a successful call the caller's Params is reset to an empty string rather
                // than set to the returned par array.
                Params = "";
                return ret;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                object ret = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref par, ref OwnerData);
                Params = "";
                return ret;
            }
            catch (TimeoutException){
                this.InicializaServer();
                object ret = this.com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref par, ref OwnerData);
                Params = "";
                return ret;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] datos;

            // Any value that is not DBNull is cast to object[] before the try, so a scalar here
            // raises InvalidCastException to the caller instead of a COMException; DBNull is sent
            // as {""}.
            if (!(Data is System.DBNull))
                datos = (object[])Data;
            else { datos = new object[1]; datos[0] = ""; }

            try
            {
                return this.com.AS_DataRequest(ProviderName, datos);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_DataRequest(ProviderName, datos);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return this.com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_GetProviderNames();
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                return this.com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Has no reconnect path: communication errors and timeouts both become COMException at
        /// once.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                this.com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Returns the service's login code, which InicializaServer treats as failure when it is 1.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Saved before the call, so the data is available for replay even if this call
                // fails.
                g_data_in = p_data_in;
                object[] out_;
                int resp = this.com.ProgramLogin((object[])p_data_in, out out_, out p_txtError);
                p_data_out = out_;
                return resp;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Communication and timeout errors do not throw: the caller gets 0, the integer 0
                // in p_data_out and the error text, so it must check p_txtError to tell these
                // apart from a normal result.
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                p_data_out = 0;
                p_txtError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.Message); 
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] datain;

            // DBNull is sent as the one-element array {""}; any other value must be an object[].
            // Here the cast happens before the try, so a wrong type is not wrapped.
            if (pDataIN is System.DBNull)
            {
                datain = new object[1]; datain[0] = "";
            }
            else
                datain = (object[])pDataIN;
            try
            {
                object[] out_;
                int resp = this.com.Generic(datain, out out_);
                pDataOUT = out_;
                return resp;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // Communication failures are not retried here; the caller gets the type name
                // followed by the fixed Message text.
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                return this.com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                // This and the following simple pass-through methods all separate the type name
                // from the text with two spaces and never reconnect.
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                this.com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] out_;
                // The cast is inside the try, so a non-array argument ends up as a COMException
                // through the last catch.
                this.com.BuscarPathProgramaArreglo((object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out out_);
                pDataOUT = out_;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                return this.com.GenerarRMT((object[])pDataIN);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                this.com.AsignaEmpresa((object[])pDataIN);
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            object[] pDataIN2;
            object[] pDataOUT2;
            try
            {
                // The cast is repeated in each branch because pDataIN2 is assigned inside the try
                // and is not definitely assigned in the catch blocks.
                pDataIN2 = (object[])pDataIN;
                int ret = this.com.EjecutarSQL(pDataIN2, out pDataOUT2, out pStError);
                pDataOUT = pDataOUT2;
                return ret;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Reconnects and sends the same input once more; a failure on this second attempt
                // is not caught here.
                this.InicializaServer();
                pDataIN2 = (object[])pDataIN;
                int ret = this.com.EjecutarSQL(pDataIN2, out pDataOUT2, out pStError);
                pDataOUT = pDataOUT2;
                return ret;
            }
            catch (TimeoutException)
            {
                this.InicializaServer();
                pDataIN2 = (object[])pDataIN;
                int ret = this.com.EjecutarSQL(pDataIN2, out pDataOUT2, out pStError);
                pDataOUT = pDataOUT2;
                return ret;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Has the same error contract as ProgramLogin: communication and timeout errors come back
        /// as return value 0 with the message in pStError, while faults and all other errors throw.
        /// </summary>
        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] pDataOUT2;
                int ret = this.com.Procesar((object[])pDataIn, out pDataOUT2, out pStError);
                pDataOut = pDataOUT2;
                return ret;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException ex)
            {
                pDataOut = 0;
                pStError = ex.Message;
                return 0;
            }
            catch (TimeoutException ex)
            {
                pDataOut = 0;
                pStError = ex.Message;
                return 0;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Behaves like EjecutarSQL: one reconnect and retry on a communication error or a timeout,
        /// and COMException for faults and anything else.
        /// </summary>
        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            object[] pDataOUT2;
            object[] pDataIN2;

            try
            {
                pDataIN2 = (object[])pDataIn;
                int ret = this.com.Progreso(pDataIN2, out pDataOUT2, out pStError);
                pDataOut = pDataOUT2;
                return ret;
            }
            catch (FaultException ex)
            {
                throw new COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                this.InicializaServer();
                pDataIN2 = (object[])pDataIn;
                int ret = this.com.Progreso(pDataIN2, out pDataOUT2, out pStError);
                pDataOut = pDataOUT2;
                return ret;
            }
            catch (TimeoutException)
            {
                this.InicializaServer();
                pDataIN2 = (object[])pDataIn;
                int ret = this.com.Progreso(pDataIN2, out pDataOUT2, out pStError);
                pDataOut = pDataOUT2;
                return ret;
            }
            catch (Exception ex)
            {
                throw new COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        #region IDisposable Members
        /// <summary>
        /// A faulted WCF channel throws if Close is called on it, so it is aborted instead; a
        /// channel in any other state is closed normally. The channel returned by the wrapper is
        /// cast to IClientChannel for this.
        /// </summary>
        public void Dispose()
        {
            if (this.com != null)
                if (((IClientChannel)this.com).State == CommunicationState.Faulted)
                {
                    ((IClientChannel)this.com).Abort();
                }
                else
                {
                    ((IClientChannel)this.com).Close();
                }
        }


        private void OnChannelFaulted(object sender, EventArgs e)
        {

        }
        #endregion
    }
    
    /// <summary>
    /// The explicit COM interface lists the login, generic call and processing operations but none
    /// of the AS_ provider methods, which COM callers reach through the class interface.
    /// </summary>
    [ComVisibleAttribute(true)]
    [Guid("B8312C4F-1E53-4BC5-916F-EE9580AB18CF")]
    public interface IKEdPinme
    {
        void Set_Appserver(string valueA, string valueB);
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);
    }
}
