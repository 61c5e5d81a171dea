/*
 * Tests InternetSolidService against a local ServiceSolid host. The class fixture opens one host
 * per test class on a free loopback port with update number 12. Each test builds its own client
 * pointed at that address, and the host is closed when the fixture is disposed.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Solid.Services;
using ZenlaFen;
using Xunit;

namespace Security.Tests
{
    public class ServiceSolidFixture : IDisposable
    {
        public const int NumUpdate = 12;
        public readonly string Address = LoopbackAddress();
        private readonly ServiceHost host;

        public ServiceSolidFixture()
        {
            host = ServiceSolid.ServiceSolid.Open(Address, NumUpdate);
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free port, which is read back from
        /// LocalEndpoint; the listener is then stopped so the ServiceHost can take that port.
        /// </summary>
        public static string LoopbackAddress()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port + "/webservices/ServiceSolid.asmx";
        }

        public void Dispose()
        {
            host.Close();
        }
    }

    public class InternetSolidServiceTests : IClassFixture<ServiceSolidFixture>
    {
        private readonly ServiceSolidFixture server;

        public InternetSolidServiceTests(ServiceSolidFixture server)
        {
            this.server = server;
        }

        private InternetSolidService Client(string address)
        {
            return new InternetSolidService() { SolidServerWebServiceAddress = address };
        }

        [Fact]
        public void InitInternetService_ConnectsAndBuildsTheEncryptedSessionId()
        {
            InternetSolidService service = Client(server.Address);

            service.InitInternetService(50010);

            Assert.True(service.IsConnectionOk());
            Assert.True(service.ConnectWebServiceOk);
            // The expected session ID is the serial followed by two fixed fields, all joined by
            // "$;$" and then encrypted.
            Assert.Equal("50010$;$Bidon$;$Bidon", TripleDES.Decrypt(service.WSId));
        }

        [Fact]
        public void WebLevelOk_IsTrueOnlyAtTheSitesUpdate()
        {
            InternetSolidService service = Client(server.Address);
            service.InitInternetService(50010);

            Assert.True(service.WebLevelOk(50010, ServiceSolidFixture.NumUpdate, false));
            // The host answers true only when the update number equals its own, so 12 passes and
            // 11 fails.
            Assert.False(service.WebLevelOk(50010, ServiceSolidFixture.NumUpdate - 1, false));
        }

        [Fact]
        public void WebLevelOk_IsFalseWithoutSessionSerialOrServer()
        {
            InternetSolidService noSession = Client(server.Address);
            InternetSolidService noSerial = Client(server.Address);
            noSerial.InitInternetService(0);
            // A fresh free port has no host listening, so this client's calls find no server.
            InternetSolidService noServer = Client(ServiceSolidFixture.LoopbackAddress());
            noServer.InitInternetService(50010);

            Assert.False(noSession.WebLevelOk(50010, ServiceSolidFixture.NumUpdate, false));
            Assert.False(noSerial.WebLevelOk(0, ServiceSolidFixture.NumUpdate, false));
            Assert.False(noServer.WebLevelOk(50010, ServiceSolidFixture.NumUpdate, false));
        }
    }
}
