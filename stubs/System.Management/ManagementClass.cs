// Stand-in for WMI (System.Management) on Linux, which has no WMI. It serves the few WMI classes and
// properties that ZenlaFen.Solpro reads, with values read from this machine's /sys and /proc.
// A class whose source is missing here, or any other class, has no instances.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path.Substring(path.IndexOf(':') + 1);
        }

        public ManagementObjectCollection GetInstances()
        {
            List<ManagementObject> instances = new List<ManagementObject>();
            switch (className)
            {
                case "Win32_BIOS":
                    if (File.Exists("/sys/class/dmi/id/bios_date"))
                    {
                        DateTime date = DateTime.ParseExact(File.ReadAllText("/sys/class/dmi/id/bios_date").Trim(), "MM/dd/yyyy", CultureInfo.InvariantCulture);
                        instances.Add(new ManagementObject("ReleaseDate", date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "000000.000000+000"));
                    }
                    break;
                case "Win32_ComputerSystem":
                    foreach (string line in File.ReadAllLines("/proc/meminfo"))
                    {
                        string[] fields = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (fields[0] == "MemTotal:")
                        {
                            instances.Add(new ManagementObject("TotalPhysicalMemory", ulong.Parse(fields[1]) * 1024));
                        }
                    }
                    break;
                case "Win32_DiskDrive":
                    foreach (string block in Entries("/sys/block", @"^(?!loop|ram|zram)"))
                    {
                        ulong sectors = ulong.Parse(File.ReadAllText(Path.Combine(block, "size")).Trim());
                        if (sectors != 0)
                        {
                            instances.Add(new ManagementObject("Size", sectors * 512));
                        }
                    }
                    break;
                case "Win32_VideoController":
                    foreach (string card in Entries("/sys/class/drm", @"^card\d+$"))
                    {
                        string driver = null;
                        string uevent = Path.Combine(card, "device/uevent");
                        if (File.Exists(uevent))
                        {
                            foreach (string line in File.ReadAllLines(uevent))
                            {
                                if (line.StartsWith("DRIVER="))
                                {
                                    driver = line.Substring("DRIVER=".Length);
                                }
                            }
                        }
                        // In this stub, Description is the kernel driver name, or null when uevent
                        // is missing or has no DRIVER line; Windows WMI gives the adapter's own
                        // description instead.
                        instances.Add(new ManagementObject("Description", driver));
                    }
                    break;
                case "Win32_NetworkAdapterConfiguration":
                    foreach (string adapter in Entries("/sys/class/net", ""))
                    {
                        string address = File.ReadAllText(Path.Combine(adapter, "address")).Trim().ToUpperInvariant();
                        instances.Add(new ManagementObject("MACAddress", address.Trim(':', '0').Length == 0 ? null : address));
                    }
                    break;
            }
            return new ManagementObjectCollection(instances);
        }

        // The entries of a folder whose names match the pattern, in name order
        private static List<string> Entries(string folder, string pattern)
        {
            List<string> entries = new List<string>();
            if (Directory.Exists(folder))
            {
                foreach (string entry in Directory.GetFileSystemEntries(folder))
                {
                    if (Regex.IsMatch(Path.GetFileName(entry), pattern))
                    {
                        entries.Add(entry);
                    }
                }
            }
            entries.Sort(StringComparer.Ordinal);
            return entries;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            this.instances = instances;
        }

        public int Count
        {
            get { return instances.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return instances.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        internal ManagementObject(string propertyName, object value)
        {
            properties.Add(propertyName, value);
        }

        public object this[string propertyName]
        {
            // In this stub, asking for a property the object was not built with throws
            // KeyNotFoundException, unlike System.Management, which throws ManagementException.
            get { return properties[propertyName]; }
        }
    }
}
