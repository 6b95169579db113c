/*
 * Exercises frmMain's recording of a new QSO memory end to end against a HamQthServer and the
 * Omni-Rig types, which it reaches through the HAMQTH_URL and OMNIRIG_RIG1 environment variables
 * set per test. The constructor prepares a fresh database, a two-station callbook and the server;
 * Dispose stops the server and clears both variables. Modal windows are driven by a callback
 * handed to Dialogs: Prompt answers frmNewMemory, and the rest of the callback advances a step
 * counter on frmMain, each step waiting for the state the one before it produced. Tests then
 * assert on recorded labels, notices and stored rows.
 */
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using HamQth;
using QSOMemoryBook.Data;
using Xunit;

namespace QSOMemoryBook.Tests;

/// <summary>
/// Recording runs against the HamQTH stand-in on a free loopback port, with the account set to the
/// credential constants in frmMain, and the Omni-Rig stand-in on the air at 14.074 MHz in RTTY.
/// </summary>
public class NewMemoryTests : IDisposable
{
    private readonly string _folder = Ui.FreshDataFolder();
    private readonly HamQthServer _hamQth;
    private readonly string _callbook;
    private readonly DatabaseManager _database = new();

    public NewMemoryTests()
    {
        _database.InitializeDatabase();
        _callbook = Path.Combine(_folder, "callbook.txt");
        // Only W1AW and VE3ABC are listed, so a lookup of DL1ABC gets the server's "Callsign not
        // found" error.
        File.WriteAllLines(_callbook, new[] { "W1AW|Hiram|Newington|United States", "VE3ABC|Anne|Toronto|Canada" });
        _hamQth = StartHamQth("YOUR_HAMQTH_USERNAME", "YOUR_HAMQTH_PASSWORD", _callbook, out var url);
        Environment.SetEnvironmentVariable("HAMQTH_URL", url);
        // Online at 14,074,000 Hz in PM_DIG_U, which frmMain shows as 14.074.00 MHz and stores as
        // band 20 Meters and mode RTTY.
        Environment.SetEnvironmentVariable("OMNIRIG_RIG1", "14074000 PM_DIG_U");
    }

    public void Dispose()
    {
        _hamQth.Dispose();
        // Environment variables are process-wide, so both are cleared here; with OMNIRIG_RIG1
        // removed, creating OmniRigX throws again.
        Environment.SetEnvironmentVariable("HAMQTH_URL", null);
        Environment.SetEnvironmentVariable("OMNIRIG_RIG1", null);
    }

    /// <summary>Starts a stand-in on a free port; url is the address of its xml.php.</summary>
    private static HamQthServer StartHamQth(string user, string password, string callbook, out string url)
    {
        // Binding port 0 lets the OS choose a free loopback port; the probe is stopped so
        // HttpListener can take that port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var server = new HamQthServer(port, user, password, callbook);
        server.Start();
        url = $"http://127.0.0.1:{port}/xml.php";
        return server;
    }

    private static T Control<T>(frmMain main, string name) => Ui.Get<T>(main, name);

    /// <summary>
    /// The prompt gets the next callsign from the queue each time it opens; after a blank one it
    /// stays open and gets the next.
    /// </summary>
    private static bool Prompt(Form form, Queue<string> callsigns)
    {
        // Returns false for any other form, and for the prompt while Dialogs.Idle is false, so the
        // caller's other branches get their turn.
        if (form is not frmNewMemory prompt || !Dialogs.Idle) return false;
        // Dequeue throws on an empty queue, so each test queues one callsign for every time the
        // prompt opens.
        var callsign = callsigns.Dequeue();
        Ui.Get<TextBox>(prompt, "txtCallsign").Text = callsign;
        Ui.Click(Ui.Find<Button>(prompt, "LOOKUP"));
        return callsign != "";
    }

    /// <summary>
    /// Shows frmMain as frmBrowse does, answers its prompts from callsigns and offers it to script
    /// whenever no message box is open, until it closes; returns the notices it showed.
    /// </summary>
    private static List<string> DriveMain(Queue<string> callsigns, Func<frmMain, Dialogs, bool> script)
    {
        var notices = new List<string>();
        Ui.Run(() =>
        {
            using var main = new frmMain();
            // dialogs is declared before it is built so the callback can hand that same instance
            // to script.
            Dialogs dialogs = null!;
            dialogs = new Dialogs(form => Prompt(form, callsigns) || (form == main && Dialogs.Idle && script(main, dialogs)));
            main.ShowDialog();
            notices = dialogs.Notices;
            dialogs.Dispose();
        });
        return notices;
    }

    /// <summary>
    /// A visible, enabled cboRadio is the sign that a lookup succeeded; after a failed lookup the
    /// refusing test expects it disabled.
    /// </summary>
    private static bool LookedUp(frmMain main) =>
        Dialogs.Idle && Control<ComboBox>(main, "cboRadio").Visible && Control<ComboBox>(main, "cboRadio").Enabled;

    private sealed class Recording
    {
        public readonly List<string> Page = new();
        public List<string> Notices = new();
        public bool CoverShown;
    }

    /// <summary>
    /// From frmBrowse's NEW MEMORY: W1AW at the prompt, the live fields typed in, extra (if any),
    /// END QSO, the story and notes, BOOKMARK, then CLOSE BOOK.
    /// </summary>
    private static Recording RecordW1aw(Action<frmMain, Dialogs>? extra = null, Func<frmMain, bool>? extraDone = null)
    {
        var recording = new Recording();
        Ui.Run(() =>
        {
            using var browse = BrowseTests.NewBrowse();
            Ui.Get<Button>(browse, "btnOpen").PerformClick();
            // Typed in lower case; the expected page and stored row read W1AW.
            var callsigns = new Queue<string>(new[] { "w1aw" });
            var step = 0;
            Dialogs dialogs = null!;
            dialogs = new Dialogs(form =>
            {
                if (Prompt(form, callsigns)) return true;
                if (form is not frmMain main) return false;
                // Step 0 waits for the lookup, fills the combo boxes and records the labels and
                // frmMain's _activeMemory, whose fields must already hold the typed values before
                // END QSO.
                if (step == 0 && LookedUp(main))
                {
                    step = 1;
                    Control<ComboBox>(main, "cboRstSent").Text = "57";
                    Control<ComboBox>(main, "cboRstReceived").Text = "59";
                    Control<ComboBox>(main, "cboRadio").Text = "Yaesu FT-101E";
                    Control<ComboBox>(main, "cboAntenna").Text = "Hexbeam";
                    Control<ComboBox>(main, "cboPower").Text = "100 W";
                    foreach (var label in new[] { "lblCallsign", "lblOperator", "lblFrequency", "lblSignalReports", "lblRadio", "lblAntenna", "lblPower" })
                        recording.Page.Add(Control<Label>(main, label).Text);
                    var memory = Control<QsoMemory>(main, "_activeMemory");
                    recording.Page.Add($"memory {memory.RstSent}/{memory.RstReceived}/{memory.TheirRadio}/{memory.TheirAntenna}/{memory.TheirPower}");
                    // extra runs once, right after the fields are filled; step 1 then waits until
                    // extraDone returns true, or goes straight on when none is given.
                    extra?.Invoke(main, dialogs);
                }
                else if (step == 1 && Dialogs.Idle && (extraDone?.Invoke(main) ?? true))
                {
                    step = 2;
                    Control<Button>(main, "btnEndQso").PerformClick();
                    // END QSO must reveal the story box and BOOKMARK, recorded as "story True,
                    // bookmark True".
                    recording.Page.Add($"story {Control<TextBox>(main, "txtMemoryStory").Visible}, bookmark {Control<Button>(main, "btnBookmark").Visible}");
                    Control<TextBox>(main, "txtMemoryStory").Text = "Worked the museum station.";
                    Control<TextBox>(main, "txtOperatorNotes").Text = "Friendly op.";
                    Ui.Click(Control<Button>(main, "btnBookmark"));
                }
                else if (step == 2 && Dialogs.Idle && !Control<Button>(main, "btnBookmark").Visible)
                {
                    // BOOKMARK being hidden again is the sign the memory was saved; the callsign
                    // label is then expected to be empty.
                    recording.Page.Add("after bookmark: " + Control<Label>(main, "lblCallsign").Text);
                    Ui.Click(Control<Button>(main, "btnCloseBook"));
                    return true;
                }
                return false;
            });

            // NEW MEMORY opens frmMain and the lines after it run once CLOSE BOOK has closed it,
            // so notices and the cover state are read afterwards; the cover is expected to be
            // showing again.
            Ui.Get<Button>(browse, "btnNewMemory").PerformClick();
            recording.Notices = dialogs.Notices;
            recording.CoverShown = Ui.Get<PictureBox>(browse, "picBookCover").Visible;
            dialogs.Dispose();
        });
        return recording;
    }

    [Fact]
    public void New_memory_looks_up_the_callsign_reads_the_radio_and_bookmarks_the_memory()
    {
        var recording = RecordW1aw();

        Assert.Equal(new[]
        {
            "W1AW", "Hiram — Newington, United States", "14.074.00 MHz", "RST Sent: 57  •  RST Received: 59",
            "Radio: Yaesu FT-101E", "Antenna: Hexbeam", "Power: 100 W", "memory 57/59/Yaesu FT-101E/Hexbeam/100 W", "story True, bookmark True", "after bookmark: "
        }, recording.Page);
        // The notice carries the new row's ID, 1 in an empty database.
        Assert.Equal(new[] { "QSO memory bookmarked successfully.\r\n\r\nMemory ID: 1" }, recording.Notices);
        Assert.True(recording.CoverShown);

        // Name, QTH and country come from the callbook line for W1AW, LookupProvider records
        // HamQTH, and frequency, band and mode come from OMNIRIG_RIG1.
        var memory = Assert.Single(_database.GetAllQsoMemories());
        Assert.Equal(
            ("W1AW", "Hiram", "Newington", "United States", "HamQTH"),
            (memory.Callsign, memory.OperatorName, memory.Qth, memory.Country, memory.LookupProvider));
        Assert.Equal(
            ("57", "59", "Yaesu FT-101E", "Hexbeam", "100 W"),
            (memory.RstSent, memory.RstReceived, memory.TheirRadio, memory.TheirAntenna, memory.TheirPower));
        Assert.Equal(
            ("Worked the museum station.", "Friendly op.", 14_074_000L, "20 Meters", "RTTY"),
            (memory.MemoryStory, memory.OperatorNotes, memory.FrequencyHz, memory.Band, memory.Mode));
        Assert.NotNull(memory.QsoEndUtc);
        // Both times are stored as UTC and still come back as UTC through the search path; the
        // typed radio also joins the radio pick list.
        Assert.Equal((DateTimeKind.Utc, DateTimeKind.Utc), (memory.QsoStartUtc.Kind, memory.QsoEndUtc!.Value.Kind));
        Assert.Contains("Yaesu FT-101E", _database.GetRadioPickList());
        var found = Assert.Single(_database.SearchQsoMemories("hexbeam"));
        Assert.Equal(("W1AW", DateTimeKind.Utc), (found.Callsign, found.QsoStartUtc.Kind));
    }

    [Fact]
    public void Photo_frame_click_attaches_the_picked_image_to_the_memory()
    {
        var photo = Ui.MakeImage(_folder, "qslcard.png");
        var damaged = Path.Combine(_folder, "damaged.png");
        File.WriteAllText(damaged, "not an image");
        Dialogs? pick = null;
        void Click(frmMain main, string file)
        {
            pick!.PickFile = file;
            var picture = Control<PictureBox>(main, "picQslPhoto");
            main.BeginInvoke(new Action(() => Ui.Call(picture, "OnClick", EventArgs.Empty)));
        }

        // extra picks the damaged file first; once its notice arrives, extraDone clicks again with
        // the real photo, after which PickFile no longer equals damaged, so that happens once. END
        // QSO waits until picQslPhoto shows the photo.
        var recording = RecordW1aw(
            (main, dialogs) => { pick = dialogs; Click(main, damaged); },
            main =>
            {
                if (pick!.PickFile == damaged && pick.Notices.Count == 1) Click(main, photo);
                return Control<PictureBox>(main, "picQslPhoto").ImageLocation == photo;
            });

        // Notices[0] because the bookmark notice comes after it.
        Assert.Equal("The QSL photo could not be loaded.", recording.Notices[0]);
        Assert.Equal(photo, Assert.Single(_database.GetAllQsoMemories()).QslPhotoPath);
    }

    [Fact]
    public void New_memory_refuses_what_is_not_a_callsign_and_saves_nothing_when_the_lookup_fails()
    {
        // A second server on its own port with an account different from the one frmMain logs in
        // with, so a login there fails.
        using var refusing = StartHamQth("someone", "else", _callbook, out var refusingUrl);
        var step = 0;
        var entry = "";

        // Trace: the blank entry and K give notices 1 and 2 in the first prompt; at 2 notices NEW
        // MEMORY reopens it for W1AW/P (notice 3), at 3 for DL1ABC (notice 4), then with
        // HAMQTH_URL pointed at the refusing server for VE3ABC (notice 5), after which frmMain is
        // closed.
        var notices = DriveMain(new Queue<string>(new[] { "", "K", "W1AW/P", "DL1ABC", "VE3ABC" }), (main, dialogs) =>
        {
            var count = dialogs.Notices.Count;
            if ((count, step) is (2, 0) or (3, 1))
            {
                step++;
                Ui.Click(Control<Button>(main, "btnNewMemory"));
            }
            else if ((count, step) is (4, 2))
            {
                step++;
                // After the not-found lookup neither cboRadio nor END QSO is enabled, so no memory
                // was started.
                entry = $"{Control<ComboBox>(main, "cboRadio").Enabled} {Control<Button>(main, "btnEndQso").Enabled}";
                Environment.SetEnvironmentVariable("HAMQTH_URL", refusingUrl);
                Ui.Click(Control<Button>(main, "btnNewMemory"));
            }
            else if ((count, step) is (5, 3))
            {
                main.Close();
                return true;
            }
            return false;
        });

        // The last notice appends the server's own error text after a blank line.
        Assert.Equal(new[]
        {
            "Enter a callsign first.",
            "'K' does not look like a valid amateur callsign.",
            "'W1AW/P' does not look like a valid amateur callsign.",
            "Callsign 'DL1ABC' was not found.",
            "HamQTH login failed.\r\n\r\nWrong user name or password"
        }, notices);
        Assert.Equal("False False", entry);
        Assert.Empty(_database.GetAllQsoMemories());
    }

    [Fact]
    public void Close_book_with_an_unsaved_memory_asks_first()
    {
        var step = 0;
        var openAfterNo = false;

        var notices = DriveMain(new Queue<string>(new[] { "W1AW" }), (main, dialogs) =>
        {
            if (step == 0 && LookedUp(main))
            {
                step = 1;
                // No to the unsaved-memory warning keeps frmMain open; Yes to the same warning
                // closes it without saving, so both notices are that warning and no row exists.
                dialogs.Answer = "No";
                Ui.Click(Control<Button>(main, "btnCloseBook"));
            }
            else if (step == 1 && dialogs.Notices.Count == 1)
            {
                step = 2;
                openAfterNo = main.Visible;
                dialogs.Answer = "Yes";
                Ui.Click(Control<Button>(main, "btnCloseBook"));
                return true;
            }
            return false;
        });

        Assert.True(openAfterNo);
        Assert.Equal(2, notices.Count);
        Assert.All(notices, notice => Assert.StartsWith("A QSO memory is still active and has not been bookmarked.", notice));
        Assert.Empty(_database.GetAllQsoMemories());
    }

    [Fact]
    public void Radio_display_follows_the_rig_on_and_off_the_air()
    {
        var seen = new List<string>();

        Ui.Run(() =>
        {
            using var main = new frmMain();
            string Read() => string.Join(" | ", new[] { "lblOnTheAir", "lblFrequency", "lblQsoSummary" }
                .Select(name => Control<Label>(main, name).Text)
                .Append(Control<ToolStripStatusLabel>(main, "lblRadioStatus").Text));

            // The frequency label fills once frmMain has read the rig; RigX reads OMNIRIG_RIG1 on
            // every access, so setting OFFLINE here is seen on a later read.
            Ui.PumpUntil(() => Control<Label>(main, "lblFrequency").Text != "");
            seen.Add(Read());
            Environment.SetEnvironmentVariable("OMNIRIG_RIG1", "OFFLINE");
            Ui.PumpUntil(() => Control<Label>(main, "lblFrequency").Text == "");
            seen.Add(Read());
        });

        // The local time depends on the machine's time zone, so it is matched loosely and the UTC
        // part only by its HH:MM shape.
        Assert.Matches(@"^ON THE AIR \| 14\.074\.00 MHz \| .+ Local  •  \d\d:\d\d UTC  •  20 Meters  •  RTTY \| Radio: Connected$", seen[0]);
        Assert.Equal("OFF THE AIR |  |  | Radio: Disconnected", seen[1]);
    }

    [Fact]
    public void Without_omni_rig_a_new_memory_says_so_and_the_frequency_is_unavailable()
    {
        // With the variable unset, constructing OmniRigX throws a COMException carrying the
        // class-not-registered HRESULT.
        Environment.SetEnvironmentVariable("OMNIRIG_RIG1", null);
        var frequency = "";

        var notices = DriveMain(new Queue<string>(new[] { "W1AW" }), (main, _) =>
        {
            if (!LookedUp(main)) return false;
            frequency = Control<Label>(main, "lblFrequency").Text;
            main.Close();
            return true;
        });

        // The lookup still completes; only the frequency label falls back to its unavailable text.
        Assert.StartsWith("Omni-Rig was not detected.", Assert.Single(notices));
        Assert.Equal("Frequency unavailable", frequency);
    }

    [Fact]
    public void Band_comes_from_the_frequency_and_mode_folds_sidebands()
    {
        var bands = new Dictionary<int, string>();
        var modes = new Dictionary<OmniRig.RigParamX, string>();

        Ui.Run(() =>
        {
            using var main = new frmMain();
            // The values probe band edges: 1,800,000 and 2,000,000 both give 160 Meters,
            // 14,350,000 is still 20 Meters but 10 Hz higher is Unknown Band, and 50,313,000 lies
            // outside every listed band.
            foreach (var hertz in new[] { 1_800_000, 2_000_000, 3_573_000, 5_357_000, 7_300_000, 10_136_000, 14_350_000, 14_350_010, 18_100_000, 21_450_000, 24_915_000, 29_700_000, 50_313_000 })
                bands[hertz] = (string)Ui.Call(main, "GetBandFromFrequency", hertz)!;
            foreach (OmniRig.RigParamX mode in Enum.GetValues(typeof(OmniRig.RigParamX)))
                modes[mode] = (string)Ui.Call(main, "GetBookMode", mode)!;
        });

        Assert.Equal(new[]
        {
            "160 Meters", "160 Meters", "80 Meters", "60 Meters", "40 Meters", "30 Meters", "20 Meters", "Unknown Band",
            "17 Meters", "15 Meters", "12 Meters", "10 Meters", "Unknown Band"
        }, bands.Values);
        // Upper and lower sidebands fold into SSB, both CW sides into CW and both digital modes
        // into RTTY; AM and FM come back as their enum names.
        Assert.Equal(new[] { "SSB", "SSB", "CW", "CW", "RTTY", "RTTY", "PM_AM", "PM_FM" }, modes.Values);
    }
}
