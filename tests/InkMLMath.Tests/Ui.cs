using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InkCollection;
using Microsoft.Ink;
using Xunit;

// The form keeps its overlays and PageControls in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InkMLMath.Tests
{
    /// <summary>
    /// Drives a real frmInkCollector as the program joins it: its private handlers are reached by
    /// reflection, and the modal dialogs they open are answered from a WinForms timer.
    /// </summary>
    internal static class Ui
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private static readonly List<Timer> timers = new List<Timer>();

        /// <summary>
        /// Opens the window in a fresh working folder holding the exam folder and the icons.
        /// </summary>
        public static frmInkCollector Open()
        {
            timers.ForEach(timer => timer.Dispose());
            timers.Clear();
            string folder = Path.Combine(Path.GetTempPath(), "inkmlmath-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.*", SearchOption.AllDirectories))
            {
                string relative = file.Substring(AppDomain.CurrentDomain.BaseDirectory.Length).TrimStart('/');
                if (relative.StartsWith("20190715_MathExam/") || relative.StartsWith("icon/"))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, relative)));
                    File.Copy(file, Path.Combine(folder, relative));
                }
            }
            Environment.CurrentDirectory = folder;
            frmInkCollector form = new frmInkCollector();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Private).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(method, Private).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Runs a click handler such as "btnNew_Click".</summary>
        public static void Click(frmInkCollector form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
            Application.DoEvents();
        }

        /// <summary>
        /// Answers the next modal dialogs in turn, one step for each dialog that comes up. A
        /// dialog left unanswered for ten seconds is cancelled, so a broken job fails its test
        /// instead of blocking the run.
        /// </summary>
        public static void Answer(params Action<Form>[] steps)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            Form answered = null;
            Form watched = null;
            DateTime since = DateTime.Now;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top != watched)
                {
                    watched = top;
                    since = DateTime.Now;
                }
                if (top != null && top != answered && queue.Count > 0)
                {
                    // Run outside the tick: a step may open the next dialog, whose loop must
                    // leave this timer free to tick.
                    Action<Form> step = queue.Dequeue();
                    answered = top;
                    top.BeginInvoke(new Action(() => Run(step, top)));
                }
                else if (top != null && DateTime.Now - since > TimeSpan.FromSeconds(10))
                {
                    top.DialogResult = DialogResult.Cancel;
                }
            };
            timers.Add(timer);
            timer.Start();
        }

        /// <summary>A step that presses the dialog's button with this text.</summary>
        public static Action<Form> Press(string text, List<string> shown = null)
        {
            return dialog =>
            {
                if (shown != null)
                {
                    shown.Add(dialog.Text + ": " + Message(dialog));
                }
                All(dialog).OfType<Button>().First(b => b.Text == text).PerformClick();
            };
        }

        /// <summary>A step that fills the examinee dialog and presses OK.</summary>
        public static Action<Form> Examinee(string id, string age)
        {
            return dialog =>
            {
                Get<TextBox>(dialog, "txtUserID").Text = id;
                Get<TextBox>(dialog, "txtAge").Text = age;
                Get<RadioButton>(dialog, "rdoLeft").Checked = true;
                Get<TextBox>(dialog, "txtOccupation").Text = "student";
                Get<TextBox>(dialog, "txtYear").Text = "3";
                Get<TextBox>(dialog, "txtLanguage").Text = "Japanese";
                Get<Button>(dialog, "btnOK").PerformClick();
            };
        }

        /// <summary>New with consent and a complete examinee entry.</summary>
        public static void StartSession(frmInkCollector form, string id)
        {
            Answer(Press("OK"), Examinee(id, "21"));
            Click(form, "btnNew_Click");
        }

        /// <summary>
        /// A left click with the cursor on the panel's centre, as Mono hands the form a click on a
        /// disabled panel: in the panel's own coordinates.
        /// </summary>
        public static void Focus(frmInkCollector form, string panel)
        {
            Rectangle bounds = Get<Panel>(form, panel).Bounds;
            Point centre = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            System.Windows.Forms.Cursor.Position = form.PointToScreen(centre);
            Call(form, "frmInkCollector_MouseDown", form, new MouseEventArgs(MouseButtons.Left, 1, bounds.Width / 2, bounds.Height / 2, 0));
        }

        /// <summary>Presses, moves and releases the left button on the control through these points.</summary>
        public static void Drag(Control control, params Point[] points)
        {
            Mouse(control, "OnMouseDown", points[0]);
            foreach (Point point in points.Skip(1))
            {
                Mouse(control, "OnMouseMove", point);
            }
            Mouse(control, "OnMouseUp", points[points.Length - 1]);
            Application.DoEvents();
        }

        /// <summary>Writes one stroke in the focused panel.</summary>
        public static void Write(frmInkCollector form, string panel, int y)
        {
            Drag(Get<Panel>(form, panel), new Point(40, y), new Point(80, y + 5), new Point(120, y));
        }

        /// <summary>A solution stroke on the first page, then two answer strokes on the second.</summary>
        public static void WriteTwoPages(frmInkCollector form)
        {
            Focus(form, "pnlInkSolution");
            Write(form, "pnlInkSolution", 30);
            Click(form, "btnNext_Click");
            WriteTwoStrokes(form, "pnlInkAnswer");
        }

        /// <summary>Focuses the panel and writes two strokes in it.</summary>
        public static void WriteTwoStrokes(frmInkCollector form, string panel)
        {
            Focus(form, panel);
            Write(form, panel, 30);
            Write(form, panel, 60);
        }

        public static InkOverlay Overlay(string name)
        {
            return (InkOverlay)typeof(frmInkCollector).GetField(name, Private).GetValue(null);
        }

        /// <summary>Strokes of the overlay that the program has not flagged deleted.</summary>
        public static int Live(string overlay)
        {
            return frmInkCollector.getStrokeCount(Overlay(overlay));
        }

        /// <summary>Closes the window without its save question.</summary>
        public static void Dispose(frmInkCollector form)
        {
            Get<Timer>(form, "autosaveTimer").Enabled = false;
            form.Dispose();
            Application.DoEvents();
        }

        /// <summary>A step that picks this file in the program's Open dialog.</summary>
        public static Action<Form> OpenFile(frmInkCollector form, string path)
        {
            return dialog =>
            {
                OpenFileDialog open = Get<OpenFileDialog>(form, "ofdInkOpen");
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(open)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(open)).PerformClick();
            };
        }

        /// <summary>Lets the window's timers run for this long.</summary>
        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>A step that fails closes its dialog, so the test goes on to fail.</summary>
        private static void Run(Action<Form> step, Form dialog)
        {
            try
            {
                step(dialog);
            }
            catch (Exception)
            {
                dialog.DialogResult = DialogResult.Cancel;
            }
        }

        public static void Mouse(Control control, string method, Point point)
        {
            typeof(Control).GetMethod(method, Private).Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0) });
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child))
                {
                    yield return grandchild;
                }
            }
        }

        /// <summary>The text of a message box.</summary>
        private static string Message(Form dialog)
        {
            FieldInfo text = dialog.GetType().GetField("msgbox_text", Private);
            return text == null ? "" : (string)text.GetValue(dialog);
        }
    }
}
