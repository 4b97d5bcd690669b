/*
 * Runs a handwriting collection session: each question is shown as an image in a web browser, and
 * the examinee writes a worked solution and a short answer in two ink panels, only one of which
 * takes the pen at a time. Both InkOverlay objects share one set of handlers, and those handlers
 * pick their overlay from PageControls.panelFocus rather than from the sender. Erasing, undoing
 * and clearing never remove a stroke. Instead they toggle a deleted flag in the stroke's extended
 * properties, and the Paint handlers draw only unflagged strokes. Every write, erase and clear is
 * logged as a UserAction holding stroke ids, which undo and redo replay. Each page's ink is cloned
 * into page lists whenever the page changes and on every timer tick, and InkCollectUtils turns
 * those lists into an InkML backup on each tick and into the output file on finish or on close.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Ink;

namespace InkCollection
{
    public partial class frmInkCollector : Form
    {
        /// <summary>
        /// Folder under the working directory that loadFolderQuestions and displayOnWebBrowser
        /// read: it holds ListOfQuestions.txt, html_template.html, and one subfolder per question
        /// id containing that id's PNG image.
        /// </summary>
        private const string EXAM_QUESTION_PATH = "20190715_MathExam";
        #region Properties

        /// <summary>
        /// Live overlays for the two panels; whenever the page changes, their Ink is replaced by a
        /// clone of the stored page.
        /// </summary>
        private static InkOverlay ioInkCollectionSolution;
        private static InkOverlay ioInkCollectionAnswer;

        /// <summary>
        /// Action logs of the page on screen, one per panel; on a page change they are stored in,
        /// or taken from, inkPageEventListSolution and inkPageEventListAnswer.
        /// </summary>
        private List<UserAction> ioInkCollectionEventListSolution;
        private List<UserAction> ioInkCollectionEventListAnswer;

        /// <summary>
        /// Index in the matching action log of the last action in effect; -1 means no action exists
        /// or all have been undone, and entries after the pointer are available to redo.
        /// </summary>
        private int eventPointerSolution;
        private int eventPointerAnswer;

        /// <summary>
        /// Vertical shift in pixels of the background rules and dots drawn by pnlInkSolution_Paint;
        /// each scroll recomputes it, keeping it between 0 and the cell size.
        /// </summary>
        private double pnlInkSolutionView_yOffset;
        /// <summary>
        /// Spacing in pixels between background rules, and between dot rows and columns.
        /// </summary>
        private double pnlInkSolutionView_cellSize;

        /// <summary>
        /// Layout captured at construction and again when a session starts.
        /// wbQuestion_DocumentCompleted resizes from these values rather than the current ones, so
        /// repeated page loads do not pile up shifts.
        /// </summary>
        private Point defaultPointPnlInk;
        private Point defaultPointWbQuestion;
        private Size defaultSizePnlInk;
        private Size defaultSizeWbQuestion;

        /// <summary>
        /// True when the session came from New, so getOutputFileName picks a fresh file name; false
        /// after opening an InkML file, so output is written back to that file.
        /// </summary>
        private bool newFile;
        private bool pnlInkSolutionFocus;
        private bool pnlInkAnswerFocus;

        /// <summary>
        /// Path chosen in the open dialog, reused as the output path when newFile is false.
        /// </summary>
        private string inkFileName;

        /// <summary>
        /// Ids gathered by InkCollector_StrokesDeleting during one eraser gesture;
        /// ioInkCollection_MouseUp turns them into a single eraser action and then empties the
        /// list.
        /// </summary>
        private List<int> deletedStrokesListSolution;
        private List<int> deletedStrokesListAnswer;
        
        /// <summary>
        /// Question ids of the session in page order; page i shows QuestionID[i] and is saved under
        /// it.
        /// </summary>
        private List<string> QuestionID;
        /// <summary>
        /// Question ids read from an opened InkML file; loadFolderQuestions checks them as a prefix
        /// of QuestionID.
        /// </summary>
        private List<string> QuestionIDFromFile;
        private List<string> groundTruthImg;

        /// <summary>
        /// Stored ink of each page, indexed by page number. Entries are appended in page order as
        /// pages are first left, which keeps index and page number aligned.
        /// </summary>
        private List<Ink> inkPageSolution;
        private List<Ink> inkPageAnswer;

        /// <summary>
        /// Saved action logs per page, kept at the same index as eventPointerListSolution and
        /// eventPointerListAnswer.
        /// </summary>
        private List<List<UserAction>> inkPageEventListSolution;
        private List<List<UserAction>> inkPageEventListAnswer;

        /// <summary>
        /// Saved action pointers per page, kept beside the saved logs above.
        /// </summary>
        private List<int> eventPointerListSolution;
        private List<int> eventPointerListAnswer;

        /// <summary>
        /// Index of the page on screen; -1 while no session is open.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Rebuilt from scratch by saveInkPages and by loadInkFile before each use.
        /// </summary>
        private InkCollectUtils inkCollect;
        private string gtFileName;
        private string outputFileName;
        /// <summary>
        /// Autosave target in the ink\autosave folder, set by getOutputFileName.
        /// </summary>
        private string backupFileName;

        private DeviceInfo deviceInfo;
        private DescriptionInfo descriptionInfo;

        private userInfo userForm;
        private PaticipantContents ConfirmationForm;

        /// <summary>
        /// Background style of the solution panel; btnStyle_Click cycles it through "Line", "Dot"
        /// and "Blank".
        /// </summary>
        private string btnStyleText;

        /// <summary>
        /// Holds the text of html_template.html once a session has started; displayOnWebBrowser
        /// appends an image path and closing tags to it.
        /// </summary>
        private string inputStyle;
        #endregion

        /// <summary>
        /// Counts strokes whose deleted flag is false. Soft-deleted strokes stay in Ink.Strokes, so
        /// Count alone would include them. Every stroke must carry the flag, because
        /// countValidStroke reads it without checking that it exists.
        /// </summary>
        public static int getStrokeCount(InkOverlay ioInkCollection)
        {
            int numStroke = 0;
            int topStrokeIndex = 0;
            countValidStroke(ioInkCollection.Ink.Strokes, ref numStroke, ref topStrokeIndex);
            return numStroke;
        }

        #region Event functions
        /// <summary>
        /// Builds both ink overlays and all page and action lists, then sets the idle state: page
        /// controls disabled, cover pictures over both panels, and no page loaded.
        /// </summary>
        public frmInkCollector()
        {
            // The Japanese UI culture is set before InitializeComponent so that the
            // ComponentResourceManager used there looks up the Japanese resources.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("ja");
            InitializeComponent();
 		    GuidInstance.GuidInstanceInit();
            userForm = new userInfo();
            deviceInfo = new DeviceInfo();
            descriptionInfo = new DescriptionInfo(EXAM_QUESTION_PATH);

            inkPageSolution = new List<Ink>();
            inkPageAnswer = new List<Ink>();

            inkPageEventListSolution = new List<List<UserAction>>();
            inkPageEventListAnswer = new List<List<UserAction>>();

            ioInkCollectionEventListSolution = new List<UserAction>();
            ioInkCollectionEventListAnswer = new List<UserAction>();

            eventPointerListSolution = new List<int>();
            eventPointerListAnswer = new List<int>();

            deletedStrokesListSolution = new List<int>();
            deletedStrokesListAnswer = new List<int>();

            //Tablet input
            pnlInkSolution.GetType().InvokeMember("DoubleBuffered",
                       System.Reflection.BindingFlags.SetProperty
                     | System.Reflection.BindingFlags.Instance
                     | System.Reflection.BindingFlags.NonPublic,
                        null, pnlInkSolution, new object[] { true });
            // Double buffering was turned on just above through reflection, because the property
            // is protected on Panel. The overlay collects ink over the panel's window handle, and
            // DynamicRendering draws each stroke while it is being written.
            ioInkCollectionSolution = new InkOverlay(pnlInkSolution.Handle, true);
            ioInkCollectionSolution.DynamicRendering = true;
            ioInkCollectionSolution.CursorDown += ioInkCollection_CursorDown;
            ioInkCollectionSolution.Stroke += ioInkCollection_Stroke;
            ioInkCollectionSolution.StrokesDeleting += InkCollector_StrokesDeleting;
            ioInkCollectionSolution.MouseUp += ioInkCollection_MouseUp;
            // With AutoRedraw off, the overlay does not repaint stored ink, so
            // pnlInkSolution_Paint alone draws it and skips strokes flagged as deleted. This is
            // what makes soft deletion hide a stroke.
            ioInkCollectionSolution.AutoRedraw = false;

            // Same wiring for the answer panel. Because both overlays share handlers, each handler
            // must choose its overlay from PageControls.panelFocus.
            pnlInkAnswer.GetType().InvokeMember("DoubleBuffered",
                       System.Reflection.BindingFlags.SetProperty
                     | System.Reflection.BindingFlags.Instance
                     | System.Reflection.BindingFlags.NonPublic,
                        null, pnlInkAnswer, new object[] { true });
            ioInkCollectionAnswer = new InkOverlay(pnlInkAnswer.Handle, true);
            ioInkCollectionAnswer.DynamicRendering = true;
            ioInkCollectionAnswer.CursorDown += ioInkCollection_CursorDown;
            ioInkCollectionAnswer.Stroke += ioInkCollection_Stroke;
            ioInkCollectionAnswer.StrokesDeleting += InkCollector_StrokesDeleting;
            ioInkCollectionAnswer.MouseUp += ioInkCollection_MouseUp;
            ioInkCollectionAnswer.AutoRedraw = false;

            fbdQuestions.SelectedPath = Environment.CurrentDirectory;

            // These are the layout values produced by InitializeComponent;
            // wbQuestion_DocumentCompleted falls back to them for short pages.
            defaultPointPnlInk = pnlInkSolution.Location;
            defaultPointWbQuestion = wbQuestion.Location;
            defaultSizePnlInk = pnlInkSolution.Size;
            defaultSizeWbQuestion = wbQuestion.Size;

            // A pointer of -1 with an empty log means there is nothing to undo or redo.
            eventPointerSolution = -1;
            eventPointerAnswer = -1;
            newFile = true;
            // -1 marks that no session is open; PageControls.SetIndex(-1) below puts the controls
            // into the matching state.
            currentPage = -1;
            gtFileName = "";
            outputFileName = "";
            autosaveTimer.Enabled = false;
            inputStyle = "";

            QuestionIDFromFile = new List<string>();
            QuestionID = new List<string>();
            groundTruthImg = new List<string>();

            pnlInkSolutionFocus = false;
            pnlInkAnswerFocus = false;
            pnlInkSolutionView_yOffset = 0;
            // Cells are 50 pixels; the scroll offset is taken modulo this value.
            pnlInkSolutionView_cellSize = 50;

            #region Set variables for PageControls class
            // Hands the form's controls and per-page lists to the static PageControls, whose
            // SetIndex and UpdateRedoUndoClearButtons are called throughout this form.
            PageControls.txtPageID = txtPage;
            PageControls.btnNext = btnNext;
            PageControls.btnPrev = btnPrev;
            PageControls.btnUndo = btnUndo;
            PageControls.btnRedo = btnRedo;
            PageControls.btnOpen = btnOpen;
            PageControls.btnNew = btnNew;
            PageControls.btnWrite = btnWrite;
            PageControls.btnEraser = btnEraser;
            PageControls.btnSelect = btnSelect;
            PageControls.btnSelClear = btnSelClear;
            PageControls.btnClear = btnClear;
            PageControls.btnFinish = btnFinish;
            PageControls.pnlInkSolution = pnlInkSolution;
            PageControls.pnlInkAnswer = pnlInkAnswer;
            PageControls.inkPageEventListSolution = inkPageEventListSolution;
            PageControls.inkPageEventListAnswer = inkPageEventListAnswer;
            PageControls.eventPointerListSolution = eventPointerListSolution;
            PageControls.eventPointerListAnswer = eventPointerListAnswer;
            // Page controls start disabled; txtID_TextChanged turns them on once an examinee id is
            // shown.
            PageControls.enabled = false;
            PageControls.SetIndex(-1);
            // Cover pictures sit over both panels until a session starts. btnNew_Click and
            // btnOpen_Click hide them, and btnFinish_Click shows them again.
            picAnswerCover.Visible = true;
            picAnswerCover.Enabled = false;
            picSolutionCover.Visible = true;
            picSolutionCover.Enabled = false;
            #endregion
            // Under "Line", pnlInkSolution_Paint draws no background; btnStyle_Click moves on to
            // "Dot" next.
            btnStyleText = "Line";
        }
        #endregion

        #region Supported functions

        /// <summary>
        /// Appends one action to a panel's log, moves its pointer, then asks PageControls to
        /// refresh the undo, redo and clear buttons. The log and pointer are passed by ref because
        /// the caller's fields belong to the page on screen.
        /// </summary>
        private void addEventToList(ref List<UserAction> listActions, 
                                     string eventName, int eventID, List<int> strokeIDs,
                                     ref int eventPointer, InkOverlay ioInkCollection)
        {
            UserAction newEventAction = new UserAction();
            newEventAction.initAction(eventName, eventID, strokeIDs);
            //add new event to the event list
            if ((listActions.Count == 0) || (eventPointer == listActions.Count - 1))
            {
                // Normal case: the pointer sits on the last action, or the log is empty, so the
                // action is appended. With 3 actions and pointer 2, the new one lands at index 3
                // and the pointer becomes 3. With an empty log and pointer -1, it lands at 0 and
                // the pointer becomes 0.
                listActions.Add(newEventAction);
                eventPointer++;
            }
            else if (eventPointer < listActions.Count - 1)
            {
                // Some actions have been undone (the pointer is behind the end), so the log is
                // emptied and restarted with this action at index 0. Redo entries are dropped, and
                // undo then stops at this action. For example, 3 actions with pointer 0, or with
                // pointer -1 after undoing all of them, both end as a one-action log with pointer
                // 0.
                listActions.Clear();
                listActions.Add(newEventAction);  
                eventPointer = 0;
            }
            else
            {
                // Reached only when the pointer is past the end of the log; nothing is recorded in
                // that case.
                Console.WriteLine("An error causes at the addEventToList function, eventPointer = {0}, event list length = {1}",eventPointer,listActions.Count);
            }
            string strokeIDstr = string.Join<int>(",", strokeIDs);
            Console.WriteLine("AddEvent: {0} {1} {2} at {3}/{4}", eventName, eventID, strokeIDstr, eventPointer, listActions.Count);
            
            // Buttons are refreshed even when nothing was added.
            PageControls.UpdateRedoUndoClearButtons(eventPointer, listActions.Count, ioInkCollection);
        }

        /// <summary>
        /// Runs at pen-down, before the stroke has points, so a write action is recorded as soon as
        /// a stroke starts. In eraser mode the cursor's stroke is only logged to the console.
        /// </summary>
        void ioInkCollection_CursorDown(object sender, InkCollectorCursorDownEventArgs e)
        {
            if (!btnEraser.Checked)
            {
                //add tablet information to stroke's extended properties
                string tabletInfo;
                // The digitizer tag joins the device name, the tablet name with spaces turned into
                // underscores, and the device kind, separated by hyphens. A tablet named "Pen
                // Tablet" of kind Pen gives deviceName + "-Pen_Tablet-Pen".
                tabletInfo = deviceInfo.deviceName + "-" + e.Cursor.Tablet.Name.Replace(" ", "_") + "-" + e.Cursor.Tablet.DeviceKind.ToString();
                // Every collected stroke gets a start time and a deleted flag of false here. The
                // flag must exist, because refreshPanel, countValidStroke, hasValidStroke and the
                // delete helpers all read it.
                e.Stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_START_GUID), DateTime.Now);
                e.Stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), false);
                e.Stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DIGITIZER), tabletInfo);
                
                // A stroke written while no panel has focus still gets its properties, but no
                // write action is logged.
                if (PageControls.panelFocus == "solution")
                {
                    List<int> strokeIds = new List<int>();
                    strokeIds.Add(e.Stroke.Id);
                    addEventToList(ref ioInkCollectionEventListSolution, "EVENT_WRITE", 0, strokeIds, ref eventPointerSolution, ioInkCollectionSolution);
                }
                else if (PageControls.panelFocus == "answer")
                {
                    List<int> strokeIds = new List<int>();
                    strokeIds.Add(e.Stroke.Id);
                    addEventToList(ref ioInkCollectionEventListAnswer, "EVENT_WRITE", 0, strokeIds, ref eventPointerAnswer, ioInkCollectionAnswer);
                }
            }
            else
            {
                Console.WriteLine("ioInkCollection_CursorDown in EraserMode: stroke id {0}", e.Stroke.Id);
            }
        }

        /// <summary>
        /// Soft-deletes one stroke of the given panel by id. The first stroke with that id whose
        /// flag is still false has the flag set to true and a delete time stamped. If the stroke is
        /// already flagged or the id has no match, nothing changes and a warning is printed.
        /// </summary>
        private void deleteStrokeByIndex(string panelFocusing, int deletedStrokeId)
        {
            bool flag = false;
            if (panelFocusing == "solution")
            {
                foreach (Stroke strk in ioInkCollectionSolution.Ink.Strokes)
                {
                    if ((strk != null))
                    {
                        // The existence test comes before the cast, and && stops at the first
                        // false test, so strokes lacking the flag are passed over instead of being
                        // read.
                        if ((strk.Id == deletedStrokeId) && (strk.ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_IS_DELETED))) && (((bool)strk.ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data == false)))
                        {
                            strk.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), true);
                            strk.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DELETE_TIME), DateTime.Now);
                            flag = true;
                            break;
                        }
                    }
                }
            }
            else if (panelFocusing == "answer")
            {
                foreach (Stroke strk in ioInkCollectionAnswer.Ink.Strokes)
                {
                    if ((strk != null))
                    {
                        if ((strk.Id == deletedStrokeId) && (strk.ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_IS_DELETED))) && (((bool)strk.ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data == false)))                        
                        {                            
                            strk.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), true);
                            strk.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DELETE_TIME), DateTime.Now);
                            flag = true;
                            break;                          
                        }
                    }
                }
            }
            // flag is still false here only when no live stroke matched the id.
            if (!flag)
            {
                Console.WriteLine("WARNING: stroke with id = {0} not deletable.", deletedStrokeId);
            }
        }


        /// <summary>
        /// Soft-deletes strokes of the given panel and adds each id it changes to strokeIDs; a null
        /// list means every live stroke, as Clear all uses. Only strokes whose flag is false are
        /// touched, so strokeIDs lists exactly the strokes an undo must bring back.
        /// </summary>
        private void deleteStrokesByIndex(string panelFocusing, List<int> deletedStrokesList, ref List<int> strokeIDs)
        {
           
            if (deletedStrokesList == null)
            {
                Console.WriteLine("deleteStrokesByIndex is invoked for all strokes");
            }
            else
            {
                Console.WriteLine("deleteStrokesByIndex is invoked with {0} strokes", deletedStrokesList.Count);
            }

            if (panelFocusing == "solution")
            {
                foreach (Stroke strk in ioInkCollectionSolution.Ink.Strokes)
                {
                    // Unlike deleteStrokeByIndex, this reads the flag without an existence check,
                    // so every stroke in the panel must carry it.
                    if ((strk != null) && ((bool)strk.ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data == false))
                    {
                        if ((deletedStrokesList == null) || (deletedStrokesList.Contains(strk.Id)))
                        {
                            strk.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), true);
                            strk.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DELETE_TIME), DateTime.Now);
                            strokeIDs.Add(strk.Id);
                        }
                    }
                }
            }
            else if(panelFocusing == "answer")
            {
                foreach (Stroke strk in ioInkCollectionAnswer.Ink.Strokes)
                {
                    if ((strk != null) && ((bool)strk.ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data == false))
                    {
                        if ((deletedStrokesList == null) || (deletedStrokesList.Contains(strk.Id)))
                        {
                            strk.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), true);
                            strk.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DELETE_TIME), DateTime.Now);
                            strokeIDs.Add(strk.Id);
                        }
                    }
                }
            }
            // A result shorter than the request means some requested ids were missing or already
            // deleted. Both lists are printed for diagnosis, and the shorter list is still used.
            if (deletedStrokesList != null)
            {
                if (strokeIDs.Count != deletedStrokesList.Count)
                {
                    Console.WriteLine("WARNING: strokeIDs.Count ({0}) != deletedStrokesList.Count ({1})", strokeIDs.Count, deletedStrokesList.Count);
                    foreach (int id in strokeIDs)
                    {
                        Console.Write("{0} ", id);
                    }
                    Console.Write("\n");
                    foreach (int id in deletedStrokesList)
                    {
                        Console.Write("{0} ", id);
                    }
                    Console.Write("\n");
                }
            }
        }

        /// <summary>
        /// Ends a pen or eraser gesture. In eraser mode the ids gathered by
        /// InkCollector_StrokesDeleting become one eraser action (ID 2) in the focused panel's log,
        /// so a single undo restores every stroke touched by one sweep.
        /// </summary>
        void ioInkCollection_MouseUp(object sender, CancelMouseEventArgs e)
        {
            // For the solution panel, stroke ids are scanned for duplicates, which are only
            // reported on the console.
            if (PageControls.panelFocus == "solution")
            {
                List<int> Ids = new List<int>();
                for (int i = 0; i < ioInkCollectionSolution.Ink.Strokes.Count; i++)
                {
                    if (Ids.Contains(ioInkCollectionSolution.Ink.Strokes[i].Id))
                    {
                        Console.WriteLine("ERROR: Duplicated stroke ID at {0} with #packages={1}", ioInkCollectionSolution.Ink.Strokes[i].Id, ioInkCollectionSolution.Ink.Strokes[i].PacketCount);
                    }
                    else
                    {
                        Ids.Add(ioInkCollectionSolution.Ink.Strokes[i].Id);
                    }
                }
            }
            if (btnEraser.Checked)
            {
                // Solution strokes were already flagged one by one in
                // InkCollector_StrokesDeleting, so only the action is recorded here.
                if ((PageControls.panelFocus == "solution") && (deletedStrokesListSolution.Count > 0))
                {
                    Console.WriteLine("ioInkCollection_MouseUp of solution with Eraser mode is invoked.");
                    addEventToList(ref ioInkCollectionEventListSolution, "EVENT_ERASER", 2, deletedStrokesListSolution, ref eventPointerSolution, ioInkCollectionSolution);
                    deletedStrokesListSolution.Clear();
                    pnlInkSolution.Invalidate();
                }
                else if ((PageControls.panelFocus == "answer") && (deletedStrokesListAnswer.Count > 0))
                {
                    // Answer strokes are flagged here instead, all in one pass, and strokeIDs then
                    // holds only the ids that actually changed.
                    List<int> strokeIDs = new List<int>();
                    Console.WriteLine("ioInkCollection_MouseUp of answer with Eraser mode is invoked.");
                    deleteStrokesByIndex(PageControls.panelFocus, deletedStrokesListAnswer, ref strokeIDs);
                    addEventToList(ref ioInkCollectionEventListAnswer, "EVENT_ERASER", 2, strokeIDs, ref eventPointerAnswer, ioInkCollectionAnswer);
                    deletedStrokesListAnswer.Clear();
                    pnlInkAnswer.Invalidate();
                }
            }
            else
            {
                // Outside eraser mode no ids should be pending; both lists are emptied so that
                // stale ids cannot join a later eraser action.
                deletedStrokesListSolution.Clear();
                deletedStrokesListAnswer.Clear();
            }
        }

        /// <summary>
        /// Runs when a stroke is finished. The end time is added only to strokes that got a start
        /// time at pen-down in ink mode, so the two timestamps always come as a pair.
        /// </summary>
        void ioInkCollection_Stroke(object sender, InkCollectorStrokeEventArgs e)
        {
            if ((btnEraser.Checked==false) && (e.Stroke.ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_START_GUID))))
            {
                e.Stroke.ExtendedProperties.Add(new Guid(GuidInstance.STROKE_END_GUID), DateTime.Now);
            }
        }

        /// <summary>
        /// Scrolls the solution ink by setting a translation on the renderer's view transform, then
        /// works out the pixel offset for the background pattern.
        /// </summary>
        private void vsbSolution_OnScroll(object sender, ScrollEventArgs args)
        {
            // Scale applied to the ink-space distance before it goes into the transform.
            double resolution = 10;
            int xMousePos = 0;
            int yMousePos = args.NewValue;
            Point pt = new Point(-xMousePos, -yMousePos);
            Point pt2 = new Point(0, 0);
            Graphics graphics = this.CreateGraphics();

            // Converting both the scrolled point and the origin, then subtracting, removes any
            // fixed offset in the conversion. What remains is the ink-space distance matching
            // args.NewValue pixels.
            ioInkCollectionSolution.Renderer.PixelToInkSpace(graphics, ref pt);
            ioInkCollectionSolution.Renderer.PixelToInkSpace(graphics, ref pt2);

            // The view transform changes only how strokes are drawn; stored stroke coordinates
            // stay the same.
            Matrix m = new Matrix();
            m.Translate((Convert.ToInt32((pt.X - pt2.X) * resolution)), (Convert.ToInt32((pt.Y - pt2.Y) * resolution)));
            ioInkCollectionSolution.Renderer.SetViewTransform(m);

            // The same translation converted back to pixels gives the shift to apply to the
            // background pattern.
            Point pt3 = new Point(Convert.ToInt32((pt.X - pt2.X) * resolution), Convert.ToInt32((pt.Y - pt2.Y) * resolution));
            ioInkCollectionSolution.Renderer.InkSpaceToPixel(graphics, ref pt3);
            graphics.Dispose();

            // The shift is made positive, doubled, and reduced modulo the cell size so the pattern
            // repeats. If pt3.Y came back as -30, the offset is (30 * 2) % 50 = 10 pixels; at -25
            // it is 50 % 50 = 0.
            pnlInkSolutionView_yOffset = (Math.Abs(pt3.Y) * 2) % pnlInkSolutionView_cellSize;

            Console.WriteLine("ScrollOffset: x={0} y={1}",pt3.X, pt3.Y);
            Console.WriteLine("Scrolled: {0} pixels {1} ink units ==> offset = {2} ", yMousePos, ((pt.Y - pt2.Y) * resolution),pnlInkSolutionView_yOffset);

            pnlInkSolution.Invalidate();
        }

        /// <summary>
        /// Builds a new InkML document in inkCollect from the stored pages: first the description,
        /// then for each page its solution as "LongAnswer" and its answer as "ShortAnswer", both
        /// under that page's question id. Only the page lists are read, so callers must copy the
        /// live overlays into them first.
        /// </summary>
        private void saveInkPages()
        {
              
            inkCollect = new InkCollectUtils();
            inkCollect.SetDescription(userForm.uinfo, descriptionInfo, deviceInfo);

            // The page lists are filled together, so a count mismatch is only reported. The loop
            // follows the solution count and needs inkPageAnswer and QuestionID to be at least
            // that long.
            if (inkPageAnswer.Count != inkPageSolution.Count)
            {
                Console.WriteLine("Something wrong with number of inkPage and inkPageFinalAnswer");
            }

            for (int i = 0; i < inkPageSolution.Count; i++)
            {
                inkCollect.AddStrokes(inkPageSolution[i],QuestionID[i],"LongAnswer");
                inkCollect.AddStrokes(inkPageAnswer[i],QuestionID[i],"ShortAnswer");                
            }
           
        }
        
        //This method generates latex image from question file
        //Note that the commands of additional packages should be written in the seperated lines in the question file
        private string generateEqImage(string line, int index, string inputStyle)
        {
            string pngImage = ".\\temp\\img\\mathExpression" + index.ToString() + ".png";
            List<string> contents = new List<string>();
            string line2;
            
            using (StreamReader file2 = new StreamReader(inputStyle))
            {
                while((line2 = file2.ReadLine()) != null)
                {
                    contents.Add(line2);
                }
            }
            
            #region generate TEX file
            string texComponent = ".\\temp\\mathExpression" + index.ToString() + ".tex";
            string dviComponent = "mathExpression" + index.ToString() + ".dvi";
            if (File.Exists(dviComponent))
            {
                File.Delete(dviComponent);
            }
            using (StreamWriter outputTEX = new StreamWriter(texComponent, false))
            {
                foreach (string s in contents)
                {
                    outputTEX.WriteLine(s);
                }
                outputTEX.WriteLine("\\begin{document}");
                outputTEX.WriteLine(line);

                outputTEX.WriteLine("\\end{document}");
            }
            
            #endregion
            #region Run a shell script with three arguments

            Process compileLaTex = new Process();
            compileLaTex.StartInfo.FileName = "run.bat";
            compileLaTex.StartInfo.UseShellExecute = false;
            compileLaTex.StartInfo.Arguments = string.Format("{0} {1} {2}", texComponent, dviComponent, pngImage);            
            compileLaTex.StartInfo.CreateNoWindow = true;
            compileLaTex.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            compileLaTex.StartInfo.RedirectStandardError = true;
            compileLaTex.StartInfo.RedirectStandardOutput = true;
            try
            {
                compileLaTex.Start();
                compileLaTex.WaitForExit();
            }
            catch
            {

                MessageBox.Show("There was a problem in LaTeX compile process...\nPlease check the input file and try again later.", "LaTeX error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                pngImage = null;
            }
            if (File.Exists(pngImage) == false)
            {
                pngImage = null;
            }
            return pngImage;

            #endregion
            
        }

        /// <summary>
        /// Shows question quesID by appending its image path and closing tags to the template text
        /// in inputStyle. The path is added with its opening quote, so the template must end
        /// exactly where an image source value begins.
        /// </summary>
        private void displayOnWebBrowser(string quesID)
        {
            string htmlContent;
            // For question id Q3 the image path is the working directory, then EXAM_QUESTION_PATH,
            // then \Q3\Q3.png.
            htmlContent = inputStyle + "\"" + Directory.GetCurrentDirectory() + "\\" + EXAM_QUESTION_PATH + "\\" + quesID + "\\" + quesID + ".png\" class=\"responsive\" >  </p></body>";
            Console.WriteLine("htmlContent={0}", htmlContent);
            // Setting DocumentText starts loading the page; wbQuestion_DocumentCompleted then fits
            // the browser and the solution panel to it.
            wbQuestion.DocumentText = htmlContent;
            wbQuestion.Visible = true;
            wbQuestion.ScriptErrorsSuppressed = true;
        }

        private void LoadQuestions()
        {
            string tempFolder = ".\\temp";
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }
            string imageFolder = ".\\temp\\img";
            if (!Directory.Exists(imageFolder))
            {
                Directory.CreateDirectory(imageFolder);
            }
            try
            {
                StreamReader readStyle = new StreamReader("style.txt");//a latex template for editing question
                inputStyle = readStyle.ReadLine();
            }
            catch
            {
                return;
            }

            //Load question
            StreamReader file = new StreamReader(gtFileName);
            try
            {
                string line;
                while ((line=file.ReadLine()) != null)
                { 
                    QuestionID.Add(line);
                    string pngImage = generateEqImage(line, QuestionID.Count - 1, inputStyle);
                    if (pngImage != null)
                    {
                        groundTruthImg.Add(pngImage);
                    }
                }
                file.Close();
            }
            catch
            {
                file.Close();
                return;
            }
            if (groundTruthImg.Count == 0)
            {
                MessageBox.Show("There was a problem in LaTeX compile process...\nPlease check the input file and try again later.", "LaTeX error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            else
            {
                PageControls.totalPage = QuestionID.Count;
                currentPage = 0;
                Image img = Image.FromFile(groundTruthImg[currentPage]);
                PageControls.SetIndex(currentPage);
                btnWrite.Enabled = true;
                picSolutionCover.Visible = false;
            }
        }

        private void loadQuestions()
        {
            string writeUp;
            try
            {
                StreamReader file = new StreamReader("html_template.html");
                inputStyle = file.ReadToEnd();
            }
            catch
            {
                return;
            }            
            PageControls.totalPage = QuestionID.Count;
            currentPage = 0;
            writeUp = inputStyle + QuestionID[currentPage] + "\n" + " </p> " + "\n" + " </body> " + "\n" + " </html> " + "\n";

            displayOnWebBrowser(writeUp);

            PageControls.SetIndex(currentPage);
            btnWrite.Enabled = true;
            picSolutionCover.Visible = false;
        }
        #region Load ink file

        /// <summary>
        /// Loads a saved session. LoadInkML fills the examinee info, the file's question ids and
        /// both page lists; then the question folder is read and page 0 is put on the overlays.
        /// </summary>
        private void loadInkFile(string inkFile)
        {
            inkCollect = new InkCollectUtils();

            // userForm is created in the constructor, so it is normally already set here.
            if (userForm == null) { userForm = new userInfo(); }

            // Get all strokes from file
            inkCollect.LoadInkML(inkFile, userForm.uinfo, ref QuestionIDFromFile, inkPageSolution, inkPageAnswer);
            
            // Showing the stored examinee id fires txtID_TextChanged, which enables page controls
            // when the id is not empty.
            txtID.Text = userForm.uinfo.userID;
            // On failure a message has already been shown, the overlays keep their current ink,
            // and the autosave timer is not started.
            if(!loadFolderQuestions())
            {
                return;
            }
            
            // loadFolderQuestions set currentPage to 0, so this puts the first page on screen when
            // the file had any pages.
            if (currentPage < (inkPageSolution.Count))
            {
                // An InkOverlay must be disabled while its Ink is replaced. The stored page is
                // cloned so that writing on screen leaves the page list unchanged until the next
                // sync.
                ioInkCollectionSolution.Enabled = false;
                ioInkCollectionSolution.Ink = inkPageSolution[currentPage].Clone();
                ioInkCollectionSolution.Enabled = true;

                btnStyle.Enabled = true;    //Feb 01, 2016: enable style control    

                ioInkCollectionAnswer.Enabled = false;
                ioInkCollectionAnswer.Ink = inkPageAnswer[currentPage].Clone();
                ioInkCollectionAnswer.Enabled = true;

                PageControls.SetIndex(currentPage);
            }
            autosaveTimer.Enabled = true;
            pnlInkSolution.Invalidate();
            pnlInkAnswer.Invalidate();
            
        }

        #endregion
        
        /// <summary>
        /// Draws every live stroke of an overlay onto the panel being painted. Strokes flagged as
        /// deleted are skipped, which is what hides erased, undone and cleared strokes.
        /// </summary>
        private void refreshPanel(ref InkOverlay ioInkCollection, PaintEventArgs e)
        {
            Console.WriteLine("refreshPanel is invoked.");
            int validStrokes = 0;
            for (int i = 0; i < ioInkCollection.Ink.Strokes.Count; i++)
            {
                if (ioInkCollection.Ink.Strokes[i].ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_IS_DELETED)))
                {
                    if ((bool)ioInkCollection.Ink.Strokes[i].ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data == false)
                    {
                        validStrokes++;
                        ioInkCollection.Renderer.Draw(e.Graphics, ioInkCollection.Ink.Strokes[i]);
                    }
                }
                else if(ioInkCollection.Ink.Strokes[i].PacketCount>0)
                {
                    // A stroke with points but no flag is treated as live: it gets the flag and is
                    // recoloured red so it stands out on screen.
                    ioInkCollection.Ink.Strokes[i].ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), false);
                    ioInkCollection.Ink.Strokes[i].DrawingAttributes.Color = Color.Red;
                    validStrokes++;
                    ioInkCollection.Renderer.Draw(e.Graphics, ioInkCollection.Ink.Strokes[i]);
                    Console.WriteLine("WARNING: ioInkCollection.Ink.Strokes[{0}] has no STROKE_IS_DELETED property, deleted={1}, #package={2}", i, ioInkCollection.Ink.Strokes[i].Deleted, ioInkCollection.Ink.Strokes[i].PacketCount);
                }
                else
                {
                    // Strokes with no flag and no points are neither drawn nor changed.
                    Console.WriteLine("ERROR: ioInkCollection.Ink.Strokes[{0}] has no STROKE_IS_DELETED property, deleted={1}, #package={2}", i, ioInkCollection.Ink.Strokes[i].Deleted, ioInkCollection.Ink.Strokes[i].PacketCount);
                }
            }
            // With nothing left to erase, the eraser is switched off, which also returns the
            // focused overlay to ink mode.
            if (validStrokes == 0) btnEraser_Uncheck();
        }

        /// <summary>
        /// Paints the background pattern chosen by btnStyleText, then the live strokes of the
        /// solution panel.
        /// </summary>
        private void pnlInkSolution_Paint(object sender, PaintEventArgs e)
        {
            #region Draw Dots
            Console.WriteLine("pnlInkSolution_Paint is invoked.");
            // Only "Dot" and "Blank" draw a background; "Line" leaves the panel plain.
            if ((btnStyleText == "Dot") || (btnStyleText == "Blank"))
            {
                Graphics g = e.Graphics;
                // 200 rows, and for dots 200 columns, spaced cellSize pixels apart cover 10,000
                // pixels each way at 50 pixels per cell. The whole pattern is shifted down by the
                // scroll offset.
                int numOfCell = 200;
                int cellSize = (int)pnlInkSolutionView_cellSize;
                Pen gp = new Pen(Color.DarkGray);
                Brush sb = Brushes.DarkGray;
                float radius = 3F;

                for (int j = 0; j < numOfCell; j++)
                {
                    // Under "Dot", each row is one gray horizontal line across the full pattern
                    // width.
                    if (btnStyleText == "Dot")
                    {
                        g.DrawLine(gp, 0, j * cellSize + (float)pnlInkSolutionView_yOffset, numOfCell * cellSize, j * cellSize + (float)pnlInkSolutionView_yOffset);
                    }
                    else if(btnStyleText == "Blank")
                    {
                        // Under "Blank", each row is a line of 3-pixel filled circles, one per
                        // cell.
                        float y = j * cellSize + (float)pnlInkSolutionView_yOffset;
                        for (int i = 0; i < numOfCell; i++)
                        {
                            float x = i * cellSize;
                            g.FillEllipse(sb, x, y, radius, radius);
                        }
                    }
                }
                gp.Dispose();
            }
            #endregion
            // The pattern is drawn first so the strokes land on top of it.
            refreshPanel(ref ioInkCollectionSolution, e);
        }

        /// <summary>
        /// The answer panel has no background pattern; only its live strokes are drawn.
        /// </summary>
        private void pnlInkAnswer_Paint(object sender, PaintEventArgs e)
        {
            Console.WriteLine("pnlInkAnswer_Paint is invoked.");
            refreshPanel(ref ioInkCollectionAnswer, e);
        }

        /// <summary>EventHandler to delete strokes that intersect eraser stroke</summary>
        /// <param name="sender">sender Object is the Ink Collector control boject that generated this event</param>
        /// <param name="e">EventArgs, including the collection of strokes that need to be deleted</param>
        private void InkCollector_StrokesDeleting(object sender,
            InkOverlayStrokesDeletingEventArgs e)
        {
            // Only the first stroke in the list is considered, and only while its flag is false; a
            // stroke already soft-deleted is passed over.
            if ((e.StrokesToDelete.Count > 0) 
                && (e.StrokesToDelete[0].ExtendedProperties.DoesPropertyExist(new Guid(GuidInstance.STROKE_IS_DELETED)))
                && ((bool)e.StrokesToDelete[0].ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data == false))
            {
                // The Contains check stops a stroke touched several times in one sweep from being
                // listed twice. Solution strokes are flagged at once, so they vanish on the next
                // paint.
                if ((PageControls.panelFocus == "solution") && (!deletedStrokesListSolution.Contains(e.StrokesToDelete[0].Id)))
                {
                    deletedStrokesListSolution.Add(e.StrokesToDelete[0].Id);
                    deleteStrokeByIndex(PageControls.panelFocus, e.StrokesToDelete[0].Id);
                    Console.WriteLine("InkCollector_StrokesDeleting of solution is invoked with id={0}.", e.StrokesToDelete[0].Id);
                }
                else if ((PageControls.panelFocus == "answer") && (!deletedStrokesListAnswer.Contains(e.StrokesToDelete[0].Id)))
                {
                    // Answer strokes are only collected here; ioInkCollection_MouseUp flags them
                    // when the gesture ends.
                    deletedStrokesListAnswer.Add(e.StrokesToDelete[0].Id);
                    Console.WriteLine("InkCollector_StrokesDeleting of answer is invoked.");
                }
            } 
            // Emptying the list cancels the overlay's own removal, so erased strokes stay in the
            // Ink and undo can restore them.
            e.StrokesToDelete.Clear();
            
        }

        /// <summary>
        /// Removes every stroke from both live overlays. This is a real removal, so callers copy
        /// the overlays into the page lists first.
        /// </summary>
        private void clearPanels()
        {
            ioInkCollectionSolution.Ink.DeleteStrokes();
            ioInkCollectionAnswer.Ink.DeleteStrokes();
            pnlInkSolution.Invalidate();
            pnlInkAnswer.Invalidate();
        }

        /// <summary>
        /// Returns the 1-based number of the first page, up to the current one, whose answer has no
        /// live stroke, or -1 when every such page has one. With currentPage 2 and an empty answer
        /// at page index 1, it returns 2. Pages past the current one are not checked, and
        /// inkPageAnswer must already hold currentPage + 1 entries.
        /// </summary>
        private int notWrittenAnswer()
        {
            for (int i = 0; i <= currentPage; i++)
            {
                if (!hasValidStroke(inkPageAnswer[i].Strokes))
                {
                    return i+1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Copies the overlays' ink, plus the current action logs and pointers, into the page lists
        /// at currentPage.
        /// </summary>
        private void syncInkOverlay2InkPage()
        {
            // A page not yet stored is appended. It lands at index currentPage only because pages
            // are first stored in order, one after another. For example, with 2 stored pages and
            // currentPage 2, the clone becomes index 2.
            if ((inkPageSolution.Count - 1 < currentPage))
            {
                //Copy ink 
                inkPageSolution.Add(ioInkCollectionSolution.Ink.Clone());
                inkPageAnswer.Add(ioInkCollectionAnswer.Ink.Clone());
            }
            else
            {
                inkPageSolution[currentPage] = ioInkCollectionSolution.Ink.Clone();
                inkPageAnswer[currentPage] = ioInkCollectionAnswer.Ink.Clone();
            }

            // The logs are stored by reference: the stored log is the same list object the
            // handlers keep adding to, until syncInkPage2InkOverlay assigns another.
            if ((inkPageEventListSolution.Count - 1 < currentPage))
            {
                //Add new event list and event pointer
                inkPageEventListSolution.Add(ioInkCollectionEventListSolution);
                eventPointerListSolution.Add(eventPointerSolution);
                inkPageEventListAnswer.Add(ioInkCollectionEventListAnswer);
                eventPointerListAnswer.Add(eventPointerAnswer);
            }
            else
            {
                inkPageEventListSolution[currentPage] = ioInkCollectionEventListSolution;
                eventPointerListSolution[currentPage] = eventPointerSolution;
                inkPageEventListAnswer[currentPage] = ioInkCollectionEventListAnswer;
                eventPointerListAnswer[currentPage] = eventPointerAnswer;
            }

        }

        /// <summary>
        /// Puts the stored page at currentPage back on the overlays and restores its action logs
        /// and pointers. A page never stored leaves the overlays as they are and starts with empty
        /// logs.
        /// </summary>
        private void syncInkPage2InkOverlay()
        {
            if (currentPage < inkPageSolution.Count)
            {
                //Copy ink 
                ioInkCollectionSolution.Enabled = false;
                // Disabled around the swap, as in loadInkFile; the clone keeps the stored page
                // unchanged while the examinee writes.
                ioInkCollectionSolution.Ink = inkPageSolution[currentPage].Clone();
                ioInkCollectionSolution.Enabled = true;
                btnStyle.Enabled = true;

                ioInkCollectionAnswer.Enabled = false;
                ioInkCollectionAnswer.Ink = inkPageAnswer[currentPage].Clone();
                ioInkCollectionAnswer.Enabled = true;

            }
            // Log state is checked against its own count, so a page with stored ink but no stored
            // logs, as after loading a file, starts with empty logs and nothing to undo.
            if (currentPage < eventPointerListSolution.Count)
            {
                //set event list for the current page
                ioInkCollectionEventListSolution = inkPageEventListSolution[currentPage];
                ioInkCollectionEventListAnswer = inkPageEventListAnswer[currentPage];

                //set event pointer
                eventPointerSolution = eventPointerListSolution[currentPage];
                eventPointerAnswer = eventPointerListAnswer[currentPage];
            }
            else
            {
                ioInkCollectionEventListSolution = new List<UserAction>();
                ioInkCollectionEventListAnswer = new List<UserAction>(); 
                eventPointerSolution = -1;
                eventPointerAnswer = -1;
            }
        }
        #endregion

        #region Button Events
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // At page 0 there is no earlier page, so the button is turned off.
            if (currentPage <= 0)
            {
                btnPrev.Enabled = false;
                return;
            }
            // Order matters: the page being left is saved, the overlays are emptied, the index
            // moves, and then the new page is loaded. A page visited for the first time has no
            // stored ink, so syncInkPage2InkOverlay leaves the overlays untouched, and clearPanels
            // is what gives it a blank canvas.
            syncInkOverlay2InkPage();            

            //Clear paint appearance on two panels
            clearPanels();
                        
            currentPage--;
            
            // QuestionID must have an entry for every page index.
            displayOnWebBrowser(QuestionID[currentPage]);
            
            syncInkPage2InkOverlay();            
            PageControls.SetIndex(currentPage);
            pnlInkSolution.Invalidate();
            pnlInkAnswer.Invalidate();
        }

        /// <summary>
        /// Moves forward one page, using the same order of steps as btnPrev_Click.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            // The last page is QuestionID.Count - 1; with 5 questions, Next is refused at page 4.
            if (currentPage >= QuestionID.Count-1)
            {
                btnNext.Enabled = false;
                return;
            }
            syncInkOverlay2InkPage();
            
            //Clear paint appearance on two panels
            clearPanels();

            currentPage++;

            //rewrite web browser content
            displayOnWebBrowser(QuestionID[currentPage]);
            
            syncInkPage2InkOverlay();
            PageControls.SetIndex(currentPage);
            pnlInkSolution.Invalidate();
            pnlInkAnswer.Invalidate();
        }

        private bool getQuestionList(string inputPath, ref List<string> QList)
        {
            try
            {
                string line;
                var currentDirectory = Directory.GetCurrentDirectory();
                var stylePath = currentDirectory + "\\" + EXAM_QUESTION_PATH + "\\ListOfQuestions.txt";
                StreamReader file = new StreamReader(stylePath);
                
                inputStyle = file.ReadLine();
                while ((line = file.ReadLine()) != null)
                {
                    QList.Add(line);
                }
                return true;
            }
            catch
            {
                return false;
            }
            
        }

        /// <summary>
        /// Compares only as many entries as the file list has; the folder list may be longer, and
        /// a shorter one is a mismatch.
        /// </summary>
        private bool checkTwoQuestionList(List<string> ListInFile, List<string> ListInFolder)
        {
            if (ListInFolder.Count < ListInFile.Count)
            {
                return false;
            }
            for (int i = 0; i < ListInFile.Count; i++)
            {
                if (ListInFile[i] != ListInFolder[i])
                {                    
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the question list and the HTML template from EXAM_QUESTION_PATH, checks an opened
        /// file's questions against them, and shows page 0. It returns false, after a message box,
        /// when either file can't be read or the lists disagree; an empty list still returns true.
        /// </summary>
        private bool loadFolderQuestions()
        {
            try
            {
                string line;
                //ListOfQuestions.txt
                var currentDirectory = Directory.GetCurrentDirectory();
                var folderPath = currentDirectory + "\\" + EXAM_QUESTION_PATH + "\\ListOfQuestions.txt";
                StreamReader file = new StreamReader(folderPath);
                while ((line = file.ReadLine()) != null)
                {
                    // Lines are appended without clearing QuestionID first; saveData clears it at
                    // the end of a session.
                    QuestionID.Add(line);
                }
                file.Close();
            }
            catch
            {
                MessageBox.Show("'ListOfQuestions.txt'がありません.", "エラー");
                return false;
            }
            //html_template
            try
            {              
                var currentDirectory = Directory.GetCurrentDirectory();
                var filePath = currentDirectory + "\\" + EXAM_QUESTION_PATH + "\\html_template.html";
                StreamReader file = new StreamReader(filePath);
                inputStyle = file.ReadToEnd();
                file.Close();
            }
            catch
            {
                MessageBox.Show("'html_template.html'がありません.", "エラー");
                return false;
            }            
            // A new session has no ids from a file, so this check runs only after an InkML file
            // has been opened.
            if (QuestionIDFromFile.Count > 0)
            {
                if (!checkTwoQuestionList(QuestionIDFromFile, QuestionID))
                {
                    MessageBox.Show("一連の質問が、ロードされたファイル内の質問と一致しません.", "エラー");
                    return false;
                }
            }
            
            // currentPage is reset to 0 here, and loadInkFile relies on that.
            PageControls.totalPage = QuestionID.Count;
            currentPage = 0;
            if (QuestionID.Count > 0)
            {
                displayOnWebBrowser(QuestionID[0]);
            }
            else
            {
                MessageBox.Show("指定されたフォルダに問題はありません.", "エラー");
            }
            return true;
        }

        /// <summary>
        /// Starts a new session: a confirmation dialog, then the examinee dialog, then the question
        /// folder, the output name and the autosave timer.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            // The current layout becomes the base that wbQuestion_DocumentCompleted resizes from.
            defaultSizePnlInk = pnlInkSolution.Size;
            defaultSizeWbQuestion = wbQuestion.Size;

            ConfirmationForm = new PaticipantContents();
            ConfirmationForm.SetFocus();
            DialogResult result = ConfirmationForm.ShowDialog();
            if (result == DialogResult.OK)
            {
                this.ActiveControl = null;
                userForm.clearInformation();
                DialogResult result2 = userForm.ShowDialog();
                // This is set even when the examinee dialog is cancelled, and the text change
                // fires txtID_TextChanged.
                txtID.Text = userForm.uinfo.userID;
                if (result2 == DialogResult.OK)
                {
                    AutoClosingMessageBox.Show("You have successfully created new user.\nWait a minute for loading questions.", "Notification", 1000);
                    // A failed load leaves the session unstarted: the covers stay and the timer
                    // stays off.
                    if (!loadFolderQuestions())
                    {
                        return;
                    }
                    // Set before getOutputFileName, which picks a fresh name only when newFile is
                    // true.
                    newFile = true;
                    outputFileName = getOutputFileName();
                    autosaveTimer.Enabled = true;
                    picAnswerCover.Visible = false;
                    picSolutionCover.Visible = false;
                    btnStyle.Enabled = true;
                    ioInkCollectionSolution.Enabled = true;
                    ioInkCollectionAnswer.Enabled = true;

                    // Both panels start disabled and dark. A left click on one of them reaches
                    // frmInkCollector_MouseDown, which enables that panel and gives it focus.
                    pnlInkAnswer.Enabled = false;
                    pnlInkAnswer.BackColor = SystemColors.ControlDark;
                    pnlInkSolution.Enabled = false;
                    pnlInkSolution.BackColor = SystemColors.ControlDark;

                    PageControls.SetIndex(currentPage);
                    pnlInkSolution.Invalidate();
                    pnlInkAnswer.Invalidate();
                }
            }
        }

        /// <summary>
        /// After a Yes/No prompt, soft-deletes all live strokes of the focused panel and logs one
        /// clear action (ID 3) with their ids, so a single undo brings back exactly those strokes.
        /// Nothing happens when no panel has focus.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if ((PageControls.panelFocus == "answer") || (PageControls.panelFocus == "solution"))
            {
                string panelToclear = string.Format("Do you want to clear all strokes in {0} panel?", PageControls.panelFocus);
                DialogResult result = MessageBox.Show(panelToclear, "CLEAR ALL", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                List<int> strokeIDs = new List<int>();
                if (result == DialogResult.Yes)
                {
                    if (PageControls.panelFocus == "answer")
                    {
                        // null asks deleteStrokesByIndex for every live stroke, and strokeIDs
                        // receives the ids it flagged.
                        deleteStrokesByIndex(PageControls.panelFocus,null, ref strokeIDs);
                        addEventToList(ref ioInkCollectionEventListAnswer, "EVENT_CLEAR_ALL", 3, strokeIDs, ref eventPointerAnswer, ioInkCollectionAnswer);
                        pnlInkAnswer.Invalidate();
                    }
                    else if (PageControls.panelFocus == "solution")
                    {
                        deleteStrokesByIndex(PageControls.panelFocus, null, ref strokeIDs);
                        addEventToList(ref ioInkCollectionEventListSolution, "EVENT_CLEAR_ALL", 3, strokeIDs, ref eventPointerSolution, ioInkCollectionSolution);
                        pnlInkSolution.Invalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Turns the eraser off and resets the focused overlay to ink mode.
        /// </summary>
        private void btnEraser_Uncheck()
        {
            btnEraser.Checked = false;
            // The checkbox raises CheckedChanged only when its value changes, so the handler is
            // called directly to reset the editing mode even when the eraser was already off.
            btnEraser_CheckedChanged(null, null);
        }


        /// <summary>
        /// Ends the session. If some page up to the current one has no answer, OK jumps to that
        /// page instead, and Cancel saves anyway.
        /// </summary>
        private void btnFinish_Click(object sender, EventArgs e)
        {
            // unansweredPage is 1-based, so the message shows it as is, and subtracting 1 turns it
            // into an index.
            int unansweredPage = notWrittenAnswer();
            if (unansweredPage != -1)
            {
                DialogResult result = MessageBox.Show(string.Format("Question [{0}] has not completed. Press [OK] to move to the question [{1}].\u3000Press [Cancel] to save and exit.", unansweredPage, unansweredPage), "Message", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.OK)
                {
                    // Same save, clear, move and load order as btnPrev_Click.
                    syncInkOverlay2InkPage();
                    clearPanels();
                    currentPage = unansweredPage - 1;
					displayOnWebBrowser(QuestionID[currentPage]);
                    syncInkPage2InkOverlay();
                    PageControls.SetIndex(currentPage);
                    pnlInkSolution.Invalidate();
                    pnlInkAnswer.Invalidate();
                    return;
                }
            }

            btnEraser_Uncheck();
            btnEraser.Enabled = false;
            btnUndo.Enabled = false;
            btnRedo.Enabled = false;
            btnClear.Enabled = false;
            btnSelect.Enabled = false;
            btnStyle.Enabled = false;    //Feb 01, 2016: disable style control. Ths style would be redefined when one user starts new section.
            // saveData(false) writes the output file and resets all page and session state; the
            // buttons were switched off before it.
            saveData(false);
            userForm.uinfo.clear();  
            // Emptying the id fires txtID_TextChanged, which disables the page controls.
            txtID.Text = "";
            btnWrite.Enabled = false;
            PageControls.SetIndex(-1);
            picAnswerCover.Visible = true;
            picSolutionCover.Visible = true;
        }

        /// <summary>
        /// Creates the ink and ink\autosave folders when missing and returns the output path; it
        /// also sets backupFileName and shows the file name. For a new session the name is the
        /// examinee id, or, if that file exists, the id plus _f and the first free number: with
        /// u01.inkml and u01_f0.inkml present, the result is u01_f1.inkml. The backup uses the same
        /// name plus a trailing ~ in the autosave folder.
        /// </summary>
        private string getOutputFileName()
        {
            string inkFolder = ".\\ink\\";
            string autosaveFolder = ".\\ink\\autosave\\";
            string outputFileName="";
            if (!Directory.Exists(inkFolder))
            {
                Directory.CreateDirectory(inkFolder);
            }
            if (!Directory.Exists(autosaveFolder))
            {
                Directory.CreateDirectory(autosaveFolder);
            }
            if (newFile)
            {
                if (File.Exists(inkFolder + "\\" + userForm.uinfo.userID + ".inkml"))
                {
                    int id = 0;
                    while (File.Exists(inkFolder + "\\" + userForm.uinfo.userID + "_f" + id.ToString() + ".inkml"))
                    {
                        id++;
                    }
                    outputFileName = inkFolder + "\\" + userForm.uinfo.userID + "_f" + id.ToString() + ".inkml";
                    backupFileName = autosaveFolder + "\\" + userForm.uinfo.userID + "_f" + id.ToString() + ".inkml~";
                }
                else
                {
                    outputFileName = inkFolder + "\\" + userForm.uinfo.userID + ".inkml";
                    backupFileName = autosaveFolder + "\\" + userForm.uinfo.userID + ".inkml~";
                }
            }
            else
            {
                // An opened file is overwritten in place, while its backup is named after the
                // examinee id rather than the opened file.
                outputFileName = inkFileName;
                backupFileName = autosaveFolder + "\\" + userForm.uinfo.userID + ".inkml~";
            }
            // Only the part after the last backslash is shown.
            txtFilename.Text = outputFileName.Substring(outputFileName.LastIndexOf("\\") + 1);
            return outputFileName;
        }

        /// <summary>
        /// Writes the session to outputFileName. The overlays are copied into the page lists and
        /// then emptied before the document is built, so saving always ends with blank overlays.
        /// With isAutosave false, every page, question and action list is reset too, returning the
        /// form to the no-session state.
        /// </summary>
        private void saveData(bool isAutosave)
        {
            // The timer stays off after saving; a new or opened session turns it back on.
            autosaveTimer.Enabled = false;
            syncInkOverlay2InkPage();
            clearPanels();
            saveInkPages();
            inkCollect.SaveInkML(outputFileName);

            if (!isAutosave)
            {
                //Clear some variables
                inkPageSolution.Clear();
                inkPageAnswer.Clear();
                QuestionID.Clear();
                QuestionIDFromFile.Clear();
                groundTruthImg.Clear();
                PageControls.totalPage = 0;
                currentPage = -1;
                PageControls.SetIndex(currentPage);
                wbQuestion.Visible = false;
                inkPageEventListSolution = new List<List<UserAction>>();
                inkPageEventListAnswer = new List<List<UserAction>>();
                eventPointerListSolution = new List<int>();
                eventPointerListAnswer = new List<int>();
                ioInkCollectionEventListSolution = new List<UserAction>();
                ioInkCollectionEventListAnswer = new List<UserAction>();
                eventPointerSolution = -1;
                eventPointerAnswer = -1;
                txtFilename.Text = "";
                txtID.Text = "";
                MessageBox.Show("File save successfully\nThank you for your time!", "Finished", MessageBoxButtons.OK);
            }

        }

        /// <summary>
        /// A non-empty examinee id enables the page controls at the current page; an empty one
        /// disables them and shows no page.
        /// </summary>
        private void txtID_TextChanged(object sender, EventArgs e)
        {
            if (txtID.Text != "")
            {
                PageControls.enabled = true;
                PageControls.SetIndex(currentPage);
            }
            else
            {
                PageControls.enabled = false;
                PageControls.SetIndex(-1);
            }
        }

        /// <summary>
        /// topStrokeIndex receives the index of the last live stroke; it is left unchanged when none
        /// is live.
        /// </summary>
        private static void countValidStroke(Strokes strokeList, ref int numStroke, ref int topStrokeIndex)
        {
            // numStroke is increased, never reset, so callers start it at 0; every stroke must
            // carry the deleted flag.
            for (int j = 0; j < strokeList.Count; j++)
            {
                if ((bool)strokeList[j].ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data == false)
                {
                    numStroke++;
                    topStrokeIndex = j;
                }
            }
        }


        /// <summary>
        /// Returns true at the first stroke whose deleted flag is false; an empty collection gives
        /// false. Every stroke must carry the flag.
        /// </summary>
        private bool hasValidStroke(Strokes strokeList)
        {
            foreach (Stroke strk in strokeList)
            {
                if ((bool)strk.ExtendedProperties[new Guid(GuidInstance.STROKE_IS_DELETED)].Data == false)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches from the end so, with repeated ids, the latest stroke wins. Returns -1 when not
        /// found, as for strokes removed by Delete selected, and callers then skip the stroke.
        /// </summary>
        private int getStrokeIndex(Strokes strokeList, int StrokeID)
        {
            for (int i = strokeList.Count - 1; i >= 0; i--)
            {
                if (strokeList[i].Id == StrokeID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Reapplies the action at eventPointer, which the caller has already advanced. Strokes are
        /// matched to the action by id through getStrokeIndex, and ids that aren't found are
        /// skipped.
        /// </summary>
        private void redoFunc(ref InkOverlay ioInkCollection, List<UserAction> ioInkCollectionEventList, int eventPointer)
        {
            int strokeIndex;
            // Action IDs are 0 for a written stroke, 2 for an eraser sweep and 3 for Clear all;
            // any other ID does nothing.
            UserAction curActionEvent = ioInkCollectionEventList[eventPointer];
            switch (curActionEvent.actionID)
            {
                case 0: //Write a stroke
                    //find the index of the added stroke (by id)
                    strokeIndex = getStrokeIndex(ioInkCollection.Ink.Strokes, curActionEvent.strokeIDs[0]);
                    if (strokeIndex >= 0)
                    {
                        // Redoing a write shows the stroke again by setting its flag back to
                        // false; the stroke never left the Ink.
                        ioInkCollection.Ink.Strokes[strokeIndex].ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), false);
                    }
                    break;
                case 2: //Erase the strokes
                    for (int i = 0; i < curActionEvent.strokeIDs.Count; i++)
                    {
                    //find the strokes index
                        strokeIndex = getStrokeIndex(ioInkCollection.Ink.Strokes, curActionEvent.strokeIDs[i]);
                        if (strokeIndex >= 0)
                        {
                            // Redoing an erase or a clear hides the same strokes again, without
                            // stamping a new delete time.
                            ioInkCollection.Ink.Strokes[strokeIndex].ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), true);
                        }
                    } 
                    break;
                case 3: //Clear All
                    for (int i = 0; i < curActionEvent.strokeIDs.Count; i++)
                    {
                        strokeIndex = getStrokeIndex(ioInkCollection.Ink.Strokes, curActionEvent.strokeIDs[i]);
                        if (strokeIndex >= 0)
                        {
                            ioInkCollection.Ink.Strokes[strokeIndex].ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), true);
                        }
                    } 
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Redoes the focused panel's next action if there is one, then refreshes the buttons. With
        /// a log of 3 and pointer 1, the pointer moves to 2 and action 2 is reapplied; at pointer 2
        /// nothing changes.
        /// </summary>
        private void btnRedo_Click(object sender, EventArgs e)
        {
            if (PageControls.panelFocus == "solution")
            {
                if (eventPointerSolution < ioInkCollectionEventListSolution.Count-1)
                {
                    eventPointerSolution++;
                    redoFunc(ref ioInkCollectionSolution, ioInkCollectionEventListSolution, eventPointerSolution);
                    pnlInkSolution.Invalidate();
                }
                PageControls.UpdateRedoUndoClearButtons(eventPointerSolution, ioInkCollectionEventListSolution.Count, ioInkCollectionSolution);
            }
            else if (PageControls.panelFocus == "answer")
            {
                if (eventPointerAnswer < ioInkCollectionEventListAnswer.Count - 1)
                {
                    eventPointerAnswer++;
                    redoFunc(ref ioInkCollectionAnswer, ioInkCollectionEventListAnswer, eventPointerAnswer);
                    pnlInkAnswer.Invalidate();
                }
                PageControls.UpdateRedoUndoClearButtons(eventPointerAnswer, ioInkCollectionEventListAnswer.Count, ioInkCollectionAnswer);
            }
        }

        /// <summary>
        /// Reverses the action at eventPointer; the caller moves the pointer back afterwards.
        /// </summary>
        private void undoFunc(ref InkOverlay ioInkCollection, List<UserAction> ioInkCollectionEventList, int eventPointer)
        {
            int strokeIndex;

            UserAction curActionEvent = ioInkCollectionEventList[eventPointer];
            switch (curActionEvent.actionID)
            {
                case 0: //Write a stroke
                    //find the index of the added stroke (by id)
                    strokeIndex = getStrokeIndex(ioInkCollection.Ink.Strokes, curActionEvent.strokeIDs[0]);
                    if (strokeIndex >= 0)
                    {
                        // Undoing a write hides the stroke and stamps a delete time, just as an
                        // erase would.
                        ioInkCollection.Ink.Strokes[strokeIndex].ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), true);
                        ioInkCollection.Ink.Strokes[strokeIndex].ExtendedProperties.Add(new Guid(GuidInstance.STROKE_DELETE_TIME), DateTime.Now);
                    }
                    break;
                case 2: //Erase the strokes
                    for (int i = 0; i < curActionEvent.strokeIDs.Count; i++)
                    {
                        //find the strokes index
                        strokeIndex = getStrokeIndex(ioInkCollection.Ink.Strokes, curActionEvent.strokeIDs[i]);
                        if (strokeIndex >= 0)
                        {
                            // Undoing an erase or a clear shows the strokes again; their earlier
                            // delete times stay in place.
                            ioInkCollection.Ink.Strokes[strokeIndex].ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), false);
                        }
                    }
                    break;
                case 3: //Clear All
                    for (int i = 0; i < curActionEvent.strokeIDs.Count; i++)
                    {
                        strokeIndex = getStrokeIndex(ioInkCollection.Ink.Strokes, curActionEvent.strokeIDs[i]);
                        if (strokeIndex >= 0)
                        {
                            ioInkCollection.Ink.Strokes[strokeIndex].ExtendedProperties.Add(new Guid(GuidInstance.STROKE_IS_DELETED), false);
                        }
                    }
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Undoes the focused panel's current action and moves its pointer back. Example: log
        /// [write 5, write 6, erase 5] with pointer 2. The first undo shows stroke 5 and leaves
        /// pointer 1; a second undo hides stroke 6 and leaves pointer 0; a redo then shows stroke 6
        /// and leaves pointer 1.
        /// </summary>
        private void btnUndo_Click(object sender, EventArgs e)
        {
            if (PageControls.panelFocus == "solution")
            {
                // At -1 everything is already undone, so the click only refreshes the buttons.
                if (eventPointerSolution >= 0)
                {
                    undoFunc(ref ioInkCollectionSolution, ioInkCollectionEventListSolution, eventPointerSolution);
                    eventPointerSolution--;
                    pnlInkSolution.Invalidate();
                }
                PageControls.UpdateRedoUndoClearButtons(eventPointerSolution, ioInkCollectionEventListSolution.Count, ioInkCollectionSolution);
            }
            else if (PageControls.panelFocus == "answer")
            {
                if (eventPointerAnswer >= 0)
                {
                    undoFunc(ref ioInkCollectionAnswer, ioInkCollectionEventListAnswer, eventPointerAnswer);
                    eventPointerAnswer--;
                    pnlInkAnswer.Invalidate();
                }
                PageControls.UpdateRedoUndoClearButtons(eventPointerAnswer, ioInkCollectionEventListAnswer.Count, ioInkCollectionAnswer);
            }
        }
        #endregion

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("InkML Pad is designed by Velledex Laboratory, GALSAZA\nfor collecting handwriting samples in pen-based devices.\nThank you for your time!\n(C) 2014-2015 Velledex Laboratory, GALSAZA", "About InkML Mathematics Expressions", MessageBoxButtons.OK);
        }

        private void guideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("1. Click on New User button to create a new user\n2. Choose Load Text menu to open text file\n3. Write into white area below the text\n4. If there are any errors, click on Clear All button or Undo to erase\n5. Click on Previous or Next button to turn to previous or next page\n6. After written all pages, click on Finish button to save data.", "InkML Math guide", MessageBoxButtons.OK);
        }

        /// <summary>
        /// No closes without saving; Cancel keeps the form open and turns the autosave timer back on.
        /// </summary>
        private void frmInkCollector_FormClosing(object sender, FormClosingEventArgs e)
        {
            autosaveTimer.Enabled = false;
            // A visible question browser means a session is open; without one, the form closes
            // with no prompt.
            if (wbQuestion.Visible)
            {
                DialogResult result = MessageBox.Show("Do you want to save handwritten data before exiting?", "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Yes)
                {
                    // Yes saves and resets the session, and the form then closes.
                    saveData(false);
                }
                else if (result == DialogResult.No)
                {
                    return;
                }
                else if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    autosaveTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Runs every second while a session is open. The backup written here uses the document
        /// that saveInkPages has just built from this tick's pages. Any exception is swallowed so a
        /// failed save never interrupts writing.
        /// </summary>
        private void autosaveTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The live overlays are copied into the page lists at currentPage, as
                // syncInkOverlay2InkPage does for ink; the action logs are left alone.
                if ((inkPageAnswer.Count - 1 < currentPage))
                {
                    //Copy ink
                    inkPageAnswer.Add(ioInkCollectionAnswer.Ink.Clone());
                }
                else
                {
                    inkPageAnswer[currentPage] = ioInkCollectionAnswer.Ink.Clone();
                }
                if ((inkPageSolution.Count - 1 < currentPage))
                {
                    //Copy ink
                    inkPageSolution.Add(ioInkCollectionSolution.Ink.Clone());
                }
                else
                {
                    inkPageSolution[currentPage] = ioInkCollectionSolution.Ink.Clone();
                }
                // The backup name is worked out here if none has been set yet.
                if (backupFileName == "")
                {
                    getOutputFileName();
                }
                // The backup holds the stored pages plus the current page as it stands at this
                // tick.
                saveInkPages();
                inkCollect.SaveInkML(backupFileName);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Switches the focused overlay to lasso selection and enables deleting the selection.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (PageControls.panelFocus == "solution")
            {
                ioInkCollectionSolution.EditingMode = InkOverlayEditingMode.Select;
            }
            else if (PageControls.panelFocus == "answer")
            {
                ioInkCollectionAnswer.EditingMode = InkOverlayEditingMode.Select;
            }
            btnSelClear.Enabled = true;
        }

        /// <summary>
        /// Removes the selected strokes from the focused overlay's Ink outright, without setting a
        /// deleted flag or logging an action.
        /// </summary>
        private void btnSelClear_Click(object sender, EventArgs e)
        {
            if (PageControls.panelFocus == "solution")
            {
                ioInkCollectionSolution.Ink.DeleteStrokes(ioInkCollectionSolution.Selection);
                pnlInkSolution.Invalidate();
            }
            else if (PageControls.panelFocus == "answer")
            {
                ioInkCollectionAnswer.Ink.DeleteStrokes(ioInkCollectionAnswer.Selection);
                pnlInkAnswer.Invalidate();
            }
        }

        /// <summary>
        /// Focus switches only on a left click inside the other panel's bounds in form coordinates,
        /// because disabled panels pass the click to the form. The clicked panel is enabled and
        /// lightened, the other disabled and darkened, and the eraser mode and undo buttons follow
        /// the new panel.
        /// The point is the cursor's, as Mono hands a click on a disabled panel in the panel's own.
        /// </summary>
        private void frmInkCollector_MouseDown(object sender, MouseEventArgs e)
        {
            Point click = PointToClient(MousePosition);
            e = new MouseEventArgs(e.Button, e.Clicks, click.X, click.Y, e.Delta);
            //Check whether the answer part is focused or not (with mouse)
            if (e.Button == MouseButtons.Left)
            {
                // A click inside the solution panel's bounds moves focus there when no panel, or
                // the answer panel, had focus. The bounds are strict, so a click exactly on an
                // edge changes nothing.
                if ((PageControls.panelFocus == "") || (PageControls.panelFocus == "answer"))
                {
                    if (e.X > pnlInkSolution.Location.X)
                    {
                        if (e.X < pnlInkSolution.Location.X + pnlInkSolution.Size.Width)
                        {
                            if (e.Y > pnlInkSolution.Location.Y)
                            {
                                if (e.Y < pnlInkSolution.Location.Y + pnlInkSolution.Size.Height)
                                {
                                    // The clicked panel is enabled and the other disabled, so only
                                    // one overlay can take ink at a time.
                                    pnlInkAnswer.Enabled = false;
                                    pnlInkAnswer.BackColor = SystemColors.ControlDark;
                                    pnlInkSolution.Enabled = true;
                                    pnlInkSolution.BackColor = SystemColors.ControlLight;
                                    PageControls.panelFocus = "solution";
                                    // Reapplies the eraser state to the newly focused overlay; the
                                    // other overlay keeps whatever mode it had.
                                    btnEraser_CheckedChanged(sender, e);
                                    PageControls.UpdateRedoUndoClearButtons(eventPointerSolution, ioInkCollectionEventListSolution.Count, ioInkCollectionSolution);
                                    pnlInkSolution.Invalidate();
                                    // Returning keeps the answer-panel test below from running on
                                    // the same click.
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            //Check whether the solution part is focused or not (with mouse)
            if (e.Button == MouseButtons.Left)
            {
                // Same test for the answer panel, run when focus was empty or on the solution
                // panel.
                if ((PageControls.panelFocus == "") || (PageControls.panelFocus == "solution"))
                {
                    if (e.X > pnlInkAnswer.Location.X)
                    {
                        if (e.X < pnlInkAnswer.Location.X + pnlInkAnswer.Size.Width)
                        {
                            if (e.Y > pnlInkAnswer.Location.Y)
                            {
                                if (e.Y < pnlInkAnswer.Location.Y + pnlInkAnswer.Size.Height)
                                {
                                    pnlInkSolution.Enabled = false;
                                    pnlInkSolution.BackColor = SystemColors.ControlDark;
                                    pnlInkAnswer.Enabled = true;
                                    pnlInkAnswer.BackColor = SystemColors.ControlLight;
                                    PageControls.panelFocus = "answer";
                                    btnEraser_CheckedChanged(sender, e);
                                    PageControls.UpdateRedoUndoClearButtons(eventPointerAnswer, ioInkCollectionEventListAnswer.Count, ioInkCollectionAnswer);

                                    pnlInkAnswer.Invalidate();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Puts the focused overlay back into ink mode and turns off the selection buttons.
        /// </summary>
        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (PageControls.panelFocus == "solution")
            {
                ioInkCollectionSolution.EditingMode = InkOverlayEditingMode.Ink;
            }
            else if (PageControls.panelFocus == "answer")
            {
                ioInkCollectionAnswer.EditingMode = InkOverlayEditingMode.Ink;
            }
            btnSelect.Enabled = false;
            btnSelClear.Enabled = false;
        }

        /// <summary>
        /// Each hover handler creates a ToolTip and sets its button's help text on it.
        /// </summary>
        private void btnPrev_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnPrev, "Display the previous question with the writing answer");
        }

        private void btnNew_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnNew, "Create a new participant’s profile for collecting new data.");
        }

        private void btnNext_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnNext, "Display the next question with the writing anwer");
        }

        private void btnUndo_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnUndo, "Erases the last change done in the current writing windows to an older state");
        }

        private void btnRedo_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnRedo, "Reverses the undo or advances the buffer to a more current state");
        }

        private void btnWrite_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnWrite, "Change to writing mode in the current writing panel");
        }

        private void btnSelect_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnSelect, "Select one or many strokes by circling");
        }

        private void btnSelClear_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnSelClear, "Delete selected strokes");
        }

        private void btnClear_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnClear, "Erase all strokes in the current writing windows");
        }

        private void btnFinish_MouseHover(object sender, EventArgs e)
        {
            ToolTip TP = new ToolTip();
            TP.SetToolTip(btnFinish, "Finish the current collecting section");
        }

        /// <summary>
        /// Opens a saved InkML file to continue a session. It is refused while a session is open,
        /// because that session must first be saved with Finish.
        /// </summary>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            defaultSizePnlInk = pnlInkSolution.Size;
            defaultSizeWbQuestion = wbQuestion.Size;

            // The timer stays off while the dialog is open; it is turned back on by the refusal
            // branch below or by a successful loadInkFile.
            autosaveTimer.Enabled = false;
            if (wbQuestion.Visible)
            {
                MessageBox.Show("Please click Finish to save your data before create new user.", "Cannot open InkML file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                autosaveTimer.Enabled = true;
                return;
            }
            // The dialog starts in the ink folder beside the executable when that folder exists,
            // otherwise in the executable's own folder.
            string folderPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\ink";
            // If folder doesn't exist, then open it in current folder
            if (Directory.Exists(folderPath))
            {
                ofdInkOpen.InitialDirectory = folderPath;
            }
            else
            {
                ofdInkOpen.InitialDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            }

            DialogResult result = ofdInkOpen.ShowDialog();
            if (result == DialogResult.OK)
            {
                inkFileName = ofdInkOpen.FileName;
                // This is a substring test, so any file name containing ".inkml" is accepted.
                if (ofdInkOpen.FileName.Contains(".inkml"))
                {
                    // Open file as usual
                    loadInkFile(inkFileName);
                    // newFile is set after loading and before getOutputFileName, so output goes
                    // back to the opened file.
                    newFile = false;
                    outputFileName = getOutputFileName();
                    picAnswerCover.Visible = false;
                    picSolutionCover.Visible = false;
                }
                else
                {
                    MessageBox.Show("Please choose INKML file", "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Applies the eraser checkbox to the focused overlay only: checked gives stroke-erase
        /// mode, unchecked gives ink mode. With no panel focused, nothing changes.
        /// </summary>
        private void btnEraser_CheckedChanged(object sender, EventArgs e)
        {
            if (btnEraser.Checked)
            {
                if (PageControls.panelFocus == "answer")
                {
                    ioInkCollectionAnswer.EditingMode = InkOverlayEditingMode.Delete;
                    ioInkCollectionAnswer.EraserMode = InkOverlayEraserMode.StrokeErase;
                    // Width in ink-space units, the overlay's own coordinate units.
                    ioInkCollectionAnswer.EraserWidth = 300;
                }
                else if (PageControls.panelFocus == "solution")
                {
                    ioInkCollectionSolution.EditingMode = InkOverlayEditingMode.Delete;
                    ioInkCollectionSolution.EraserMode = InkOverlayEraserMode.StrokeErase;
                    ioInkCollectionSolution.EraserWidth = 300;
                }
            }
            else
            {
                if (PageControls.panelFocus == "answer")
                {
                    ioInkCollectionAnswer.EditingMode = InkOverlayEditingMode.Ink;
                }
                else if (PageControls.panelFocus == "solution")
                {
                    ioInkCollectionSolution.EditingMode = InkOverlayEditingMode.Ink;
                }
            }
        }

        /// <summary>
        /// Fits the question browser to the loaded page's height. The browser grows down into the
        /// solution panel's space, and the panel shrinks by the same amount, with growth capped at
        /// twice the default browser height.
        /// </summary>
        private void wbQuestion_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Full height of the loaded body, including any part below the browser's visible area.
            int realSize = wbQuestion.Document.Body.ScrollRectangle.Height; //number of vertical pixels
            int diff;
            Point currentPoint;
            if (realSize > defaultSizeWbQuestion.Height)
            {
                // Example with a default browser height of 300: a page 450 pixels tall gives diff
                // 150, so the solution panel moves down 150, loses 150 of height, and the browser
                // becomes 450 tall.
                if ((realSize - defaultSizeWbQuestion.Height) <= 2 * defaultSizeWbQuestion.Height)
                {
                    diff = realSize - defaultSizeWbQuestion.Height;
                    currentPoint = defaultPointPnlInk;
                    currentPoint.Y += diff;
                    pnlInkSolution.Location = currentPoint;
                    pnlInkSolution.Height = defaultSizePnlInk.Height - diff;
                    wbQuestion.Height = realSize;
                    Console.WriteLine("1");
                }
                else
                {
                    // A page taller than three times the default is capped: with a default of 300
                    // and a page of 1000, diff is 600 and the browser is 900 tall.
                    diff = 2 * defaultSizeWbQuestion.Height;
                    currentPoint = defaultPointPnlInk;
                    currentPoint.Y += diff;
                    pnlInkSolution.Location = currentPoint;
                    pnlInkSolution.Height = defaultSizePnlInk.Height - diff;
                    wbQuestion.Height = 3 * defaultSizeWbQuestion.Height;
                    Console.WriteLine("2");
                }
            }
            else
            {
                // A page that fits restores the browser and the solution panel to their default
                // place and size.
                wbQuestion.Location = defaultPointWbQuestion;
                wbQuestion.Size = defaultSizeWbQuestion;
                pnlInkSolution.Location = defaultPointPnlInk;
                pnlInkSolution.Size = defaultSizePnlInk;
                Console.WriteLine("3");
            }



        }

        /// <summary>
        /// Prints the number of live solution strokes, the total stroke count, and every stroke id
        /// to the console.
        /// </summary>
        private void btnPrintStrokeInfo_Click(object sender, EventArgs e)
        {
            int strokeNo = 0;
            int topStrokeIndex = 0;
            countValidStroke(ioInkCollectionSolution.Ink.Strokes, ref strokeNo, ref topStrokeIndex);
            Console.WriteLine("ioInkCollection {0} {1}",strokeNo, ioInkCollectionSolution.Ink.Strokes.Count);
            for (int i = 0; i < ioInkCollectionSolution.Ink.Strokes.Count; i++)
            {
                Console.WriteLine(ioInkCollectionSolution.Ink.Strokes[i].Id);
            }
        }

        private void pnlInkSolution_MouseEnter(object sender, EventArgs e)
        {
            pnlInkSolutionFocus = true;
        }

        private void pnlInkSolution_MouseLeave(object sender, EventArgs e)
        {
            pnlInkSolutionFocus = false;
        }

        /// <summary>
        /// Cycles the solution panel's background through "Line", "Dot" and "Blank" and shows the
        /// matching icon; any other value goes back to "Line".
        /// </summary>
        private void btnStyle_Click(object sender, EventArgs e)
        {
            // The old image is detached and disposed before the new one is loaded from the icon
            // folder under the working directory.
            Image previousImage = btnStyle.Image;
            btnStyle.Image = null;
            if (previousImage != null)
            {
                previousImage.Dispose();
            }
            Console.WriteLine(btnStyleText);
            if (btnStyleText == "Line")
            {
                btnStyleText = "Dot";
                btnStyle.Image = Image.FromFile(Path.Combine("icon", "DotDoc32.png"));
            }
            else if (btnStyleText == "Dot")
            {
                btnStyleText = "Blank";
                btnStyle.Image = Image.FromFile(Path.Combine("icon", "BlankDoc32.png"));
            }
            else
            {
                btnStyleText = "Line";
                btnStyle.Image = Image.FromFile(Path.Combine("icon", "LineDoc32.png"));
            }
            btnStyle.ImageAlign = ContentAlignment.MiddleCenter;
            btnStyle.FlatStyle = FlatStyle.Flat;
            // Repainting applies the new background at once.
            pnlInkSolution.Invalidate();
        }

        private void pnlInkAnswer_MouseEnter(object sender, EventArgs e)
        {
            pnlInkAnswerFocus = true;
        }

        private void pnlInkAnswer_MouseLeave(object sender, EventArgs e)
        {
            pnlInkAnswerFocus = false;
        }

        private void frmInkCollector_Load(object sender, EventArgs e)
        {
        }

    }
}
