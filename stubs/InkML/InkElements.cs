// Stand-in for the InkML library that InkCollection uses, written for this program.
// The elements of an ink document (traceGroup, trace, annotationXML), each of which
// writes itself as InkML and is read back from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace InkML
{
    // One element of an ink document.
    public abstract class InkElement
    {
        internal static readonly XNamespace Ns = InkInterpreter.InkNs;
        internal static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        internal InkElement(string tagName)
        {
            TagName = tagName;
        }

        public string TagName { get; }

        internal abstract XElement ToXml(Definitions defs);

        // Reads the children this library knows; others (definitions, annotation, ...) are skipped.
        internal static List<InkElement> ReadAll(XElement parent, Definitions defs)
        {
            List<InkElement> elements = new List<InkElement>();
            foreach (XElement child in parent.Elements())
            {
                if (child.Name == Ns + "traceGroup")
                {
                    elements.Add(TraceGroup.Read(child, defs));
                }
                else if (child.Name == Ns + "trace")
                {
                    elements.Add(Trace.Read(child, defs));
                }
                else if (child.Name == Ns + "annotationXML")
                {
                    elements.Add(AnnotationXML.Read(child));
                }
            }
            return elements;
        }

        // An attribute, or nothing when the value is null.
        internal static XAttribute Attr(XName name, string value)
        {
            return value == null ? null : new XAttribute(name, value);
        }
    }

    // A traceGroup: its annotations and traces, in the order they were added.
    public class TraceGroup : InkElement
    {
        private readonly string id;
        private readonly List<InkElement> elements = new List<InkElement>();

        // The traces' contexts come from the document's definitions when it is saved.
        public TraceGroup(Definitions defs, string id) : base("traceGroup")
        {
            this.id = id;
        }

        public void AddTrace(Trace trace)
        {
            elements.Add(trace);
        }

        public void AddAnnotationXML(AnnotationXML annotation)
        {
            elements.Add(annotation);
        }

        public List<InkElement>.Enumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }

        internal override XElement ToXml(Definitions defs)
        {
            return new XElement(Ns + "traceGroup", Attr(XNamespace.Xml + "id", id), elements.Select(e => e.ToXml(defs)));
        }

        internal static TraceGroup Read(XElement element, Definitions defs)
        {
            TraceGroup group = new TraceGroup(defs, (string)element.Attribute(XNamespace.Xml + "id"));
            group.elements.AddRange(ReadAll(element, defs));
            return group;
        }
    }

    // A trace: its channel values, its InkML duration and timeOffset, and the times,
    // deleted flag and digitizer label kept as attributes in our own namespace.
    public class Trace : InkElement
    {
        private static readonly XNamespace ExtNs = InkInterpreter.ExtNs;

        private readonly string id;
        private readonly List<string> channelNames = new List<string>();
        private readonly List<ArrayList> channelValues = new List<ArrayList>();

        // The trace's context comes from the document's definitions when it is saved.
        public Trace(Definitions defs, string id) : base("trace")
        {
            this.id = id;
        }

        // Milliseconds.
        public int Duration { get; set; }
        public int TimeOffset { get; set; }

        public DateTime TimeStart { get; set; }
        public DateTime TimeEnd { get; set; }
        public DateTime TimeDelete { get; set; }
        public bool IsDeleted { get; set; }
        public string DigitizerInfo { get; set; }

        // Sets (or replaces) one channel's values, one number per point.
        public void SetTraceDataDecimal(string channel, ArrayList values)
        {
            ArrayList copy = new ArrayList(values);
            int index = channelNames.IndexOf(channel);
            if (index < 0)
            {
                channelNames.Add(channel);
                channelValues.Add(copy);
            }
            else
            {
                channelValues[index] = copy;
            }
        }

        // The channel's values, or null when the trace has no such channel.
        public ArrayList GetTraceData(string channel)
        {
            int index = channelNames.IndexOf(channel);
            return index < 0 ? null : channelValues[index];
        }

        internal override XElement ToXml(Definitions defs)
        {
            return new XElement(Ns + "trace",
                Attr(XNamespace.Xml + "id", id),
                channelNames.Count > 0 ? new XAttribute("contextRef", "#" + defs.ContextFor(channelNames)) : null,
                new XAttribute("duration", Duration.ToString(Invariant)),
                new XAttribute("timeOffset", TimeOffset.ToString(Invariant)),
                TimeAttr("timeStart", TimeStart),
                TimeAttr("timeEnd", TimeEnd),
                TimeAttr("timeDelete", TimeDelete),
                new XAttribute(ExtNs + "deleted", IsDeleted ? "true" : "false"),
                Attr(ExtNs + "digitizer", DigitizerInfo),
                PointsText());
        }

        // Points separated by commas, the channel values of a point by spaces.
        private string PointsText()
        {
            if (channelValues.Count == 0)
            {
                return "";
            }
            int count = channelValues[0].Count;
            if (channelValues.Any(values => values.Count != count))
            {
                throw new InvalidOperationException("Channels of trace " + id + " differ in length.");
            }
            return string.Join(", ", Enumerable.Range(0, count).Select(
                i => string.Join(" ", channelValues.Select(values => Convert.ToString(values[i], Invariant)))));
        }

        // Unset times are left out.
        private static XAttribute TimeAttr(string name, DateTime value)
        {
            return value == default(DateTime) ? null : new XAttribute(ExtNs + name, value.ToString("o", Invariant));
        }

        internal static Trace Read(XElement element, Definitions defs)
        {
            Trace trace = new Trace(defs, (string)element.Attribute(XNamespace.Xml + "id"));
            trace.Duration = ReadInt(element.Attribute("duration"));
            trace.TimeOffset = ReadInt(element.Attribute("timeOffset"));
            trace.TimeStart = ReadTime(element.Attribute(ExtNs + "timeStart"));
            trace.TimeEnd = ReadTime(element.Attribute(ExtNs + "timeEnd"));
            trace.TimeDelete = ReadTime(element.Attribute(ExtNs + "timeDelete"));
            trace.IsDeleted = (bool?)element.Attribute(ExtNs + "deleted") ?? false;
            trace.DigitizerInfo = (string)element.Attribute(ExtNs + "digitizer");

            List<string> channels = defs.ChannelsOf((string)element.Attribute("contextRef"));
            trace.channelNames.AddRange(channels);
            trace.channelValues.AddRange(channels.Select(c => new ArrayList()));
            string text = element.Value.Trim();
            if (text.Length > 0)
            {
                foreach (string point in text.Split(','))
                {
                    string[] parts = point.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length != channels.Count)
                    {
                        throw new InvalidDataException("Bad point in trace " + trace.id + ": " + point);
                    }
                    for (int i = 0; i < parts.Length; i++)
                    {
                        trace.channelValues[i].Add(ReadNumber(parts[i]));
                    }
                }
            }
            return trace;
        }

        private static int ReadInt(XAttribute attribute)
        {
            return attribute == null ? 0 : (int)decimal.Parse(attribute.Value, NumberStyles.Float, Invariant);
        }

        private static DateTime ReadTime(XAttribute attribute)
        {
            return attribute == null ? default(DateTime) : DateTime.Parse(attribute.Value, Invariant, DateTimeStyles.RoundtripKind);
        }

        // Whole numbers come back as int, others as decimal.
        private static object ReadNumber(string text)
        {
            int number;
            if (int.TryParse(text, NumberStyles.Integer, Invariant, out number))
            {
                return number;
            }
            return decimal.Parse(text, NumberStyles.Float, Invariant);
        }
    }

    // An annotationXML: named properties, and device entries holding name/value pairs.
    public class AnnotationXML : InkElement
    {
        private readonly List<Entry> entries = new List<Entry>();

        public AnnotationXML() : base("annotationXML")
        {
        }

        public void AddProperty(string name, string value)
        {
            entries.Add(new Entry { Kind = "property", Name = name, Value = value });
        }

        // The value of the first property with this name, or null.
        public string GetProperty(string name)
        {
            Entry entry = entries.FirstOrDefault(e => e.Kind == "property" && e.Name == name);
            return entry == null ? null : entry.Value;
        }

        public void AddDeviceProperty(string tag, string name, List<string> attributes, List<string> values)
        {
            AddDevice("device", tag, name, attributes, values);
        }

        public void AddDeviceDetails(string tag, string name, List<string> attributes, List<string> values)
        {
            AddDevice("deviceDetails", tag, name, attributes, values);
        }

        private void AddDevice(string kind, string tag, string name, List<string> attributes, List<string> values)
        {
            if (attributes.Count != values.Count)
            {
                throw new ArgumentException("Attribute names and values differ in number.");
            }
            entries.Add(new Entry
            {
                Kind = kind,
                Tag = tag,
                Name = name,
                Pairs = attributes.Zip(values, (a, v) => new KeyValuePair<string, string>(a, v)).ToList()
            });
        }

        // <property name="..">value</property>; <device tag=".." name=".."><attribute name="..">value</attribute>..</device>.
        // A null value is written as an empty element (<x />), "" as <x></x>.
        internal override XElement ToXml(Definitions defs)
        {
            XElement annotation = new XElement(Ns + "annotationXML");
            foreach (Entry entry in entries)
            {
                object content = entry.Pairs == null
                    ? (object)entry.Value
                    : entry.Pairs.Select(p => new XElement(Ns + "attribute", Attr("name", p.Key), p.Value));
                annotation.Add(new XElement(Ns + entry.Kind, Attr("tag", entry.Tag), Attr("name", entry.Name), content));
            }
            return annotation;
        }

        internal static AnnotationXML Read(XElement element)
        {
            AnnotationXML annotation = new AnnotationXML();
            foreach (XElement child in element.Elements())
            {
                string kind = child.Name.LocalName;
                if (kind == "property" && child.Attribute("name") != null)
                {
                    annotation.AddProperty((string)child.Attribute("name"), ValueOf(child));
                }
                else if (kind == "device" || kind == "deviceDetails")
                {
                    List<XElement> pairs = child.Elements().Where(e => e.Name.LocalName == "attribute").ToList();
                    annotation.AddDevice(kind, (string)child.Attribute("tag"), (string)child.Attribute("name"),
                        pairs.Select(e => (string)e.Attribute("name")).ToList(), pairs.Select(ValueOf).ToList());
                }
            }
            return annotation;
        }

        private static string ValueOf(XElement element)
        {
            return element.IsEmpty ? null : element.Value;
        }

        private class Entry
        {
            public string Kind;
            public string Tag;
            public string Name;
            public string Value;
            public List<KeyValuePair<string, string>> Pairs;
        }
    }
}
