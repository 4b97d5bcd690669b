/*
 * Describes the machine and its pen or touch digitizers as parallel attribute/value lists. The
 * parameterless constructor gathers everything live: a name built from the WMI model and processor
 * ID, the primary screen size, three system-metric values, and then one TabletInfo per Ink tablet.
 * The file constructor instead reads key=value lines and leaves childNodes empty and deviceName
 * unset. InkCollectUtils.SetDescription writes deviceName and both lists, then each child's lists,
 * into the InkML annotation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms; 

using System.Management; 
using Microsoft.Win32;
using System.Runtime.InteropServices; 

using Microsoft.Ink;

namespace InkCollection
{
    /// <summary>
    /// Holds one tablet's details as two index-aligned lists; both stay null until
    /// getDetailsOfEachTablet assigns them.
    /// </summary>
    public class TabletInfo
    {
        public List<String> dTabletAttribute;
        public List<String> dTabletValue; 
    }

    public class DeviceInfo
    {
        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
        private static extern int GetSystemMetrics(int nIndex);

        public string deviceName;
        public List<string> dInfoAttribute;
        public List<string> dInfoValue;
        /// <summary>
        /// Holds one entry per tablet, in the order the Tablets collection yields them.
        /// </summary>
        public List<TabletInfo> childNodes;

        public DeviceInfo()
        {
            dInfoAttribute = new List<string>();
            dInfoValue = new List<string>();
            childNodes = new List<TabletInfo>(); 

            // get computer info
            deviceName = getComputerInfo();

            // get screen resolution
            dInfoAttribute.Add("resolution");
            // The value is width, then "x", then height of the primary monitor, for example
            // "1920x1080". The order of attributes added here (resolution, tabletMode, maxTouches,
            // digitizerInfo) is the order they take in the output.
            dInfoValue.Add(getScreenResolution());

            // get device cap (tablet or not, max touch, digitizer cap)
            string tabletMode = "";
            string maxTouches = "";
            string digitizerInfo = "";
            // The three values come back as strings through ref parameters, and the empty starting
            // values are always overwritten.
            getDeviceInfo(ref tabletMode, ref maxTouches, ref digitizerInfo);

            // get tablet mode
            dInfoAttribute.Add("tabletMode");
            dInfoValue.Add(tabletMode);

            // get maxtouch
            dInfoAttribute.Add("maxTouches");
            dInfoValue.Add(maxTouches);

            // get digitizer Info
            dInfoAttribute.Add("digitizerInfo");
            dInfoValue.Add(digitizerInfo);

            // get details of tablet
            getDetailsOfEachTablet(ref this.childNodes);
        }

        /// <summary>
        /// Reads attribute=value lines in the same way as DescriptionInfo. A missing file shows a
        /// warning and leaves all three lists empty.
        /// </summary>
        public DeviceInfo(String fileName)
        {
            dInfoAttribute = new List<string>();
            dInfoValue = new List<string>();
            childNodes = new List<TabletInfo>();
            if (File.Exists(fileName))
            {
                StreamReader sr = new StreamReader(fileName);
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    // Lines without '=' are ignored, and any text after a second '=' is dropped
                    // from the value.
                    String[] words = line.Split('=');
                    if (words.Length < 2)
                        continue;
                    dInfoAttribute.Add(words[0]);
                    dInfoValue.Add(words[1]);
                }
                sr.Close();
            }
            else
            {
                MessageBox.Show("device.txt file was not found...", "Device Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void getDeviceInfo(ref string tabletMode, ref string maxTouches, ref string digitizerInfo)
        {
            tabletMode = GetSystemMetrics(86).ToString();
            maxTouches = GetSystemMetrics(95).ToString();
            // The digitizer value is written in base 2, so 5 becomes "101" and each set bit can be
            // read as a character of the string.
            digitizerInfo = Convert.ToString(GetSystemMetrics(94),2);
        }

        /// <summary>
        /// Builds "&lt;model&gt;-&lt;processorID&gt;" with spaces in the model replaced by
        /// underscores, so model "Model A 2" with ID "0F12" gives "Model_A_2-0F12".
        /// </summary>
        private string getComputerInfo()
        {
            //Displays the Model Name
            String modelName = "";
            SelectQuery query = new SelectQuery("Select * from Win32_ComputerSystem");
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
            {
                // If WMI returns several computer-system objects, the Model of the last one is
                // kept.
                foreach (ManagementObject envVar in searcher.Get())
                {
                    envVar.Get();
                    Console.WriteLine(envVar.ToString());
                    modelName = (String)envVar["Model"];
                }
            }

            //Displays the Processor ID
            String cpuID = string.Empty;
            var mc = new ManagementClass("win32_processor");
            var moc = mc.GetInstances();
            // Only the first processor instance is read, because cpuID starts empty and the loop
            // breaks as soon as it is assigned.
            foreach (ManagementObject mo in moc)
            {
                Console.WriteLine(mo.ToString());

                if (cpuID == "")
                {
                    // A machine that reports no ID, such as a virtual one, gives "".
                    cpuID = Convert.ToString(mo.Properties["processorID"].Value);
                    break;
                }
            }

            return modelName.Replace(" ", "_") + "-" + cpuID;
        }

        private string getScreenResolution()
        {
            String screenHeight;
            String screenWidth; 

            screenHeight = SystemInformation.PrimaryMonitorSize.Height.ToString();

            screenWidth = SystemInformation.PrimaryMonitorSize.Width.ToString();

            if (screenWidth.Length == 0 || screenHeight.Length == 0)
                return ""; 

            return (screenWidth + "x" + screenHeight);
        }

        // get tablet names
        public string getDetailsOfEachTablet(ref List<TabletInfo> tabletList)
        {
            // Builds one TabletInfo per attached tablet and appends it to tabletList in place. The
            // returned string is only a newline, and the constructor ignores it.
            Tablets tablets = new Tablets();            

            string endMessage = Environment.NewLine;
            foreach (Tablet tablet in tablets)
            {
                // Create the tablet node and add the attributes
                TabletInfo oneTablet = new TabletInfo();
                oneTablet.dTabletAttribute = new List<string>();
                oneTablet.dTabletValue = new List<string>();

                oneTablet.dTabletAttribute.Add("name");
                // The name has its spaces replaced by underscores and the device kind appended, so
                // "Pen Tablet" of kind Pen gives "Pen_Tablet-Pen".
                oneTablet.dTabletValue.Add(tablet.Name.Replace(" ", "_") + "-" + tablet.DeviceKind);

                oneTablet.dTabletAttribute.Add("default");
                // The default tablet is found by comparing names, so every tablet sharing the
                // default's name is marked "true".
                if (tablets.DefaultTablet.Name.Equals(tablet.Name))
                    oneTablet.dTabletValue.Add("true");
                else
                    oneTablet.dTabletValue.Add("false");
                
                oneTablet.dTabletAttribute.Add("plugAndPlayId");
                oneTablet.dTabletValue.Add(tablet.PlugAndPlayId);

                string HardwareCapabilities = "";

                // Each capability flag that is present adds its name followed by '-', except
                // Integrated, which comes last. CursorMustTouch plus Integrated gives
                // "CursorMustTouch-Integrated", and no flags gives "".
                if ((tablet.HardwareCapabilities & TabletHardwareCapabilities.CursorMustTouch) ==
                TabletHardwareCapabilities.CursorMustTouch)
                    HardwareCapabilities = HardwareCapabilities + "CursorMustTouch-"; 

                if ((tablet.HardwareCapabilities & TabletHardwareCapabilities.CursorsHavePhysicalIds) ==
                TabletHardwareCapabilities.CursorsHavePhysicalIds)
                    HardwareCapabilities = HardwareCapabilities + "CursorsHavePhysicalIds-"; 

                if ((tablet.HardwareCapabilities & TabletHardwareCapabilities.HardProximity) ==
                TabletHardwareCapabilities.HardProximity)
                    HardwareCapabilities = HardwareCapabilities + "HardProximity-"; 

                if ((tablet.HardwareCapabilities & TabletHardwareCapabilities.Integrated) ==
                TabletHardwareCapabilities.Integrated)
                    HardwareCapabilities = HardwareCapabilities + "Integrated"; 

                oneTablet.dTabletAttribute.Add("hardwareCapabilities");
                oneTablet.dTabletValue.Add(HardwareCapabilities);

                oneTablet.dTabletAttribute.Add("maximumInputRectangle");
                oneTablet.dTabletValue.Add(tablet.MaximumInputRectangle.ToString());

                // Each call adds an entry only when the tablet reports that packet property, so
                // different tablets can have different numbers of entries.
                GetProperty(tablet, PacketProperty.AltitudeOrientation, "AltitudeOrientation", ref oneTablet);
                GetProperty(tablet, PacketProperty.AltitudeOrientation, "AltitudeOrientation", ref oneTablet);
                GetProperty(tablet, PacketProperty.AzimuthOrientation, "AzimuthOrientation", ref oneTablet);
                GetProperty(tablet, PacketProperty.ButtonPressure, "ButtonPressure", ref oneTablet);
                GetProperty(tablet, PacketProperty.NormalPressure, "NormalPressure", ref oneTablet);
                GetProperty(tablet, PacketProperty.PacketStatus, "PacketStatus", ref oneTablet);
                GetProperty(tablet, PacketProperty.PitchRotation, "PitchRotation", ref oneTablet);
                GetProperty(tablet, PacketProperty.RollRotation, "RollRotation", ref oneTablet);
                GetProperty(tablet, PacketProperty.SerialNumber, "SerialNumber", ref oneTablet);
                GetProperty(tablet, PacketProperty.TangentPressure, "TangentPressure", ref oneTablet);
                GetProperty(tablet, PacketProperty.TimerTick, "TimerTick", ref oneTablet);
                GetProperty(tablet, PacketProperty.TwistOrientation, "TwistOrientation", ref oneTablet);
                GetProperty(tablet, PacketProperty.X, "X", ref oneTablet);
                GetProperty(tablet, PacketProperty.XTiltOrientation, "XTiltOrientation", ref oneTablet);
                GetProperty(tablet, PacketProperty.Y, "Y", ref oneTablet);
                GetProperty(tablet, PacketProperty.YawRotation, "YawRotation", ref oneTablet);
                GetProperty(tablet, PacketProperty.YTiltOrientation, "YTiltOrientation", ref oneTablet);
                GetProperty(tablet, PacketProperty.Z, "Z", ref oneTablet);

                tabletList.Add(oneTablet); 
                
            }
            return endMessage;
        }


        // From http://msdn.microsoft.com/en-us/library/ms806851.aspx
        public string GetProperty(Tablet theTablet, Guid theGuid, string name, ref TabletInfo aTabletInfo)
        {
            // Adds the name and a "{max=…,min=…,resolution=…,unit=…}" string only for a supported
            // property. An unsupported one returns "" and leaves aTabletInfo unchanged.
            string attributeNodeValue = "";
             if (theTablet.IsPacketPropertySupported(theGuid))
             {
                // Create the attribute in the node and set its value. 
                TabletPropertyMetrics propertyMetrics = theTablet.GetPropertyMetrics(theGuid);

                attributeNodeValue = "{max=" + propertyMetrics.Maximum + ",min=" + propertyMetrics.Minimum
                            + ",resolution=" + propertyMetrics.Resolution + ",unit=" + propertyMetrics.Units
                             + "}";

                aTabletInfo.dTabletAttribute.Add(name);
                aTabletInfo.dTabletValue.Add(attributeNodeValue);
             }
            return attributeNodeValue;
        }
    }
}
