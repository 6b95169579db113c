/*
 * Runs the book-style browse window. It restyles the designer controls into angled side tabs,
 * swaps a closed cover for two open pages, and pages through QSO memories read from the database.
 * Opening the book loads every memory into a list with an index. Previous, Next and search all
 * move through that list and hand one record to DisplayBrowseMemory, which fills both pages, the
 * photo and the counter. Double-clicking the photo stages a new image path, and the Save tab
 * writes it back for the displayed record. Closing the book, or returning from the new-memory
 * form, resets the window to the narrow cover layout.
 */
using System.Drawing.Drawing2D;
using QSOMemoryBook.Data;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;
using Region = System.Drawing.Region;

namespace QSOMemoryBook;

public partial class frmBrowse : System.Windows.Forms.Form
{
    /// <summary>
    /// Memories the pages step through: every saved memory after the book is opened, or only the
    /// matches after a successful search, until the book is opened again.
    /// </summary>
    List<QsoMemory> _browseMemories = new List<QsoMemory>();
    /// <summary>
    /// Record currently on the pages; the Save tab writes the staged photo against this record's
    /// Id, so a photo can only be saved once a record has been displayed.
    /// </summary>
    QsoMemory? _currentBrowseMemory;
    /// <summary>
    /// Photo file picked by double-click but not yet written; btnSave_Click proceeds only when this
    /// is set, and it is cleared after a successful save or when another record is displayed.
    /// </summary>
    string? _pendingPhotoPath;
    /// <summary>
    /// Zero-based position in _browseMemories; the navigation handlers keep it between 0 and Count
    /// - 1.
    /// </summary>
    int _currentMemoryIndex;
    /// <summary>
    /// Used by the photo save; the loading and search paths each create their own DatabaseManager.
    /// </summary>
    readonly DatabaseManager _databaseManager = new DatabaseManager();
    private System.Windows.Forms.Label _navigationHint;
    /// <summary>
    /// The About and Exit tabs are created in code by ApplyPcdBrowseShell, so the null checks
    /// elsewhere guard against use before that call.
    /// </summary>
    private System.Windows.Forms.Button _btnAboutTab;
    private System.Windows.Forms.Button _btnExitTab;
    private System.Windows.Forms.Button _btnSearchHelp;


    public frmBrowse()
    {
        InitializeComponent();
        // The shell must be applied before the hints are wired, because ApplyPcdBrowseShell
        // creates the About and Exit tabs that ConfigureContainedNavigationHints subscribes to; in
        // the other order those tabs would get no hint.
        ApplyPcdBrowseShell();
        // Start with the closed book: the Save tab and the whole search row stay hidden until the
        // book is opened or a photo is staged.
        btnSave.Visible = false;
        lblSearchFor.Visible = false;
        txtSearch.Visible = false;
        btnSearch.Visible = false;
        if (_btnSearchHelp != null)
        {
            _btnSearchHelp.Visible = false;
        }
        // Empty tool tip text removes any tool tip from these buttons, leaving the hint label as
        // their pointer help.
        toolTipBrowse.SetToolTip(btnNext, string.Empty);
        ConfigureContainedNavigationHints();
        toolTipBrowse.SetToolTip(btnHelp, string.Empty);
        Size = new Size(675, 675);
    }

    /// <summary>
    /// Creates one shared hint label and hooks every tab's enter and leave events to show it with
    /// that tab's text or hide it.
    /// </summary>
    private void ConfigureContainedNavigationHints()
    {
        _navigationHint = new Label
        {
            AutoSize = false,
            Size = new Size(145, 48),
            BackColor = Color.FromArgb(246, 224, 142),
            ForeColor = Color.FromArgb(45, 30, 18),
            Font = new Font("Segoe UI", 8.5F, FontStyle.Bold),
            TextAlign = ContentAlignment.MiddleCenter,
            Visible = false
        };
        Controls.Add(_navigationHint);
        _navigationHint.BringToFront();

        // The open tab's hint follows its current caption, which btnOpen_Click flips between OPEN
        // BOOK and CLOSE BOOK.
        btnOpen.MouseEnter += (_, __) => ShowNavigationHint(btnOpen.Text.Contains("CLOSE", StringComparison.OrdinalIgnoreCase) ? "Close the QSO Memory Book" : "Open the QSO Memory Book");
        btnOpen.MouseLeave += (_, __) => HideNavigationHint();
        btnNewMemory.MouseEnter += (_, __) => ShowNavigationHint("Start a new QSO memory");
        btnNewMemory.MouseLeave += (_, __) => HideNavigationHint();
        btnHelp.MouseEnter += (_, __) => ShowNavigationHint("Open QSO Memory Book Help");
        btnHelp.MouseLeave += (_, __) => HideNavigationHint();
        if (_btnAboutTab != null)
        {
            _btnAboutTab.MouseEnter += (_, __) => ShowNavigationHint("About QSO Memory Book");
            _btnAboutTab.MouseLeave += (_, __) => HideNavigationHint();
        }
        if (_btnExitTab != null)
        {
            _btnExitTab.MouseEnter += (_, __) => ShowNavigationHint("Exit QSO Memory Book");
            _btnExitTab.MouseLeave += (_, __) => HideNavigationHint();
        }
        btnPrevious.MouseEnter += (_, __) => ShowNavigationHint("Previous QSO memory");
        btnPrevious.MouseLeave += (_, __) => HideNavigationHint();
        btnNext.MouseEnter += (_, __) => ShowNavigationHint("Next QSO memory");
        btnNext.MouseLeave += (_, __) => HideNavigationHint();
    }

    private void ShowNavigationHint(string text)
    {
        // Previous is visible only while the book is open, so no hints appear over the closed
        // cover.
        if (_navigationHint == null || !btnPrevious.Visible) return;
        _navigationHint.Text = text;
        // Fixed spot just under the Next tab in the open layout (Next sits at y 304 and is 34
        // high), which only makes sense while the book is open.
        _navigationHint.Location = new Point(922, 343);
        _navigationHint.Visible = true;
        _navigationHint.BringToFront();
    }

    private void HideNavigationHint()
    {
        if (_navigationHint != null)
        {
            _navigationHint.Visible = false;
        }
    }

/// <summary>
/// Restyles the designer controls for the book look. Every action becomes a tab: closed-book tabs
/// stand in a column at x 519, just right of the 487-wide cover at x 25, and open-book tabs stand
/// at x 924, just right of the memory page, which ends at 518 + 404 = 922.
/// </summary>
private void ApplyPcdBrowseShell()
{
    BackColor = Color.FromArgb(62, 45, 32);

    // The About and Exit tabs created below take over the menu's two entries.
    btnMenu.Visible = false;

    ConfigureSideTab(btnOpen, 519, 70, Color.FromArgb(133, 100, 55));
    ConfigureSideTab(btnNewMemory, 924, 109, Color.FromArgb(88, 116, 54));
    ConfigureSideTab(btnHelp, 519, 109, Color.FromArgb(111, 79, 126));
    ConfigureSideTab(btnPrevious, 924, 265, Color.FromArgb(72, 99, 132));
    ConfigureSideTab(btnNext, 924, 304, Color.FromArgb(47, 111, 120));
    ConfigureSideTab(btnSave, 924, 382, Color.FromArgb(61, 119, 118));

    btnOpen.Text = "OPEN BOOK";
    btnNewMemory.Text = "NEW MEMORY";
    btnPrevious.Text = "PREVIOUS";
    btnNext.Text = "NEXT";
    btnSave.Text = "SAVE";
    btnHelp.Text = "HELP";

    // These tabs reuse the menu handlers, so they act exactly like the About and Exit menu items.
    _btnAboutTab = CreateSideTab("ABOUT", 519, 148, Color.FromArgb(159, 112, 30));
    _btnAboutTab.Click += mnuAbout_Click;
    Controls.Add(_btnAboutTab);
    _btnAboutTab.BringToFront();
    _btnExitTab = CreateSideTab("EXIT", 519, 187, Color.FromArgb(105, 57, 36));
    _btnExitTab.Click += mnuExit_Click;
    Controls.Add(_btnExitTab);
    _btnExitTab.BringToFront();

    lblSearchFor.Text = "Search for:";
    lblSearchFor.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
    lblSearchFor.ForeColor = Color.White;
    lblSearchFor.Location = new Point(25, 590);

    txtSearch.BackColor = Color.NavajoWhite;
    txtSearch.BorderStyle = BorderStyle.Fixed3D;
    txtSearch.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
    txtSearch.Location = new Point(100, 588);
    txtSearch.Size = new Size(688, 25);

    btnSearch.Text = "Search";
    btnSearch.BackColor = Color.Orange;
    btnSearch.ForeColor = Color.Black;
    btnSearch.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
    btnSearch.FlatStyle = FlatStyle.Flat;
    btnSearch.FlatAppearance.BorderSize = 1;
    btnSearch.FlatAppearance.BorderColor = Color.Black;
    btnSearch.Location = new Point(789, 586);
    btnSearch.Size = new Size(100, 29);

    // A second help button beside the search box, created hidden; it appears only with the open
    // book and opens the same help dialog as the HELP tab.
    _btnSearchHelp = new System.Windows.Forms.Button
    {
        Text = "?",
        BackColor = Color.DarkKhaki,
        ForeColor = Color.Black,
        Font = new Font("Segoe UI", 9.75F, FontStyle.Bold),
        FlatStyle = FlatStyle.Flat,
        Location = new Point(889, 587),
        Size = new Size(30, 28),
        Cursor = Cursors.Hand,
        Visible = false,
        TabStop = false
    };
    _btnSearchHelp.FlatAppearance.BorderSize = 1;
    _btnSearchHelp.Click += btnHelp_Click;
    Controls.Add(_btnSearchHelp);
    _btnSearchHelp.BringToFront();

    // Cover and browse page share one position, so opening the book swaps the cover for the page
    // in the same spot.
    picBookCover.Location = new Point(25, 38);
    pnlBrowsePage.Location = new Point(25, 38);
    pnlBrowseMemory.Location = new Point(518, 38);
}

/// <summary>
/// Builds a new tab with the same look and size that ConfigureSideTab gives to designer buttons.
/// </summary>
private System.Windows.Forms.Button CreateSideTab(string text, int x, int y, Color backColor)
{
    var button = new Button();
    button.Text = text;
    button.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
    button.ForeColor = Color.White;
    button.BackColor = backColor;
    button.FlatStyle = FlatStyle.Flat;
    button.FlatAppearance.BorderSize = 0;
    button.Location = new Point(x, y);
    button.Size = new Size(120, 34);
    button.Cursor = Cursors.Hand;
    ApplyTabShape(button);
    // The region is computed from the current size, so it has to be rebuilt whenever the button
    // resizes.
    button.Resize += (_, __) => ApplyTabShape(button);
    return button;
}

/// <summary>
/// Restyles an existing button into a tab and raises it so the panels do not cover it.
/// </summary>
private void ConfigureSideTab(System.Windows.Forms.Button button, int x, int y, Color backColor)
{
    button.Location = new Point(x, y);
    button.Size = new Size(120, 34);
    button.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
    button.ForeColor = Color.White;
    button.BackColor = backColor;
    button.FlatStyle = FlatStyle.Flat;
    button.FlatAppearance.BorderSize = 0;
    button.Cursor = Cursors.Hand;
    ApplyTabShape(button);
    button.Resize += (_, __) => ApplyTabShape(button);
    button.BringToFront();
}

/// <summary>
/// Clips the button to a tab outline that is square on the left, with both right corners cut at 45
/// degrees. For a 120 by 34 tab and a cut of 12, the outline runs (0,0), (108,0), (120,12),
/// (120,22), (108,34), (0,34).
/// </summary>
private static void ApplyTabShape(System.Windows.Forms.Button button)
{
    int cut = 12;
    var rect = button.ClientRectangle;

    // A button no larger than the cut in either direction keeps its rectangular shape, since the
    // outline's points would cross.
    if (rect.Width <= cut || rect.Height <= cut)
        return;

    using (var path = new GraphicsPath())
    {
        path.AddPolygon(new[]
        {
            new Point(0, 0),
            new Point(rect.Width - cut, 0),
            new Point(rect.Width, cut),
            new Point(rect.Width, rect.Height - cut),
            new Point(rect.Width - cut, rect.Height),
            new Point(0, rect.Height)
        });

        // The region is built from the path inside the using block, before the path is disposed.
        button.Region = new Region(path);
    }
}

    /// <summary>
    /// Toggles between the two layouts, using the cover's visibility as the one record of whether
    /// the book is open.
    /// </summary>
    void btnOpen_Click(object? sender, EventArgs e)
    {
        if (picBookCover.Visible)
        {
            // Opening widens the window to show both pages and moves every tab into the right-hand
            // column.
            Size = new Size(1085, 675);
btnOpen.Location = new Point(924, 70);
            btnNewMemory.Location = new Point(924, 109);
btnHelp.Location = new Point(924, 148);
if (_btnAboutTab != null) _btnAboutTab.Location = new Point(924, 187);
if (_btnExitTab != null) _btnExitTab.Location = new Point(924, 226);
            btnPrevious.Location = new Point(924, 265);
btnNext.Location = new Point(924, 304);
btnSave.Location = new Point(924, 382);
            picBookCover.Visible = false;
            pnlBrowsePage.Visible = true;
            pnlBrowseMemory.Visible = true;
            lblSearchFor.Visible = true;
            txtSearch.Visible = true;
            btnSearch.Visible = true;
            if (_btnSearchHelp != null) _btnSearchHelp.Visible = true;

            // Each open reloads the full list from the database and restarts at the first memory,
            // discarding any earlier search results.
            var db = new DatabaseManager();
            _browseMemories = db.GetAllQsoMemories();
            _currentMemoryIndex = 0;

            if (_browseMemories.Count > 0)
            {
                DisplayBrowseMemory(_browseMemories[_currentMemoryIndex]);
            }
            else
            {
                // With no memories, the pages are cleared to their bare captions, and a fresh
                // memory is passed to LoadBrowseQslPhoto so it can fall back to the bundled
                // default image when that memory has no usable path.
                lblCallsign.Text = "";
                lblOperator.Text = "";
                lblSignalReports.Text = "RST Sent:   •  RST Received:";
                lblRadio.Text = "Radio:";
                lblAntenna.Text = "Antenna:";
                lblPower.Text = "Power:";
                txtWhyRemember.Clear();
                txtOperatorNotes.Clear();
                lblBrowseCount.Text = "Memory 0 of 0";
                LoadBrowseQslPhoto(new QsoMemory());
            }

            btnPrevious.Visible = true;
            btnNext.Visible = true;
            btnNewMemory.Visible = true;
            btnOpen.Text = "CLOSE BOOK";
        }
        else
        {
            // Closing restores the cover layout set up by the constructor; ShowClosedBook does the
            // same for callers outside this handler.
            pnlBrowsePage.Visible = false;
            pnlBrowseMemory.Visible = false;
            lblSearchFor.Visible = false;
            txtSearch.Visible = false;
            btnSearch.Visible = false;
            if (_btnSearchHelp != null) _btnSearchHelp.Visible = false;
            btnPrevious.Visible = false;
            btnNext.Visible = false;
            btnNewMemory.Visible = false;
            HideNavigationHint();
            picBookCover.Visible = true;
            btnOpen.Text = "OPEN BOOK";
            Size = new Size(675, 675);
            btnOpen.Location = new Point(519, 70);
            btnHelp.Location = new Point(519, 109);
            if (_btnAboutTab != null) _btnAboutTab.Location = new Point(519, 148);
            if (_btnExitTab != null) _btnExitTab.Location = new Point(519, 187);
        }
    }

    /// <summary>
    /// Hides this window while the new-memory form runs modally, then returns to the closed book,
    /// so the next open reloads the list including anything just added.
    /// </summary>
    void btnNewMemory_Click(object? sender, EventArgs e)
    {
        Hide();

        using (var frm = new frmMain())
        {
            frm.ShowDialog();
        }

        Show();
        ShowClosedBook();
    }

    /// <summary>
    /// Fills the pages from the single latest memory and returns silently if there is none; unlike
    /// DisplayBrowseMemory, it sets neither the photo, the counter nor _currentBrowseMemory.
    /// </summary>
    void LoadLatestMemory()
    {
        var db = new DatabaseManager();
        var memory = db.GetLatestQsoMemory();

        if (memory == null)
            return;

        lblCallsign.Text = memory.Callsign;
        lblOperator.Text = $"{memory.OperatorName} — {memory.Qth}, {memory.Country}";
        lblQsoSummary.Text = $"{memory.QsoStartLocal:MMMM d, yyyy}  •  {memory.QsoStartLocal:h:mm tt} Local  •  {memory.QsoStartUtc:HH:mm} UTC  •  {memory.Band}  •  {memory.Mode}";
        var frequencyHz = memory.FrequencyHz;
        // Splits the hertz value into dot-separated groups. For 7,074,150 Hz: 7 MHz, then 74,150 /
        // 1,000 = 74 shown as 074, then 150 / 10 = 15, giving 7.074.15 MHz; the last group is tens
        // of hertz, and single hertz are dropped.
        var frequencyMHz = (int)(frequencyHz / 1_000_000);
        var frequencyKHz = (int)((frequencyHz % 1_000_000) / 1_000);
        var frequencyHundredths = (int)((frequencyHz % 1_000) / 10);
        lblFrequency.Text = $"{frequencyMHz}.{frequencyKHz:000}.{frequencyHundredths:00} MHz";
        lblSignalReports.Text = $"RST Sent: {memory.RstSent}  •  RST Received: {memory.RstReceived}";
        lblRadio.Text = $"Radio: {memory.TheirRadio}";
        lblAntenna.Text = $"Antenna: {memory.TheirAntenna}";
        lblPower.Text = $"Power: {memory.TheirPower}";
        txtWhyRemember.Text = memory.MemoryStory;
        txtOperatorNotes.Text = memory.OperatorNotes;
    }

    /// <summary>
    /// The one place that puts a record on the pages: it remembers the record for photo saving,
    /// fills every field, loads its photo and updates the counter.
    /// </summary>
    void DisplayBrowseMemory(QsoMemory memory)
    {
        _currentBrowseMemory = memory;
        // A staged photo belongs to the record it was picked for, so it is dropped with that page.
        _pendingPhotoPath = null;
        btnSave.Visible = false;
        lblCallsign.Text = memory.Callsign;
        lblOperator.Text = $"{memory.OperatorName} — {memory.Qth}, {memory.Country}";
        lblQsoSummary.Text = $"{memory.QsoStartLocal:MMMM d, yyyy}  •  {memory.QsoStartLocal:h:mm tt} Local  •  {memory.QsoStartUtc:HH:mm} UTC  •  {memory.Band}  •  {memory.Mode}";
        var frequencyHz = memory.FrequencyHz;
        // Same grouping as in LoadLatestMemory, so 14,200,000 Hz is shown as 14.200.00 MHz.
        var frequencyMHz = (int)(frequencyHz / 1_000_000);
        var frequencyKHz = (int)((frequencyHz % 1_000_000) / 1_000);
        var frequencyHundredths = (int)((frequencyHz % 1_000) / 10);
        lblFrequency.Text = $"{frequencyMHz}.{frequencyKHz:000}.{frequencyHundredths:00} MHz";
        lblSignalReports.Text = $"RST Sent: {memory.RstSent}  •  RST Received: {memory.RstReceived}";
        lblRadio.Text = $"Radio: {memory.TheirRadio}";
        lblAntenna.Text = $"Antenna: {memory.TheirAntenna}";
        lblPower.Text = $"Power: {memory.TheirPower}";
        txtWhyRemember.Text = memory.MemoryStory;
        txtOperatorNotes.Text = memory.OperatorNotes;
        LoadBrowseQslPhoto(memory);
        UpdateBrowseCount();
    }

/// <summary>
/// Steps back one memory and stops at the first; it does not wrap to the end.
/// </summary>
void btnPrevious_Click(object? sender, EventArgs e)
{
    if (_browseMemories.Count == 0)
        return;

    if (_currentMemoryIndex > 0)
    {
        _currentMemoryIndex--;
        DisplayBrowseMemory(_browseMemories[_currentMemoryIndex]);
    }
}


/// <summary>
/// Steps forward and stops at the last memory; with a single memory, neither button changes
/// anything.
/// </summary>
void btnNext_Click(object? sender, EventArgs e)
{
    if (_browseMemories.Count == 0)
        return;

    if (_currentMemoryIndex < _browseMemories.Count - 1)
    {
        _currentMemoryIndex++;
        DisplayBrowseMemory(_browseMemories[_currentMemoryIndex]);
    }
}

    /// <summary>
    /// Shows the record's own photo when its path names an existing file, otherwise the bundled
    /// default from the Images folder beside the program; if neither exists, the picture box keeps
    /// whatever it showed before.
    /// </summary>
    void LoadBrowseQslPhoto(QsoMemory memory)
    {
        var photoPath = memory.QslPhotoPath;

        if (!string.IsNullOrWhiteSpace(photoPath) && File.Exists(photoPath))
        {
            // ImageLocation loads the file by path, whereas a photo staged by double-click is set
            // through Image instead.
            picQslPhoto.ImageLocation = photoPath;
            picQslPhoto.SizeMode = PictureBoxSizeMode.Zoom;
            return;
        }

        var defaultPhoto = Path.Combine(AppContext.BaseDirectory, "Images", "QSOMemoryBook.png");

        if (File.Exists(defaultPhoto))
        {
            picQslPhoto.ImageLocation = defaultPhoto;
            picQslPhoto.SizeMode = PictureBoxSizeMode.Zoom;
        }
    }

    /// <summary>
    /// Shows a one-based position, so index 0 in a list of 3 reads Memory 1 of 3.
    /// </summary>
    void UpdateBrowseCount()
    {
        if (_browseMemories.Count == 0)
        {
            lblBrowseCount.Text = "Memory 0 of 0";
            return;
        }

        lblBrowseCount.Text = $"Memory {_currentMemoryIndex + 1} of {_browseMemories.Count}";
    }

    /// <summary>
    /// Public way back to the cover layout: hides the pages, search row and navigation tabs,
    /// shrinks the window to 675 by 675 and puts the remaining tabs back in the column at x 519.
    /// </summary>
    public void ShowClosedBook()
    {
        lblSearchFor.Visible = false;
        txtSearch.Visible = false;
        btnSearch.Visible = false;
        if (_btnSearchHelp != null) _btnSearchHelp.Visible = false;
        pnlBrowsePage.Visible = false;
        pnlBrowseMemory.Visible = false;
        btnPrevious.Visible = false;
        btnNext.Visible = false;
        btnNewMemory.Visible = false;
        picBookCover.Visible = true;
        btnOpen.Text = "OPEN BOOK";
        Size = new Size(675, 675);
        btnOpen.Location = new Point(519, 70);
        btnHelp.Location = new Point(519, 109);
        if (_btnAboutTab != null) _btnAboutTab.Location = new Point(519, 148);
        if (_btnExitTab != null) _btnExitTab.Location = new Point(519, 187);
    }

    void btnMenu_Click(object? sender, EventArgs e)
    {
        // Drops the menu down directly under the button's lower-left corner.
        ctxBookMenu.Show(btnMenu, new System.Drawing.Point(0, btnMenu.Height));
    }

    void mnuExit_Click(object? sender, EventArgs e)
    {
        // Ends the whole application, closing every open form, not just this window.
        System.Windows.Forms.Application.Exit();
    }

    void mnuAbout_Click(object? sender, EventArgs e)
{
    using (var about = new About())
    {
        ShowOwnedBrowseDialog(about);
    }
}

    /// <summary>
    /// Shows a dialog modally, owned by this window, centred over it and clamped to the screen's
    /// working area. For a 675-wide window at x 100 and a 400-wide dialog, x = 100 + (675 - 400) /
    /// 2 = 237, then limited so the dialog's edges stay inside the working area.
    /// </summary>
    private void ShowOwnedBrowseDialog(System.Windows.Forms.Form dialog)
    {
        dialog.StartPosition = FormStartPosition.Manual;
        dialog.ShowInTaskbar = false;

        var owner = Bounds;
        var workingArea = System.Windows.Forms.Screen.FromControl(this).WorkingArea;
        var x = owner.Left + (owner.Width - dialog.Width) / 2;
        var y = owner.Top + (owner.Height - dialog.Height) / 2;

        x = Math.Max(workingArea.Left, Math.Min(x, workingArea.Right - dialog.Width));
        y = Math.Max(workingArea.Top, Math.Min(y, workingArea.Bottom - dialog.Height));
        dialog.Location = new System.Drawing.Point(x, y);
        // TopMost and the activation on Shown keep the dialog in front of this window once it
        // appears.
        dialog.TopMost = true;
        dialog.Shown += (_, __) =>
        {
            dialog.BringToFront();
            dialog.Activate();
        };

        dialog.ShowDialog(this);
    }

    /// <summary>
    /// Searches the database for the trimmed text; pressing Enter in the search box triggers this
    /// too, because btnSearch is the form's AcceptButton.
    /// </summary>
    void btnSearch_Click(object? sender, EventArgs e)
    {
        string searchText = txtSearch.Text.Trim();

        if (string.IsNullOrWhiteSpace(searchText))
            return;

        var db = new DatabaseManager();
        var results = db.SearchQsoMemories(searchText);

        // No match leaves the current list and page untouched and only reports it.
        if (results.Count == 0)
        {
            MessageBox.Show(
                "No QSO memories were found.",
                "Search QSO Memories",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);

            return;
        }

        // Matches replace the browse list, so Previous and Next then move only through the results
        // until the book is reopened.
        _browseMemories = results;
        _currentMemoryIndex = 0;
        DisplayBrowseMemory(_browseMemories[_currentMemoryIndex]);
        txtSearch.Clear();
        txtSearch.Focus();
    }

    private void btnHelp_Click(object? sender, EventArgs e)
    {
        using (var help = new frmHamSpeak())
        {
            ShowOwnedBrowseDialog(help);
        }
    }

        /// <summary>
        /// Lets the user pick an image for the displayed memory; the choice is only staged and
        /// shown, and Save writes it to the database.
        /// </summary>
        private void picQslPhoto_DoubleClick(object sender, EventArgs e)
    {
        using (var browse = new OpenFileDialog())
        {
            browse.Title = "Select Memory Photo";
            browse.Filter =
                "Image Files|*.jpg;*.jpeg;*.png;*.bmp|" +
                "JPEG Files|*.jpg;*.jpeg|" +
                "PNG Files|*.png|" +
                "Bitmap Files|*.bmp";
            browse.FilterIndex = 1;
            browse.RestoreDirectory = true;

            if (browse.ShowDialog(this) != DialogResult.OK)
                return;

            // Image.FromFile keeps the file locked while the image lives, so a Bitmap copy is
            // shown and the loaded image is disposed at the end of the using block. A file that
            // is not a readable image is refused, and any photo staged before stays as it was.
            try
            {
                using (var image = Image.FromFile(browse.FileName))
                {
                    Image copy = new Bitmap(image);

                    // The previous image is disposed only after the box points to the copy, so the
                    // box never holds a disposed image.
                    var oldImage = picQslPhoto.Image;
                    picQslPhoto.Image = copy;
                    oldImage?.Dispose();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(
                    "The memory photo could not be loaded.",
                    "QSO Memory Book",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            _pendingPhotoPath = browse.FileName;

            btnSave.Visible = true;
        }
    }

    /// <summary>
    /// Writes the staged photo path for the displayed record, and does nothing without both a
    /// record and a staged path.
    /// </summary>
    private void btnSave_Click(object sender, EventArgs e)
    {
        if (_currentBrowseMemory == null)
            return;

        if (string.IsNullOrWhiteSpace(_pendingPhotoPath))
            return;

        try
        {
            _databaseManager.UpdateQsoMemoryPhoto(
                _currentBrowseMemory.Id,
                _pendingPhotoPath);

            // Mirrors the change into the loaded record, so paging away and back shows the new
            // photo without a reload.
            _currentBrowseMemory.QslPhotoPath = _pendingPhotoPath;
            _currentBrowseMemory.DateModified = DateTime.Now;

            // The staged path is cleared and Save is hidden only after the database call succeeds;
            // on failure both stay as they are, so the user can try again.
            _pendingPhotoPath = null;

            btnSave.Visible = false;
        }
        catch (Exception ex)
        {
            MessageBox.Show(
                "The memory photo could not be saved.\r\n\r\n" + ex.Message,
                "QSO Memory Book",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }
    }
}
