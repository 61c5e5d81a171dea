/*
 * Wraps WMI instances in read-only classes that each expose one property as a string. Every read
 * goes through GetValue on the ManagementObject given to the constructor, which the wrapper keeps
 * for its lifetime.
 */
using System.Management;

namespace ZenlaFen
{
    public abstract class WmiObject
    {
        private readonly ManagementObject mo;

        protected WmiObject(ManagementObject mo)
        {
            this.mo = mo;
        }

        /// <summary>
        /// A null property value gives null rather than an empty string; any other value becomes
        /// its ToString, so a ulong TotalPhysicalMemory of 8589934592 comes back as "8589934592".
        /// </summary>
        protected string GetValue(string propertyName)
        {
            object value = mo[propertyName];
            return value == null ? null : value.ToString();
        }
    }

    public class BIOS : WmiObject
    {
        public BIOS(ManagementObject mo) : base(mo) { }
        public string ReleaseDate { get { return GetValue("ReleaseDate"); } }
    }

    public class ComputerSystem : WmiObject
    {
        public ComputerSystem(ManagementObject mo) : base(mo) { }
        public string TotalPhysicalMemory { get { return GetValue("TotalPhysicalMemory"); } }
    }

    public class Disk : WmiObject
    {
        public Disk(ManagementObject mo) : base(mo) { }
        public string Size { get { return GetValue("Size"); } }
    }

    public class VideoController : WmiObject
    {
        public VideoController(ManagementObject mo) : base(mo) { }
        public string Description { get { return GetValue("Description"); } }
    }

    public class NetworkAdapter : WmiObject
    {
        public NetworkAdapter(ManagementObject mo) : base(mo) { }
        public string MACAddress { get { return GetValue("MACAddress"); } }
    }
}
