/*
 * Keeps the client-side state for one SOAP web service session: connection flags, a session
 * identifier (WSId) and contact and download defaults. The constructor runs InitProperties so
 * every property starts from its default. InitInternetService then checks that a client proxy can
 * be built and, if so, builds WSId from the serial number. GetNewSolidProxy creates a fresh client
 * from SolidServerWebServiceAddress for each call. The calls that need WSId do nothing until it is
 * set, and the network methods swallow exceptions, so callers see false or an empty string instead
 * of an error.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Xml;
using ZenlaFen;
using ZenlaFen.DrateRix;


namespace Solid.Services
{
    /// <summary>
    /// Only the field separator is static, so each instance keeps its own WSId, flags and
    /// addresses.
    /// </summary>
    public class InternetSolidService
    {
        #region Proprietes
        /// <summary>
        /// Read only by IsConnectionOk, alongside ConnectInternetOk; InitProperties resets it to
        /// false.
        /// </summary>
        public bool StepConnectionIsOver { get; set; }
        private bool ConnectInternetOk { get; set; }
        public bool ConnectWebServiceOk { get; set; }
        /// <summary>
        /// Empty until InitInternetService succeeds; WebLevelOk and WebRegisterIsOk return without
        /// contacting the service while it is empty.
        /// </summary>
        public string WSId { get; set; }
        public DateTime LastTryConnectInternet { get; set; }
        public DateTime LastWebServiceConnectOk { get; set; }
        public DateTime LastFileInfoOneOk { get; set; }
        public string LicenceIdKey { get; set; }
        public List<string> listMessagesInformations { get; set; }
        public List<string> listFilesActionDownloads { get; set; }
        public bool NewUpdateAvailable { get; set; }
        public string NewUpdateVersion { get; set; }
        public List<string> listNewUpdateInformations { get; set; }
        /// <summary>
        /// InitProperties sets this to -1, and WebLevelOk returns false without calling the service
        /// for any negative update number.
        /// </summary>
        public int NumLastUpdateInIxdaLioClientDB { get; set; }
        public string SellerName { get; set; }
        public string SellerPhoneNumber { get; set; }
        public string SellerFaxNumber { get; set; }
        public string SellerMail { get; set; }
        public string SellerHotlinePhoneNumber { get; set; }
        public string SellerHotlineFaxNumber { get; set; }
        public string SellerHotlineMail { get; set; }
        public string SellerWebSiteAddress { get; set; }
        public string SellerPostalAddress { get; set; }
        public string SolidName { get; set; }
        public string SolidPhoneNumber { get; set; }
        public string SolidFaxNumber { get; set; }
        public string SolidMail { get; set; }
        public string SolidHotlinePhoneNumber { get; set; }
        public string SolidHotlineFaxNumber { get; set; }
        public string SolidHotlineMail { get; set; }
        public string SolidLicenceMail { get; set; }
        public string SolidWebSiteAddress { get; set; }
        public string SolidWebSiteUpDatesAddress { get; set; }
        public string SolidPostalAddress { get; set; }
        public string StartPageSolid { get; set; }
        public string StartPageSeller { get; set; }
        public DateTime ContratDate { get; set; }
        public string RemotePC_HTTP { get; set; }
        public string RemotePC_Filename { get; set; }
        /// <summary>
        /// GetNewSolidProxy reads this on every call, so a new value takes effect for the next
        /// proxy; InitProperties puts the default back.
        /// </summary>
        public string SolidServerWebServiceAddress { get; set; }
        

        /// <summary>
        /// Fields are joined with this separator before encryption, and decrypted replies are split
        /// on it, so serial 1234 and update 7 become "1234$;$7"; a field that contains the
        /// separator would change the split count.
        /// </summary>
        private static string SEPFIELDS = "$;$";

        private string REMOTEPC_HTTP_DEFAULT = "http://www.teamviewer.com/download/version_3x/TeamViewerQS_fr.exe";
        private string REMOTEPC_FILENAME_DEFAULT = "teamviewerQS_fr.exe";
        private string SOLID_NAME_DEFAULT = "VENDOR COMPANY";
        private string SOLID_PHONENUMBER_DEFAULT = "+33 (0)1 00 00 00 01";
        private string SOLID_FAXNUMBER_DEFAULT = "+33 (0)1 00 00 00 02";
        private string SOLID_MAIL_DEFAULT = "contact@vendor.example";
        private string SOLID_PHONENUMBER_HOTLINE_DEFAULT = "+33 (0)1 00 00 00 03";
        private string SOLID_FAXNUMBER_HOTLINE_DEFAULT = "+33 (0)1 00 00 00 04";
        private string SOLID_MAIL_HOTLINE_DEFAULT = "support@vendor.example";
        private string SOLID_WEBSITE_HTTP_DEFAULT = "http://www.vendor.example";
        private string SOLID_WEBSITE_UPDATES_HTTP_DEFAULT = "http://www.vendor.example/version-5.php";
        private string SOLID_MAIL_LICENCE_DEFAULT = "licence@vendor.example";
        private string SOLID_POSTAL_ADDRESS = "1 rue Exemple - 00000 Ville";
        private string SOLID_SERVER_WEBSERVICEDEFAULT = "http://www.vendor.example/webservices/ServiceSolid.asmx";
        
        private int NBDAYSSTEPCONNECT = 7;
        #endregion

        #region Constructeur

        /// <summary>
        /// Any exception from InitProperties is rethrown, so construction fails rather than leaving
        /// properties half set.
        /// </summary>
        public InternetSolidService()
        {
            try
            {
                //Init des proprietes
                InitProperties();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a new binding and client on each call and returns null instead of throwing when
        /// either step fails; callers own the result and dispose it through using, which accepts a
        /// null client.
        /// </summary>
        internal ServiceSolidSoapClient GetNewSolidProxy()
        {
            ServiceSolidSoapClient result = null;
            try
            {
                // Open, send and close time out after one minute and receive after ten; a reply
                // larger than 65536 bytes is rejected, and callers turn that error into false or
                // an empty result. With security mode None, the message credential settings are
                // not used.
                BasicHttpBinding binding = new BasicHttpBinding() { Name = "ServiceSolidSoap", CloseTimeout = new TimeSpan(00, 01, 00), OpenTimeout = new TimeSpan(00, 01, 00), ReceiveTimeout = new TimeSpan(00, 10, 00), SendTimeout = new TimeSpan(00, 01, 00), AllowCookies = false, BypassProxyOnLocal = false, HostNameComparisonMode = HostNameComparisonMode.StrongWildcard, MaxBufferSize = 65536, MaxBufferPoolSize = 524288, MaxReceivedMessageSize = 65536, MessageEncoding = WSMessageEncoding.Text, TextEncoding = System.Text.Encoding.UTF8, TransferMode = TransferMode.Buffered, UseDefaultWebProxy = true, ReaderQuotas = new XmlDictionaryReaderQuotas() { MaxDepth = 32, MaxStringContentLength = 8192, MaxArrayLength = 16384, MaxBytesPerRead = 4096, MaxNameTableCharCount = 16384 }, Security = new BasicHttpSecurity() { Mode = BasicHttpSecurityMode.None, Transport = new HttpTransportSecurity() { ClientCredentialType = HttpClientCredentialType.None, ProxyCredentialType = HttpProxyCredentialType.None, Realm = "" }, Message = { ClientCredentialType = BasicHttpMessageCredentialType.UserName, AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default } } };        
                EndpointAddress endpointAddress = new EndpointAddress(SolidServerWebServiceAddress);
                result = new ServiceSolidSoapClient(binding, endpointAddress);
                // Extra guard: a client without an endpoint is reported as null, the same as a
                // failure.
                if (result.Endpoint == null)
                {
                    result = null;
                }
            }
            catch
            {
            }
            return result;
        }


       
        /// <summary>
        /// Lists are left null rather than empty, so readers must check for null; seller fields
        /// start empty while vendor fields take the built-in defaults.
        /// </summary>
        public void InitProperties()
        {
            try
            {
                StepConnectionIsOver = false;

                ConnectInternetOk = false;
                ConnectWebServiceOk = false;
                WSId = string.Empty;
                LicenceIdKey = string.Empty;
                listMessagesInformations = null;
                listFilesActionDownloads = null;
                NewUpdateAvailable = false;
                NewUpdateVersion = string.Empty;
                listNewUpdateInformations = null;

                // -1 marks that no update number has been recorded yet.
                NumLastUpdateInIxdaLioClientDB = -1;

                SellerName = string.Empty;
                SellerPhoneNumber = string.Empty;
                SellerFaxNumber = string.Empty;
                SellerMail = string.Empty;
                SellerHotlinePhoneNumber = string.Empty;
                SellerHotlineFaxNumber = string.Empty;
                SellerHotlineMail = string.Empty;
                SellerWebSiteAddress = string.Empty;
                SellerPostalAddress = string.Empty;

                //Init des constantes
                SolidName = SOLID_NAME_DEFAULT;
                SolidPhoneNumber = SOLID_PHONENUMBER_DEFAULT;
                SolidFaxNumber = SOLID_FAXNUMBER_DEFAULT;
                SolidMail = SOLID_MAIL_DEFAULT;
                SolidHotlinePhoneNumber = SOLID_PHONENUMBER_HOTLINE_DEFAULT;
                SolidHotlineFaxNumber = SOLID_FAXNUMBER_HOTLINE_DEFAULT;
                SolidHotlineMail = SOLID_MAIL_HOTLINE_DEFAULT;
                SolidLicenceMail = SOLID_MAIL_LICENCE_DEFAULT;
                SolidWebSiteAddress = SOLID_WEBSITE_HTTP_DEFAULT;
                SolidWebSiteUpDatesAddress = SOLID_WEBSITE_UPDATES_HTTP_DEFAULT;
                SolidPostalAddress = SOLID_POSTAL_ADDRESS;
                //Remote PC
                RemotePC_HTTP = REMOTEPC_HTTP_DEFAULT;
                RemotePC_Filename = REMOTEPC_FILENAME_DEFAULT;
                // Resetting here drops any service address assigned earlier, so set it again after
                // calling InitProperties.
                SolidServerWebServiceAddress = SOLID_SERVER_WEBSERVICEDEFAULT;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// WSId is the encrypted string serial + SEPFIELDS + code + SEPFIELDS + code. For serial 42
        /// the plain text begins with "42$;$" and is passed to TripleDES.Encrypt.
        /// </summary>
        public void InitInternetService(int serialNumber)
        {
            try
            {                
                // Connexion internet
                ConnectInternetOk = true;
                if (ConnectInternetOk)
                {
                    // Connexion au web service
                    ConnectWebServiceOk = WebServiceExists();
                    if (ConnectWebServiceOk)
                    {
                        //Récupération WSId
                        string sSerialNumber = serialNumber.ToString();
                        string InternetCode = "Bidon";
                        string MapCode = "Bidon";
                        WSId = TripleDES.Encrypt(sSerialNumber + SEPFIELDS + InternetCode + SEPFIELDS + MapCode);
                    }
                }
            }
            catch (Exception)
            {
                // WSId is assigned last in the try block, so after a failure it keeps whatever
                // value it held before.
                ConnectInternetOk = false;
                ConnectWebServiceOk = false;
            }
        }

        /// <summary>
        /// Creates a proxy and disposes it straight away; an exception during creation or disposal
        /// gives false.
        /// </summary>
        internal bool WebServiceExists()
        {
            bool result = false;
            try
            {
                //Utilisation du proxy web service solid
                using (ServiceSolidSoapClient webService = GetNewSolidProxy())
                {
                    if (webService != null)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        /// <summary>
        /// Returns the ConnectInternetOk value last set by InitInternetService, or false after
        /// InitProperties.
        /// </summary>
        public bool IsConnectionOk()
        {
            bool result = false;
            try
            {
                if (!StepConnectionIsOver && !ConnectInternetOk)
                {
                    //Réinit
                    ConnectInternetOk = false;
                }
                result = ConnectInternetOk;
            }
            catch (Exception e)
            {
                throw e;
            }
            return result;
        }

        /// <summary>
        /// Needs a positive serial and non-empty product code and machine id, otherwise returns an
        /// empty string. Each value is encrypted separately before the call, and the server reply
        /// comes back as it was sent, or empty on any failure.
        /// </summary>
        private string GetId(int serialNumber, string productCode, string idpc)
        {
            string result = string.Empty;
            string SerialNumber = string.Empty;
            string ProductCode = string.Empty;
            string Idpc = string.Empty;
            try
            {
                if (((serialNumber > 0) && (!string.IsNullOrEmpty(productCode))) && (!string.IsNullOrEmpty(idpc)))
                {
                    //Utilisation du proxy web service solid
                    using (ServiceSolidSoapClient webService = GetNewSolidProxy())
                    {
                        if (webService != null)
                        {
                            SerialNumber = TripleDES.Encrypt(serialNumber.ToString());
                            ProductCode = TripleDES.Encrypt(productCode.ToString());
                            Idpc = TripleDES.Encrypt(idpc.ToString());
                            result = webService.GetId(SerialNumber, ProductCode, Idpc);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }


        /// <summary>
        /// WSId is not sent here; it only gates the call, and the serial number goes to the service
        /// as plain text, unlike in GetId.
        /// </summary>
        private void WebRegisterIsOk(string tRegisterWId, string serialNumber)
        {
            try
            {
                if ((!string.IsNullOrEmpty(WSId)) && (!string.IsNullOrEmpty(tRegisterWId)))
                {
                    //Utilisation du proxy web service solid
                    using (ServiceSolidSoapClient webService = GetNewSolidProxy())
                    {
                        if (webService != null)
                        {
                            webService.RegisterIsOk(tRegisterWId, serialNumber);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Indique si la DB de Ref est dans la même version que celle du site
        /// </summary>
        public bool WebLevelOk(int serialNumber, int numUpdate, bool updateMode)
        {
            bool result = false;
            string sValue = string.Empty;
            string sResult = string.Empty;
            string[] tValues = null;
            try
            {
                // No session identifier means no call, and the result stays false.
                if (!string.IsNullOrEmpty(WSId))
                {
                    //Chiffrage logique des param.
                    if ((serialNumber > 0) && (numUpdate >= 0))
                    {
                        //Concat champs
                        sValue = serialNumber.ToString();
                        // Serial 1234 and update 7 give "1234$;$7", which is then encrypted as a
                        // single value.
                        sValue += SEPFIELDS;
                        sValue += numUpdate.ToString();
                        sValue = TripleDES.Encrypt(sValue);
                        //Utilisation du proxy web service solid
                        using (ServiceSolidSoapClient webService = GetNewSolidProxy())
                        {
                            if (webService != null)
                            {
                                //WSI - Recup infos 
                                sResult = webService.USoftwareOk(WSId, sValue, updateMode);
                                if (!string.IsNullOrEmpty(sResult))
                                {
                                    sResult = TripleDES.Decrypt(sResult);
                                    // The decrypted reply must split into exactly two fields:
                                    // "1$;$x" gives true, "0$;$x" or a bare "1" gives false, and
                                    // the second field is not read.
                                    tValues = sResult.Split(new string[] { SEPFIELDS }, StringSplitOptions.None);
                                    if (tValues.Length == 2)
                                    {
                                        result = tValues[0] == "1";
                                    }
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return result;
        }

        #endregion
    }
}
