/*
 * Starts the app by applying WinForms settings, preparing the database, and then asking
 * LicenseGate whether to go on before opening frmBrowse. LicenseGate accepts a stored valid
 * registration outright. Otherwise it consults TrialManager: it shows frmEvaluation while the
 * trial is active, and a notice followed by frmRegistration when the trial is expired or unusable.
 * Startup proceeds only on an explicit continue choice or an accepted registration.
 */
using BriroRel;

namespace QSOMemoryBook;

internal static class Program
{
    [STAThread]
    static void Main()
    {
        ApplicationConfiguration.Initialize();

        // The database is set up before the license check, so this happens even when startup is
        // then refused.
        var db = new Data.DatabaseManager();
        db.InitializeDatabase();

        var canRun = LicenseGate.AllowStartup();

        if (!canRun)
        {
            return;
        }

        Application.Run(new frmBrowse());
    }
}

internal static class LicenseGate
{
    private const int TrialDays = 30;

    internal static bool AllowStartup()
    {
        // A stored registration always allows normal operation.
        if (RegistrationStorage.IsRegistered())
        {
            return true;
        }

        var trial = TrialManager.Check("QMB", TrialDays);

        if (trial.Status == TrialStatus.Active)
        {
            using var evaluation = new frmEvaluation(trial);

            // Closing the evaluation window without OK is treated the same as choosing Exit.
            var userChoice = evaluation.ShowDialog() == DialogResult.OK
                ? (EvaluationChoice)evaluation.Choice
                : EvaluationChoice.Exit;

            switch (userChoice)
            {
                case EvaluationChoice.ContinueEvaluation:
                    return true;

                case EvaluationChoice.RegisterNow:
                    return ShowRegistrationForm();

                default:
                    return false;
            }
        }

        var message =
            trial.Status == TrialStatus.Expired
                ? "Your 30-day full evaluation has ended.\r\n\r\nA permanent QSO Memory Book registration is required to continue."
                : $"The QSO Memory Book evaluation cannot continue.\r\n\r\n{trial.Message}\r\n\r\nA permanent registration is required to continue.";

        MessageBox.Show(
            message,
            "QSO Memory Book — Registration Required",
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);

        return ShowRegistrationForm();
    }

    private static bool ShowRegistrationForm()
    {
        using var registration = new frmRegistration();

        return registration.ShowDialog() == DialogResult.OK;
    }
}
