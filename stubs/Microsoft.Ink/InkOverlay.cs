// Stand-in for the Microsoft.Ink assembly (the Tablet PC ink API), written for the InkMLMath
// program. An InkOverlay follows a control's mouse events and writes strokes (X, Y packets in
// HIMETRIC ink space), or erases or selects the strokes the cursor passes over. The Renderer
// maps pixels to ink space and back, and draws strokes.

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Microsoft.Ink
{
    public enum InkOverlayEditingMode
    {
        Ink,
        Delete,
        Select
    }

    public enum InkOverlayEraserMode
    {
        StrokeErase
    }

    public class InkCollectorCursorDownEventArgs : EventArgs
    {
        internal InkCollectorCursorDownEventArgs(Cursor cursor, Stroke stroke)
        {
            Cursor = cursor;
            Stroke = stroke;
        }

        public Cursor Cursor { get; }

        public Stroke Stroke { get; }
    }

    public class InkCollectorStrokeEventArgs : EventArgs
    {
        internal InkCollectorStrokeEventArgs(Stroke stroke)
        {
            Stroke = stroke;
        }

        public Stroke Stroke { get; }
    }

    public class InkOverlayStrokesDeletingEventArgs : EventArgs
    {
        internal InkOverlayStrokesDeletingEventArgs(Stroke stroke)
        {
            StrokesToDelete.Add(stroke);
        }

        /// <summary>Handlers may empty this to keep the strokes.</summary>
        public Strokes StrokesToDelete { get; } = new Strokes();
    }

    public class CancelMouseEventArgs : MouseEventArgs
    {
        internal CancelMouseEventArgs(MouseEventArgs e)
            : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
        }
    }

    /// <summary>Collects mouse ink on a control; does nothing until Enabled is set.</summary>
    public class InkOverlay
    {
        private readonly Control control;
        private Ink ink = new Ink();
        private bool enabled;
        private InkOverlayEditingMode gestureMode;
        private Stroke currentStroke; // the stroke of the press in progress, else null
        private Point lastInkPoint;

        /// <summary>Without mouse input (the only device here) it collects nothing.</summary>
        public InkOverlay(IntPtr handle, bool useMouseForInput)
        {
            control = Control.FromHandle(handle);
            if (control == null)
            {
                throw new ArgumentException("The handle does not belong to a Windows Forms control.");
            }
            if (useMouseForInput)
            {
                control.MouseDown += ControlMouseDown;
                control.MouseMove += ControlMouseMove;
                control.MouseUp += ControlMouseUp;
            }
        }

        /// <summary>A press started a stroke; in Ink mode the stroke is already in the Ink.</summary>
        public event EventHandler<InkCollectorCursorDownEventArgs> CursorDown;

        public event EventHandler<InkCollectorStrokeEventArgs> Stroke;

        /// <summary>The eraser touched a stroke; raised once per stroke hit.</summary>
        public event EventHandler<InkOverlayStrokesDeletingEventArgs> StrokesDeleting;

        public event EventHandler<CancelMouseEventArgs> MouseUp;

        /// <summary>The collected ink; it may be replaced only while the overlay is disabled.</summary>
        public Ink Ink
        {
            get { return ink; }
            set
            {
                if (enabled)
                {
                    throw new InvalidOperationException("Disable the overlay before replacing its Ink.");
                }
                ink = value ?? throw new ArgumentNullException("value");
                Selection.Clear();
                control.Invalidate();
            }
        }

        /// <summary>Off by default; turning it off drops a press in progress.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (!enabled)
                {
                    currentStroke = null;
                }
            }
        }

        public bool DynamicRendering { get; set; } = true;

        /// <summary>Set, not read: this overlay never paints the Ink; the program draws its strokes itself.</summary>
        public bool AutoRedraw { get; set; } = true;

        public InkOverlayEditingMode EditingMode { get; set; } = InkOverlayEditingMode.Ink;

        public InkOverlayEraserMode EraserMode { get; set; } = InkOverlayEraserMode.StrokeErase;

        /// <summary>Reach of the eraser (and of selection) around the cursor, in ink units.</summary>
        public int EraserWidth { get; set; } = 100;

        /// <summary>The strokes touched by the last press and drag in Select mode.</summary>
        public Strokes Selection { get; } = new Strokes();

        public Renderer Renderer { get; } = new Renderer();

        private void ControlMouseDown(object sender, MouseEventArgs e)
        {
            if (!enabled || e.Button != MouseButtons.Left)
            {
                return;
            }
            gestureMode = EditingMode;
            lastInkPoint = ToInk(e.Location);

            // Every press makes a stroke; only Ink mode adds it to the Ink.
            Guid[] description = { PacketProperty.X, PacketProperty.Y };
            Stroke stroke = ink.NewStroke(description, gestureMode == InkOverlayEditingMode.Ink);
            stroke.AddPacket(lastInkPoint.X, lastInkPoint.Y);
            currentStroke = stroke;
            if (gestureMode == InkOverlayEditingMode.Select)
            {
                Selection.Clear();
            }
            CursorDown?.Invoke(this, new InkCollectorCursorDownEventArgs(new Cursor(Tablet.Mouse), stroke));
            Track(stroke, lastInkPoint);
        }

        private void ControlMouseMove(object sender, MouseEventArgs e)
        {
            if (currentStroke != null)
            {
                Point point = ToInk(e.Location);
                currentStroke.AddPacket(point.X, point.Y);
                Track(currentStroke, point);
            }
        }

        private void ControlMouseUp(object sender, MouseEventArgs e)
        {
            if (!enabled)
            {
                return;
            }
            Stroke finished = currentStroke;
            if (finished != null && e.Button == MouseButtons.Left)
            {
                currentStroke = null;
                if (gestureMode == InkOverlayEditingMode.Ink)
                {
                    Stroke?.Invoke(this, new InkCollectorStrokeEventArgs(finished));
                }
            }
            MouseUp?.Invoke(this, new CancelMouseEventArgs(e));
        }

        private Point ToInk(Point point)
        {
            using (Graphics graphics = control.CreateGraphics())
            {
                Renderer.PixelToInkSpace(graphics, ref point);
            }
            return point;
        }

        /// <summary>
        /// Follows the cursor to an ink point. Ink mode draws the new segment. Otherwise the
        /// strokes within EraserWidth of the path are selected, or each is offered to
        /// StrokesDeleting and deleted if the handlers leave it in StrokesToDelete.
        /// </summary>
        private void Track(Stroke stroke, Point point)
        {
            Point from = lastInkPoint;
            lastInkPoint = point;
            if (gestureMode == InkOverlayEditingMode.Ink)
            {
                if (DynamicRendering)
                {
                    using (Graphics graphics = control.CreateGraphics())
                    {
                        Renderer.Draw(graphics, stroke, stroke.PacketCount - 2);
                    }
                }
                return;
            }
            foreach (Stroke hit in ink.Strokes.ToArray())
            {
                if (hit.Deleted || !Touches(hit.GetPoints(), from, point, EraserWidth))
                {
                    continue;
                }
                if (gestureMode == InkOverlayEditingMode.Select)
                {
                    Selection.Add(hit);
                    continue;
                }
                InkOverlayStrokesDeletingEventArgs args = new InkOverlayStrokesDeletingEventArgs(hit);
                StrokesDeleting?.Invoke(this, args);
                if (args.StrokesToDelete.Count > 0)
                {
                    ink.DeleteStrokes(args.StrokesToDelete);
                    control.Invalidate();
                }
            }
        }

        /// <summary>Whether the polyline comes within radius of the path, sampled radius apart.</summary>
        private static bool Touches(Point[] points, Point from, Point to, int radius)
        {
            double length = Math.Sqrt(Math.Pow(to.X - from.X, 2) + Math.Pow(to.Y - from.Y, 2));
            int steps = Math.Max(1, (int)Math.Ceiling(length / Math.Max(1, radius)));
            for (int s = 0; s <= steps; s++)
            {
                double px = from.X + (to.X - from.X) * s / (double)steps;
                double py = from.Y + (to.Y - from.Y) * s / (double)steps;
                for (int i = 0; i < points.Length; i++)
                {
                    Point a = points[i];
                    Point b = points[Math.Min(i + 1, points.Length - 1)];
                    double dx = b.X - a.X;
                    double dy = b.Y - a.Y;
                    double t = (dx == 0 && dy == 0) ? 0 : ((px - a.X) * dx + (py - a.Y) * dy) / (dx * dx + dy * dy);
                    t = Math.Max(0, Math.Min(1, t));
                    if (Math.Pow(a.X + t * dx - px, 2) + Math.Pow(a.Y + t * dy - py, 2) <= (double)radius * radius)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>Pixels to ink space (0.01 mm) and back; the view transform acts in ink space.</summary>
    public class Renderer
    {
        private const float penWidth = 2f;
        private Matrix view = new Matrix();

        internal Renderer()
        {
        }

        public void SetViewTransform(Matrix transform)
        {
            view = transform == null ? new Matrix() : transform.Clone();
        }

        /// <summary>Undoes the scale to the Graphics' pixels, then the view transform.</summary>
        public void PixelToInkSpace(Graphics graphics, ref Point point)
        {
            PointF[] p = { point };
            using (Matrix matrix = InkToPixel(graphics))
            {
                matrix.Invert();
                matrix.TransformPoints(p);
            }
            point = Point.Round(p[0]);
        }

        /// <summary>Applies the view transform, then scales ink units to pixels.</summary>
        public void InkSpaceToPixel(Graphics graphics, ref Point point)
        {
            point = Point.Round(ToPixels(graphics, new Point[] { point }, 0)[0]);
        }

        /// <summary>A line in the stroke's colour, or a dot for a single packet.</summary>
        public void Draw(Graphics graphics, Stroke stroke)
        {
            Draw(graphics, stroke, 0);
        }

        /// <summary>Draws the stroke from packet first on.</summary>
        internal void Draw(Graphics graphics, Stroke stroke, int first)
        {
            PointF[] points = ToPixels(graphics, stroke.GetPoints(), Math.Max(0, first));
            Color color = stroke.DrawingAttributes.Color;
            using (Brush brush = new SolidBrush(color))
            using (Pen pen = new Pen(color, penWidth) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
            {
                if (points.Length == 1)
                {
                    graphics.FillEllipse(brush, points[0].X - penWidth, points[0].Y - penWidth, 2 * penWidth, 2 * penWidth);
                }
                else if (points.Length > 1)
                {
                    graphics.DrawLines(pen, points);
                }
            }
        }

        private PointF[] ToPixels(Graphics graphics, Point[] points, int first)
        {
            PointF[] result = new PointF[Math.Max(0, points.Length - first)];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = points[first + i];
            }
            using (Matrix matrix = InkToPixel(graphics))
            {
                if (result.Length > 0)
                {
                    matrix.TransformPoints(result);
                }
            }
            return result;
        }

        /// <summary>The view transform followed by the scale from ink units (0.01 mm) to pixels.</summary>
        private Matrix InkToPixel(Graphics graphics)
        {
            Matrix matrix = view.Clone();
            matrix.Scale(graphics.DpiX / 2540f, graphics.DpiY / 2540f, MatrixOrder.Append);
            return matrix;
        }
    }
}
