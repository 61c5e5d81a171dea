/*
 * Console check of the licensing pieces. It takes a web service address, a serial number and an
 * update number. It prints this machine's hardware ID and the licence entry for that serial, then
 * opens an InternetSolidService session at the address and prints the connection state, whether a
 * session ID was set, and the update-level answer.
 */
using System;
using Setup;
using Solid.Services;
using ZenlaFen;

namespace Example
{
    public class Program
    {
        public static int Main(string[] args)
        {
            int serialNumber = 0;
            int numUpdate = 0;
            // Exactly three arguments are needed, the second and third as integers, or it prints
            // usage and returns 1; for example "Example.exe ADDRESS 50010 12" passes, while
            // "Example.exe ADDRESS abc 12" does not.
            if (args.Length != 3 || !int.TryParse(args[1], out serialNumber) || !int.TryParse(args[2], out numUpdate))
            {
                Console.WriteLine("usage: Example.exe WEBSERVICE_ADDRESS SERIAL_NUMBER UPDATE_NUMBER");
                return 1;
            }

            string idpc = string.Empty;
            new Solpro().GetIDPC(ref idpc);
            Console.WriteLine("Hardware ID: " + idpc);

            LicenceVersion licence = new LicenceVersion();
            string infoLic = string.Empty;
            licence.GetInfoLicence(serialNumber, ref infoLic);
            Console.WriteLine("Licence: " + infoLic + " (setup version " + licence.GetVersionSetup() + ", last serial number " + licence.GetNumSerieMax() + ")");

            InternetSolidService service = new InternetSolidService() { SolidServerWebServiceAddress = args[0] };
            Console.WriteLine("Vendor: " + service.SolidName + ", hotline " + service.SolidHotlineMail);
            // The session is opened before the calls below; the tests expect WebLevelOk to be
            // false on a service that never had InitInternetService called.
            service.InitInternetService(serialNumber);
            Console.WriteLine("Connection: " + service.IsConnectionOk());
            Console.WriteLine("WSId set: " + !string.IsNullOrEmpty(service.WSId));
            Console.WriteLine("WebLevelOk at update " + numUpdate + ": " + service.WebLevelOk(serialNumber, numUpdate, false));
            return 0;
        }
    }
}
