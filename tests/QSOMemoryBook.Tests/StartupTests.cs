/*
 * Runs the program's real entry point and checks that, with registration cancelled, each start
 * still leaves a prepared database in the fresh data folder. It also checks that the evaluation
 * window maps each button to a choice and a dialog result, and that the trial check reports an
 * unsupported platform without creating its folder.
 */
using System.Windows.Forms;
using BriroRel;
using Microsoft.Data.Sqlite;
using QSOMemoryBook.Data;
using Xunit;

namespace QSOMemoryBook.Tests;

public class StartupTests
{
    [Fact]
    public void Start_prepares_the_database_then_the_licence_gate_requires_registration()
    {
        var folder = Ui.FreshDataFolder();
        var forms = new List<string>();

        // The entry point's forms have to open on the one UI thread, and the Dialogs timer needs
        // that thread's message loop to answer them.
        Ui.Run(() =>
        {
            using var dialogs = new Dialogs(form =>
            {
                forms.Add(form.GetType().Name);
                // Cancelling registration on each start should lead to exactly one message box per
                // run, which the two expected notices below count.
                Ui.Click(Ui.Find<Button>(form, "CANCEL"));
                return true;
            });
            // Starting twice and still counting 12 rows per pick list checks that a second start
            // does not seed the pick lists again.
            for (var run = 0; run < 2; run++)
                typeof(frmBrowse).Assembly.EntryPoint!.Invoke(null, null);

            Assert.Equal(2, dialogs.Notices.Count);
            Assert.Contains("cannot continue", dialogs.Notices[0]);
            Assert.Contains("intended for Windows", dialogs.Notices[0]);
        });

        Assert.Equal(new[] { "frmRegistration", "frmRegistration" }, forms);
        using var connection = new SqliteConnection($"Data Source={new DatabaseManager().DatabasePath}");
        connection.Open();
        long Count(string sql) => (long)new SqliteCommand(sql, connection).ExecuteScalar()!;
        Assert.Equal(3, Count("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name IN ('QsoMemories','RadioPickList','AntennaPickList')"));
        Assert.Equal(12, Count("SELECT COUNT(*) FROM RadioPickList"));
        Assert.Equal(12, Count("SELECT COUNT(*) FROM AntennaPickList"));
        Assert.Equal(0, Count("SELECT COUNT(*) FROM QsoMemories"));
        // FreshDataFolder pointed HOME at this folder, so the database must be under it rather
        // than in a real user profile.
        Assert.StartsWith(folder, connection.DataSource);
    }

    [Fact]
    public void Evaluation_window_turns_each_button_into_its_choice()
    {
        var trial = new TrialResult { Status = TrialStatus.Active, DaysRemaining = 12 };
        var cases = new[]
        {
            ("CONTINUE EVALUATION", EvaluationChoice.ContinueEvaluation, DialogResult.OK),
            ("REGISTER NOW", EvaluationChoice.RegisterNow, DialogResult.OK),
            ("EXIT", EvaluationChoice.Exit, DialogResult.Cancel)
        };

        Ui.Run(() =>
        {
            // Each case gets its own window and script, because a closed modal form cannot be
            // shown again.
            foreach (var (button, choice, result) in cases)
            {
                using var evaluation = new frmEvaluation(trial);
                using var dialogs = new Dialogs(form =>
                {
                    Ui.Click(Ui.Find<Button>(form, button));
                    return true;
                });

                // ShowDialog blocks here while the script's timer clicks the named button from
                // inside the modal loop.
                Assert.Equal(result, evaluation.ShowDialog());
                Assert.Equal(choice, evaluation.Choice);
                // The label text comes from DaysRemaining = 12 in the trial passed in.
                Assert.Contains(Ui.All(evaluation), c => c.Text == "12 DAY(S) REMAINING");
            }
        });
    }

    [Fact]
    public void Trial_reports_unsupported_platform_here_and_touches_no_storage()
    {
        // A fresh HOME means the trial folder can only exist if Check creates it.
        Ui.FreshDataFolder();
        var trialFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MELDANIX Software Works");

        var trial = TrialManager.Check("QMB", 30);

        Assert.Equal(TrialStatus.UnsupportedPlatform, trial.Status);
        Assert.False(trial.IsUsable);
        Assert.Equal(0, trial.DaysRemaining);
        Assert.False(Directory.Exists(trialFolder));
    }
}
