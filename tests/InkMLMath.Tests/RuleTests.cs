/*
 * Tests the rules beneath the jobs. These cover how PageControls sets its buttons from the page
 * index and history position, how the examinee prompt checks the age, and how output names are
 * numbered. They also cover InkML save and load through InkCollectUtils, question-list matching,
 * and defaults for files that lack examinee fields. Some tests need a form, because PageControls
 * and the form's private methods only exist once one is built. Others call InkCollectUtils
 * directly and save to a temporary file. The Stroke helper builds strokes with fixed points and
 * the extended properties the program stores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using InkCollection;
using InkML;
using Microsoft.Ink;
using Xunit;

namespace InkMLMath.Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void ButtonsFollowThePageIndexAndTheHistory()
        {
            frmInkCollector form = Ui.Open();
            // totalPage and enabled are set before SetIndex, which then drives the text and
            // buttons. Index 1 is the second of three pages.
            PageControls.totalPage = 3;
            PageControls.enabled = true;
            PageControls.SetIndex(1);
            Assert.Equal("Question:  2/3", PageControls.txtPageID.Text);
            Assert.True(PageControls.btnPrev.Enabled && PageControls.btnNext.Enabled && PageControls.btnFinish.Enabled);
            // During a session New and Open are off, and Undo is off with no history.
            Assert.False(PageControls.btnNew.Enabled || PageControls.btnOpen.Enabled || PageControls.btnUndo.Enabled);
            PageControls.SetIndex(2);
            // Index 2 is the last page, so Next turns off.
            Assert.False(PageControls.btnNext.Enabled);
            // Index -1 means no session: the text is empty, New and Open return, and Prev and
            // Finish go off.
            PageControls.SetIndex(-1);
            Assert.Equal("", PageControls.txtPageID.Text);
            Assert.True(PageControls.btnNew.Enabled && PageControls.btnOpen.Enabled);
            Assert.False(PageControls.btnPrev.Enabled || PageControls.btnFinish.Enabled);

            // With no panel focused the buttons stay as SetIndex left them.
            PageControls.UpdateRedoUndoClearButtons(0, 2, Ui.Overlay("ioInkCollectionSolution"));
            Assert.False(PageControls.btnUndo.Enabled || PageControls.btnRedo.Enabled);
            PageControls.panelFocus = "solution";
            // Position -1 of 2 events leaves nothing to undo and both to redo.
            PageControls.UpdateRedoUndoClearButtons(-1, 2, Ui.Overlay("ioInkCollectionSolution"));
            Assert.False(PageControls.btnUndo.Enabled);
            Assert.True(PageControls.btnRedo.Enabled);
            // Position 1 of 2 is the last event, so Undo turns on and Redo off.
            PageControls.UpdateRedoUndoClearButtons(1, 2, Ui.Overlay("ioInkCollectionSolution"));
            Assert.True(PageControls.btnUndo.Enabled);
            Assert.False(PageControls.btnRedo.Enabled);
            // Clear and Eraser stay off for this overlay, which holds no strokes.
            Assert.False(PageControls.btnClear.Enabled || PageControls.btnEraser.Enabled);
            Ui.Dispose(form);
        }

        [Fact]
        public void TheDialogsRefuseAnAgeThatIsNoWholeNumberAndCancelLeavesTheWindow()
        {
            frmInkCollector form = Ui.Open();
            // Cancel at the first prompt starts nothing, so no page number appears.
            Ui.Answer(Ui.Press("Cancel"));
            Ui.Click(form, "btnNew_Click");
            Assert.Equal("", PageControls.txtPageID.Text);

            List<string> shown = new List<string>();
            // An age of 21.5 is refused. OK dismisses the message and Cancel then abandons the
            // prompt.
            Ui.Answer(Ui.Press("OK"), Ui.Examinee("S01", "21.5"), Ui.Press("OK", shown), Ui.Press("Cancel"));
            Ui.Click(form, "btnNew_Click");
            // The message uses "\n" line breaks and ends with one after the single listed problem.
            Assert.Equal("Examinee's information: Please enter:\n- the age, as a whole number\n", shown[0]);
            Assert.Equal("", Ui.Get<TextBox>(form, "txtID").Text);
            Assert.Equal("", PageControls.txtPageID.Text);
            // After the abandoned prompt there is no ID, no page and no running timer.
            Assert.False(Ui.Get<Timer>(form, "autosaveTimer").Enabled);
            Ui.Dispose(form);
        }

        [Fact]
        public void ATakenOutputNameGetsTheLowestFreeNumber()
        {
            frmInkCollector form = Ui.Open();
            Directory.CreateDirectory("ink");
            // Both the plain name and the _f0 name are taken, so the session must use _f1.
            File.WriteAllText("ink/S01.inkml", "");
            File.WriteAllText("ink/S01_f0.inkml", "");
            Ui.StartSession(form, "S01");
            Assert.Equal("S01_f1.inkml", Ui.Get<TextBox>(form, "txtFilename").Text);
            Ui.Pump(1500);
            // Autosave follows the numbered name, not the plain one.
            Assert.True(File.Exists("ink/autosave/S01_f1.inkml~"));
            Ui.Dispose(form);
        }

        [Fact]
        public void RedoIsOffAtTheStartOfTheNextSession()
        {
            frmInkCollector form = Ui.Open();
            Ui.StartSession(form, "S01");
            Ui.WriteTwoStrokes(form, "pnlInkSolution");
            Ui.Click(form, "autosaveTimer_Tick");
            Ui.Answer(Ui.Press("Cancel"), Ui.Press("OK"));
            // Finishing S01 ends the session before S02 starts on the same form.
            Ui.Click(form, "btnFinish_Click");
            Ui.StartSession(form, "S02");
            Ui.Focus(form, "pnlInkSolution");
            // Undo and Redo are both off on the new session's first page, so S01's history does
            // not carry over.
            Assert.False(PageControls.btnRedo.Enabled);
            Assert.False(PageControls.btnUndo.Enabled);
            Ui.Dispose(form);
        }

        [Fact]
        public void SavedPagesLoadBackWithTheirExamineeFlagsAndTimes()
        {
            GuidInstance.GuidInstanceInit();
            UserInformation examinee = new UserInformation();
            examinee.userID = "S01";
            examinee.age = 21;
            examinee.writingHand = HandType.Left;
            examinee.academicLevel = "student";
            examinee.thYear = "3";
            examinee.nativeLanguage = "Japanese";
            // Milliseconds are set so that equality after loading proves the time keeps that
            // precision.
            examinee.createTime = new DateTime(2026, 12, 14, 9, 30, 15, 250, DateTimeKind.Local);
            DateTime start = new DateTime(2026, 12, 14, 9, 31, 0, 125, DateTimeKind.Local);
            Ink page = new Ink();
            Stroke kept = Stroke(page, start, false);
            // The second stroke starts two seconds later and is marked deleted, with a delete
            // time.
            Stroke erased = Stroke(page, start.AddSeconds(2), true);
            InkCollectUtils writer = new InkCollectUtils();
            // SetDescription supplies the examinee fields that LoadInkML reads back below.
            writer.SetDescription(examinee, new DescriptionInfo("exam"), new DeviceInfo());
            writer.AddStrokes(page, "Q01", "LongAnswer");
            // The same question gets an empty ShortAnswer page, which should load as an empty
            // answer.
            writer.AddStrokes(new Ink(), "Q01", "ShortAnswer");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inkml");
            writer.SaveInkML(path);

            UserInformation loaded = new UserInformation();
            List<string> questions = new List<string>();
            List<Ink> solutions = new List<Ink>();
            List<Ink> answers = new List<Ink>();
            // The question list is passed by ref, while the two Ink lists are filled in place.
            new InkCollectUtils().LoadInkML(path, loaded, ref questions, solutions, answers);
            Assert.Equal(new object[] { "S01", 21, HandType.Left, "student", "3", "Japanese", examinee.createTime },
                new object[] { loaded.userID, loaded.age, loaded.writingHand, loaded.academicLevel, loaded.thYear, loaded.nativeLanguage, loaded.createTime });
            Assert.Equal(new[] { "Q01" }, questions);
            Assert.Empty(answers[0].Strokes);
            Strokes strokes = solutions[0].Strokes;
            // The deleted stroke loads too, after the kept one, so erased ink survives a save.
            Assert.Equal(2, strokes.Count);
            for (int i = 0; i < 2; i++)
            {
                Stroke before = i == 0 ? kept : erased;
                Assert.Equal(before.GetPacketValuesByProperty(PacketProperty.X), strokes[i].GetPacketValuesByProperty(PacketProperty.X));
                Assert.Equal(before.GetPacketValuesByProperty(PacketProperty.Y), strokes[i].GetPacketValuesByProperty(PacketProperty.Y));
                foreach (string property in new[] { GuidInstance.STROKE_START_GUID, GuidInstance.STROKE_END_GUID, GuidInstance.STROKE_IS_DELETED, GuidInstance.STROKE_DIGITIZER })
                {
                    Assert.Equal(before.ExtendedProperties[new Guid(property)].Data, strokes[i].ExtendedProperties[new Guid(property)].Data);
                }
            }
            // Only the erased stroke has a delete time, and it must survive the round trip
            // unchanged.
            Assert.Equal(erased.ExtendedProperties[new Guid(GuidInstance.STROKE_DELETE_TIME)].Data, strokes[1].ExtendedProperties[new Guid(GuidInstance.STROKE_DELETE_TIME)].Data);
        }

        [Fact]
        public void LoadingPadsPagesByQuestionAndDropsAnUnknownAnswerType()
        {
            GuidInstance.GuidInstanceInit();
            InkCollectUtils writer = new InkCollectUtils();
            Ink answer = new Ink();
            Stroke(answer, DateTime.Now, false);
            writer.AddStrokes(new Ink(), "Q01", "LongAnswer");
            // "Essay" is neither LongAnswer nor ShortAnswer, and the test expects its page to be
            // dropped.
            writer.AddStrokes(new Ink(), "Q02", "Essay");
            writer.AddStrokes(answer, "Q03", "ShortAnswer");
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inkml");
            writer.SaveInkML(path);

            List<string> questions = new List<string>();
            List<Ink> solutions = new List<Ink>();
            List<Ink> answers = new List<Ink>();
            new InkCollectUtils().LoadInkML(path, new UserInformation(), ref questions, solutions, answers);
            // All three question IDs are still listed, in file order.
            Assert.Equal(new[] { "Q01", "Q02", "Q03" }, questions);
            Assert.Single(solutions);
            // Three answers come back: Q01 and Q02 empty, Q03 with its one stroke.
            Assert.Equal(3, answers.Count);
            Assert.Equal(new[] { 0, 0, 1 }, new[] { answers[0].Strokes.Count, answers[1].Strokes.Count, answers[2].Strokes.Count });
        }

        [Fact]
        public void AnOldFileWithoutExamineeFieldsFallsBackToDefaults()
        {
            AnnotationXML description = new AnnotationXML();
            // The file carries only a writer ID, with none of the newer examinee fields.
            description.AddProperty("Writer_ID", "OLD");
            InkInterpreter old = new InkInterpreter();
            old.ParseInk(description);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".inkml");
            old.SaveInk(path);

            UserInformation loaded = new UserInformation();
            // writingHand is expected to come back Left, matching the dominantHand set here before
            // loading.
            loaded.dominantHand = HandType.Left;
            List<string> questions = new List<string>();
            List<string> shown = new List<string>();
            Ui.Answer(Ui.Press("OK", shown));
            new InkCollectUtils().LoadInkML(path, loaded, ref questions, new List<Ink>(), new List<Ink>());
            // Loading such a file raises this exact message first.
            Assert.Equal("Old file version: Your InkML file is old version...", shown[0]);
            // Missing fields default to age 0 and the text "unknown".
            Assert.Equal(new object[] { "OLD", 0, HandType.Left, "unknown", "unknown", "unknown" },
                new object[] { loaded.userID, loaded.age, loaded.writingHand, loaded.academicLevel, loaded.thYear, loaded.nativeLanguage });
        }

        [Fact]
        public void AFileForAnotherQuestionListIsAMismatch()
        {
            frmInkCollector form = Ui.Open();
            List<string> inFile = new List<string> { "Q01", "Q02" };
            // The file's list may be shorter. {Q01, Q02} matches the first two of {Q01, Q02, Q03},
            // so the result is true.
            Assert.True((bool)Ui.Call(form, "checkTwoQuestionList", inFile, new List<string> { "Q01", "Q02", "Q03" }));
            // Q02 differs from Q03 at the second place, so the lists do not match.
            Assert.False((bool)Ui.Call(form, "checkTwoQuestionList", inFile, new List<string> { "Q01", "Q03" }));
            // The file lists two questions but the form only one, so the lists do not match.
            Assert.False((bool)Ui.Call(form, "checkTwoQuestionList", inFile, new List<string> { "Q01" }));

            GuidInstance.GuidInstanceInit();
            InkCollectUtils writer = new InkCollectUtils();
            writer.SetDescription(new UserInformation(), new DescriptionInfo("exam"), Ui.Get<DeviceInfo>(form, "deviceInfo"));
            // Four questions is one more than the form's three, so loading must report a mismatch.
            foreach (string question in new[] { "Q01", "Q02", "Q03", "Q04" })
            {
                writer.AddStrokes(new Ink(), question, "LongAnswer");
            }
            writer.SaveInkML("longer.inkml");
            List<string> shown = new List<string>();
            Ui.Answer(Ui.Press("OK", shown));
            Ui.Call(form, "loadInkFile", "longer.inkml");
            // The form's own message text is compared exactly.
            Assert.Equal("エラー: 一連の質問が、ロードされたファイル内の質問と一致しません.", shown[0]);
            Ui.Dispose(form);
        }

        /// <summary>A stroke with the properties the program gives one at pen-down and pen-up.</summary>
        private static Stroke Stroke(Ink ink, DateTime start, bool deleted)
        {
            TabletPropertyDescriptionCollection description = new TabletPropertyDescriptionCollection();
            // X and Y are the only packet properties, so the data below is read as X, Y pairs.
            description.Add(new TabletPropertyDescription(PacketProperty.X, new TabletPropertyMetrics()));
            description.Add(new TabletPropertyDescription(PacketProperty.Y, new TabletPropertyMetrics()));
            // Three points: (100, 200), (150, 260) and (210, 300).
            Stroke stroke = ink.CreateStroke(new[] { 100, 200, 150, 260, 210, 300 }, description);
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_START_GUID), start);
            // The pen-up time is 640 ms after the pen-down time.
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_END_GUID), start.AddMilliseconds(640));
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), deleted);
            stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DIGITIZER), "Model-CPU-Mouse-Mouse");
            if (deleted)
            {
                // Only deleted strokes get a delete time, five seconds after the start.
                stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DELETE_TIME), start.AddSeconds(5));
            }
            return stroke;
        }
    }
}
