// Stands in for the framework's System.Management (WMI), which Mono does not implement.
// It answers only Win32_ComputerSystem and Win32_Processor, from this machine's
// /sys/class/dmi, /proc/device-tree, /proc/cpuinfo and host name.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    /// <summary>
    /// Each query or class path is reduced to a class name. Host.Instances turns that name into a
    /// freshly built list of objects, which the collection enumerates, so every Get or GetInstances
    /// call reads the machine's files again. A where clause makes this constructor throw
    /// ArgumentException, whereas the framework's SelectQuery accepts one.
    /// </summary>
    public class SelectQuery
    {
        internal readonly string className;

        public SelectQuery(string queryString)
        {
            // "select ... from CLASS", with no where clause.
            Match m = Regex.Match(queryString ?? "", @"^\s*select\s+.+?\s+from\s+(\w+)\s*$",
                RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new ArgumentException("Unsupported query: " + queryString);
            }
            className = m.Groups[1].Value;
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string className;

        public ManagementObjectSearcher(SelectQuery query)
        {
            className = query.className;
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(Host.Instances(className));
        }

        public void Dispose()
        {
        }
    }

    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            // Accepts "Class" or "namespace:Class".
            className = path.Substring(path.LastIndexOf(':') + 1);
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(Host.Instances(className));
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> items;

        internal ManagementObjectCollection(List<ManagementObject> items)
        {
            this.items = items;
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly string path;
        // WMI property names are case-insensitive.
        private readonly Dictionary<string, object> values =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each object holds a single named property besides its path (Model or ProcessorId),
        /// whereas the framework's objects carry every property of their class.
        /// </summary>
        internal ManagementObject(string className, string key, string keyValue, string name, string value)
        {
            path = @"\\" + Environment.MachineName + @"\root\cimv2:" + className
                + "." + key + "=\"" + keyValue + "\"";
            values[name] = value;
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!values.TryGetValue(propertyName, out value))
                {
                    // Asking for any other name throws ArgumentException in this stub; the
                    // framework throws ManagementException instead.
                    throw new ArgumentException("Not found: " + propertyName);
                }
                return value;
            }
        }

        public PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }

        // The values are read when the object is made, so binding has nothing left to do.
        public void Get()
        {
        }

        public override string ToString()
        {
            return path;
        }
    }

    public class PropertyDataCollection
    {
        private readonly ManagementObject owner;

        internal PropertyDataCollection(ManagementObject owner)
        {
            this.owner = owner;
        }

        public PropertyData this[string propertyName]
        {
            get { return new PropertyData(owner[propertyName]); }
        }
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    // Reads this machine's answers to the two classes.
    internal static class Host
    {
        internal static List<ManagementObject> Instances(string className)
        {
            var list = new List<ManagementObject>();
            switch (className.ToLowerInvariant())
            {
                case "win32_computersystem":
                    list.Add(new ManagementObject("Win32_ComputerSystem", "Name", Environment.MachineName,
                        "Model", ReadModel()));
                    break;
                case "win32_processor":
                    foreach (string id in ProcessorIds(ReadText("/proc/cpuinfo")))
                    {
                        list.Add(new ManagementObject("Win32_Processor", "DeviceID", "CPU" + list.Count,
                            "ProcessorId", id));
                    }
                    break;
                default:
                    // Any class but these two throws NotSupportedException here, whereas WMI
                    // serves many more classes.
                    throw new NotSupportedException("Unsupported class: " + className);
            }
            return list;
        }

        private static string ReadModel()
        {
            string model = ReadText("/sys/class/dmi/id/product_name") ?? ReadText("/proc/device-tree/model");
            // The device-tree string ends in a NUL.
            return model == null ? "" : model.Trim('\0', ' ', '\t', '\r', '\n');
        }

        private static string ReadText(string file)
        {
            try
            {
                return File.ReadAllText(file);
            }
            catch (Exception)
            {
                return null;
            }
        }

        // One id per physical package (at least one), from /proc/cpuinfo text.
        internal static List<string> ProcessorIds(string cpuinfo)
        {
            var ids = new List<string>();
            var seen = new HashSet<string>();
            foreach (string block in Regex.Split(cpuinfo ?? "", @"\n\s*\n"))
            {
                var f = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string line in block.Split('\n'))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0)
                    {
                        f[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                    }
                }
                string id = f.ContainsKey("cpu family") ? X86Id(f)
                    : f.ContainsKey("CPU implementer") ? ArmId(f) : null;
                string package;
                if (id != null && seen.Add(f.TryGetValue("physical id", out package) ? package : "0"))
                {
                    ids.Add(id);
                }
            }
            if (ids.Count == 0)
            {
                ids.Add("");
            }
            return ids;
        }

        // Leaf 1 EDX feature names by bit; "-" marks reserved bits.
        private static readonly string[] edxFlags = ("fpu vme de pse tsc msr pae mce cx8 apic - sep mtrr pge mca cmov"
            + " pat pse36 pn clflush - dts acpi mmx fxsr sse sse2 ss ht tm ia64 pbe").Split(' ');

        // CPUID leaf 1 EDX then EAX, as WMI shows them.
        private static string X86Id(Dictionary<string, string> f)
        {
            string flags;
            uint edx = 0;
            foreach (string flag in (f.TryGetValue("flags", out flags) ? flags : "").Split(' '))
            {
                int bit = flag == "-" ? -1 : Array.IndexOf(edxFlags, flag);
                edx |= bit < 0 ? 0 : 1u << bit;
            }
            uint family = Number(f, "cpu family");
            uint model = Number(f, "model");
            uint eax = (Number(f, "stepping") & 0xF) | (model & 0xF) << 4 | Math.Min(family, 15) << 8
                | (model >> 4 & 0xF) << 16 | (family >= 15 ? family - 15 & 0xFF : 0) << 20;
            return edx.ToString("X8") + eax.ToString("X8");
        }

        // MIDR rebuilt from its fields.
        private static string ArmId(Dictionary<string, string> f)
        {
            // ARMv7 and v8 (or "AArch64") use the CPUID scheme, architecture field 0xF.
            uint arch = Number(f, "CPU architecture");
            arch = arch >= 7 || arch == 0 ? 0xF : arch;
            uint midr = Number(f, "CPU implementer") << 24 | Number(f, "CPU variant") << 20 | arch << 16
                | Number(f, "CPU part") << 4 | Number(f, "CPU revision");
            return midr.ToString("X16");
        }

        // Decimal, or hex with 0x; 0 when missing or unreadable.
        private static uint Number(Dictionary<string, string> f, string key)
        {
            string s;
            uint n = 0;
            if (f.TryGetValue(key, out s))
            {
                bool hex = s.StartsWith("0x", StringComparison.OrdinalIgnoreCase);
                uint.TryParse(hex ? s.Substring(2) : s, hex ? NumberStyles.HexNumber : NumberStyles.None,
                    CultureInfo.InvariantCulture, out n);
            }
            return n;
        }
    }
}
