using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace InkCollection
{
    /*
     * This class is for saving and loading the global variables for the controls such as buttons and panels.
     */
    public static class PageControls
    {
        /*
         * The variables below are global instances for some of the controls we need to access and set their
         * properties dynamically.
         */
        public static TextBox txtPageID;
        /// <summary>
        /// The Solution and Answer panels are both disabled and grayed by SetIndex on every page
        /// change.
        /// </summary>
        public static Panel pnlInkSolution;        // Panel for the left-side of the main window, Solution Panel
        public static Panel pnlInkAnswer;          // Panel for the right-side of the main window, Answer Panel
        /// <summary>
        /// Each inner list holds the user actions of one page, indexed by page number.
        /// </summary>
        public static List<List<UserAction>> inkPageEventListSolution;
        public static List<List<UserAction>> inkPageEventListAnswer;
        /// <summary>
        /// Each entry is the position in that page's action list; -1 means there is no action to
        /// undo.
        /// </summary>
        public static List<int> eventPointerListSolution;
        public static List<int> eventPointerListAnswer;
        public static Button btnNew;
        public static Button btnOpen;
        public static Button btnPrev;
        public static Button btnNext;
        public static Button btnUndo;
        public static Button btnRedo;
        public static CheckBox btnEraser;
        public static Button btnWrite;
        public static Button btnSelect;
        public static Button btnSelClear;
        public static Button btnClear;
        public static Button btnFinish;
        public static int pageID;                     // For the index of the current question
        public static bool enabled = false;           // "enabled" is for indicating that each of the pages has page data on it 
        public static int totalPage = 0;              // For indicating the total number of questions we have in the app.
        /// <summary>
        /// An empty string means no panel has focus, which makes UpdateRedoUndoClearButtons do
        /// nothing.
        /// </summary>
        public static string panelFocus;              // panel focus is for distinguishing which panel has the focus

        // Called to switch the buttons on and off
        public static void UpdateRedoUndoClearButtons(int eventPointer, int numberEvents, Microsoft.Ink.InkOverlay ioInkCollection)
        {
            // The pointer indexes the last applied action, so Redo is possible only while actions
            // lie after it and Undo only while it is at 0 or above.
            int strokesRemaining = 0;

            // SetIndex resets this to "", so buttons stay as SetIndex left them until a panel
            // takes focus again.
            if (panelFocus == "")
                return;

            if (numberEvents > 0)
            {
                btnRedo.Enabled = true;
                btnUndo.Enabled = true;
            }
            if (eventPointer >= numberEvents - 1)
                btnRedo.Enabled = false;
            else if (eventPointer < 0)
                btnUndo.Enabled = false;

            // Eraser and Clear follow the live stroke count, not the action history.
            strokesRemaining = frmInkCollector.getStrokeCount(ioInkCollection);
            if (strokesRemaining > 0)
            {
                btnEraser.Enabled = true;
                btnClear.Enabled = true;
            }
            else
            {
                btnEraser.Enabled = false;
                btnClear.Enabled = false;
            }
        }

        /// <summary>
        /// A negative index means no question is shown and puts the controls in their start-up
        /// state.
        /// </summary>
        public static void SetIndex(int index)
        {
            bool isInRange = index >= 0;

            // If the index is 0 or greater, set the textbox and the controls' properties to enable or disable them.
            if (isInRange)
            {
                pageID = index;
                // The label is one-based; for example, index 2 with totalPage 5 shows "Question:
                // 3/5".
                txtPageID.Text = "Question:  " + (index + 1).ToString() + "/" + totalPage.ToString();               
            }
            else
            {
                txtPageID.Text = "";
            }

            // New and Open stay available only while no page data is loaded or no question is
            // selected.
            btnNew.Enabled = !isInRange || !enabled;     // button New is disabled also when enabled is false.
            btnOpen.Enabled = !isInRange || !enabled;    // button Open is disabled also when enabled is false.
            btnPrev.Enabled = index > 0 && enabled && isInRange;
            btnNext.Enabled = index < (totalPage - 1) && enabled && isInRange;
            
            btnFinish.Enabled = isInRange && enabled;
            btnWrite.Enabled = isInRange && enabled;

            // the following controls are disabled at the beginning, when no event has happened on ink page (index < 0)
            btnUndo.Enabled = false;       // disabled because ioInk does not contain strokes
            btnRedo.Enabled = false;       // disabled because ioInk does not contain strokes
            btnClear.Enabled = false;      // disabled because ioInk does not contain strokes
            btnEraser.Enabled = false;

            pnlInkSolution.Enabled = false;    // disable panel
            pnlInkSolution.BackColor = SystemColors.ControlDark;    // set to gray by default
            pnlInkAnswer.Enabled = false;    // disable panel
            pnlInkAnswer.BackColor = SystemColors.ControlDark;    // set to gray by default

            panelFocus = "";
        }

    }    // end of class
}
