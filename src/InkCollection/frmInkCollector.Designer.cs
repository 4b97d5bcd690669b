using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Resources;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;
namespace InkCollection
{
    public partial class frmInkCollector
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInkCollector));
            this.pnlInkSolution = new System.Windows.Forms.Panel();
            this.picSolutionCover = new System.Windows.Forms.PictureBox();
            this.vsbSolution = new System.Windows.Forms.VScrollBar();
            this.ofdInkOpen = new System.Windows.Forms.OpenFileDialog();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.ofdGroundtruth = new System.Windows.Forms.OpenFileDialog();
            this.btnUndo = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnFinish = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.txtPage = new System.Windows.Forms.TextBox();
            this.autosaveTimer = new System.Windows.Forms.Timer(this.components);
            this.txtFilename = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlInkAnswer = new System.Windows.Forms.Panel();
            this.picAnswerCover = new System.Windows.Forms.PictureBox();
            this.vsbAnswer = new System.Windows.Forms.VScrollBar();
            this.btnRedo = new System.Windows.Forms.Button();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnSelClear = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnEraser = new System.Windows.Forms.CheckBox();
            this.btnPrintStrokeInfo = new System.Windows.Forms.Button();
            this.fbdQuestions = new System.Windows.Forms.FolderBrowserDialog();
            this.bindingSourceFrmInkML = new System.Windows.Forms.BindingSource(this.components);
            this.wbQuestion = new System.Windows.Forms.WebBrowser();
            this.btnStyle = new System.Windows.Forms.Button();
            this.cmsHelp = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.guideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlInkSolution.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSolutionCover)).BeginInit();
            this.pnlInkAnswer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAnswerCover)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceFrmInkML)).BeginInit();
            this.cmsHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlInkSolution
            // 
            this.pnlInkSolution.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlInkSolution.AutoScroll = true;
            this.pnlInkSolution.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlInkSolution.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlInkSolution.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInkSolution.Controls.Add(this.picSolutionCover);
            this.pnlInkSolution.Controls.Add(this.vsbSolution);
            this.pnlInkSolution.Location = new System.Drawing.Point(15, 427);
            this.pnlInkSolution.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.pnlInkSolution.Name = "pnlInkSolution";
            this.pnlInkSolution.Size = new System.Drawing.Size(2088, 383);
            this.pnlInkSolution.TabIndex = 1;
            this.pnlInkSolution.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlInkSolution_Paint);
            this.pnlInkSolution.MouseEnter += new System.EventHandler(this.pnlInkSolution_MouseEnter);
            this.pnlInkSolution.MouseLeave += new System.EventHandler(this.pnlInkSolution_MouseLeave);
            // 
            // picSolutionCover
            // 
            this.picSolutionCover.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picSolutionCover.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.picSolutionCover.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picSolutionCover.BackgroundImage")));
            this.picSolutionCover.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picSolutionCover.Location = new System.Drawing.Point(-1, -1);
            this.picSolutionCover.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.picSolutionCover.Name = "picSolutionCover";
            this.picSolutionCover.Size = new System.Drawing.Size(2087, 383);
            this.picSolutionCover.TabIndex = 1;
            this.picSolutionCover.TabStop = false;
            // 
            // vsbSolution
            // 
            this.vsbSolution.Dock = System.Windows.Forms.DockStyle.Right;
            this.vsbSolution.Location = new System.Drawing.Point(2069, 0);
            this.vsbSolution.Maximum = 3000;
            this.vsbSolution.Name = "vsbSolution";
            this.vsbSolution.Size = new System.Drawing.Size(17, 381);
            this.vsbSolution.TabIndex = 11;
            this.vsbSolution.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vsbSolution_OnScroll);
            // 
            // ofdInkOpen
            // 
            this.ofdInkOpen.Filter = "InkML|*.inkml|All Files|*.*";
            this.ofdInkOpen.Title = "Load InkML File";
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Enabled = false;
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClear.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClear.Image = ((System.Drawing.Image)(resources.GetObject("btnClear.Image")));
            this.btnClear.Location = new System.Drawing.Point(1589, 7);
            this.btnClear.Margin = new System.Windows.Forms.Padding(4);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(62, 71);
            this.btnClear.TabIndex = 7;
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            this.btnClear.MouseHover += new System.EventHandler(this.btnClear_MouseHover);
            // 
            // btnPrev
            // 
            this.btnPrev.Enabled = false;
            this.btnPrev.FlatAppearance.BorderSize = 0;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPrev.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
            this.btnPrev.Location = new System.Drawing.Point(13, 76);
            this.btnPrev.Margin = new System.Windows.Forms.Padding(6);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(70, 339);
            this.btnPrev.TabIndex = 9;
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            this.btnPrev.MouseHover += new System.EventHandler(this.btnPrev_MouseHover);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Enabled = false;
            this.btnNext.FlatAppearance.BorderSize = 0;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNext.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.Location = new System.Drawing.Point(2035, 83);
            this.btnNext.Margin = new System.Windows.Forms.Padding(6);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(68, 332);
            this.btnNext.TabIndex = 10;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            this.btnNext.MouseHover += new System.EventHandler(this.btnNext_MouseHover);
            // 
            // ofdGroundtruth
            // 
            this.ofdGroundtruth.FileName = "openFileDialog1";
            this.ofdGroundtruth.Filter = "Ground Truth|*.txt|All Files|*.*";
            this.ofdGroundtruth.Title = "Load questions";
            // 
            // btnUndo
            // 
            this.btnUndo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUndo.BackColor = System.Drawing.SystemColors.Control;
            this.btnUndo.Enabled = false;
            this.btnUndo.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.btnUndo.FlatAppearance.BorderSize = 0;
            this.btnUndo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnUndo.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUndo.Image = ((System.Drawing.Image)(resources.GetObject("btnUndo.Image")));
            this.btnUndo.Location = new System.Drawing.Point(1285, 9);
            this.btnUndo.Margin = new System.Windows.Forms.Padding(4);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(70, 75);
            this.btnUndo.TabIndex = 4;
            this.btnUndo.UseVisualStyleBackColor = false;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            this.btnUndo.MouseHover += new System.EventHandler(this.btnUndo_MouseHover);
            // 
            // btnNew
            // 
            this.btnNew.FlatAppearance.BorderSize = 0;
            this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNew.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
            this.btnNew.Location = new System.Drawing.Point(13, 2);
            this.btnNew.Margin = new System.Windows.Forms.Padding(4);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(78, 75);
            this.btnNew.TabIndex = 2;
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            this.btnNew.MouseHover += new System.EventHandler(this.btnNew_MouseHover);
            // 
            // btnFinish
            // 
            this.btnFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFinish.Enabled = false;
            this.btnFinish.FlatAppearance.BorderSize = 0;
            this.btnFinish.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnFinish.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFinish.Location = new System.Drawing.Point(1968, 11);
            this.btnFinish.Margin = new System.Windows.Forms.Padding(6);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(135, 60);
            this.btnFinish.TabIndex = 8;
            this.btnFinish.Text = "Finish";
            this.btnFinish.UseVisualStyleBackColor = true;
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            this.btnFinish.MouseHover += new System.EventHandler(this.btnFinish_MouseHover);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(199, 26);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(187, 37);
            this.label1.TabIndex = 8;
            this.label1.Text = "Examinee\'s ID";
            // 
            // txtID
            // 
            this.txtID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtID.Enabled = false;
            this.txtID.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtID.Location = new System.Drawing.Point(396, 21);
            this.txtID.Margin = new System.Windows.Forms.Padding(6);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(343, 44);
            this.txtID.TabIndex = 9;
            this.txtID.TextChanged += new System.EventHandler(this.txtID_TextChanged);
            // 
            // txtPage
            // 
            this.txtPage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPage.Enabled = false;
            this.txtPage.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtPage.Location = new System.Drawing.Point(921, 19);
            this.txtPage.Margin = new System.Windows.Forms.Padding(6);
            this.txtPage.Name = "txtPage";
            this.txtPage.Size = new System.Drawing.Size(292, 37);
            this.txtPage.TabIndex = 9;
            this.txtPage.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // autosaveTimer
            // 
            this.autosaveTimer.Interval = 1000;
            this.autosaveTimer.Tick += new System.EventHandler(this.autosaveTimer_Tick);
            // 
            // txtFilename
            // 
            this.txtFilename.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFilename.Enabled = false;
            this.txtFilename.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFilename.Location = new System.Drawing.Point(685, 1016);
            this.txtFilename.Margin = new System.Windows.Forms.Padding(6);
            this.txtFilename.Name = "txtFilename";
            this.txtFilename.Size = new System.Drawing.Size(594, 44);
            this.txtFilename.TabIndex = 9;
            this.txtFilename.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(626, 1024);
            this.label3.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 29);
            this.label3.TabIndex = 8;
            this.label3.Text = "File";
            this.label3.Visible = false;
            // 
            // pnlInkAnswer
            // 
            this.pnlInkAnswer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlInkAnswer.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pnlInkAnswer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlInkAnswer.Controls.Add(this.picAnswerCover);
            this.pnlInkAnswer.Controls.Add(this.vsbAnswer);
            this.pnlInkAnswer.Enabled = false;
            this.pnlInkAnswer.Location = new System.Drawing.Point(15, 820);
            this.pnlInkAnswer.Margin = new System.Windows.Forms.Padding(6);
            this.pnlInkAnswer.Name = "pnlInkAnswer";
            this.pnlInkAnswer.Size = new System.Drawing.Size(2088, 224);
            this.pnlInkAnswer.TabIndex = 13;
            this.pnlInkAnswer.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlInkAnswer_Paint);
            this.pnlInkAnswer.MouseEnter += new System.EventHandler(this.pnlInkAnswer_MouseEnter);
            this.pnlInkAnswer.MouseLeave += new System.EventHandler(this.pnlInkAnswer_MouseLeave);
            // 
            // picAnswerCover
            // 
            this.picAnswerCover.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picAnswerCover.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.picAnswerCover.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picAnswerCover.BackgroundImage")));
            this.picAnswerCover.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picAnswerCover.Location = new System.Drawing.Point(-1, -1);
            this.picAnswerCover.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.picAnswerCover.Name = "picAnswerCover";
            this.picAnswerCover.Size = new System.Drawing.Size(2088, 224);
            this.picAnswerCover.TabIndex = 0;
            this.picAnswerCover.TabStop = false;
            // 
            // vsbAnswer
            // 
            this.vsbAnswer.Dock = System.Windows.Forms.DockStyle.Right;
            this.vsbAnswer.Location = new System.Drawing.Point(2069, 0);
            this.vsbAnswer.Name = "vsbAnswer";
            this.vsbAnswer.Size = new System.Drawing.Size(17, 222);
            this.vsbAnswer.TabIndex = 12;
            // 
            // btnRedo
            // 
            this.btnRedo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRedo.Enabled = false;
            this.btnRedo.FlatAppearance.BorderSize = 0;
            this.btnRedo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRedo.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRedo.Image = ((System.Drawing.Image)(resources.GetObject("btnRedo.Image")));
            this.btnRedo.Location = new System.Drawing.Point(1375, 9);
            this.btnRedo.Margin = new System.Windows.Forms.Padding(4);
            this.btnRedo.Name = "btnRedo";
            this.btnRedo.Size = new System.Drawing.Size(62, 75);
            this.btnRedo.TabIndex = 5;
            this.btnRedo.UseVisualStyleBackColor = true;
            this.btnRedo.Click += new System.EventHandler(this.btnRedo_Click);
            this.btnRedo.MouseHover += new System.EventHandler(this.btnRedo_MouseHover);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnSelect.Enabled = false;
            this.btnSelect.FlatAppearance.BorderSize = 0;
            this.btnSelect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelect.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelect.Image = ((System.Drawing.Image)(resources.GetObject("btnSelect.Image")));
            this.btnSelect.Location = new System.Drawing.Point(1680, -8);
            this.btnSelect.Margin = new System.Windows.Forms.Padding(6);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(84, 88);
            this.btnSelect.TabIndex = 18;
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Visible = false;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            this.btnSelect.MouseHover += new System.EventHandler(this.btnSelect_MouseHover);
            // 
            // btnSelClear
            // 
            this.btnSelClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelClear.Enabled = false;
            this.btnSelClear.FlatAppearance.BorderSize = 0;
            this.btnSelClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSelClear.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSelClear.Image = ((System.Drawing.Image)(resources.GetObject("btnSelClear.Image")));
            this.btnSelClear.Location = new System.Drawing.Point(1745, -8);
            this.btnSelClear.Margin = new System.Windows.Forms.Padding(6);
            this.btnSelClear.Name = "btnSelClear";
            this.btnSelClear.Size = new System.Drawing.Size(84, 88);
            this.btnSelClear.TabIndex = 19;
            this.btnSelClear.UseVisualStyleBackColor = true;
            this.btnSelClear.Visible = false;
            this.btnSelClear.Click += new System.EventHandler(this.btnSelClear_Click);
            this.btnSelClear.MouseHover += new System.EventHandler(this.btnSelClear_MouseHover);
            // 
            // btnWrite
            // 
            this.btnWrite.Enabled = false;
            this.btnWrite.FlatAppearance.BorderSize = 0;
            this.btnWrite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWrite.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnWrite.Image = ((System.Drawing.Image)(resources.GetObject("btnWrite.Image")));
            this.btnWrite.Location = new System.Drawing.Point(1405, 992);
            this.btnWrite.Margin = new System.Windows.Forms.Padding(6);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(84, 88);
            this.btnWrite.TabIndex = 20;
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Visible = false;
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            this.btnWrite.MouseHover += new System.EventHandler(this.btnWrite_MouseHover);
            // 
            // btnOpen
            // 
            this.btnOpen.FlatAppearance.BorderSize = 0;
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpen.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.Image = ((System.Drawing.Image)(resources.GetObject("btnOpen.Image")));
            this.btnOpen.Location = new System.Drawing.Point(91, 0);
            this.btnOpen.Margin = new System.Windows.Forms.Padding(6);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(89, 76);
            this.btnOpen.TabIndex = 3;
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnEraser
            // 
            this.btnEraser.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEraser.Appearance = System.Windows.Forms.Appearance.Button;
            this.btnEraser.AutoSize = true;
            this.btnEraser.Enabled = false;
            this.btnEraser.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEraser.ForeColor = System.Drawing.SystemColors.Control;
            this.btnEraser.Image = ((System.Drawing.Image)(resources.GetObject("btnEraser.Image")));
            this.btnEraser.Location = new System.Drawing.Point(1503, 8);
            this.btnEraser.Margin = new System.Windows.Forms.Padding(6);
            this.btnEraser.Name = "btnEraser";
            this.btnEraser.Size = new System.Drawing.Size(38, 38);
            this.btnEraser.TabIndex = 6;
            this.btnEraser.UseVisualStyleBackColor = true;
            this.btnEraser.CheckedChanged += new System.EventHandler(this.btnEraser_CheckedChanged);
            // 
            // btnPrintStrokeInfo
            // 
            this.btnPrintStrokeInfo.Location = new System.Drawing.Point(1291, 1016);
            this.btnPrintStrokeInfo.Margin = new System.Windows.Forms.Padding(6);
            this.btnPrintStrokeInfo.Name = "btnPrintStrokeInfo";
            this.btnPrintStrokeInfo.Size = new System.Drawing.Size(102, 44);
            this.btnPrintStrokeInfo.TabIndex = 27;
            this.btnPrintStrokeInfo.TabStop = false;
            this.btnPrintStrokeInfo.Text = "Print";
            this.btnPrintStrokeInfo.UseVisualStyleBackColor = true;
            this.btnPrintStrokeInfo.Visible = false;
            this.btnPrintStrokeInfo.Click += new System.EventHandler(this.btnPrintStrokeInfo_Click);
            // 
            // wbQuestion
            // 
            this.wbQuestion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wbQuestion.Location = new System.Drawing.Point(91, 76);
            this.wbQuestion.Margin = new System.Windows.Forms.Padding(6);
            this.wbQuestion.MinimumSize = new System.Drawing.Size(50, 50);
            this.wbQuestion.Name = "wbQuestion";
            this.wbQuestion.Size = new System.Drawing.Size(1932, 341);
            this.wbQuestion.TabIndex = 23;
            this.wbQuestion.Visible = false;
            this.wbQuestion.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.wbQuestion_DocumentCompleted);
            // 
            // btnStyle
            // 
            this.btnStyle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStyle.Enabled = false;
            this.btnStyle.FlatAppearance.BorderSize = 0;
            this.btnStyle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStyle.ForeColor = System.Drawing.SystemColors.Control;
            this.btnStyle.Image = ((System.Drawing.Image)(resources.GetObject("btnStyle.Image")));
            this.btnStyle.Location = new System.Drawing.Point(1896, 8);
            this.btnStyle.Name = "btnStyle";
            this.btnStyle.Size = new System.Drawing.Size(63, 67);
            this.btnStyle.TabIndex = 28;
            this.btnStyle.UseVisualStyleBackColor = true;
            this.btnStyle.Click += new System.EventHandler(this.btnStyle_Click);
            // 
            // cmsHelp
            // 
            this.cmsHelp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.guideToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.cmsHelp.Name = "cmsHelp";
            this.cmsHelp.Size = new System.Drawing.Size(120, 48);
            // 
            // guideToolStripMenuItem
            // 
            this.guideToolStripMenuItem.Name = "guideToolStripMenuItem";
            this.guideToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.guideToolStripMenuItem.Text = "Guide";
            this.guideToolStripMenuItem.Click += new System.EventHandler(this.guideToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // frmInkCollector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(2118, 1062);
            this.ContextMenuStrip = this.cmsHelp;
            this.Controls.Add(this.btnStyle);
            this.Controls.Add(this.wbQuestion);
            this.Controls.Add(this.btnPrev);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.pnlInkSolution);
            this.Controls.Add(this.btnPrintStrokeInfo);
            this.Controls.Add(this.btnEraser);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.btnSelClear);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.btnFinish);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.btnRedo);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnUndo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtFilename);
            this.Controls.Add(this.txtPage);
            this.Controls.Add(this.pnlInkAnswer);
            this.Margin = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this.MinimumSize = new System.Drawing.Size(1646, 71);
            this.Name = "frmInkCollector";
            this.Text = "E-testing tool";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmInkCollector_FormClosing);
            this.Load += new System.EventHandler(this.frmInkCollector_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmInkCollector_MouseDown);
            this.pnlInkSolution.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picSolutionCover)).EndInit();
            this.pnlInkAnswer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picAnswerCover)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceFrmInkML)).EndInit();
            this.cmsHelp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlInkSolution;
        private System.Windows.Forms.OpenFileDialog ofdInkOpen;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.OpenFileDialog ofdGroundtruth;
        private System.Windows.Forms.Button btnUndo;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Button btnFinish;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.TextBox txtPage;
        private System.Windows.Forms.Timer autosaveTimer;
        private System.Windows.Forms.TextBox txtFilename;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel pnlInkAnswer;
        private System.Windows.Forms.BindingSource bindingSourceFrmInkML;
        private System.Windows.Forms.VScrollBar vsbSolution;
        private System.Windows.Forms.Button btnRedo;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnSelClear;
        private System.Windows.Forms.PictureBox picAnswerCover;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.PictureBox picSolutionCover;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.CheckBox btnEraser;
        private System.Windows.Forms.Button btnPrintStrokeInfo;
        private System.Windows.Forms.FolderBrowserDialog fbdQuestions;
        private System.Windows.Forms.WebBrowser wbQuestion;
        private System.Windows.Forms.VScrollBar vsbAnswer;
        private System.Windows.Forms.Button btnStyle;
        private System.Windows.Forms.ContextMenuStrip cmsHelp;
        private System.Windows.Forms.ToolStripMenuItem guideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
    }
}
