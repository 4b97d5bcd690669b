/*
 * Tests each job of frmInkCollector by calling its handlers on a real window and checking
 * controls, ink, event lists and files. Each test opens a form, usually starts a session for
 * examinee S01, acts, asserts and disposes the form. PageControls members are read through the
 * type name, so they are static and shared by every form. Their state therefore depends on the
 * most recent form each test opened. Saved and autosaved files land under ink/ relative to the
 * working directory, which the finish, open and close tests read back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using InkCollection;
using Microsoft.Ink;
using Xunit;

namespace InkMLMath.Tests
{
    /// <summary>One short test for each job, through the window as the program joins it.</summary>
    public class JobTests
    {
        [Fact]
        public void StartOpensTheWindowWithTheDeviceAndBothOverlays()
        {
            frmInkCollector form = Ui.Open();
            Assert.Equal("E-testing tool", form.Text);
            DeviceInfo device = Ui.Get<DeviceInfo>(form, "deviceInfo");
            // The four attribute names must appear in exactly this order.
            Assert.Equal(new[] { "resolution", "tabletMode", "maxTouches", "digitizerInfo" }, device.dInfoAttribute);
            // GetRange(1, 3) skips index 0 and checks that the next three values are all "0".
            Assert.Equal(new[] { "0", "0", "0" }, device.dInfoValue.GetRange(1, 3));
            Assert.Single(device.childNodes);
            // Before any session, New is on and Finish is off.
            Assert.True(PageControls.btnNew.Enabled);
            Assert.False(PageControls.btnFinish.Enabled);
            Ui.Dispose(form);
        }

        [Fact]
        public void NewSessionRefusesAnEmptyIdThenLoadsTheQuestions()
        {
            frmInkCollector form = Ui.Open();
            List<string> shown = new List<string>();
            // The examinee prompt is answered twice: first with an empty ID, which should be
            // refused with a message captured into shown, then with S01 and age 21.
            Ui.Answer(Ui.Press("OK"), Ui.Examinee("", "21"), Ui.Press("OK", shown), Ui.Examinee("S01", "21"));
            DateTime start = DateTime.Now;
            Ui.Click(form, "btnNew_Click");
            // The notification closes by itself after a second.
            Assert.InRange((DateTime.Now - start).TotalSeconds, 1, 5);
            // shown[0] is the refusal text, so the empty ID must raise a message before the second
            // prompt.
            Assert.Contains("the examinee's ID", shown[0]);
            Assert.Equal("S01", Ui.Get<TextBox>(form, "txtID").Text);
            // Three questions are loaded and the page counter starts at 1 of 3, with two spaces
            // after the colon.
            Assert.Equal("Question:  1/3", PageControls.txtPageID.Text);
            // The output file name is built from the ID plus ".inkml" when no file of that name
            // exists yet.
            Assert.Equal("S01.inkml", Ui.Get<TextBox>(form, "txtFilename").Text);
            // The autosave timer runs only once a session has started.
            Assert.True(Ui.Get<Timer>(form, "autosaveTimer").Enabled);
            Ui.Dispose(form);
        }

        [Fact]
        public void QuestionViewGetsTheTemplateWithTheQuestionImage()
        {
            frmInkCollector form = Ui.Open();
            // Mono's WebBrowser has no engine and gives no DocumentText back, so the page is read
            // where the program prints it.
            StringWriter console = new StringWriter();
            // The current writer is kept so console output can be restored right after the session
            // starts.
            TextWriter standard = Console.Out;
            Console.SetOut(console);
            Ui.StartSession(form, "S01");
            Console.SetOut(standard);
            // Index 1 is the text after the first "htmlContent=" marker. Without the marker, the
            // index throws and the test fails.
            string html = console.ToString().Split(new[] { "htmlContent=" }, StringSplitOptions.None)[1];
            // The printed page must begin with the template file's text, unchanged.
            Assert.StartsWith(File.ReadAllText("20190715_MathExam/html_template.html"), html);
            Assert.True(Ui.Get<WebBrowser>(form, "wbQuestion").Visible);
            // The image path uses backslashes and ends in a quote, so it sits inside a quoted
            // attribute.
            Assert.Contains("\\20190715_MathExam\\Q01\\Q01.png\"", html);
            Ui.Dispose(form);
        }

        [Fact]
        public void PanelFocusEnablesTheClickedPanelAndGreysTheOther()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Panel solution = Ui.Get<Panel>(form, "pnlInkSolution");
            Panel answer = Ui.Get<Panel>(form, "pnlInkAnswer");
            // The solution panel lies wholly above the answer panel.
            Assert.True(solution.Bottom < answer.Top);
            Ui.Focus(form, "pnlInkSolution");
            Assert.Equal("solution", PageControls.panelFocus);
            Assert.True(solution.Enabled);
            Assert.False(answer.Enabled);
            // The unfocused answer panel is disabled and drawn in ControlDark.
            Assert.Equal(System.Drawing.SystemColors.ControlDark, answer.BackColor);
            Ui.Focus(form, "pnlInkAnswer");
            Assert.Equal("answer", PageControls.panelFocus);
            Assert.True(answer.Enabled);
            Assert.False(solution.Enabled);
            // Once focused, the answer panel switches to ControlLight.
            Assert.Equal(System.Drawing.SystemColors.ControlLight, answer.BackColor);
            Ui.Dispose(form);
        }

        [Fact]
        public void WritingMakesATimedStrokeAndAWriteEventAndDrawsIt()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.Focus(form, "pnlInkSolution");
            Ui.Write(form, "pnlInkSolution", 50);
            // The collection's Ink is expected to hold only the one new stroke.
            Stroke stroke = Ui.Overlay("ioInkCollectionSolution").Ink.Strokes[0];
            // Start and end times are stored as DateTime extended properties, so the cast fails if
            // another type is stored.
            DateTime start = (DateTime)stroke.ExtendedProperties[new Guid(GuidInstance.STROKE_START_GUID)].Data;
            DateTime end = (DateTime)stroke.ExtendedProperties[new Guid(GuidInstance.STROKE_END_GUID)].Data;
            Assert.True(start <= end);
            // Expected digitizer label: device name, a dash, the default tablet's name with spaces
            // turned into underscores, then "-Mouse".
            Assert.Equal(Ui.Get<DeviceInfo>(form, "deviceInfo").deviceName + "-" + new Tablets().DefaultTablet.Name.Replace(" ", "_") + "-Mouse", stroke.ExtendedProperties[new Guid(GuidInstance.STROKE_DIGITIZER)].Data);
            UserAction write = Ui.Get<List<UserAction>>(form, "ioInkCollectionEventListSolution")[0];
            Assert.Equal("EVENT_WRITE", write.Action);
            // The write event holds exactly the one stroke's ID.
            Assert.Equal(new[] { stroke.Id }, write.strokeIDs);
            Panel solution = Ui.Get<Panel>(form, "pnlInkSolution");
            using (Bitmap bitmap = new Bitmap(solution.Width, solution.Height))
            {
                solution.DrawToBitmap(bitmap, new Rectangle(0, 0, solution.Width, solution.Height));
                // DrawToBitmap renders the panel with its ink, so a black pixel at (80, 55) shows
                // the stroke was drawn.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(80, 55).ToArgb());
            }
            Ui.Dispose(form);
        }

        [Fact]
        public void EraserHidesWholeStrokesAsOneEventInEachPanel()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            // Both panels run the same steps. They differ only in when the erased strokes stop
            // being live.
            foreach (string name in new[] { "Solution", "Answer" })
            {
                Panel panel = Ui.Get<Panel>(form, "pnlInk" + name);
                Ui.WriteTwoStrokes(form, "pnlInk" + name);
                // The eraser is one shared check box, so it is turned on for each panel in turn.
                Ui.Get<CheckBox>(form, "btnEraser").Checked = true;
                // A press at y 10 dragged to y 70 along x 80 is expected to cross both strokes.
                Ui.Mouse(panel, "OnMouseDown", new Point(80, 10));
                Ui.Mouse(panel, "OnMouseMove", new Point(80, 70));
                // The solution panel hides strokes as the eraser touches them, the answer panel
                // when the button is released.
                Assert.Equal(name == "Solution" ? 0 : 2, Ui.Live("ioInkCollection" + name));
                Ui.Mouse(panel, "OnMouseUp", new Point(80, 70));
                Assert.Equal(0, Ui.Live("ioInkCollection" + name));
                // Erasing hides strokes but keeps them: Ink.Strokes still holds 2 while neither is
                // live.
                Assert.Equal(2, Ui.Overlay("ioInkCollection" + name).Ink.Strokes.Count);
                List<UserAction> events = Ui.Get<List<UserAction>>(form, "ioInkCollectionEventList" + name);
                // Two earlier events come first, then a single eraser event covering both strokes.
                Assert.Equal(3, events.Count);
                Assert.Equal("EVENT_ERASER", events[2].Action);
                // Both panels expect IDs 1 and 2, so IDs are counted within each panel's own Ink.
                Assert.Equal(new[] { 1, 2 }, events[2].strokeIDs);
                // The eraser is switched off so the next panel's strokes are written, not erased.
                Ui.Get<CheckBox>(form, "btnEraser").Checked = false;
            }
            Ui.Dispose(form);
        }

        [Fact]
        public void UndoAndRedoFollowWriteEraseAndClearAll()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.WriteTwoStrokes(form, "pnlInkSolution");
            // Undo removes only the last stroke, leaving 1 live.
            Ui.Click(form, "btnUndo_Click");
            Assert.Equal(1, Ui.Live("ioInkCollectionSolution"));
            Assert.True(PageControls.btnRedo.Enabled);
            Ui.Click(form, "btnRedo_Click");
            Assert.Equal(2, Ui.Live("ioInkCollectionSolution"));
            // After the one undone step is redone, nothing is left to redo.
            Assert.False(PageControls.btnRedo.Enabled);

            Ui.Get<CheckBox>(form, "btnEraser").Checked = true;
            Ui.Drag(Ui.Get<Panel>(form, "pnlInkSolution"), new Point(80, 10), new Point(80, 70));
            Ui.Get<CheckBox>(form, "btnEraser").Checked = false;
            Assert.Equal(0, Ui.Live("ioInkCollectionSolution"));
            // A single undo restores both strokes, because the eraser recorded them as one event.
            Ui.Click(form, "btnUndo_Click");
            Assert.Equal(2, Ui.Live("ioInkCollectionSolution"));
            Ui.Click(form, "btnRedo_Click");
            Assert.Equal(0, Ui.Live("ioInkCollectionSolution"));
            // This undo leaves the eraser event undone but still in the list when Clear is
            // pressed.
            Ui.Click(form, "btnUndo_Click");

            Ui.Answer(Ui.Press("Yes"));
            Ui.Click(form, "btnClear_Click");
            Assert.Equal(0, Ui.Live("ioInkCollectionSolution"));
            // Recorded behind the undone eraser event, the clear replaced the whole history.
            Assert.Single(Ui.Get<List<UserAction>>(form, "ioInkCollectionEventListSolution"));
            // Undoing the clear restores both strokes. The clear is the only event, so Undo turns
            // off and Redo turns on.
            Ui.Click(form, "btnUndo_Click");
            Assert.Equal(2, Ui.Live("ioInkCollectionSolution"));
            Assert.False(PageControls.btnUndo.Enabled);
            Assert.True(PageControls.btnRedo.Enabled);
            Ui.Dispose(form);
        }

        [Fact]
        public void ClearAllHidesEveryStrokeOnYesAndNothingOnNo()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.WriteTwoStrokes(form, "pnlInkAnswer");
            // Answering No to the clear prompt must leave both strokes live.
            Ui.Answer(Ui.Press("No"));
            Ui.Click(form, "btnClear_Click");
            Assert.Equal(2, Ui.Live("ioInkCollectionAnswer"));
            Ui.Answer(Ui.Press("Yes"));
            Ui.Click(form, "btnClear_Click");
            Assert.Equal(0, Ui.Live("ioInkCollectionAnswer"));
            List<UserAction> events = Ui.Get<List<UserAction>>(form, "ioInkCollectionEventListAnswer");
            // Index 2 follows the two earlier events. The clear lists every stroke it hid.
            Assert.Equal("EVENT_CLEAR_ALL", events[2].Action);
            Assert.Equal(new[] { 1, 2 }, events[2].strokeIDs);
            Ui.Dispose(form);
        }

        [Fact]
        public void PrevAndNextKeepEachPageItsInkAndHistory()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.WriteTwoPages(form);
            Assert.Equal("Question:  2/3", PageControls.txtPageID.Text);
            // The helper is expected to leave the form on page 2, where the solution panel has no
            // ink.
            Assert.Equal(0, Ui.Live("ioInkCollectionSolution"));
            Ui.Click(form, "btnPrev_Click");
            Assert.Equal("Question:  1/3", PageControls.txtPageID.Text);
            // Going back shows page 1's solution stroke; its answer panel stays empty.
            Assert.Equal(1, Ui.Live("ioInkCollectionSolution"));
            Assert.Equal(0, Ui.Live("ioInkCollectionAnswer"));
            Ui.Focus(form, "pnlInkSolution");
            // Undo acts on page 1's own history and removes its stroke.
            Ui.Click(form, "btnUndo_Click");
            Assert.Equal(0, Ui.Live("ioInkCollectionSolution"));
            Ui.Click(form, "btnNext_Click");
            // Page 2's two answer strokes survive the trip to page 1 and back.
            Assert.Equal(2, Ui.Live("ioInkCollectionAnswer"));
            Ui.Dispose(form);
        }

        [Fact]
        public void StyleCyclesLineDotBlankAndTheScrollBarMovesTheInk()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Button style = Ui.Get<Button>(form, "btnStyle");
            // Three clicks walk Dot, Blank, Line and end on the starting style.
            foreach (string expected in new[] { "Dot", "Blank", "Line" })
            {
                // Clearing the image first proves that each click sets a new one.
                style.Image = null;
                Ui.Click(form, "btnStyle_Click");
                Assert.Equal(expected, Ui.Get<string>(form, "btnStyleText"));
                Assert.NotNull(style.Image);
            }
            Ui.Focus(form, "pnlInkSolution");
            Ui.Write(form, "pnlInkSolution", 30);
            // The scroll handler is called directly with a thumb position of 2.
            Ui.Call(form, "vsbSolution_OnScroll", null, new ScrollEventArgs(ScrollEventType.ThumbPosition, 2));
            Panel solution = Ui.Get<Panel>(form, "pnlInkSolution");
            using (Bitmap bitmap = new Bitmap(solution.Width, solution.Height))
            {
                solution.DrawToBitmap(bitmap, new Rectangle(0, 0, solution.Width, solution.Height));
                // After the scroll, ink is expected at y 15 but not at y 35.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(80, 15).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), bitmap.GetPixel(80, 35).ToArgb());
            }
            Ui.Dispose(form);
        }

        [Fact]
        public void AutosaveWritesABackupEverySecond()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.Focus(form, "pnlInkAnswer");
            Ui.Write(form, "pnlInkAnswer", 30);
            // The first tick already writes the stroke.
            Ui.Pump(1500);
            // The backup goes to ink/autosave/ under the output name plus "~", and holds an InkML
            // trace element.
            Assert.Contains("<trace", File.ReadAllText("ink/autosave/S01.inkml~"));
            Ui.Dispose(form);
        }

        [Fact]
        public void FinishOffersAnUnansweredPageThenSavesTheInkML()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.WriteTwoPages(form);
            Ui.Click(form, "autosaveTimer_Tick");
            List<string> shown = new List<string>();
            Ui.Answer(Ui.Press("OK", shown));
            Ui.Click(form, "btnFinish_Click");
            // shown[0] names question 1 as not completed. The form then moves back to page 1 and
            // writes no file.
            Assert.Contains("Question [1] has not completed", shown[0]);
            Assert.Equal("Question:  1/3", PageControls.txtPageID.Text);
            Assert.False(File.Exists("ink/S01.inkml"));

            // This time Cancel is given first, then OK to the save message recorded as shown[1].
            Ui.Answer(Ui.Press("Cancel"), Ui.Press("OK", shown));
            Ui.Click(form, "btnFinish_Click");
            Assert.StartsWith("Finished: File save successfully", shown[1]);
            XNamespace inkml = "http://www.w3.org/2003/InkML";
            // The saved root must be the ink element in the InkML namespace.
            XElement root = XDocument.Load("ink/S01.inkml").Root;
            Assert.Equal(inkml + "ink", root.Name);
            string description = root.Element(inkml + "annotationXML").ToString();
            // The annotation must carry the exam name, examinee fields and device attributes.
            foreach (string value in new[] { "20190715_MathExam", "S01", "21", "Left", "student", "Japanese", "tabletMode", "maximumInputRectangle" })
            {
                Assert.Contains(value, description);
            }
            List<XElement> groups = root.Elements(inkml + "traceGroup").ToList();
            // Four groups, a solution group then an answer group for each of the two written
            // pages, give the counts 1, 0, 0, 2.
            Assert.Equal(4, groups.Count);
            Assert.Equal(new[] { 1, 0, 0, 2 }, groups.Select(g => g.Elements(inkml + "trace").Count()));
            // The last group is tagged with its question and the ShortAnswer type.
            Assert.Contains("Q02", groups[3].ToString());
            Assert.Contains("ShortAnswer", groups[3].ToString());
            Ui.Dispose(form);
        }

        [Fact]
        public void OpenBringsBackTheExamineeAndEveryPageAndRefusesOtherFiles()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.WriteTwoPages(form);
            Ui.Click(form, "autosaveTimer_Tick");
            // Finishing writes ink/S01.inkml for the reopen below.
            Ui.Answer(Ui.Press("Cancel"), Ui.Press("OK"));
            Ui.Click(form, "btnFinish_Click");

            File.WriteAllText("notes.txt", "not ink");
            List<string> shown = new List<string>();
            Ui.Answer(Ui.OpenFile(form, Path.GetFullPath("notes.txt")), Ui.Press("OK", shown));
            Ui.Click(form, "btnOpen_Click");
            // A text file is refused with this exact message before anything is loaded.
            Assert.Equal("Error Message: Please choose INKML file", shown[0]);

            Ui.Answer(Ui.OpenFile(form, Path.GetFullPath("ink/S01.inkml")));
            Ui.Click(form, "btnOpen_Click");
            // Reopening restores the examinee ID and starts on page 1 of 3.
            Assert.Equal("S01", Ui.Get<TextBox>(form, "txtID").Text);
            Assert.Equal("Question:  1/3", PageControls.txtPageID.Text);
            Assert.Equal(1, Ui.Live("ioInkCollectionSolution"));
            Ui.Click(form, "btnNext_Click");
            // Page 2's answer ink loads as well, not just the first page.
            Assert.Equal(2, Ui.Live("ioInkCollectionAnswer"));
            Ui.Dispose(form);
        }

        [Fact]
        public void ClosingDuringASessionAsksToSave()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.Focus(form, "pnlInkAnswer");
            Ui.Write(form, "pnlInkAnswer", 30);
            Ui.Click(form, "autosaveTimer_Tick");
            // Cancel on the close prompt keeps the form open, the timer running and no final file
            // written.
            Ui.Answer(Ui.Press("Cancel"));
            form.Close();
            Assert.False(form.IsDisposed);
            Assert.True(Ui.Get<Timer>(form, "autosaveTimer").Enabled);
            Assert.False(File.Exists("ink/S01.inkml"));
            // Yes saves and OK acknowledges, so the form closes and is disposed. That is why this
            // test never calls Dispose.
            Ui.Answer(Ui.Press("Yes"), Ui.Press("OK"));
            form.Close();
            Assert.True(form.IsDisposed);
            Assert.Contains("<trace", File.ReadAllText("ink/S01.inkml"));
        }

        [Fact]
        public void GuideAndAboutAreOnTheRightClickMenu()
        {
            frmInkCollector form = Ui.Open();
            List<string> shown = new List<string>();
            Ui.Answer(Ui.Press("OK", shown), Ui.Press("OK", shown));
            // Every context-menu item is clicked in order. The guide should answer first and the
            // About text second.
            foreach (ToolStripItem item in form.ContextMenuStrip.Items)
            {
                item.PerformClick();
            }
            Assert.StartsWith("InkML Math guide: 1. Click on New User button", shown[0]);
            Assert.StartsWith("About InkML Mathematics Expressions: ", shown[1]);
            Ui.Dispose(form);
        }
    }
}
