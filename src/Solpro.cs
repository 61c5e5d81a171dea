/*
 * Builds a six-character machine identifier from hardware and system data read over WMI. Each
 * private getter queries one WMI class on the local machine and falls back to a fixed default
 * string when no value is found. It hashes the chosen string with a table-driven CRC-32 and keeps
 * only the last hex digit; any exception during a query yields '0' instead. GetIDPC calls the
 * getters in a fixed order and concatenates their digits, padding so the result is six characters.
 * The CRC lookup table is built once and shared by all instances.
 */
using System;
using System.Management;
namespace ZenlaFen
{
    public class Solpro
    {
        /// <summary>
        /// Shared by every getter; each one overwrites it with the local machine's root\cimv2
        /// namespace before building its WMI class path.
        /// </summary>
        private static string path;
        /// <summary>
        /// Computed once when the type initializes, so CalculateCrc can index it without any setup
        /// call.
        /// </summary>
        private static uint[] table = GenerateTable();

        /// <summary>
        /// Builds the 256-entry lookup for the reflected CRC-32 polynomial 0xEDB88320. Each byte
        /// value is shifted right eight times, XORing in the polynomial whenever the bit shifted
        /// out is 1. For example, 128 shifts seven times with a zero low bit down to 1, and the
        /// eighth step gives 0 ^ 0xEDB88320, so table[128] is 0xEDB88320; table[0] stays 0.
        /// </summary>
        private static UInt32[] GenerateTable()
        {
            UInt32[] createTable = new UInt32[256];

            UInt32 entry;
            for (UInt32 i = 0; i < createTable.Length; i++)
            {
                entry = i;
                for (int j = 8; j > 0; j--)
                {
                    if ((entry & 1) == 1)
                        entry = (entry >> 1) ^ 0xEDB88320;
                    else
                        entry >>= 1;
                }
                createTable[i] = entry;
            }

            return createTable;
        }

        /// <summary>
        /// Runs the byte-at-a-time CRC over the string's characters, starting from all ones and
        /// returning the register without a final inversion. Only the low 8 bits of each UTF-16
        /// char reach the table index, so characters differing only in their high byte hash alike.
        /// A null argument throws at ToCharArray.
        /// </summary>
        public UInt32 CalculateCrc(String strin)
        {
            
            char[] buffer = strin.ToCharArray();
            int offset = 0;
            int size = strin.Length;

            UInt32 crc = UInt32.MaxValue;
            for (int i = offset, end = offset + size; i < end; i++)
                crc = (crc >> 8) ^ table[(crc ^ buffer[i]) & 0xFF];                        

            return crc;
        }



        /// <summary>
        /// Hashes the first eight characters of the BIOS release date. The loop has no break, so
        /// with several instances the last non-null date wins. A date shorter than eight characters
        /// makes Substring throw, and the catch returns '0'.
        /// </summary>
        private Char GetBiosDateID()
        {
            String value = "20000101";
            try
            {
                // Resolves to \\machine-name\root\cimv2, and the class name is appended after a
                // colon.
                path = @"\\" + System.Environment.MachineName + @"\root\cimv2";

                ManagementClass mc = new ManagementClass(path + ":Win32_BIOS");
                ManagementObjectCollection moc = mc.GetInstances();

                if (moc != null)
                {
                      foreach (ManagementObject mo in moc)
                    {
                        BIOS bIOS = new BIOS(mo);
                        if (bIOS.ReleaseDate != null)
                        {
                            value = bIOS.ReleaseDate.Substring(0, 8);
                        }
                    }
                }
            }
            catch (Exception)
            {
                return '0';
            }
            
            UInt32 crc = CalculateCrc(value);
            // Formats as hex without padding, so the last character is the low nibble of the CRC:
            // 0x1A2B becomes "1A2B" and yields 'B'. The other getters end the same way.
            value = String.Format("{0:X}", crc);

            return value[value.Length - 1];            
        }

        /// <summary>
        /// Follows the BIOS getter's pattern over TotalPhysicalMemory, again keeping the last
        /// non-null value seen.
        /// </summary>
        private Char GetPhysicalMemoryID()
        {
            String value = "1024000000";
            try
            {
                path = @"\\" + System.Environment.MachineName + @"\root\cimv2";

                ManagementClass mc = new ManagementClass(path + ":Win32_ComputerSystem");
                ManagementObjectCollection moc = mc.GetInstances();

                if (moc != null)
                {
                    foreach (ManagementObject mo in moc)
                    {
                        ComputerSystem computersystem = new ComputerSystem(mo);
                        if (computersystem.TotalPhysicalMemory != null)
                        {
                            value = computersystem.TotalPhysicalMemory;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return '0';
            }

            UInt32 crc = CalculateCrc(value);
            value = String.Format("{0:X}", crc);

            return value[value.Length - 1];
        }

        private Char GetSizeHDID()
        {
            String value = "81920000000";
            try
            {
                path = @"\\" + System.Environment.MachineName + @"\root\cimv2";

                ManagementClass mc = new ManagementClass(path + ":Win32_DiskDrive");
                ManagementObjectCollection moc = mc.GetInstances();

                if (moc != null)
                {
                    // Sized to the instance count but filled only up to the first disk with a
                    // non-null Size, where the loop breaks; that first size is hashed.
                    Disk[] disk = new Disk[moc.Count];

                    int i = 0;
                    foreach (ManagementObject mo in moc)
                    {
                        disk[i] = new Disk(mo);

                        if (disk[i].Size != null)
                        {
                            value = disk[i].Size;
                            break;
                        }
                        i++;
                    }
                }
            }
            catch (Exception)
            {
                return '0';
            }
            
            UInt32 crc = CalculateCrc(value);
            value = String.Format("{0:X}", crc);

            return value[value.Length - 1];
        }

        /// <summary>
        /// Takes the first non-null adapter Description, falling back to the literal when none has
        /// one.
        /// </summary>
        private Char GetVideoAdapterID()
        {
            String value = "Video Adapter";
            try
            {
                path = @"\\" + System.Environment.MachineName + @"\root\cimv2";

                ManagementClass mc = new ManagementClass(path + ":Win32_VideoController");
                ManagementObjectCollection moc = mc.GetInstances();

                if (moc != null)
                {
                    VideoController[] video = new VideoController[moc.Count];

                    int i = 0;
                    foreach (ManagementObject mo in moc)
                    {
                        video[i] = new VideoController(mo);

                        if (video[i].Description != null)
                        {
                            value = video[i].Description;
                            break;
                        }
                        i++;
                    }
                }
            }
            catch (Exception)
            {
                return '0';
            }

            UInt32 crc = CalculateCrc(value);
            value = String.Format("{0:X}", crc);

            return value[value.Length - 1];
        }

        /// <summary>
        /// Uses the first adapter configuration with a non-null MACAddress; entries without one are
        /// passed over.
        /// </summary>
        private Char GetEthernetMACID()
        {
            String value = "00:11:22:33:44:55";
            try
            {
                path = @"\\" + System.Environment.MachineName + @"\root\cimv2";

                ManagementClass mc = new ManagementClass(path + ":Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();

                if (moc != null)
                {
                    NetworkAdapter[] network = new NetworkAdapter[moc.Count];

                    int i = 0;
                    foreach (ManagementObject mo in moc)
                    {
                        network[i] = new NetworkAdapter(mo);

                        if (network[i].MACAddress!= null)
                        {
                            value = network[i].MACAddress;
                            break;
                        }
                        i++;
                    }
                }
            }
            catch (Exception)
            {
                return '0';
            }

            UInt32 crc = CalculateCrc(value);
            value = String.Format("{0:X}", crc);

            return value[value.Length - 1];
        }

        /// <summary>
        /// Hashes DateTime.Now formatted in the current culture, so this digit can differ from one
        /// call to the next and between locales.
        /// </summary>
        private Char GetInstallDateID()
        {
            System.DateTime date = DateTime.Now;

            String value = string.Empty;
            try
            {
                value = Convert.ToString(date);
            }
            catch (Exception)
            {
                return '0';
            }

            UInt32 crc = CalculateCrc(value);
            value = String.Format("{0:X}", crc);

            return value[value.Length - 1];
        }


        /// <summary>
        /// Fills the output with one digit per getter, in the order BIOS date, memory, video
        /// adapter, disk size, MAC address, current time. The disk digit comes after the video
        /// digit, unlike the order of the methods above. After each step, a length check appends
        /// '0' when the string is not as long as expected at that point.
        /// </summary>
        public void GetIDPC(ref String strIDPCout)
        {
            try
            {
                strIDPCout = string.Empty;
                strIDPCout = Convert.ToString(GetBiosDateID());

                if (strIDPCout.Length != 1)
                {
                    strIDPCout = "0";
                }
                strIDPCout = strIDPCout + Convert.ToString(GetPhysicalMemoryID());

                if (strIDPCout.Length != 2)
                {
                    strIDPCout = strIDPCout + "0";
                }
                strIDPCout = strIDPCout + Convert.ToString(GetVideoAdapterID());

                if (strIDPCout.Length != 3)
                {
                    strIDPCout = strIDPCout + "0";
                }
                strIDPCout = strIDPCout + Convert.ToString(GetSizeHDID());

                if (strIDPCout.Length != 4)
                {
                    strIDPCout = strIDPCout + "0";
                }
                strIDPCout = strIDPCout + Convert.ToString(GetEthernetMACID());

                if (strIDPCout.Length != 5)
                {
                    strIDPCout = strIDPCout + "0";
                }
                strIDPCout = strIDPCout + Convert.ToString(GetInstallDateID());

                if(strIDPCout.Length != 6)
                {
                    strIDPCout = strIDPCout + "0";
                }
            }
            catch (Exception ex)
            {
                // Passes the exception on to the caller, but the finally block runs before it
                // leaves.
                throw ex;
            }
            finally
            {
                // Runs on success and on exception alike: a string of the wrong length gets six
                // zeros appended and is then cut to six characters, so "3F" becomes "3F0000".
                if (strIDPCout.Length != 6)
                {
                    strIDPCout = strIDPCout + "000000";
                    strIDPCout = strIDPCout.Substring(0, 6);
                }
            }
        }
    }

}
