/*
 * Shows a two-page contact book: the left page displays the other station's callsign, location,
 * live frequency, time, band, mode, reports, equipment and QSL photo, and the right page holds the
 * entry controls. _activeMemory is the one piece of shared state. NEW MEMORY creates it, the 250
 * ms radio timer and the HamQTH lookup fill it, and each combo box writes into it as the user
 * types. END QSO stamps the end time and reveals the story boxes, and BOOKMARK saves the record
 * through DatabaseManager and clears it. Every handler checks _activeMemory for null first, so
 * null means no contact is in progress.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QSOMemoryBook
{
    /// <summary>
    /// One window owns the whole contact flow. The Shown event opens the first NEW MEMORY prompt
    /// automatically, and each later contact starts from the NEW MEMORY tab.
    /// </summary>
    public class frmMain : Form
    {
        #region Fields

        /// <summary>
        /// Stays null when the COM object could not be created. The NEW MEMORY handler checks this
        /// before reading the radio, while the timer path relies on its own catch.
        /// </summary>
        private OmniRig.OmniRigX _omniRig;
        /// <summary>
        /// The contact being recorded, or null between contacts. It is set only by the NEW MEMORY
        /// handler and cleared by ResetForNewQso and after a successful bookmark.
        /// </summary>
        private QsoMemory _activeMemory;
        /// <summary>
        /// Created along with the form. It supplies the radio and antenna pick lists and stores
        /// bookmarked memories, returning their new id.
        /// </summary>
        private readonly QSOMemoryBook.Data.DatabaseManager _databaseManager = new QSOMemoryBook.Data.DatabaseManager();
        #endregion

        #region Designer references

        /// <summary>
        /// Holds the two timers, so disposing it in Dispose stops and releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private ToolStripStatusLabel lblRadioStatus;
        private Panel pnlBook;
        private TableLayoutPanel tlpBook;
        private Panel pnlLeftPage;
        private Panel pnlRightPage;
        private Label lblCallsign;
        private Label lblContactHeader;
        private Label lblOperator;
        private Label lblQsoSummary;
        private Label lblFrequency;
        private Label lblOnTheAir;
        private Label lblSignalReports;
        private Label lblMemoryHeader;
        private Button btnNewMemory;
        private ToolStripStatusLabel lblVersion;
        private System.Windows.Forms.Timer tmrRadio;
        private ComboBox cboRstReceived;
        private Label lblLiveRst;
        private ComboBox cboRadio;
        private Label lblLiveRadio;
        private Label lblAntenna;
        private Label lblPower;
        private Label lblRadio;
        private ComboBox cboAntenna;
        private Label lblLiveAntenna;
        private ComboBox cboPower;
        private Label lblLivePower;
        private Button btnEndQso;
        private System.Windows.Forms.Timer tmrEndQsoFlash;
        private TextBox txtMemoryStory;
        private Label lblMemoryStory;
        private TextBox txtOperatorNotes;
        private Label lblOperatorNotes;
        private Button btnBookmark;
        private PictureBox picQslPhoto;
        private Label lblQslPhoto;
        private Button btnCloseBook;
        private ComboBox cboRstSent;
        private Label lblRstSent;
        #endregion

        #region Constructor / Startup

        /// <summary>
        /// InitializeComponent must run first because the restyling step moves and resizes controls
        /// that it creates. Radio creation is attempted next, and the reset comes last so the form
        /// opens with blank labels and hidden live-entry controls.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
            ApplyMeldanixActiveBookShell();
            try
            {
                // Creating the COM object throws COMException when the class cannot be
                // instantiated. That case is caught below and leaves the form usable without a
                // radio.
                _omniRig =
                    new OmniRig.OmniRigX();
            }
            catch (COMException)
            {
                _omniRig = null;
            }
            ResetForNewQso();
        }

        /// <summary>
        /// Turns the docked layout into a fixed brown frame. It places the book at an absolute
        /// position and stacks five 125x34 tabs 39 pixels apart down its right edge (y = 70, 109,
        /// 148, 187, 226).
        /// </summary>
        private void ApplyMeldanixActiveBookShell()
        {
            BackColor = Color.FromArgb(62, 45, 32);
            pnlBook.BackColor = Color.FromArgb(62, 45, 32);
            // These sizes replace the 900x600 minimum set in InitializeComponent, so the fixed
            // book and tabs always fit.
            ClientSize = new Size(1204, 661);
            MinimumSize = new Size(1220, 700);
            pnlBook.Padding = new Padding(0);

            // Generic book panels must not fill the whole form in Active mode.
            tlpBook.Dock = DockStyle.None;
            tlpBook.Location = new Point(35, 30);
            tlpBook.Size = new Size(1014, 579);
            // With the book at x 35 and 1014 wide, its Right is 1049, which puts every tab at x
            // 1054.
            int tabX = tlpBook.Right + 5;

            ConfigureActiveTab(btnNewMemory, tabX, 70,
                Color.FromArgb(88, 116, 54));
            ConfigureActiveTab(btnEndQso, tabX, 109,
                Color.FromArgb(154, 69, 47));
            ConfigureActiveTab(btnCloseBook, tabX, 148,
                Color.FromArgb(105, 57, 36));
            btnNewMemory.Text = "NEW MEMORY";
            btnEndQso.Text = "END QSO";
            btnCloseBook.Text = "CLOSE BOOK";

            // HELP and ABOUT exist only as locals. They are created here, added to pnlBook and
            // brought to front so they draw above the book, and each click opens its dialog
            // through ShowOwnedBookDialog.
            Button btnHelp = CreateActiveTab(
                "HELP", tabX, 187,
                Color.FromArgb(111, 79, 126));
            // The using block disposes the dialog as soon as ShowDialog returns.
            btnHelp.Click += (_, __) =>
            {
                using (frmHamSpeak help = new frmHamSpeak())
                {
                    ShowOwnedBookDialog(help);
                }
            };
            pnlBook.Controls.Add(btnHelp);
            btnHelp.BringToFront();

            Button btnAbout = CreateActiveTab(
                "ABOUT", tabX, 226,
                Color.FromArgb(159, 112, 30));
            btnAbout.Click += (_, __) =>
            {
                using (About about = new About())
                {
                    ShowOwnedBookDialog(about);
                }
            };
            pnlBook.Controls.Add(btnAbout);
            btnAbout.BringToFront();
        }

        /// <summary>
        /// Builds a new tab button in the same style as ConfigureActiveTab but leaves the hover
        /// colours at their defaults. The caller must add it to a container before it appears.
        /// </summary>
        private Button CreateActiveTab(string text, int x, int y, Color backColor)
        {
            Button button = new Button();
            button.Text = text;
            button.Font = new Font("Segoe UI", 9.0F, FontStyle.Bold);
            button.ForeColor = Color.White;
            button.BackColor = backColor;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.Location = new Point(x, y);
            button.Size = new Size(125, 34);
            button.Cursor = Cursors.Hand;
            ApplyActiveTabShape(button);
            // The Region is computed from the current size, so it has to be rebuilt whenever the
            // button is resized.
            button.Resize += (_, __) => ApplyActiveTabShape(button);
            return button;
        }

        /// <summary>
        /// Restyles an existing button into a tab. UseVisualStyleBackColor is turned off so
        /// BackColor actually paints. MouseDown keeps the base colour, and hover uses a colour
        /// lightened by 0.08.
        /// </summary>
        private void ConfigureActiveTab(
            Button button,
            int x,
            int y,
            Color backColor)
        {
            button.Location = new Point(x, y);
            button.Size = new Size(125, 34);
            button.Font = new Font("Segoe UI", 9.0F, FontStyle.Bold);
            button.ForeColor = Color.White;
            button.BackColor = backColor;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = backColor;
            button.FlatAppearance.MouseOverBackColor =
                ControlPaint.Light(backColor, 0.08f);
            button.UseVisualStyleBackColor = false;
            button.Cursor = Cursors.Hand;
            ApplyActiveTabShape(button);
            button.Resize += (_, __) => ApplyActiveTabShape(button);
            button.BringToFront();
        }

        /// <summary>
        /// Clips the button to a tab outline whose two right corners are cut at 45 degrees by 12
        /// pixels. For a 125x34 button the polygon runs through (0,0), (113,0), (125,12), (125,22),
        /// (113,34) and (0,34).
        /// </summary>
        private static void ApplyActiveTabShape(Button button)
        {
            const int notch = 12;
            Rectangle r = button.ClientRectangle;
            // At 12 pixels or less in either direction the cut corners would meet or cross, so the
            // default rectangle is kept.
            if (r.Width <= notch || r.Height <= notch) return;
            using (System.Drawing.Drawing2D.GraphicsPath path =
                   new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.AddPolygon(new[]
                {
                    new Point(r.Left, r.Top),
                    new Point(r.Right - notch, r.Top),
                    new Point(r.Right, r.Top + notch),
                    new Point(r.Right, r.Bottom - notch),
                    new Point(r.Right - notch, r.Bottom),
                    new Point(r.Left, r.Bottom)
                });
                button.Region = new Region(path);
            }
        }

        /// <summary>
        /// Centres a modal dialog over this form, then clamps it into the working area of the
        /// screen that shows the form. For example, a form at Left 0 that is 1220 wide and a
        /// 400-wide dialog give x = 410. Max is applied after Min, so a dialog larger than the
        /// screen lines up with the screen's left and top edges.
        /// </summary>
        private void ShowOwnedBookDialog(Form dialog)
        {
            dialog.StartPosition = FormStartPosition.Manual;
            dialog.ShowInTaskbar = false;
            Rectangle parent = Bounds;
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            int x = parent.Left + (parent.Width - dialog.Width) / 2;
            int y = parent.Top + (parent.Height - dialog.Height) / 2;
            x = Math.Max(screen.Left,
                Math.Min(x, screen.Right - dialog.Width));
            y = Math.Max(screen.Top,
                Math.Min(y, screen.Bottom - dialog.Height));
            dialog.Location = new Point(x, y);
            // The main form is TopMost, so a dialog that is not TopMost could open behind it.
            dialog.TopMost = true;
            // Once the dialog is visible it is raised and activated so it takes keyboard focus
            // from the owner.
            dialog.Shown += (_, __) =>
            {
                dialog.BringToFront();
                dialog.Activate();
            };
            dialog.ShowDialog(this);
        }

        /// <summary>
        /// Puts the NEW MEMORY tab back to its label and white text. Invalidate followed by Update
        /// repaints it at once instead of waiting for the next paint message.
        /// </summary>
        private void RestoreNewMemoryTabVisual()
        {
            btnNewMemory.Text = "NEW MEMORY";
            btnNewMemory.ForeColor = Color.White;
            btnNewMemory.UseVisualStyleBackColor = false;
            btnNewMemory.Invalidate();
            btnNewMemory.Update();
        }

        /// <summary>
        /// Makes two HamQTH requests: a login that returns a session_id, then a callsign query that
        /// uses that session. Elements are found by local name anywhere in the reply, so XML
        /// namespaces do not affect matching. Network, timeout and XML parse errors are not caught
        /// here and reach the caller's catch block.
        /// </summary>
        private async System.Threading.Tasks.Task LookupHamQthCallsignAsync(string callsign)
        {
            // HamQTH account credentials.
            const string username = "YOUR_HAMQTH_USERNAME";
            const string password = "YOUR_HAMQTH_PASSWORD";

            // Address of xml.php, from the HAMQTH_URL setting when it is set.
            string xmlUrl =
                Environment.GetEnvironmentVariable("HAMQTH_URL") ??
                "https://www.hamqth.com/xml.php";

            using (var client = new System.Net.Http.HttpClient())
            {
                // A reply slower than 10 seconds makes GetStringAsync throw, which ends the lookup
                // through the caller's error box.
                client.Timeout = TimeSpan.FromSeconds(10);

                // Step 1 — Login
                string loginUrl =
                    xmlUrl + "?u=" +
                    Uri.EscapeDataString(username) +
                    "&p=" +
                    Uri.EscapeDataString(password);

                string loginXml =
                    await client.GetStringAsync(loginUrl);

                var loginDoc =
                    System.Xml.Linq.XDocument.Parse(loginXml);

                // FirstOrDefault yields null when no such element exists, and the ?. then gives a
                // null session.
                string session =
                    loginDoc.Descendants()
                    .FirstOrDefault(x =>
                        x.Name.LocalName == "session_id")?.Value;

                // Without a session the error text from the reply is shown, and the method returns
                // without changing any controls.
                if (string.IsNullOrWhiteSpace(session))
                {
                    string error =
                        loginDoc.Descendants()
                        .FirstOrDefault(x =>
                            x.Name.LocalName == "error")?.Value;

                    MessageBox.Show(
                        "HamQTH login failed.\r\n\r\n" +
                        (error ?? "Unknown error"),
                        "HamQTH Lookup");
                    return;
                }

                // Step 2 — Callsign Lookup
                string lookupUrl =
                    $"{xmlUrl}?id={Uri.EscapeDataString(session)}" +
                    $"&callsign={Uri.EscapeDataString(callsign)}" +
                    "&prg=QSOMemoryBook";

                // Session and callsign are escaped with Uri.EscapeDataString before going into the
                // query string.
                string lookupXml =
                    await client.GetStringAsync(lookupUrl);

                var lookupDoc =
                    System.Xml.Linq.XDocument.Parse(lookupXml);

                // Confirm a real callsign result was returned.
                string resultCallsign =
                    lookupDoc.Descendants()
                    .FirstOrDefault(x =>
                        x.Name.LocalName == "callsign")?.Value;

                // An empty callsign element is how the reply is read as not found. Control returns
                // normally, so the caller still switches to the live layout, but the entry combos
                // and END QSO stay disabled.
                if (string.IsNullOrWhiteSpace(resultCallsign))
                {
                    MessageBox.Show(
                        "Callsign '" + callsign.ToUpper() + "' was not found.",
                        "HamQTH Lookup",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    EnableLiveQsoEntry(false);
                    return;
                }

                // A real callsign was found.
                ShowLiveQsoControls();
                EnableLiveQsoEntry(true);

                string name =
                    lookupDoc.Descendants()
                    .FirstOrDefault(x =>
                        x.Name.LocalName == "nick")?.Value;

                string qth =
                    lookupDoc.Descendants()
                    .FirstOrDefault(x =>
                        x.Name.LocalName == "qth")?.Value;

                string country =
                    lookupDoc.Descendants()
                    .FirstOrDefault(x =>
                        x.Name.LocalName == "country")?.Value;

                // Joins the parts that are present. With nick, qth and country all set, the line
                // reads "nick — qth, country". When qth equals country (ignoring case), the
                // country is dropped to avoid showing it twice.
                string location = "";
                if (!string.IsNullOrWhiteSpace(name))
                    location = name;
                if (!string.IsNullOrWhiteSpace(qth))
                    location +=
                        (location.Length > 0 ? " — " : "") + qth;
                if (!string.IsNullOrWhiteSpace(country) &&
                    !string.Equals(qth, country,
                        StringComparison.OrdinalIgnoreCase))
                    location +=
                        (location.Length > 0 ? ", " : "") + country;

                lblOperator.Text = location;

                // Missing fields are stored as empty strings, never null. resultCallsign is
                // non-empty at this point, so its upper-case form is what gets saved.
                if (_activeMemory != null)
                {
                    _activeMemory.Callsign = resultCallsign?.ToUpper() ?? callsign.ToUpper();
                    _activeMemory.OperatorName = name ?? "";
                    _activeMemory.Qth = qth ?? "";
                    _activeMemory.Country = country ?? "";
                    _activeMemory.LookupProvider = "HamQTH";
                }

                if (!string.IsNullOrWhiteSpace(resultCallsign))
                    lblCallsign.Text = resultCallsign.ToUpper();
            }
        }


        /// <summary>
        /// Runs on every 250 ms radio tick and once when a memory starts. An offline rig clears the
        /// frequency and summary labels and returns. An online rig refreshes them and copies
        /// frequency, band and mode into any active memory.
        /// </summary>
        private void UpdateBookFrequency()
        {
            try
            {
                if (_omniRig.Rig1.Status == OmniRig.RigStatusX.ST_ONLINE)
                {
                    lblOnTheAir.Text = "ON THE AIR";
                    lblOnTheAir.ForeColor = Color.Green;

                    lblRadioStatus.Text = "Radio: Connected";
                }
                else
                {
                    lblOnTheAir.Text = "OFF THE AIR";
                    lblOnTheAir.ForeColor = Color.Red;

                    lblRadioStatus.Text = "Radio: Disconnected";

                    lblFrequency.Text = "";
                    lblQsoSummary.Text = "";
                    return;
                }
                // A zero or negative frequency leaves the labels and the memory as they were.
                int freqHz = _omniRig.Rig1.FreqA;

                if (freqHz > 0)
                {
                    // The last field is tens of hertz. For 7074530 Hz this gives mhz 7, khz 74 and
                    // hz 53, which is displayed as "7.074.53 MHz".
                    int mhz = freqHz / 1000000;
                    int khz = (freqHz % 1000000) / 1000;
                    int hz = (freqHz % 1000) / 10;

                    lblFrequency.Text =
                        $"{mhz}.{khz:000}.{hz:00} MHz";

                    string band = GetBandFromFrequency(freqHz);

                    string mode =
                        GetBookMode(_omniRig.Rig1.Mode);

                    // Date and local time follow the current culture's formats, while UTC is shown
                    // only as 24-hour hours and minutes.
                    DateTime localNow = DateTime.Now;
                    DateTime utcNow = DateTime.UtcNow;

                    lblQsoSummary.Text =
                        $"{localNow:MMMM d, yyyy}  •  " +
                        $"{localNow:h:mm tt} Local  •  " +
                        $"{utcNow:HH:mm} UTC  •  " +
                        band + "  •  " +
                        mode;

                    // The memory follows the rig until it is saved or dropped, so the stored band
                    // and mode are the last ones read before BOOKMARK, even after END QSO.
                    if (_activeMemory != null)
                    {
                        _activeMemory.FrequencyHz = freqHz;
                        _activeMemory.Band = band;
                        _activeMemory.Mode = mode;
                    }
                }
            }
            catch
            {
                // Any exception lands here, including the one raised when _omniRig is null. Only
                // the frequency label changes.
                lblFrequency.Text =
                    "Frequency unavailable";
            }
        }

        /// <summary>
        /// Polls the radio once, fills the pick lists, shows the default photo and the version,
        /// then opens the first NEW MEMORY prompt.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            UpdateBookFrequency();
            LoadLiveQsoPickLists();
            LoadDefaultQslPhoto();
            var version =
                System.Reflection.Assembly
                .GetExecutingAssembly()
                .GetName()
                .Version;

            lblVersion.Text =
                $"Version {version?.Major}.{version?.Minor}";
            // BeginInvoke queues the click until after the Shown handler returns, so the book is
            // painted before the modal prompt opens.
            BeginInvoke(new Action(() =>
            {
                btnNewMemory.PerformClick();
            }));
        }

        /// <summary>
        /// Converts hertz to MHz and tests inclusive HF ranges in order. For example, 14074000 Hz
        /// is 14.074 MHz and returns "20 Meters". Any frequency outside the listed ranges returns
        /// "Unknown Band".
        /// </summary>
        private string GetBandFromFrequency(int frequencyHz)
        {
            double mhz = frequencyHz / 1000000.0;

            if (mhz >= 1.8 && mhz <= 2.0)
                return "160 Meters";

            if (mhz >= 3.5 && mhz <= 4.0)
                return "80 Meters";

            if (mhz >= 5.0 && mhz <= 5.5)
                return "60 Meters";

            if (mhz >= 7.0 && mhz <= 7.3)
                return "40 Meters";

            if (mhz >= 10.100 && mhz <= 10.150)
                return "30 Meters";

            if (mhz >= 14.0 && mhz <= 14.35)
                return "20 Meters";

            if (mhz >= 18.068 && mhz <= 18.168)
                return "17 Meters";

            if (mhz >= 21.0 && mhz <= 21.45)
                return "15 Meters";

            if (mhz >= 24.890 && mhz <= 24.990)
                return "12 Meters";

            if (mhz >= 28.0 && mhz <= 29.7)
                return "10 Meters";

            return "Unknown Band";
        }

        /// <summary>
        /// Shows the rig's current mode name and its integer value. Any exception, including a null
        /// _omniRig, is reported in the message box and not rethrown.
        /// </summary>
        private void TestOmniRigMode()
        {
            try
            {
                OmniRig.RigX rig = _omniRig.Rig1;

                MessageBox.Show(
                    $"Mode: {rig.Mode}\r\n" +
                    $"Mode Value: {(int)rig.Mode}",
                    "Omni-Rig Mode Test");
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Omni-Rig mode test failed:\r\n\r\n" +
                    ex.Message,
                    "Omni-Rig Mode Test");
            }
        }

        /// <summary>
        /// Folds the upper and lower variants of SSB, CW and the digital modes into one label each,
        /// with the digital pair labelled "RTTY". Any other value falls back to the enum member's
        /// name.
        /// </summary>
        private string GetBookMode(OmniRig.RigParamX mode)
        {
            switch (mode)
            {
                case OmniRig.RigParamX.PM_SSB_U:
                case OmniRig.RigParamX.PM_SSB_L:
                    return "SSB";

                case OmniRig.RigParamX.PM_CW_U:
                case OmniRig.RigParamX.PM_CW_L:
                    return "CW";

                case OmniRig.RigParamX.PM_DIG_U:
                case OmniRig.RigParamX.PM_DIG_L:
                    return "RTTY";

                default:
                    return mode.ToString();
            }
        }
        #endregion
        /// <summary>
        /// Prompts for a callsign, validates it, creates a fresh _activeMemory, reads the radio and
        /// runs the HamQTH lookup. It then switches the right page to the live-entry layout and
        /// starts the END QSO flash. Cancelling the prompt or entering an invalid callsign leaves
        /// the current state as it is.
        /// </summary>
        private async void btnNewMemory_Click(object sender, EventArgs e)
        {
            RestoreNewMemoryTabVisual();
            // Yielding on the UI thread lets the restored tab repaint before ShowDialog starts its
            // modal loop.
            await System.Threading.Tasks.Task.Yield();

            using (frmNewMemory newMemoryForm = new frmNewMemory())
            {
                // This modal prompt must be owned by the book window.
                newMemoryForm.StartPosition = FormStartPosition.Manual;
                newMemoryForm.ShowInTaskbar = false;
                // This prompt is centred without the screen clamping that ShowOwnedBookDialog
                // applies. It copies TopMost from this form so it cannot open behind it.
                newMemoryForm.TopMost = this.TopMost;
                newMemoryForm.Location = new Point(
                    Left + (Width - newMemoryForm.Width) / 2,
                    Top + (Height - newMemoryForm.Height) / 2);
                newMemoryForm.Shown += (_, __) =>
                {
                    newMemoryForm.BringToFront();
                    newMemoryForm.Activate();
                    newMemoryForm.FocusCallsignEntry();
                };

                if (newMemoryForm.ShowDialog(this) == DialogResult.OK)
                {
                    string callsign = newMemoryForm.EnteredCallsign;

                    // Requires the whole string to be 1 to 3 letters or digits, then a digit, then
                    // 1 to 4 letters or digits, in any case. "W1AW" and "DL1ABC" pass, while "K"
                    // and "W1AW/P" fail.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(
                            callsign,
                            @"^[A-Z0-9]{1,3}[0-9][A-Z0-9]{1,4}$",
                            System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                    {
                        MessageBox.Show(
                            "'" + callsign.ToUpper() +
                            "' does not look like a valid amateur callsign.",
                            "QSO Memory Book",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        RestoreNewMemoryTabVisual();
                        return;
                    }

                    // The memory is created before the radio read and the lookup so that both can
                    // fill its fields. The callsign is stored as typed until the lookup replaces
                    // it with the upper-case result.
                    _activeMemory = new QsoMemory
                    {
                        MemoryType = "QSO",
                        Callsign = callsign,
                        QsoStartLocal = DateTime.Now,
                        QsoStartUtc = DateTime.UtcNow,
                        DateCreated = DateTime.Now
                    };

                    // With no radio only a notice is shown. The frequency, band and mode fields
                    // then stay unset.
                    if (_omniRig != null)
                    {
                        UpdateBookFrequency();
                    }
                    else
                    {
                        MessageBox.Show(
                            "Omni-Rig was not detected.\r\n\r\n" +
                            "Live radio information such as frequency " +
                            "and mode will not be available for this QSO.\r\n\r\n" +
                            "QSO Memory Book can otherwise continue normally.",
                            "Omni-Rig Not Available",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    // If the lookup throws, the layout changes below are skipped and only the
                    // error box appears, while _activeMemory stays set.
                    try
                    {
                        await LookupHamQthCallsignAsync(callsign);
                        lblMemoryHeader.Text =
                            "LIVE QSO";

                        // Clearing the combos fires their TextChanged handlers, which write empty
                        // values into the new memory and reset the matching left-page labels.
                        cboRstSent.Text = "";
                        cboRstReceived.Text = "";
                        cboRadio.Text = "";
                        cboAntenna.Text = "";
                        cboPower.Text = "";

                        btnBookmark.Visible = false;

                        lblMemoryStory.Visible = false;
                        txtMemoryStory.Visible = false;

                        lblOperatorNotes.Visible = false;
                        txtOperatorNotes.Visible = false;

                        btnEndQso.Visible = true;
                        btnEndQso.BackColor = Color.Green;
                        btnEndQso.ForeColor = Color.White;

                        // Toggles END QSO between green and grey every 800 ms until it is clicked.
                        tmrEndQsoFlash.Start();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                            "Callsign lookup failed:\r\n\r\n" + ex.Message,
                            "New QSO Memory");
                    }
                }
                // Also runs after a cancelled prompt, so the tab is restored on every path except
                // an invalid callsign, which restores it before returning.
                RestoreNewMemoryTabVisual();
            }
        }

        /// <summary>
        /// The timer is enabled from startup, so the book keeps tracking the rig whether or not a
        /// memory is active.
        /// </summary>
        private void tmrRadio_Tick(object sender, EventArgs e)
        {
            UpdateBookFrequency();
        }

        /// <summary>
        /// Rebuilds the whole report line from both combos, so it stays consistent whichever box
        /// changed. For example, sent "59" and received "57" display as "RST Sent: 59  •  RST
        /// Received: 57".
        /// </summary>
        private void cboRstSent_TextChanged(object sender, EventArgs e)
        {
            string rstSent = cboRstSent.Text.Trim();
            string rstReceived = cboRstReceived.Text.Trim();

            lblSignalReports.Text =
                "RST Sent: " + rstSent +
                "  •  RST Received: " + rstReceived;

            if (_activeMemory != null)
                _activeMemory.RstSent = rstSent;
        }

        /// <summary>
        /// Builds the same report line as the sent handler but stores only the received report.
        /// </summary>
        private void cboRstReceived_TextChanged(object sender, EventArgs e)
        {
            string rstSent = cboRstSent.Text.Trim();
            string rstReceived = cboRstReceived.Text.Trim();

            lblSignalReports.Text =
                "RST Sent: " + rstSent +
                "  •  RST Received: " + rstReceived;

            if (_activeMemory != null)
                _activeMemory.RstReceived = rstReceived;
        }

        /// <summary>
        /// The label updates even with no memory, and the memory receives the trimmed text.
        /// </summary>
        private void cboRadio_TextChanged(object sender, EventArgs e)
        {
            string radio = cboRadio.Text.Trim();

            lblRadio.Text = "Radio: " + radio;

            if (_activeMemory != null)
                _activeMemory.TheirRadio = radio;
        }

        /// <summary>
        /// Same pattern as the radio handler: the trimmed text goes to the label and, when a memory
        /// exists, to TheirAntenna.
        /// </summary>
        private void cboAntenna_TextChanged(object sender, EventArgs e)
        {
            string antenna = cboAntenna.Text.Trim();

            lblAntenna.Text = "Antenna: " + antenna;

            if (_activeMemory != null)
                _activeMemory.TheirAntenna = antenna;
        }

        /// <summary>
        /// Same pattern for power. Free text is accepted, so values outside the list such as
        /// "Other" are stored as typed.
        /// </summary>
        private void cboPower_TextChanged(object sender, EventArgs e)
        {
            string power = cboPower.Text.Trim();

            lblPower.Text = "Power: " + power;

            if (_activeMemory != null)
                _activeMemory.TheirPower = power;
        }

        /// <summary>
        /// Uses the current colour as the flash state. Because the start code sets Color.Green, the
        /// first tick turns the button grey.
        /// </summary>
        private void tmrEndQsoFlash_Tick(object sender, EventArgs e)
        {
            if (btnEndQso.BackColor == Color.Green)
            {
                btnEndQso.BackColor = Color.DimGray;
                btnEndQso.ForeColor = Color.White;
            }
            else
            {
                btnEndQso.BackColor = Color.Green;
                btnEndQso.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Stamps the end times, stops the flash and hides END QSO. It then reveals the story and
        /// note boxes and the BOOKMARK button. The live combos stay visible, so reports can still
        /// be changed before saving.
        /// </summary>
        private void btnEndQso_Click(object sender, EventArgs e)
        {
            if (_activeMemory != null)
            {
                _activeMemory.QsoEndLocal = DateTime.Now;
                _activeMemory.QsoEndUtc = DateTime.UtcNow;
            }

            tmrEndQsoFlash.Stop();

            btnEndQso.BackColor = Color.DimGray;
            btnEndQso.ForeColor = Color.White;
            btnEndQso.Visible = false;

            // Update right-page heading
            lblMemoryHeader.Text = "THE MEMORY";

            // Reveal memory-story entry box
            lblMemoryStory.Visible = true;
            txtMemoryStory.Visible = true;
            txtMemoryStory.Clear();
            txtMemoryStory.Focus();

            // Reveal operator-note entry box
            lblOperatorNotes.Visible = true;
            txtOperatorNotes.Visible = true;
            txtOperatorNotes.Clear();

            // Reveal Bookmark button
            btnBookmark.Visible = true;
        }

        /// <summary>
        /// Saves the active memory with the story, notes and both RST values read fresh from the
        /// controls. Success clears the book for the next contact. Failure keeps the memory and the
        /// typed text so the save can be retried.
        /// </summary>
        private void btnBookmark_Click(object sender, EventArgs e)
        {
            if (_activeMemory == null)
            {
                MessageBox.Show(
                    "There is no active QSO memory to bookmark.",
                    "QSO Memory Book",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            _activeMemory.MemoryStory = txtMemoryStory.Text.Trim();
            _activeMemory.OperatorNotes = txtOperatorNotes.Text.Trim();
            _activeMemory.RstSent = cboRstSent.Text.Trim();
            _activeMemory.RstReceived = cboRstReceived.Text.Trim();

            try
            {
                // Returns the id that DatabaseManager assigns to the stored memory, which is shown
                // to the user.
                long memoryId = _databaseManager.AddQsoMemory(_activeMemory);

                MessageBox.Show(
                    $"QSO memory bookmarked successfully.\r\n\r\n" +
                    $"Memory ID: {memoryId}",
                    "QSO Memory Book",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                _activeMemory = null;

                // ResetForNewQso does not hide BOOKMARK or restore the heading, so BOOKMARK is
                // hidden here instead.
                ResetForNewQso();

                btnNewMemory.Enabled = true;
                btnBookmark.Visible = false;
                // Reloads the radio and antenna lists from the database after the save.
                LoadLiveQsoPickLists();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "Unable to bookmark QSO memory:\r\n\r\n" + ex.Message,
                    "QSO Memory Book",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Replaces the radio and antenna items set in InitializeComponent with the database lists.
        /// The power and RST lists keep their built-in items.
        /// </summary>
        private void LoadLiveQsoPickLists()
        {
            cboRadio.Items.Clear();
            cboAntenna.Items.Clear();

            foreach (string radio in _databaseManager.GetRadioPickList())
                cboRadio.Items.Add(radio);

            foreach (string antenna in _databaseManager.GetAntennaPickList())
                cboAntenna.Items.Add(antenna);
        }
        /// <summary>
        /// Opens a single-file image picker and shows the chosen file from its path. Cancelling, or
        /// a file that is not a readable image, leaves both the photo and the memory unchanged. The
        /// path is stored only when a memory is active.
        /// </summary>
        private void SelectQslPhoto()
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Title = "Select QSL Card / Photo";
                dlg.Filter = "Image Files|*.jpg;*.jpeg;*.png;*.bmp|" +
                             "JPEG Files|*.jpg;*.jpeg|" +
                             "PNG Files|*.png|" +
                             "Bitmap Files|*.bmp";
                dlg.Multiselect = false;

                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;

                // The photo loads at once, so a file that is not a readable image is refused here
                // and the memory keeps its earlier photo.
                try
                {
                    picQslPhoto.ImageLocation = dlg.FileName;
                }
                catch (Exception)
                {
                    MessageBox.Show(
                        "The QSL photo could not be loaded.",
                        "QSO Memory Book",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }

                if (_activeMemory != null)
                    _activeMemory.QslPhotoPath = dlg.FileName;
				// Stretch the selected QSL photo to fill the frame.
				picQslPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
            }
        }

        /// <summary>
        /// Looks for Images/QSOMemoryBook.png beside the executable. If the file is absent, the
        /// picture box keeps whatever it showed before.
        /// </summary>
        private void LoadDefaultQslPhoto()
        {
            string path = System.IO.Path.Combine(
                AppContext.BaseDirectory,
                "Images",
                "QSOMemoryBook.png");

            if (System.IO.File.Exists(path))
            {
                picQslPhoto.ImageLocation = path;
				// Keep QSL photo fully visible without cropping.
				picQslPhoto.SizeMode = PictureBoxSizeMode.Zoom;
            }
        }

        /// <summary>
        /// Clears every contact label and entry box, hides the story, notes and live-entry
        /// controls, and drops _activeMemory. The combos are cleared while a memory may still be
        /// set, so their handlers write empty values into it before it is dropped. The heading, END
        /// QSO and BOOKMARK are left for callers to set.
        /// </summary>
        private void ResetForNewQso()
        {
            // Warm contact/operator area
            lblCallsign.Text = "";
            lblOperator.Text = "";
            lblSignalReports.Text = "RST Sent:   •  RST Received:";

            // Neutral resource items
            lblRadio.Text = "Radio:";
            lblAntenna.Text = "Antenna:";
            lblPower.Text = "Power:";

            // Clear live-entry controls
            cboRstReceived.Text = "";
            cboRstSent.Text = "";
            cboRadio.Text = "";
            cboAntenna.Text = "";
            cboPower.Text = "";
            lblSignalReports.Text =
                "RST Sent:   •  RST Received:";

            // Clear memory area
            txtMemoryStory.Clear();
            txtOperatorNotes.Clear();
            lblMemoryStory.Visible = false;
            txtMemoryStory.Visible = false;
            lblOperatorNotes.Visible = false;
            txtOperatorNotes.Visible = false;

            _activeMemory = null;

            // Live-only controls remain hidden until bookmark is ready
            HideLiveQsoControls();

            LoadDefaultQslPhoto();
        }
        /// <summary>
        /// Asks for confirmation only while a memory is active. That includes one whose lookup
        /// failed, because _activeMemory is still set in that case.
        /// </summary>
        private void btnCloseBook_Click(object sender, EventArgs e)
        {
            if (_activeMemory != null)
            {
                DialogResult result = MessageBox.Show(
                    "A QSO memory is still active and has not been bookmarked.\r\n\r\n" +
                    "Close the book and discard this QSO?",
                    "Close QSO Memory Book",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);

                if (result != DialogResult.Yes)
                    return;
            }

            Close();
        }
        /// <summary>
        /// Changes only the Enabled state, not visibility, and also covers END QSO.
        /// </summary>
        private void EnableLiveQsoEntry(bool enabled)
        {
            cboRstSent.Enabled = enabled;
            cboRstReceived.Enabled = enabled;
            cboRadio.Enabled = enabled;
            cboAntenna.Enabled = enabled;
            cboPower.Enabled = enabled;
            btnEndQso.Enabled = enabled;
        }
        /// <summary>
        /// Makes the live-entry labels and combos visible and enabled. END QSO is left as it is.
        /// </summary>
        private void ShowLiveQsoControls()
        {
            lblRstSent.Visible = true;
            lblLiveRst.Visible = true;
            lblLiveRadio.Visible = true;
            lblLiveAntenna.Visible = true;
            lblLivePower.Visible = true;

            cboRstSent.Visible = true;
            cboRstReceived.Visible = true;
            cboRadio.Visible = true;
            cboAntenna.Visible = true;
            cboPower.Visible = true;

            cboRstSent.Enabled = true;

            cboRstReceived.Enabled = true;
            cboRadio.Enabled = true;
            cboAntenna.Enabled = true;
            cboPower.Enabled = true;
        }

        /// <summary>
        /// Hides and disables the live-entry labels and combos so nothing can be typed into them
        /// between contacts.
        /// </summary>
        private void HideLiveQsoControls()
        {
            lblRstSent.Visible = false;
            lblLiveRst.Visible = false;
            lblLiveRadio.Visible = false;
            lblLiveAntenna.Visible = false;
            lblLivePower.Visible = false;

            cboRstSent.Visible = false;
            cboRstReceived.Visible = false;
            cboRadio.Visible = false;
            cboAntenna.Visible = false;
            cboPower.Visible = false;

            cboRstSent.Enabled = false;
            cboRstReceived.Enabled = false;
            cboRadio.Enabled = false;
            cboAntenna.Enabled = false;
            cboPower.Enabled = false;
        }

        /// <summary>
        /// Clicking the photo frame is the only way to choose a QSL image.
        /// </summary>
        private void picQslPhoto_Click(object sender, EventArgs e)
        {
            SelectQslPhoto();
        }

        /// <summary>
        /// Disposing components also stops the radio and flash timers.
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
        /// Builds every control and wires the events. The radio timer is enabled at 250 ms, the
        /// form is TopMost, and END QSO, BOOKMARK and the story and note boxes start hidden.
        /// Positions, sizes and colours for the frame and tabs are overridden afterwards by the
        /// constructor's restyling step.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblRadioStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblVersion = new System.Windows.Forms.ToolStripStatusLabel();
            this.pnlBook = new System.Windows.Forms.Panel();
            this.btnCloseBook = new System.Windows.Forms.Button();
            this.btnEndQso = new System.Windows.Forms.Button();
            this.btnNewMemory = new System.Windows.Forms.Button();
            this.tlpBook = new System.Windows.Forms.TableLayoutPanel();
            this.pnlLeftPage = new System.Windows.Forms.Panel();
            this.lblQslPhoto = new System.Windows.Forms.Label();
            this.picQslPhoto = new System.Windows.Forms.PictureBox();
            this.lblAntenna = new System.Windows.Forms.Label();
            this.lblPower = new System.Windows.Forms.Label();
            this.lblRadio = new System.Windows.Forms.Label();
            this.lblSignalReports = new System.Windows.Forms.Label();
            this.lblFrequency = new System.Windows.Forms.Label();
            this.lblOnTheAir = new System.Windows.Forms.Label();
            this.lblQsoSummary = new System.Windows.Forms.Label();
            this.lblOperator = new System.Windows.Forms.Label();
            this.lblCallsign = new System.Windows.Forms.Label();
            this.lblContactHeader = new System.Windows.Forms.Label();
            this.pnlRightPage = new System.Windows.Forms.Panel();
            this.cboRstSent = new System.Windows.Forms.ComboBox();
            this.lblRstSent = new System.Windows.Forms.Label();
            this.btnBookmark = new System.Windows.Forms.Button();
            this.txtOperatorNotes = new System.Windows.Forms.TextBox();
            this.lblOperatorNotes = new System.Windows.Forms.Label();
            this.txtMemoryStory = new System.Windows.Forms.TextBox();
            this.lblMemoryStory = new System.Windows.Forms.Label();
            this.cboPower = new System.Windows.Forms.ComboBox();
            this.lblLivePower = new System.Windows.Forms.Label();
            this.cboAntenna = new System.Windows.Forms.ComboBox();
            this.lblLiveAntenna = new System.Windows.Forms.Label();
            this.cboRadio = new System.Windows.Forms.ComboBox();
            this.lblLiveRadio = new System.Windows.Forms.Label();
            this.cboRstReceived = new System.Windows.Forms.ComboBox();
            this.lblLiveRst = new System.Windows.Forms.Label();
            this.lblMemoryHeader = new System.Windows.Forms.Label();
            this.tmrRadio = new System.Windows.Forms.Timer(this.components);
            this.tmrEndQsoFlash = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.pnlBook.SuspendLayout();
            this.tlpBook.SuspendLayout();
            this.pnlLeftPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picQslPhoto)).BeginInit();
            this.pnlRightPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.lblRadioStatus,
            this.lblVersion});
            this.statusStrip1.Location = new System.Drawing.Point(0, 639);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1204, 22);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(39, 17);
            this.lblStatus.Text = "Ready";
            // 
            // lblRadioStatus
            // 
            this.lblRadioStatus.Name = "lblRadioStatus";
            this.lblRadioStatus.Size = new System.Drawing.Size(1087, 17);
            this.lblRadioStatus.Spring = true;
            this.lblRadioStatus.Text = "Radio: Disconnected";
            // 
            // lblVersion
            // 
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(63, 17);
            this.lblVersion.Text = "Version 1.0";
            // 
            // pnlBook
            // 
            this.pnlBook.BackColor = System.Drawing.Color.DimGray;
            this.pnlBook.Controls.Add(this.btnCloseBook);
            this.pnlBook.Controls.Add(this.btnEndQso);
            this.pnlBook.Controls.Add(this.btnNewMemory);
            this.pnlBook.Controls.Add(this.tlpBook);
            this.pnlBook.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBook.Location = new System.Drawing.Point(0, 0);
            this.pnlBook.Name = "pnlBook";
            this.pnlBook.Padding = new System.Windows.Forms.Padding(35, 30, 35, 30);
            this.pnlBook.Size = new System.Drawing.Size(1204, 639);
            this.pnlBook.TabIndex = 1;
            // 
            // btnCloseBook
            // 
            this.btnCloseBook.BackColor = System.Drawing.Color.DarkRed;
            this.btnCloseBook.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloseBook.ForeColor = System.Drawing.Color.White;
            this.btnCloseBook.Location = new System.Drawing.Point(834, 1);
            this.btnCloseBook.Name = "btnCloseBook";
            this.btnCloseBook.Size = new System.Drawing.Size(100, 32);
            this.btnCloseBook.TabIndex = 3;
            this.btnCloseBook.Text = "CLOSE BOOK";
            this.btnCloseBook.UseVisualStyleBackColor = false;
            this.btnCloseBook.Click += new System.EventHandler(this.btnCloseBook_Click);
            // 
            // btnEndQso
            // 
            this.btnEndQso.BackColor = System.Drawing.Color.ForestGreen;
            this.btnEndQso.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEndQso.ForeColor = System.Drawing.Color.White;
            this.btnEndQso.Location = new System.Drawing.Point(940, 1);
            this.btnEndQso.Name = "btnEndQso";
            this.btnEndQso.Size = new System.Drawing.Size(100, 32);
            this.btnEndQso.TabIndex = 2;
            this.btnEndQso.Text = "END QSO";
            this.btnEndQso.UseVisualStyleBackColor = false;
            this.btnEndQso.Visible = false;
            this.btnEndQso.Click += new System.EventHandler(this.btnEndQso_Click);
            // 
            // btnNewMemory
            // 
            this.btnNewMemory.BackColor = System.Drawing.Color.DarkKhaki;
            this.btnNewMemory.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNewMemory.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnNewMemory.Location = new System.Drawing.Point(40, 1);
            this.btnNewMemory.Name = "btnNewMemory";
            this.btnNewMemory.Size = new System.Drawing.Size(100, 32);
            this.btnNewMemory.TabIndex = 1;
            this.btnNewMemory.Text = " NEW MEMORY";
            this.btnNewMemory.UseVisualStyleBackColor = false;
            this.btnNewMemory.Click += new System.EventHandler(this.btnNewMemory_Click);
            // 
            // tlpBook
            // 
            this.tlpBook.ColumnCount = 3;
            this.tlpBook.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.5F));
            this.tlpBook.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 1F));
            this.tlpBook.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49.5F));
            this.tlpBook.Controls.Add(this.pnlLeftPage, 0, 0);
            this.tlpBook.Controls.Add(this.pnlRightPage, 2, 0);
            this.tlpBook.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBook.Location = new System.Drawing.Point(35, 30);
            this.tlpBook.Name = "tlpBook";
            this.tlpBook.RowCount = 1;
            this.tlpBook.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBook.Size = new System.Drawing.Size(1014, 579);
            this.tlpBook.TabIndex = 0;
            // 
            // pnlLeftPage
            // 
            this.pnlLeftPage.BackColor = System.Drawing.Color.OldLace;
            this.pnlLeftPage.Controls.Add(this.lblQslPhoto);
            this.pnlLeftPage.Controls.Add(this.picQslPhoto);
            this.pnlLeftPage.Controls.Add(this.lblAntenna);
            this.pnlLeftPage.Controls.Add(this.lblPower);
            this.pnlLeftPage.Controls.Add(this.lblRadio);
            this.pnlLeftPage.Controls.Add(this.lblSignalReports);
            this.pnlLeftPage.Controls.Add(this.lblFrequency);
            this.pnlLeftPage.Controls.Add(this.lblOnTheAir);
            this.pnlLeftPage.Controls.Add(this.lblQsoSummary);
            this.pnlLeftPage.Controls.Add(this.lblOperator);
            this.pnlLeftPage.Controls.Add(this.lblCallsign);
            this.pnlLeftPage.Controls.Add(this.lblContactHeader);
            this.pnlLeftPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLeftPage.Location = new System.Drawing.Point(5, 5);
            this.pnlLeftPage.Margin = new System.Windows.Forms.Padding(5, 5, 0, 5);
            this.pnlLeftPage.Name = "pnlLeftPage";
            this.pnlLeftPage.Padding = new System.Windows.Forms.Padding(30, 25, 30, 25);
            this.pnlLeftPage.Size = new System.Drawing.Size(496, 569);
            this.pnlLeftPage.TabIndex = 0;
            // 
            // lblQslPhoto
            // 
            this.lblQslPhoto.AutoSize = true;
            this.lblQslPhoto.Location = new System.Drawing.Point(175, 365);
            this.lblQslPhoto.Name = "lblQslPhoto";
            this.lblQslPhoto.Size = new System.Drawing.Size(112, 15);
            this.lblQslPhoto.TabIndex = 11;
            this.lblQslPhoto.Text = "QSL CARD / PHOTO";
            // 
            // picQslPhoto
            // 
            this.picQslPhoto.BackColor = System.Drawing.Color.White;
            this.picQslPhoto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picQslPhoto.Location = new System.Drawing.Point(130, 381);
			this.picQslPhoto.Name = "picQslPhoto";
            this.picQslPhoto.Size = new System.Drawing.Size(216, 144);
			this.picQslPhoto.SizeMode = PictureBoxSizeMode.Zoom;
			this.picQslPhoto.TabIndex = 10;
            // Loads each photo at once: Mono loads ImageLocation in the background and throws when
            // the next photo is set before that load ends (the constructor and Shown both set it).
            this.picQslPhoto.WaitOnLoad = true;
            this.picQslPhoto.TabStop = false;
            this.picQslPhoto.Click += new System.EventHandler(this.picQslPhoto_Click);
            // 
            // lblAntenna
            // 
            this.lblAntenna.AutoSize = true;
            this.lblAntenna.Location = new System.Drawing.Point(196, 323);
            this.lblAntenna.Name = "lblAntenna";
            this.lblAntenna.Size = new System.Drawing.Size(55, 15);
            this.lblAntenna.TabIndex = 9;
            this.lblAntenna.Text = "Antenna:";
            // 
            // lblPower
            // 
            this.lblPower.AutoSize = true;
            this.lblPower.Location = new System.Drawing.Point(202, 341);
            this.lblPower.Name = "lblPower";
            this.lblPower.Size = new System.Drawing.Size(43, 15);
            this.lblPower.TabIndex = 8;
            this.lblPower.Text = "Power:";
            // 
            // lblRadio
            // 
            this.lblRadio.AutoSize = true;
            this.lblRadio.Location = new System.Drawing.Point(205, 305);
            this.lblRadio.Name = "lblRadio";
            this.lblRadio.Size = new System.Drawing.Size(40, 15);
            this.lblRadio.TabIndex = 7;
            this.lblRadio.Text = "Radio:";
            // 
            // lblSignalReports
            // 
            this.lblSignalReports.AutoSize = false;
            this.lblSignalReports.Dock = DockStyle.Top;
            this.lblSignalReports.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSignalReports.Location = new System.Drawing.Point(30, 265);
            this.lblSignalReports.Name = "lblSignalReports";
            this.lblSignalReports.Size = new System.Drawing.Size(436, 38);
            this.lblSignalReports.TabIndex = 6;
            this.lblSignalReports.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFrequency
            // 
            this.lblFrequency.AutoSize = false;
            this.lblFrequency.Dock = DockStyle.Top;
            this.lblFrequency.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrequency.Location = new System.Drawing.Point(30, 215);
            this.lblFrequency.Name = "lblFrequency";
            this.lblFrequency.Size = new System.Drawing.Size(436, 50);
            this.lblFrequency.TabIndex = 5;
            this.lblFrequency.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOnTheAir
            // 
            this.lblOnTheAir.AutoSize = false;
            this.lblOnTheAir.Dock = DockStyle.Top;
            this.lblOnTheAir.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOnTheAir.Location = new System.Drawing.Point(30, 170);
            this.lblOnTheAir.Name = "lblOnTheAir";
            this.lblOnTheAir.Size = new System.Drawing.Size(436, 45);
            this.lblOnTheAir.TabIndex = 4;
            this.lblOnTheAir.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // lblQsoSummary
            // 
            this.lblQsoSummary.AutoSize = false;
            this.lblQsoSummary.Dock = DockStyle.Top;
            this.lblQsoSummary.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblQsoSummary.Location = new System.Drawing.Point(30, 147);
            this.lblQsoSummary.Name = "lblQsoSummary";
            this.lblQsoSummary.Size = new System.Drawing.Size(436, 23);
            this.lblQsoSummary.TabIndex = 3;
            this.lblQsoSummary.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblOperator
            // 
            this.lblOperator.AutoSize = false;
            this.lblOperator.Dock = DockStyle.Top;
            this.lblOperator.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOperator.Location = new System.Drawing.Point(30, 115);
            this.lblOperator.Name = "lblOperator";
            this.lblOperator.Size = new System.Drawing.Size(436, 32);
            this.lblOperator.TabIndex = 2;
            this.lblOperator.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCallsign
            // 
            this.lblCallsign.AutoSize = false;
            this.lblCallsign.Dock = DockStyle.Top;
            this.lblCallsign.Font = new System.Drawing.Font("Segoe UI", 27.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCallsign.Location = new System.Drawing.Point(30, 60);
            this.lblCallsign.Name = "lblCallsign";
            this.lblCallsign.Size = new System.Drawing.Size(436, 55);
            this.lblCallsign.TabIndex = 1;
            this.lblCallsign.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblContactHeader
            // 
            this.lblContactHeader.AutoSize = false;
            this.lblContactHeader.Dock = DockStyle.Top;
            this.lblContactHeader.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContactHeader.Location = new System.Drawing.Point(30, 25);
            this.lblContactHeader.Name = "lblContactHeader";
            this.lblContactHeader.Size = new System.Drawing.Size(436, 35);
            this.lblContactHeader.TabIndex = 0;
            this.lblContactHeader.Text = "THE CONTACT";
            this.lblContactHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlRightPage
            // 
            this.pnlRightPage.BackColor = System.Drawing.Color.OldLace;
            this.pnlRightPage.Controls.Add(this.cboRstSent);
            this.pnlRightPage.Controls.Add(this.lblRstSent);
            this.pnlRightPage.Controls.Add(this.btnBookmark);
            this.pnlRightPage.Controls.Add(this.txtOperatorNotes);
            this.pnlRightPage.Controls.Add(this.lblOperatorNotes);
            this.pnlRightPage.Controls.Add(this.txtMemoryStory);
            this.pnlRightPage.Controls.Add(this.lblMemoryStory);
            this.pnlRightPage.Controls.Add(this.cboPower);
            this.pnlRightPage.Controls.Add(this.lblLivePower);
            this.pnlRightPage.Controls.Add(this.cboAntenna);
            this.pnlRightPage.Controls.Add(this.lblLiveAntenna);
            this.pnlRightPage.Controls.Add(this.cboRadio);
            this.pnlRightPage.Controls.Add(this.lblLiveRadio);
            this.pnlRightPage.Controls.Add(this.cboRstReceived);
            this.pnlRightPage.Controls.Add(this.lblLiveRst);
            this.pnlRightPage.Controls.Add(this.lblMemoryHeader);
            this.pnlRightPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRightPage.Location = new System.Drawing.Point(511, 5);
            this.pnlRightPage.Margin = new System.Windows.Forms.Padding(0, 5, 5, 5);
            this.pnlRightPage.Name = "pnlRightPage";
            this.pnlRightPage.Padding = new System.Windows.Forms.Padding(30, 25, 30, 25);
            this.pnlRightPage.Size = new System.Drawing.Size(498, 569);
            this.pnlRightPage.TabIndex = 1;
            // 
            // cboRstSent
            // 

this.cboRstSent.FormattingEnabled = true;
this.cboRstSent.Items.AddRange(new object[]
{
    "59",
    "59+10",
    "59+20",
    "58",
    "57",
    "56",
    "55",
    "54",
    "53",
    "52",
    "51",
    "50",
    "49",
    "48",
    "47",
    "46",
    "45",
    "44",
    "43",
    "41"
});
this.cboRstSent.Location = new System.Drawing.Point(108, 89);
this.cboRstSent.Name = "cboRstSent";
this.cboRstSent.Size = new System.Drawing.Size(57, 23);
this.cboRstSent.TabIndex = 15;
            this.cboRstSent.TextChanged += new System.EventHandler(this.cboRstSent_TextChanged);
            // 
            // lblRstSent
            // 
            this.lblRstSent.AutoSize = true;
            this.lblRstSent.Location = new System.Drawing.Point(49, 92);
            this.lblRstSent.Name = "lblRstSent";
            this.lblRstSent.Size = new System.Drawing.Size(56, 15);
            this.lblRstSent.TabIndex = 14;
            this.lblRstSent.Text = "RST Sent:";
            // 
            // btnBookmark
            // 
            this.btnBookmark.BackColor = System.Drawing.Color.ForestGreen;
            this.btnBookmark.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBookmark.ForeColor = System.Drawing.Color.White;
            this.btnBookmark.Location = new System.Drawing.Point(332, 524);
            this.btnBookmark.Name = "btnBookmark";
            this.btnBookmark.Size = new System.Drawing.Size(164, 39);
            this.btnBookmark.TabIndex = 13;
            this.btnBookmark.Text = "BOOKMARK THIS QSO";
            this.btnBookmark.UseVisualStyleBackColor = false;
            this.btnBookmark.Visible = false;
            this.btnBookmark.Click += new System.EventHandler(this.btnBookmark_Click);
            // 
            // txtOperatorNotes
            // 
            this.txtOperatorNotes.BackColor = System.Drawing.Color.MistyRose;
            this.txtOperatorNotes.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtOperatorNotes.Location = new System.Drawing.Point(21, 423);
            this.txtOperatorNotes.Multiline = true;
            this.txtOperatorNotes.Name = "txtOperatorNotes";
            this.txtOperatorNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtOperatorNotes.Size = new System.Drawing.Size(461, 96);
            this.txtOperatorNotes.TabIndex = 12;
			this.txtOperatorNotes.Visible = false;
            // 
            // lblOperatorNotes
            // 
            this.lblOperatorNotes.AutoSize = true;
            this.lblOperatorNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOperatorNotes.Location = new System.Drawing.Point(21, 404);
            this.lblOperatorNotes.Name = "lblOperatorNotes";
            this.lblOperatorNotes.Size = new System.Drawing.Size(243, 15);
            this.lblOperatorNotes.TabIndex = 11;
            this.lblOperatorNotes.Text = "Things to Remember About This Operator:";
			this.lblOperatorNotes.Visible = false;
            // 
            // txtMemoryStory
            // 
            this.txtMemoryStory.BackColor = System.Drawing.Color.MistyRose;
            this.txtMemoryStory.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMemoryStory.Location = new System.Drawing.Point(27, 282);
            this.txtMemoryStory.Multiline = true;
            this.txtMemoryStory.Name = "txtMemoryStory";
            this.txtMemoryStory.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMemoryStory.Size = new System.Drawing.Size(455, 98);
            this.txtMemoryStory.TabIndex = 10;
			this.txtMemoryStory.Visible = false;
            // 
            // lblMemoryStory
            // 
            this.lblMemoryStory.AutoSize = true;
            this.lblMemoryStory.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMemoryStory.Location = new System.Drawing.Point(27, 257);
            this.lblMemoryStory.Name = "lblMemoryStory";
            this.lblMemoryStory.Size = new System.Drawing.Size(108, 15);
            this.lblMemoryStory.TabIndex = 9;
            this.lblMemoryStory.Text = "Why I Remember:";
			this.lblMemoryStory.Visible = false;
            // 
            // cboPower
            // 

this.cboPower.FormattingEnabled = true;
this.cboPower.Items.AddRange(new object[]
{
    "1 W",
    "2 W",
    "5 W",
    "10 W",
    "25 W",
    "50 W",
    "75 W",
    "100 W",
    "200 W",
    "500 W",
    "1 kW",
    "1.5 kW",
    "Other"
});
this.cboPower.Location = new System.Drawing.Point(108, 205);
            this.cboPower.Name = "cboPower";
            this.cboPower.Size = new System.Drawing.Size(57, 23);
            this.cboPower.TabIndex = 8;
            this.cboPower.TextChanged += new System.EventHandler(this.cboPower_TextChanged);
			// 
			// lblLivePower
            // 
            this.lblLivePower.AutoSize = true;
            this.lblLivePower.Location = new System.Drawing.Point(62, 210);
            this.lblLivePower.Name = "lblLivePower";
            this.lblLivePower.Size = new System.Drawing.Size(43, 15);
            this.lblLivePower.TabIndex = 7;
            this.lblLivePower.Text = "Power:";
            // 
            // cboAntenna
            // 
this.cboAntenna.FormattingEnabled = true;
this.cboAntenna.Items.AddRange(new object[]
{
    "Dipole",
    "Half-Wave Dipole",
    "Inverted-V",
    "End-Fed Half-Wave (EFHW)",
    "Vertical",
    "Magnetic Loop",
    "2-Element Yagi",
    "3-Element Yagi",
    "Hexbeam",
    "Delta Loop",
    "Long Wire",
    "Other"
});
this.cboAntenna.Location = new System.Drawing.Point(108, 176);
            this.cboAntenna.Name = "cboAntenna";
            this.cboAntenna.Size = new System.Drawing.Size(190, 23);
            this.cboAntenna.TabIndex = 6;
            this.cboAntenna.TextChanged += new System.EventHandler(this.cboAntenna_TextChanged);
			// 
			// lblLiveAntenna
			// 
			this.lblLiveAntenna.AutoSize = true;
			this.lblLiveAntenna.Location = new System.Drawing.Point(50, 178);
			this.lblLiveAntenna.Name = "lblLiveAntenna";
			this.lblLiveAntenna.Size = new System.Drawing.Size(55, 15);
            this.lblLiveAntenna.TabIndex = 5;
            this.lblLiveAntenna.Text = "Antenna:";
            // 
            // cboRadio
            // 
this.cboRadio.FormattingEnabled = true;
this.cboRadio.Items.AddRange(new object[]
{
    "Icom IC-7300",
    "Icom IC-7610",
    "Icom IC-705",
    "Yaesu FT-991A",
    "Yaesu FTDX10",
    "Yaesu FTDX101D",
    "Yaesu FT-101",
    "Yaesu FT-101E",
    "Yaesu FT-101EE",
    "Kenwood TS-590SG",
    "Kenwood TS-890S",
    "Elecraft K3",
    "Elecraft K4",
    "FlexRadio",
    "Other"
});
this.cboRadio.Location = new System.Drawing.Point(108, 147);
this.cboRadio.Name = "cboRadio";
this.cboRadio.Size = new System.Drawing.Size(190, 23);
this.cboRadio.TabIndex = 4;
            this.cboRadio.TextChanged += new System.EventHandler(this.cboRadio_TextChanged);
            // 
            // lblLiveRadio
            // 
            this.lblLiveRadio.AutoSize = true;
            this.lblLiveRadio.Location = new System.Drawing.Point(64, 149);
            this.lblLiveRadio.Name = "lblLiveRadio";
            this.lblLiveRadio.Size = new System.Drawing.Size(40, 15);
            this.lblLiveRadio.TabIndex = 3;
            this.lblLiveRadio.Text = "Radio:";
            // 
            // cboRstReceived
            // 

this.cboRstReceived.FormattingEnabled = true;
this.cboRstReceived.Items.AddRange(new object[]
{
    "59",
    "59+10",
    "59+20",
    "58",
    "57",
    "56",
    "55",
    "54",
    "53",
    "52",
    "51",
    "50",
    "49",
    "48",
    "47",
    "46",
    "45",
    "44",
    "43",
    "41"
});
this.cboRstReceived.Location = new System.Drawing.Point(108, 118);
this.cboRstReceived.Name = "cboRstReceived";
this.cboRstReceived.Size = new System.Drawing.Size(57, 23);
			this.cboRstReceived.TabIndex = 2;
            this.cboRstReceived.TextChanged += new System.EventHandler(this.cboRstReceived_TextChanged);
			// 
			// lblLiveRst
			// 
			this.lblLiveRst.AutoSize = true;
			this.lblLiveRst.Location = new System.Drawing.Point(25, 120);
			this.lblLiveRst.Name = "lblLiveRst";
			this.lblLiveRst.Size = new System.Drawing.Size(80, 15);
			this.lblLiveRst.TabIndex = 1;
            this.lblLiveRst.Text = "RST Received:";
            // 
            // lblMemoryHeader
            // 
            this.lblMemoryHeader.AutoSize = false;
            this.lblMemoryHeader.Dock = DockStyle.Top;
            this.lblMemoryHeader.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMemoryHeader.Location = new System.Drawing.Point(30, 25);
            this.lblMemoryHeader.Name = "lblMemoryHeader";
            this.lblMemoryHeader.Size = new System.Drawing.Size(438, 45);
            this.lblMemoryHeader.TabIndex = 0;
            this.lblMemoryHeader.Text = "LIVE QSO";
            this.lblMemoryHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tmrRadio
            // 
            this.tmrRadio.Enabled = true;
            this.tmrRadio.Interval = 250;
            this.tmrRadio.Tick += new System.EventHandler(this.tmrRadio_Tick);
            // 
            // tmrEndQsoFlash
            // 
            this.tmrEndQsoFlash.Interval = 800;
            this.tmrEndQsoFlash.Tick += new System.EventHandler(this.tmrEndQsoFlash_Tick);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1204, 661);
            this.Controls.Add(this.pnlBook);
            this.Controls.Add(this.statusStrip1);
            this.MinimumSize = new System.Drawing.Size(900, 600);
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QSO Memory Book";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.frmMain_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.pnlBook.ResumeLayout(false);
            this.tlpBook.ResumeLayout(false);
            this.pnlLeftPage.ResumeLayout(false);
            this.pnlLeftPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picQslPhoto)).EndInit();
            this.pnlRightPage.ResumeLayout(false);
            this.pnlRightPage.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
