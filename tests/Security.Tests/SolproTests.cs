/*
 * Checks Solpro's CRC and checks that its hardware ID carries a digit derived from this machine's
 * memory size.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ZenlaFen;
using Xunit;

namespace Security.Tests
{
    public class SolproTests
    {
        [Fact]
        public void CalculateCrc_IsCrc32WithoutFinalInversion()
        {
            Solpro solpro = new Solpro();

            // The standard CRC-32 of "abc" is 0x352441C2; without the final inversion its
            // complement 0xCADBBE3D is left, and empty input leaves the starting value 0xFFFFFFFF.
            Assert.Equal(0xCADBBE3Du, solpro.CalculateCrc("abc"));
            Assert.Equal(0xFFFFFFFFu, solpro.CalculateCrc(""));
        }

        [Fact]
        public void GetIDPC_GivesSixHexDigitsWithTheMemoryDigitOfThisMachine()
        {
            Solpro solpro = new Solpro();
            string id = string.Empty;

            solpro.GetIDPC(ref id);

            string memTotal = File.ReadAllLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:"));
            ulong bytes = ulong.Parse(Regex.Match(memTotal, @"\d+").Value) * 1024;
            // Memory bytes are MemTotal in kB times 1024, as the WMI stub reports them; {0:X} adds
            // no padding, so the last character is the CRC's low hex digit.
            string crc = String.Format("{0:X}", solpro.CalculateCrc(bytes.ToString()));
            Assert.Matches("^[0-9A-F]{6}$", id);
            Assert.Equal(crc[crc.Length - 1], id[1]);
        }
    }
}
