namespace QSOMemoryBook;

partial class frmBrowse
{
    /// <summary>
    ///  Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    ///  Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        pnlBrowsePage = new Panel();
        statusStrip1 = new StatusStrip();
        lblBrowseCount = new ToolStripStatusLabel();
        lblQslPhoto = new Label();
        picQslPhoto = new PictureBox();
        lblAntenna = new Label();
        lblPower = new Label();
        lblRadio = new Label();
        lblSignalReports = new Label();
        lblFrequency = new Label();
        lblOnTheAir = new Label();
        lblQsoSummary = new Label();
        lblOperator = new Label();
        lblCallsign = new Label();
        lblContactHeader = new Label();
        picBookCover = new PictureBox();
        btnOpen = new Button();
        btnPrevious = new Button();
        btnNext = new Button();
        btnNewMemory = new Button();
        pnlBrowseMemory = new Panel();
        txtOperatorNotes = new TextBox();
        lblOperatorNotes = new Label();
        txtWhyRemember = new TextBox();
        lblWhyRemember = new Label();
        lblMemoryHeading = new Label();
        btnMenu = new Button();
        ctxBookMenu = new ContextMenuStrip(components);
        mnuAbout = new ToolStripMenuItem();
        mnuExit = new ToolStripMenuItem();
        toolTipBrowse = new ToolTip(components);
        btnSearch = new Button();
        btnHelp = new Button();
        txtSearch = new TextBox();
        lblSearchFor = new Label();
        btnSave = new Button();
        ((System.ComponentModel.ISupportInitialize)picQslPhoto).BeginInit();
        ((System.ComponentModel.ISupportInitialize)picBookCover).BeginInit();
        pnlBrowsePage.SuspendLayout();
        statusStrip1.SuspendLayout();
        pnlBrowseMemory.SuspendLayout();
        ctxBookMenu.SuspendLayout();
        SuspendLayout();
        // 
        // pnlBrowsePage
        // 
        pnlBrowsePage.BackColor = Color.OldLace;
        pnlBrowsePage.Controls.Add(statusStrip1);
        pnlBrowsePage.Controls.Add(lblQslPhoto);
        pnlBrowsePage.Controls.Add(picQslPhoto);
        pnlBrowsePage.Controls.Add(lblAntenna);
        pnlBrowsePage.Controls.Add(lblPower);
        pnlBrowsePage.Controls.Add(lblRadio);
        pnlBrowsePage.Controls.Add(lblSignalReports);
        pnlBrowsePage.Controls.Add(lblFrequency);
        pnlBrowsePage.Controls.Add(lblOnTheAir);
        pnlBrowsePage.Controls.Add(lblQsoSummary);
        pnlBrowsePage.Controls.Add(lblOperator);
        pnlBrowsePage.Controls.Add(lblCallsign);
        pnlBrowsePage.Controls.Add(lblContactHeader);
        pnlBrowsePage.Location = new Point(25, 38);
        pnlBrowsePage.Name = "pnlBrowsePage";
        pnlBrowsePage.Size = new Size(487, 549);
        pnlBrowsePage.TabIndex = 0;
        pnlBrowsePage.Visible = false;
        // 
        // statusStrip1
        // 
        statusStrip1.Items.AddRange(new ToolStripItem[] { lblBrowseCount });
        statusStrip1.Location = new Point(0, 527);
        statusStrip1.Name = "statusStrip1";
        statusStrip1.Size = new Size(487, 22);
        statusStrip1.TabIndex = 24;
        statusStrip1.Text = "statusStrip1";
        // 
        // lblBrowseCount
        // 
        lblBrowseCount.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblBrowseCount.Name = "lblBrowseCount";
        lblBrowseCount.Size = new Size(89, 17);
        lblBrowseCount.Text = "Memory 0 of 0";
        // 
        // lblQslPhoto
        // 
        lblQslPhoto.AutoSize = true;
        lblQslPhoto.Location = new Point(175, 363);
        lblQslPhoto.Name = "lblQslPhoto";
        lblQslPhoto.Size = new Size(112, 15);
        lblQslPhoto.TabIndex = 23;
        lblQslPhoto.Text = "QSL CARD / PHOTO";
        // 
        // picQslPhoto
        // 
        picQslPhoto.BackColor = Color.White;
        picQslPhoto.BorderStyle = BorderStyle.FixedSingle;
        picQslPhoto.Location = new Point(130, 381);
        picQslPhoto.Name = "picQslPhoto";
        picQslPhoto.Size = new Size(216, 144);
        picQslPhoto.SizeMode = PictureBoxSizeMode.Zoom;
        picQslPhoto.TabIndex = 22;
        picQslPhoto.TabStop = false;
        // Loads each photo at once: Mono loads ImageLocation in the background and throws when
        // paging sets the next photo before that load ends.
        picQslPhoto.WaitOnLoad = true;
        picQslPhoto.DoubleClick += picQslPhoto_DoubleClick;
        // 
        // lblAntenna
        // 
        lblAntenna.AutoSize = true;
        lblAntenna.Location = new Point(189, 316);
        lblAntenna.Name = "lblAntenna";
        lblAntenna.Size = new Size(55, 15);
        lblAntenna.TabIndex = 21;
        lblAntenna.Text = "Antenna:";
        // 
        // lblPower
        // 
        lblPower.AutoSize = true;
        lblPower.Location = new Point(195, 334);
        lblPower.Name = "lblPower";
        lblPower.Size = new Size(43, 15);
        lblPower.TabIndex = 20;
        lblPower.Text = "Power:";
        // 
        // lblRadio
        // 
        lblRadio.AutoSize = true;
        lblRadio.Location = new Point(198, 298);
        lblRadio.Name = "lblRadio";
        lblRadio.Size = new Size(40, 15);
        lblRadio.TabIndex = 19;
        lblRadio.Text = "Radio:";
        // 
        // lblSignalReports
        // 
        lblSignalReports.Dock = DockStyle.Top;
        lblSignalReports.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblSignalReports.Location = new Point(0, 240);
        lblSignalReports.Name = "lblSignalReports";
        lblSignalReports.Size = new Size(487, 38);
        lblSignalReports.TabIndex = 18;
        lblSignalReports.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // lblFrequency
        // 
        lblFrequency.Dock = DockStyle.Top;
        lblFrequency.Font = new Font("Segoe UI", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblFrequency.Location = new Point(0, 190);
        lblFrequency.Name = "lblFrequency";
        lblFrequency.Size = new Size(487, 50);
        lblFrequency.TabIndex = 17;
        lblFrequency.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // lblOnTheAir
        // 
        lblOnTheAir.Dock = DockStyle.Top;
        lblOnTheAir.Font = new Font("Segoe UI", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblOnTheAir.Location = new Point(0, 145);
        lblOnTheAir.Name = "lblOnTheAir";
        lblOnTheAir.Size = new Size(487, 45);
        lblOnTheAir.TabIndex = 16;
        lblOnTheAir.TextAlign = ContentAlignment.BottomCenter;
        // 
        // lblQsoSummary
        // 
        lblQsoSummary.Dock = DockStyle.Top;
        lblQsoSummary.Font = new Font("Segoe UI", 11.25F, FontStyle.Italic, GraphicsUnit.Point, 0);
        lblQsoSummary.Location = new Point(0, 122);
        lblQsoSummary.Name = "lblQsoSummary";
        lblQsoSummary.Size = new Size(487, 23);
        lblQsoSummary.TabIndex = 15;
        lblQsoSummary.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // lblOperator
        // 
        lblOperator.Dock = DockStyle.Top;
        lblOperator.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        lblOperator.Location = new Point(0, 90);
        lblOperator.Name = "lblOperator";
        lblOperator.Size = new Size(487, 32);
        lblOperator.TabIndex = 14;
        lblOperator.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // lblCallsign
        // 
        lblCallsign.Dock = DockStyle.Top;
        lblCallsign.Font = new Font("Segoe UI", 27.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblCallsign.Location = new Point(0, 35);
        lblCallsign.Name = "lblCallsign";
        lblCallsign.Size = new Size(487, 55);
        lblCallsign.TabIndex = 13;
        lblCallsign.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // lblContactHeader
        // 
        lblContactHeader.Dock = DockStyle.Top;
        lblContactHeader.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblContactHeader.Location = new Point(0, 0);
        lblContactHeader.Name = "lblContactHeader";
        lblContactHeader.Size = new Size(487, 35);
        lblContactHeader.TabIndex = 12;
        lblContactHeader.Text = "THE CONTACT";
        lblContactHeader.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // picBookCover
        // 
        picBookCover.Image = Properties.Resources.QSOMemoryBookCover2;
        picBookCover.Location = new Point(25, 38);
        picBookCover.Name = "picBookCover";
        picBookCover.Size = new Size(487, 549);
        picBookCover.SizeMode = PictureBoxSizeMode.StretchImage;
        picBookCover.TabIndex = 28;
        picBookCover.TabStop = false;
        // 
        // btnOpen
        // 
        btnOpen.BackColor = Color.DarkKhaki;
        btnOpen.FlatStyle = FlatStyle.Flat;
        btnOpen.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnOpen.ForeColor = SystemColors.ControlText;
        btnOpen.Location = new Point(410, 9);
        btnOpen.Name = "btnOpen";
        btnOpen.Size = new Size(100, 23);
        btnOpen.TabIndex = 2;
        btnOpen.Text = "OPEN";
        btnOpen.UseVisualStyleBackColor = false;
        btnOpen.Click += btnOpen_Click;
        // 
        // btnPrevious
        // 
        btnPrevious.BackColor = Color.Goldenrod;
        btnPrevious.FlatStyle = FlatStyle.Flat;
        btnPrevious.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnPrevious.ForeColor = SystemColors.ControlText;
        btnPrevious.Location = new Point(92, 9);
        btnPrevious.Name = "btnPrevious";
        btnPrevious.Size = new Size(100, 23);
        btnPrevious.TabIndex = 3;
        btnPrevious.Text = "PREVIOUS";
        btnPrevious.UseVisualStyleBackColor = false;
        btnPrevious.Visible = false;
        btnPrevious.Click += btnPrevious_Click;
        // 
        // btnNext
        // 
        btnNext.BackColor = Color.PaleGoldenrod;
        btnNext.FlatStyle = FlatStyle.Flat;
        btnNext.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnNext.ForeColor = SystemColors.ControlText;
        btnNext.Location = new Point(198, 9);
        btnNext.Name = "btnNext";
        btnNext.Size = new Size(100, 23);
        btnNext.TabIndex = 4;
        btnNext.Text = "NEXT";
        btnNext.UseVisualStyleBackColor = false;
        btnNext.Visible = false;
        btnNext.Click += btnNext_Click;
        // 
        // btnNewMemory
        // 
        btnNewMemory.BackColor = Color.Olive;
        btnNewMemory.FlatStyle = FlatStyle.Flat;
        btnNewMemory.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnNewMemory.ForeColor = SystemColors.ControlText;
        btnNewMemory.Location = new Point(304, 9);
        btnNewMemory.Name = "btnNewMemory";
        btnNewMemory.Size = new Size(100, 23);
        btnNewMemory.TabIndex = 24;
        btnNewMemory.Text = "NEW MEMORY";
        btnNewMemory.UseVisualStyleBackColor = false;
        btnNewMemory.Visible = false;
        btnNewMemory.Click += btnNewMemory_Click;
        // 
        // pnlBrowseMemory
        // 
        pnlBrowseMemory.BackColor = Color.OldLace;
        pnlBrowseMemory.Controls.Add(txtOperatorNotes);
        pnlBrowseMemory.Controls.Add(lblOperatorNotes);
        pnlBrowseMemory.Controls.Add(txtWhyRemember);
        pnlBrowseMemory.Controls.Add(lblWhyRemember);
        pnlBrowseMemory.Controls.Add(lblMemoryHeading);
        pnlBrowseMemory.Location = new Point(518, 38);
        pnlBrowseMemory.Name = "pnlBrowseMemory";
        pnlBrowseMemory.Size = new Size(404, 549);
        pnlBrowseMemory.TabIndex = 26;
        pnlBrowseMemory.Visible = false;
        // 
        // txtOperatorNotes
        // 
        txtOperatorNotes.BackColor = Color.Linen;
        txtOperatorNotes.Font = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Point, 0);
        txtOperatorNotes.Location = new Point(22, 334);
        txtOperatorNotes.Multiline = true;
        txtOperatorNotes.Name = "txtOperatorNotes";
        txtOperatorNotes.ReadOnly = true;
        txtOperatorNotes.ScrollBars = ScrollBars.Vertical;
        txtOperatorNotes.Size = new Size(359, 194);
        txtOperatorNotes.TabIndex = 4;
        // 
        // lblOperatorNotes
        // 
        lblOperatorNotes.AutoSize = true;
        lblOperatorNotes.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblOperatorNotes.Location = new Point(22, 314);
        lblOperatorNotes.Name = "lblOperatorNotes";
        lblOperatorNotes.Size = new Size(243, 15);
        lblOperatorNotes.TabIndex = 3;
        lblOperatorNotes.Text = "Things to Remember About This Operator:";
        // 
        // txtWhyRemember
        // 
        txtWhyRemember.BackColor = Color.Linen;
        txtWhyRemember.Font = new Font("Segoe UI", 12F, FontStyle.Italic, GraphicsUnit.Point, 0);
        txtWhyRemember.Location = new Point(22, 106);
        txtWhyRemember.Multiline = true;
        txtWhyRemember.Name = "txtWhyRemember";
        txtWhyRemember.ReadOnly = true;
        txtWhyRemember.ScrollBars = ScrollBars.Vertical;
        txtWhyRemember.Size = new Size(359, 155);
        txtWhyRemember.TabIndex = 2;
        // 
        // lblWhyRemember
        // 
        lblWhyRemember.AutoSize = true;
        lblWhyRemember.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblWhyRemember.Location = new Point(22, 86);
        lblWhyRemember.Name = "lblWhyRemember";
        lblWhyRemember.Size = new Size(161, 15);
        lblWhyRemember.TabIndex = 1;
        lblWhyRemember.Text = "Why I Remember This QSO:";
        // 
        // lblMemoryHeading
        // 
        lblMemoryHeading.AutoSize = true;
        lblMemoryHeading.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblMemoryHeading.Location = new Point(115, 12);
        lblMemoryHeading.Name = "lblMemoryHeading";
        lblMemoryHeading.Size = new Size(137, 25);
        lblMemoryHeading.TabIndex = 0;
        lblMemoryHeading.Text = "THE MEMORY";
        // 
        // btnMenu
        // 
        btnMenu.BackColor = Color.YellowGreen;
        btnMenu.FlatStyle = FlatStyle.Flat;
        btnMenu.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnMenu.Location = new Point(26, 9);
        btnMenu.Name = "btnMenu";
        btnMenu.Size = new Size(60, 23);
        btnMenu.TabIndex = 29;
        btnMenu.Text = "MENU";
        btnMenu.UseVisualStyleBackColor = false;
        btnMenu.Click += btnMenu_Click;
        // 
        // ctxBookMenu
        // 
        ctxBookMenu.Items.AddRange(new ToolStripItem[] { mnuAbout, mnuExit });
        ctxBookMenu.Name = "contextMenuStrip1";
        ctxBookMenu.Size = new Size(108, 48);
        // 
        // mnuAbout
        // 
        mnuAbout.Name = "mnuAbout";
        mnuAbout.Size = new Size(107, 22);
        mnuAbout.Text = "About";
        mnuAbout.Click += mnuAbout_Click;
        // 
        // mnuExit
        // 
        mnuExit.Name = "mnuExit";
        mnuExit.Size = new Size(107, 22);
        mnuExit.Text = "Exit";
        mnuExit.Click += mnuExit_Click;
        // 
        // toolTipBrowse
        // 
        toolTipBrowse.IsBalloon = true;
        toolTipBrowse.ShowAlways = true;
        toolTipBrowse.ToolTipIcon = ToolTipIcon.Info;
        toolTipBrowse.ToolTipTitle = "QSO Memory Book";
        // 
        // btnSearch
        // 
        btnSearch.BackColor = Color.Orange;
        btnSearch.FlatStyle = FlatStyle.Flat;
        btnSearch.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnSearch.Location = new Point(789, 586);
        btnSearch.Name = "btnSearch";
        btnSearch.Size = new Size(100, 29);
        btnSearch.TabIndex = 32;
        btnSearch.Text = "Search";
        btnSearch.UseVisualStyleBackColor = false;
        btnSearch.Click += btnSearch_Click;
        // 
        // btnHelp
        // 
        btnHelp.BackColor = Color.DarkKhaki;
        btnHelp.FlatStyle = FlatStyle.Flat;
        btnHelp.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnHelp.Location = new Point(889, 587);
        btnHelp.Name = "btnHelp";
        btnHelp.Size = new Size(30, 28);
        btnHelp.TabIndex = 33;
        btnHelp.Text = "?";
        btnHelp.UseVisualStyleBackColor = false;
        btnHelp.Click += btnHelp_Click;
        // 
        // txtSearch
        // 
        txtSearch.BackColor = Color.NavajoWhite;
        txtSearch.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
        txtSearch.Location = new Point(88, 588);
        txtSearch.Name = "txtSearch";
        txtSearch.Size = new Size(700, 25);
        txtSearch.TabIndex = 31;
        // 
        // lblSearchFor
        // 
        lblSearchFor.AutoSize = true;
        lblSearchFor.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
        lblSearchFor.ForeColor = Color.White;
        lblSearchFor.Location = new Point(17, 590);
        lblSearchFor.Name = "lblSearchFor";
        lblSearchFor.Size = new Size(69, 17);
        lblSearchFor.TabIndex = 30;
        lblSearchFor.Text = "Searh for:";
        // 
        // btnSave
        // 
        btnSave.BackColor = Color.CadetBlue;
        btnSave.FlatStyle = FlatStyle.Flat;
        btnSave.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
        btnSave.ForeColor = SystemColors.ControlText;
        btnSave.Location = new Point(527, 9);
        btnSave.Name = "btnSave";
        btnSave.Size = new Size(100, 23);
        btnSave.TabIndex = 34;
        btnSave.Text = "SAVE";
        btnSave.UseVisualStyleBackColor = false;
        btnSave.Click += btnSave_Click;
        // 
        // frmBrowse
        // 
        AcceptButton = btnSearch;
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.DimGray;
        ClientSize = new Size(934, 629);
        Controls.Add(btnSave);
        Controls.Add(btnHelp);
        Controls.Add(btnSearch);
        Controls.Add(txtSearch);
        Controls.Add(lblSearchFor);
        Controls.Add(btnMenu);
        Controls.Add(pnlBrowseMemory);
        Controls.Add(btnNewMemory);
        Controls.Add(btnNext);
        Controls.Add(btnPrevious);
        Controls.Add(btnOpen);
        Controls.Add(pnlBrowsePage);
        Controls.Add(picBookCover);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "frmBrowse";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "QSO Memory Book - Browse";
        ((System.ComponentModel.ISupportInitialize)picQslPhoto).EndInit();
        ((System.ComponentModel.ISupportInitialize)picBookCover).EndInit();
        pnlBrowsePage.ResumeLayout(false);
        pnlBrowsePage.PerformLayout();
        statusStrip1.ResumeLayout(false);
        statusStrip1.PerformLayout();
        pnlBrowseMemory.ResumeLayout(false);
        pnlBrowseMemory.PerformLayout();
        ctxBookMenu.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    private Panel pnlBrowsePage;
    private Label lblQslPhoto;
    private PictureBox picQslPhoto;
    private Label lblAntenna;
    private Label lblPower;
    private Label lblRadio;
    private Label lblSignalReports;
    private Label lblFrequency;
    private Label lblOnTheAir;
    private Label lblQsoSummary;
    private Label lblOperator;
    private Label lblCallsign;
    private Label lblContactHeader;
    private Button btnOpen;
    private Button btnPrevious;
    private Button btnNext;
    private Button btnNewMemory;
    private Panel pnlBrowseMemory;
    private Label lblWhyRemember;
    private Label lblMemoryHeading;
    private TextBox txtOperatorNotes;
    private Label lblOperatorNotes;
    private TextBox txtWhyRemember;
    private PictureBox picBookCover;
    private StatusStrip statusStrip1;
    private ToolStripStatusLabel lblBrowseCount;
    private Button btnMenu;
    private ContextMenuStrip ctxBookMenu;
    private ToolStripMenuItem mnuAbout;
    private ToolStripMenuItem mnuExit;
    private ToolTip toolTipBrowse;
    private Label lblSearchFor;
    private TextBox txtSearch;
    private Button btnSearch;
    private Button btnHelp;
    private Button btnSave;
}
