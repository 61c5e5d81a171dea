// Stand-in for the vendor's web service (http://www.vendor.example/webservices/ServiceSolid.asmx), which can't be
// reached from here. It serves the ServiceSolidSoap contract over a BasicHttpBinding at the address given as its first
// argument, and answers USoftwareOk from the site's current update number, its second argument. As the vendor's
// licence server it always refuses: GetId and Register give nothing, GetDistributorInformations and GetInfoDTFC no data.
using System;
using System.ServiceModel;
using System.Threading;
using ZenlaFen;
using ZenlaFen.DrateRix;

namespace ServiceSolid
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ServiceSolid : ServiceSolidSoap
    {
        private static string SEPFIELDS = "$;$";

        private readonly int numUpdate;

        public ServiceSolid(int numUpdate)
        {
            this.numUpdate = numUpdate;
        }

        public static void Main(string[] args)
        {
            Open(args[0], int.Parse(args[1]));
            Console.WriteLine("ServiceSolid stand-in at " + args[0] + ", update " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static ServiceHost Open(string address, int numUpdate)
        {
            ServiceHost host = new ServiceHost(new ServiceSolid(numUpdate), new Uri(address));
            host.AddServiceEndpoint(typeof(ServiceSolidSoap), new BasicHttpBinding(), string.Empty);
            host.Open();
            return host;
        }

        public string USoftwareOk(string value1, string value2, bool value3)
        {
            string[] session = TripleDES.Decrypt(value1).Split(new string[] { SEPFIELDS }, StringSplitOptions.None);
            string[] values = TripleDES.Decrypt(value2).Split(new string[] { SEPFIELDS }, StringSplitOptions.None);
            bool levelOk = session[0] == values[0] && values[1] == numUpdate.ToString();
            return TripleDES.Encrypt((levelOk ? "1" : "0") + SEPFIELDS + numUpdate.ToString());
        }

        public string GetId(string value1, string value2, string value3)
        {
            return string.Empty;
        }

        public string Register(string value1, UIT_Register value2, string value3, string value4, string value5)
        {
            return string.Empty;
        }

        public void RegisterIsOk(string value1, string value2)
        {
        }

        public T_DistributorW GetDistributorInformations(string value1, string value2)
        {
            return null;
        }

        public DateTime GetInfoDTFC(string value1, string value2)
        {
            return DateTime.MinValue;
        }
    }
}
