/*
 * Checks LicenceVersion's table lookups: GetInfoLicence writes "serial;value" into its ref
 * argument, and the test also checks the expected setup version and highest serial.
 */
using Setup;
using Xunit;

namespace Security.Tests
{
    public class LicenceVersionTests
    {
        private static string Info(LicenceVersion licence, int numSerie)
        {
            string infoLic = string.Empty;
            licence.GetInfoLicence(numSerie, ref infoLic);
            return infoLic;
        }

        [Fact]
        public void GetInfoLicence_ReadsTheSetupsTable()
        {
            LicenceVersion licence = new LicenceVersion();

            Assert.Equal("50010;9", Info(licence, 50010));
            Assert.Equal("55773;2", Info(licence, licence.GetNumSerieMax()));
            Assert.Equal("55772;999", Info(licence, 55772));
            // 12345 is expected to give 0 after the semicolon, while the highest serial, 55773,
            // gives 2.
            Assert.Equal("12345;0", Info(licence, 12345));
            Assert.Equal(55773, licence.GetNumSerieMax());
            Assert.Equal("526", licence.GetVersionSetup());
        }
    }
}
