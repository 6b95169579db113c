/*
 * Opens the HELP and ABOUT dialogs from frmBrowse and frmMain, reads each one and closes it, and
 * checks that the EXIT tab ends the message loop. OpenFromEachTab calls each opener in turn and
 * waits until the dialog has been read and closed. Only then does it open the next one, then shows
 * frmMain and uses its tab once the NEW MEMORY prompt is gone.
 */
using System.Windows.Forms;
using Xunit;

namespace QSOMemoryBook.Tests;

/// <summary>The HELP, ABOUT and EXIT tabs of frmBrowse and the HELP and ABOUT tabs of frmMain.</summary>
public class TabsTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with its own empty folder
    /// and a freshly initialized database.
    /// </summary>
    public TabsTests()
    {
        Ui.FreshDataFolder();
        new Data.DatabaseManager().InitializeDatabase();
    }

    /// <summary>
    /// Opens a dialog of type T through each of frmBrowse's openers, then frmMain's tab (once its
    /// first NEW MEMORY prompt is closed), and returns what read found in each.
    /// </summary>
    private static List<string> OpenFromEachTab<T>(Func<T, string> read, string closeButton, string mainTab,
        params Func<frmBrowse, Action>[] browseOpeners) where T : Form
    {
        var seen = new List<string>();
        Ui.Run(() =>
        {
            using var browse = BrowseTests.NewBrowse();
            var promptClosed = false;
            using var dialogs = new Dialogs(form =>
            {
                switch (form)
                {
                    case T dialog:
                        seen.Add(read(dialog));
                        Ui.Click(Ui.Find<Button>(dialog, closeButton));
                        return true;
                    case frmNewMemory prompt:
                        prompt.Close();
                        promptClosed = true;
                        return true;
                    // Returning false leaves the form out of the done set, so the script sees it
                    // again on later ticks.
                    default:
                        return false;
                }
            });
            void OpenAndWait(Action open)
            {
                // The wait needs both a new reading and no T still open, so one dialog has closed
                // before the next opener runs.
                var count = seen.Count;
                open();
                Ui.PumpUntil(() => seen.Count > count && !Application.OpenForms.OfType<T>().Any());
            }

            foreach (var opener in browseOpeners)
                OpenAndWait(opener(browse));
            using var main = new frmMain();
            main.Show();
            // frmMain's tab is clicked only after its prompt is closed and no message box remains,
            // since either would block the click.
            Ui.PumpUntil(() => promptClosed && Dialogs.Idle);
            OpenAndWait(() => Ui.Click(Ui.Find<Button>(main, mainTab)));
        });
        return seen;
    }

    [Fact]
    public void Help_tabs_open_the_ham_speak_phrases()
    {
        // Read gives "True" or "False" plus the title, so one string checks both the phrase
        // heading and the window caption.
        var seen = OpenFromEachTab<frmHamSpeak>(
            help => Ui.Get<RichTextBox>(help, "rtbHamSpeak").Text.Contains("CALLSIGNS / OPERATORS") + " " + help.Text,
            "CLOSE",
            "HELP",
            browse => () => Ui.Click(Ui.Get<Button>(browse, "btnHelp")),
            browse =>
            {
                // The open button is pressed at once, before the returned action clicks the search
                // help button.
                Ui.Get<Button>(browse, "btnOpen").PerformClick();
                return () => Ui.Click(Ui.Get<Button>(browse, "_btnSearchHelp"));
            });

        // Three readings means both browse openers and the main HELP tab.
        Assert.Equal(3, seen.Count);
        Assert.All(seen, text => Assert.Equal("True QSO Memory Book - Help", text));
    }

    [Fact]
    public void About_tabs_show_the_product_and_its_version()
    {
        var seen = OpenFromEachTab<About>(
            about => string.Join(" ", Ui.All(about).OfType<Label>().Select(label => label.Text)),
            "OK",
            "ABOUT",
            browse => () => Ui.Click(Ui.Get<Button>(browse, "_btnAboutTab")),
            browse => () => browse.BeginInvoke(new Action(Ui.Get<ToolStripMenuItem>(browse, "mnuAbout").PerformClick)));

        Assert.Equal(new[] { "QSO MEMORY BOOK Version 1.0", "QSO MEMORY BOOK Version 1.0", "QSO MEMORY BOOK Version 1.0" }, seen);
    }

    [Fact]
    public void Exit_tab_ends_the_message_loop()
    {
        var closed = false;

        Ui.Run(() =>
        {
            // The exit click is queued before Application.Run, so it runs once the loop starts,
            // and Run returns only when the form closes.
            var browse = BrowseTests.NewBrowse();
            Ui.Click(Ui.Get<Button>(browse, "_btnExitTab"));
            Application.Run(browse);
            closed = !browse.Visible;
        });

        Assert.True(closed);
    }
}
