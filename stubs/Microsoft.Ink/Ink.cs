// Stand-in for the Microsoft.Ink assembly (the Tablet PC ink API), written for the InkMLMath
// program. The ink data: an Ink owns its strokes; a stroke keeps its packets (values interleaved
// point by point in the order of its packet description), extended properties and colour.

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.Ink
{
    /// <summary>A set of strokes whose Ids are unique within it.</summary>
    public class Ink
    {
        private int lastId;

        /// <summary>The live collection: adding to it adds to this Ink.</summary>
        public Strokes Strokes { get; } = new Strokes();

        /// <summary>A copy of every stroke (same Ids); later strokes never reuse an Id.</summary>
        public Ink Clone()
        {
            Ink copy = new Ink { lastId = lastId };
            foreach (Stroke stroke in Strokes)
            {
                copy.Strokes.Add(stroke.Copy());
            }
            return copy;
        }

        public void DeleteStrokes()
        {
            DeleteStrokes(Strokes);
        }

        /// <summary>Removes the given strokes from this Ink and marks them Deleted.</summary>
        public void DeleteStrokes(Strokes strokes)
        {
            foreach (Stroke stroke in strokes.ToArray())
            {
                stroke.Deleted |= Strokes.Remove(stroke);
            }
        }

        /// <summary>Adds a stroke from packets laid out point by point (x0, y0, x1, y1...).</summary>
        public Stroke CreateStroke(int[] packets, TabletPropertyDescriptionCollection descriptions)
        {
            Guid[] description = descriptions.Guids();
            if (description.Length == 0 || packets.Length % description.Length != 0)
            {
                throw new ArgumentException("The packets do not fit the descriptions.");
            }
            Stroke stroke = NewStroke(description, true);
            stroke.AddPacket(packets);
            return stroke;
        }

        /// <summary>An empty stroke with the next Id, which stays free if the stroke isn't added.</summary>
        internal Stroke NewStroke(Guid[] description, bool add)
        {
            Stroke stroke = new Stroke(lastId + 1, description);
            if (add)
            {
                lastId++;
                Strokes.Add(stroke);
            }
            return stroke;
        }
    }

    /// <summary>An ordered list of strokes; a stroke is in it at most once.</summary>
    public class Strokes : IEnumerable
    {
        private readonly List<Stroke> list = new List<Stroke>();

        internal Strokes()
        {
        }

        public int Count => list.Count;

        public Stroke this[int index] => list[index];

        public void Add(Stroke stroke)
        {
            if (!list.Contains(stroke))
            {
                list.Add(stroke);
            }
        }

        public void Clear()
        {
            list.Clear();
        }

        public IEnumerator GetEnumerator() => list.GetEnumerator();

        internal bool Remove(Stroke stroke) => list.Remove(stroke);

        internal Stroke[] ToArray() => list.ToArray();
    }

    public class Stroke
    {
        private readonly Guid[] description;
        private readonly List<int> packets = new List<int>();

        internal Stroke(int id, Guid[] description)
        {
            Id = id;
            this.description = description;
        }

        public int Id { get; }

        public bool Deleted { get; internal set; }

        public int PacketCount => packets.Count / description.Length;

        public Guid[] PacketDescription => (Guid[])description.Clone();

        public ExtendedProperties ExtendedProperties { get; private set; } = new ExtendedProperties();

        public DrawingAttributes DrawingAttributes { get; set; } = new DrawingAttributes();

        /// <summary>One value per packet; ArgumentException if the stroke lacks the property.</summary>
        public int[] GetPacketValuesByProperty(Guid property)
        {
            int index = Array.IndexOf(description, property);
            if (index < 0)
            {
                throw new ArgumentException("The stroke has no such packet property.");
            }
            int[] values = new int[PacketCount];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = packets[i * description.Length + index];
            }
            return values;
        }

        internal void AddPacket(params int[] values)
        {
            packets.AddRange(values);
        }

        internal Point[] GetPoints()
        {
            int[] x = GetPacketValuesByProperty(PacketProperty.X);
            int[] y = GetPacketValuesByProperty(PacketProperty.Y);
            Point[] points = new Point[x.Length];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new Point(x[i], y[i]);
            }
            return points;
        }

        internal Stroke Copy()
        {
            Stroke copy = new Stroke(Id, description);
            copy.packets.AddRange(packets);
            copy.ExtendedProperties = ExtendedProperties.Copy();
            copy.DrawingAttributes = new DrawingAttributes { Color = DrawingAttributes.Color };
            return copy;
        }
    }

    /// <summary>Application data on a stroke, one value per Guid.</summary>
    public class ExtendedProperties
    {
        private readonly Dictionary<Guid, ExtendedProperty> items = new Dictionary<Guid, ExtendedProperty>();

        internal ExtendedProperties()
        {
        }

        /// <summary>The property under the Guid; KeyNotFoundException if there is none.</summary>
        public ExtendedProperty this[Guid id] => items[id];

        /// <summary>Stores the data under the Guid, replacing any earlier value.</summary>
        public void Add(Guid id, object data)
        {
            items[id] = new ExtendedProperty { Data = data };
        }

        public bool DoesPropertyExist(Guid id) => items.ContainsKey(id);

        internal ExtendedProperties Copy()
        {
            ExtendedProperties copy = new ExtendedProperties();
            foreach (KeyValuePair<Guid, ExtendedProperty> item in items)
            {
                copy.Add(item.Key, item.Value.Data);
            }
            return copy;
        }
    }

    public class ExtendedProperty
    {
        internal ExtendedProperty()
        {
        }

        public object Data { get; internal set; }
    }

    /// <summary>How a stroke is drawn: only its colour, black by default.</summary>
    public class DrawingAttributes
    {
        public Color Color { get; set; } = Color.Black;
    }
}
