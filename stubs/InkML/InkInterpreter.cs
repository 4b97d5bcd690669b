// Stand-in for the InkML library that InkCollection uses, written for this program.
// InkInterpreter keeps an ink document in memory and saves or loads it as a W3C InkML
// file; Definitions holds the contexts (channel lists) the traces refer to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace InkML
{
    // Reads and writes one InkML document.
    public class InkInterpreter
    {
        internal static readonly XNamespace InkNs = "http://www.w3.org/2003/InkML";

        // Our own namespace for the trace data that InkML has no attributes for.
        internal static readonly XNamespace ExtNs = "urn:x-inkcollection:trace";

        private readonly Definitions defs = new Definitions();
        private readonly InkDocument ink = new InkDocument();

        public Definitions Defs
        {
            get { return defs; }
        }

        public InkDocument Ink
        {
            get { return ink; }
        }

        public void ParseInk(TraceGroup traceGroup)
        {
            ink.Elements.Add(traceGroup);
        }

        public void ParseInk(AnnotationXML annotation)
        {
            ink.Elements.Add(annotation);
        }

        public void SaveInk(string path)
        {
            // The contexts are rebuilt from the traces being written.
            defs.Clear();
            XElement root = new XElement(InkNs + "ink", new XAttribute(XNamespace.Xmlns + "ic", ExtNs));
            root.Add(ink.Elements.Select(e => e.ToXml(defs)).ToList());
            XElement definitions = defs.ToXml();
            if (definitions.HasElements)
            {
                root.AddFirst(definitions);
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            // Keeps "\r" in values from being lost on the way back.
            settings.NewLineHandling = NewLineHandling.Entitize;
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                new XDocument(root).Save(writer);
            }
        }

        public void LoadInkFile(string path)
        {
            XDocument doc = XDocument.Load(path, LoadOptions.PreserveWhitespace);
            if (doc.Root.Name != InkNs + "ink")
            {
                throw new InvalidDataException(path + " is not an InkML file.");
            }

            defs.Read(doc.Root);
            List<InkElement> elements = InkElement.ReadAll(doc.Root, defs);
            ink.Elements.Clear();
            ink.Elements.AddRange(elements);
        }
    }

    // The elements of a document, in the order they were added or read.
    public class InkDocument
    {
        private readonly List<InkElement> elements = new List<InkElement>();

        internal InkDocument()
        {
        }

        internal List<InkElement> Elements
        {
            get { return elements; }
        }

        public List<InkElement>.Enumerator GetInkElements()
        {
            return elements.GetEnumerator();
        }
    }

    // The trace contexts of a document: each context id names a list of channels.
    public class Definitions
    {
        private readonly Dictionary<string, List<string>> contexts = new Dictionary<string, List<string>>();

        internal Definitions()
        {
        }

        internal void Clear()
        {
            contexts.Clear();
        }

        // The id of the context with these channels, added if there is none yet.
        internal string ContextFor(List<string> channels)
        {
            foreach (KeyValuePair<string, List<string>> context in contexts)
            {
                if (context.Value.SequenceEqual(channels))
                {
                    return context.Key;
                }
            }
            string id = "ctx" + contexts.Count;
            contexts[id] = new List<string>(channels);
            return id;
        }

        // Channels of a trace's contextRef.
        internal List<string> ChannelsOf(string contextRef)
        {
            List<string> channels;
            if (contextRef == null || !contexts.TryGetValue(contextRef.TrimStart('#'), out channels))
            {
                throw new InvalidDataException("Unknown context " + contextRef);
            }
            return channels;
        }

        internal XElement ToXml()
        {
            XNamespace ns = InkInterpreter.InkNs;
            XElement definitions = new XElement(ns + "definitions");
            foreach (KeyValuePair<string, List<string>> context in contexts)
            {
                XElement format = new XElement(ns + "traceFormat");
                foreach (string channel in context.Value)
                {
                    format.Add(new XElement(ns + "channel", new XAttribute("name", channel), new XAttribute("type", "decimal")));
                }
                definitions.Add(new XElement(ns + "context", new XAttribute(XNamespace.Xml + "id", context.Key), format));
            }
            return definitions;
        }

        // Reads the contexts of a file, each with its traceFormat inside it.
        internal void Read(XElement root)
        {
            XNamespace ns = InkInterpreter.InkNs;
            Clear();
            foreach (XElement context in root.Descendants(ns + "context"))
            {
                contexts[(string)context.Attribute(XNamespace.Xml + "id")] = context.Element(ns + "traceFormat")
                    .Elements(ns + "channel").Select(c => (string)c.Attribute("name")).ToList();
            }
        }
    }
}
