/*
 * Drives frmBrowse and checks its paging, search and photo handling against a database that each
 * test starts empty. The field initializers give every test a new data folder and a
 * DatabaseManager, and the constructor creates its tables; rows are then added through
 * AddQsoMemory before or while the form is open. The UI tests collect what the form shows into
 * lists and assert on those lists afterwards, so one assertion compares a whole sequence.
 * NewBrowse and Memory are internal so NewMemoryTests can reuse them.
 */
using System.Windows.Forms;
using QSOMemoryBook.Data;
using Xunit;

namespace QSOMemoryBook.Tests;

public class BrowseTests
{
    private readonly string _folder = Ui.FreshDataFolder();
    private readonly DatabaseManager _database = new();

    public BrowseTests() => _database.InitializeDatabase();

    /// <summary>
    /// Every memory gets 14,074,000 Hz, 20 Meters and RTTY, so only callsign, country and antenna
    /// tell rows apart in searches; OperatorName is "Op " plus the callsign, e.g. "Op W1AW".
    /// </summary>
    internal static QsoMemory Memory(string callsign, string country, string antenna = "Dipole") => new()
    {
        Callsign = callsign,
        OperatorName = "Op " + callsign,
        Qth = "Town",
        Country = country,
        TheirAntenna = antenna,
        FrequencyHz = 14_074_000,
        Band = "20 Meters",
        Mode = "RTTY"
    };

    /// <summary>
    /// Rows go in in argument order and the book pages newest first, so Seed("W1AW", "VA3XYZ",
    /// "DL1ABC") shows DL1ABC as memory 1. Only a callsign starting with VA gets Canada; every
    /// other one, DL1ABC included, gets United States.
    /// </summary>
    private void Seed(params string[] callsigns)
    {
        foreach (var callsign in callsigns)
            _database.AddQsoMemory(Memory(callsign, callsign.StartsWith("VA") ? "Canada" : "United States"));
    }

    private static T Control<T>(frmBrowse browse, string name) => Ui.Get<T>(browse, name);

    internal static frmBrowse NewBrowse()
    {
        var browse = new frmBrowse();
        browse.Show();
        return browse;
    }

    /// <summary>
    /// An empty lblCallsign still leaves the joining space, which is why an empty book reads "
    /// Memory 0 of 0".
    /// </summary>
    private static string Shown(frmBrowse browse) =>
        Control<Label>(browse, "lblCallsign").Text + " " + Control<ToolStripStatusLabel>(browse, "lblBrowseCount").Text;

    [Fact]
    public void Open_book_pages_newest_first_stops_at_both_ends_and_closes_to_the_cover()
    {
        var seen = new List<string>();

        Ui.Run(() =>
        {
            using var browse = NewBrowse();
            var open = Control<Button>(browse, "btnOpen");
            void Press(string name) { Control<Button>(browse, name).PerformClick(); seen.Add(Shown(browse)); }

            // btnOpen toggles, so the four presses open, close, open and close, ending on OPEN
            // BOOK. The rows are seeded while the book is closed and the third press shows all
            // three, so opening reads the database again.
            Press("btnOpen");
            Press("btnOpen");
            Seed("W1AW", "VA3XYZ", "DL1ABC");
            Press("btnOpen");
            Press("btnPrevious");
            Press("btnNext");
            Press("btnNext");
            Press("btnNext");
            Press("btnPrevious");
            Assert.Equal("CLOSE BOOK", open.Text);
            // Closing brings back the cover but leaves the page labels as they were, so this press
            // still records VA3XYZ Memory 2 of 3.
            Press("btnOpen");
            Assert.Equal("OPEN BOOK", open.Text);
            Assert.True(Control<PictureBox>(browse, "picBookCover").Visible);
            Assert.False(Control<Panel>(browse, "pnlBrowsePage").Visible);
        });

        Assert.Equal(new[]
        {
            " Memory 0 of 0",
            " Memory 0 of 0",
            "DL1ABC Memory 1 of 3",
            "DL1ABC Memory 1 of 3",
            "VA3XYZ Memory 2 of 3",
            "W1AW Memory 3 of 3",
            "W1AW Memory 3 of 3",
            "VA3XYZ Memory 2 of 3",
            "VA3XYZ Memory 2 of 3"
        }, seen);
    }

    [Fact]
    public void Search_by_enter_shows_the_matches_and_a_search_without_match_keeps_them()
    {
        Seed("W1AW", "VA3XYZ", "DL1ABC");
        var seen = new List<string>();
        var notices = new List<string>();

        Ui.Run(() =>
        {
            using var browse = NewBrowse();
            using var dialogs = new Dialogs();
            Control<Button>(browse, "btnOpen").PerformClick();
            var search = Control<TextBox>(browse, "txtSearch");

            // VA3XYZ is the only Canada row, and the test expects this text to find just it, as 1
            // of 1, despite the extra words and the question mark.
            search.Text = "Show me VE?";
            browse.ActiveControl = search;
            Ui.Call(browse, "ProcessDialogKey", Keys.Enter);
            seen.Add(Shown(browse));

            search.Text = "QRP from Mars";
            Ui.Click(Control<Button>(browse, "btnSearch"));
            // A search without a match gives one notice and keeps the earlier result: the page
            // stays VA3XYZ 1 of 1 and Next cannot move on, as it could if the full book of three
            // were back.
            Ui.PumpUntil(() => dialogs.Notices.Count == 1 && Dialogs.Idle);
            seen.Add(Shown(browse));
            Control<Button>(browse, "btnNext").PerformClick();
            seen.Add(Shown(browse));
            notices = dialogs.Notices;
        });

        Assert.Equal(new[] { "VA3XYZ Memory 1 of 1", "VA3XYZ Memory 1 of 1", "VA3XYZ Memory 1 of 1" }, seen);
        Assert.Equal(new[] { "No QSO memories were found." }, notices);
    }

    [Fact]
    public void Search_rules_prefix_or_country_every_word_and_filler()
    {
        _database.AddQsoMemory(Memory("VE3ABC", "Canada"));
        _database.AddQsoMemory(Memory("CY0XX", "Canada, Sable Island", "Hexbeam"));
        _database.AddQsoMemory(Memory("8P6AB", "Barbados", "Vertical"));
        _database.AddQsoMemory(Memory("W1AW", "United States", "3-Element Yagi"));
        string[] Find(string text) => _database.SearchQsoMemories(text).Select(m => m.Callsign).ToArray();

        // VE finds both Canada rows, CY0XX too whose country is "Canada, Sable Island", while "VA
        // hexbeam" keeps only CY0XX: every word must match, and a prefix word matches on the
        // country.
        Assert.Equal(new[] { "CY0XX", "VE3ABC" }, Find("show me VE"));
        Assert.Equal(new[] { "CY0XX" }, Find("VA hexbeam"));
        Assert.Equal(new[] { "8P6AB" }, Find("Who did I work from 8P?"));
        Assert.Equal(new[] { "W1AW" }, Find("W1AW, yagi"));
        // W1AW has the 3-Element Yagi, so dipole rules it out; "find DIPOLE contacts Canada" keeps
        // VE3ABC, the one Canada row with the default Dipole, whatever the case of the word.
        Assert.Empty(Find("W1AW dipole"));
        Assert.Equal(new[] { "VE3ABC" }, Find("find DIPOLE contacts Canada"));
        // Text made only of filler words, or only of spaces, finds nothing rather than the whole
        // book.
        Assert.Empty(Find("show me all contacts"));
        Assert.Empty(Find("   "));
    }

    [Fact]
    public void Photo_double_click_stages_an_image_that_save_writes_for_the_shown_memory()
    {
        Seed("W1AW", "DL1ABC");
        var photo = Ui.MakeImage(_folder, "qsl.png");
        var damaged = Path.Combine(_folder, "damaged.png");
        File.WriteAllText(damaged, "not an image");
        var locations = new List<string>();
        var saveVisible = new List<bool>();
        var notices = new List<string>();

        Ui.Run(() =>
        {
            using var browse = NewBrowse();
            using var dialogs = new Dialogs { PickFile = damaged };
            Control<Button>(browse, "btnOpen").PerformClick();
            var picture = Control<PictureBox>(browse, "picQslPhoto");
            var save = Control<Button>(browse, "btnSave");
            // The double-click is queued with BeginInvoke, so its handler runs from the message
            // loop while the test waits for the outcome below.
            void Stage() => browse.BeginInvoke(new Action(() => Ui.Call(picture, "OnDoubleClick", EventArgs.Empty)));

            Stage();
            Ui.PumpUntil(() => dialogs.Notices.Count == 1 && Dialogs.Idle);
            saveVisible.Add(save.Visible);
            dialogs.PickFile = photo;
            Stage();
            Ui.PumpUntil(() => save.Visible);
            // Moving to W1AW drops the staged photo and hides btnSave; the click on it that
            // follows is expected to store nothing, since W1AW's path stays empty.
            Control<Button>(browse, "btnNext").PerformClick();
            saveVisible.Add(save.Visible);
            save.PerformClick();
            Control<Button>(browse, "btnPrevious").PerformClick();
            // Back on DL1ABC the photo is staged again; saving writes DL1ABC's QslPhotoPath and
            // hides btnSave once more.
            Stage();
            Ui.PumpUntil(() => save.Visible);
            save.PerformClick();
            saveVisible.Add(save.Visible);
            // W1AW, with no photo, shows the default Images/QSOMemoryBook.png, while DL1ABC shows
            // the saved file path itself.
            Control<Button>(browse, "btnNext").PerformClick();
            locations.Add(picture.ImageLocation);
            Control<Button>(browse, "btnPrevious").PerformClick();
            locations.Add(picture.ImageLocation);
            notices = dialogs.Notices;
        });

        Assert.Equal(new[] { "The memory photo could not be loaded." }, notices);
        Assert.Equal(new[] { false, false, false }, saveVisible);
        Assert.Equal(photo, _database.GetAllQsoMemories().Single(m => m.Callsign == "DL1ABC").QslPhotoPath);
        Assert.Equal("", _database.GetAllQsoMemories().Single(m => m.Callsign == "W1AW").QslPhotoPath);
        Assert.EndsWith(Path.Combine("Images", "QSOMemoryBook.png"), locations[0]);
        Assert.Equal(photo, locations[1]);
    }
}
