// Stand-in for the Microsoft.Ink assembly (the Tablet PC ink API), written for the InkMLMath
// program. The input hardware (the mouse alone, giving X and Y over the primary screen), the
// packet property Guids and the packet layouts used to rebuild saved strokes.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.Ink
{
    /// <summary>Guids naming the values a packet can hold (this stand-in's own Guids).</summary>
    public static class PacketProperty
    {
        public static readonly Guid X = Make(1);
        public static readonly Guid Y = Make(2);
        public static readonly Guid Z = Make(3);
        public static readonly Guid NormalPressure = Make(4);
        public static readonly Guid TangentPressure = Make(5);
        public static readonly Guid ButtonPressure = Make(6);
        public static readonly Guid AltitudeOrientation = Make(7);
        public static readonly Guid AzimuthOrientation = Make(8);
        public static readonly Guid TwistOrientation = Make(9);
        public static readonly Guid XTiltOrientation = Make(10);
        public static readonly Guid YTiltOrientation = Make(11);
        public static readonly Guid PitchRotation = Make(12);
        public static readonly Guid RollRotation = Make(13);
        public static readonly Guid YawRotation = Make(14);
        public static readonly Guid PacketStatus = Make(15);
        public static readonly Guid SerialNumber = Make(16);
        public static readonly Guid TimerTick = Make(17);

        private static Guid Make(int n)
        {
            return new Guid("d3a5c0de-7b39-41fe-b4a9-" + n.ToString("x12"));
        }
    }

    public enum TabletPropertyMetricUnit
    {
        Centimeters
    }

    /// <summary>Range and resolution (values per unit) of a packet property.</summary>
    public class TabletPropertyMetrics
    {
        public int Minimum { get; set; }

        public int Maximum { get; set; }

        public float Resolution { get; set; }

        public TabletPropertyMetricUnit Units { get; set; }
    }

    /// <summary>A packet property; the metrics are unused, as packets are stored as given.</summary>
    public class TabletPropertyDescription
    {
        internal readonly Guid Id;

        public TabletPropertyDescription(Guid packetPropertyId, TabletPropertyMetrics metrics)
        {
            Id = packetPropertyId;
        }
    }

    /// <summary>The packet layout: one description per value in a packet.</summary>
    public class TabletPropertyDescriptionCollection
    {
        private readonly List<TabletPropertyDescription> list = new List<TabletPropertyDescription>();

        public void Add(TabletPropertyDescription description)
        {
            list.Add(description);
        }

        internal Guid[] Guids() => list.ConvertAll(d => d.Id).ToArray();
    }

    public enum TabletDeviceKind
    {
        Mouse
    }

    [Flags]
    public enum TabletHardwareCapabilities
    {
        Integrated = 1,
        CursorMustTouch = 2,
        HardProximity = 4,
        CursorsHavePhysicalIds = 8
    }

    /// <summary>This machine's pointing devices: the mouse alone.</summary>
    public class Tablets : IEnumerable
    {
        public Tablet DefaultTablet => Tablet.Mouse;

        public IEnumerator GetEnumerator() => new Tablet[] { Tablet.Mouse }.GetEnumerator();
    }

    /// <summary>The mouse as a tablet: X and Y in ink units over the primary screen.</summary>
    public class Tablet
    {
        private static Tablet mouse;

        private Tablet()
        {
            Name = ReadMouseName() ?? DeviceKind.ToString();
        }

        internal static Tablet Mouse => mouse ?? (mouse = new Tablet());

        public string Name { get; }

        public TabletDeviceKind DeviceKind => TabletDeviceKind.Mouse;

        public string PlugAndPlayId => "";

        public TabletHardwareCapabilities HardwareCapabilities => 0;

        /// <summary>The primary screen in ink units (HIMETRIC) at the screen's DPI.</summary>
        public Rectangle MaximumInputRectangle
        {
            get
            {
                Size screen = Screen.PrimaryScreen.Bounds.Size;
                SizeF dpi = new SizeF(96, 96);
                try
                {
                    using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        dpi = new SizeF(graphics.DpiX, graphics.DpiY);
                    }
                }
                catch (Exception)
                {
                    // keep 96 DPI
                }
                return new Rectangle(0, 0, (int)Math.Round(screen.Width * 2540 / dpi.Width),
                    (int)Math.Round(screen.Height * 2540 / dpi.Height));
            }
        }

        public bool IsPacketPropertySupported(Guid property)
        {
            return property == PacketProperty.X || property == PacketProperty.Y;
        }

        /// <summary>X or Y: 0 to the screen size in ink units, 1000 per centimetre.</summary>
        public TabletPropertyMetrics GetPropertyMetrics(Guid property)
        {
            if (!IsPacketPropertySupported(property))
            {
                throw new ArgumentException("The mouse does not report this packet property.");
            }
            Rectangle input = MaximumInputRectangle;
            return new TabletPropertyMetrics
            {
                Minimum = 0,
                Maximum = property == PacketProperty.X ? input.Width : input.Height,
                Resolution = 1000,
                Units = TabletPropertyMetricUnit.Centimeters
            };
        }

        /// <summary>The first device with a mouse handler in /proc/bus/input/devices, if any.</summary>
        private static string ReadMouseName()
        {
            string name = null;
            try
            {
                foreach (string line in File.ReadAllLines("/proc/bus/input/devices"))
                {
                    if (line.StartsWith("N: Name="))
                    {
                        name = line.Substring(8).Trim('"');
                    }
                    else if (line.StartsWith("H: Handlers=") && line.Contains("mouse") && name != "")
                    {
                        return name;
                    }
                }
            }
            catch (Exception)
            {
                // unreadable: use the kind's name
            }
            return null;
        }
    }

    /// <summary>The device behind a stroke.</summary>
    public class Cursor
    {
        internal Cursor(Tablet tablet)
        {
            Tablet = tablet;
        }

        public Tablet Tablet { get; }
    }
}
