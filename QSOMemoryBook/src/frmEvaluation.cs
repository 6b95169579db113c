/*
 * Shows a fixed-size start-up dialog with the evaluation days remaining, taken from the given
 * trial result, and three buttons. Every button goes through Finish, which stores the choice and a
 * dialog result and then closes the form, so the caller reads Choice after the dialog returns.
 */
using System.Drawing;
using System.Windows.Forms;
using BriroRel;

namespace QSOMemoryBook;

internal sealed class frmEvaluation : Form
{
    /// <summary>
    /// Only Finish sets this, so if the window is closed any other way it keeps the enum's default
    /// value.
    /// </summary>
    internal EvaluationChoice Choice { get; private set; }

    internal frmEvaluation(TrialResult trial)
    {
        Text = "QSO Memory Book — Evaluation";
        StartPosition = FormStartPosition.CenterScreen;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = true;
        ClientSize = new Size(620, 330);
        BackColor = Color.FromArgb(42, 35, 27);
        ForeColor = Color.White;
        Font = new Font("Segoe UI", 10f);

        var title = new Label { Text = "QSO MEMORY BOOK", AutoSize = false, Bounds = new Rectangle(25, 24, 570, 40), TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 20f, FontStyle.Bold), ForeColor = Color.Gold };
        var subtitle = new Label { Text = "FULL 30-DAY EVALUATION", AutoSize = false, Bounds = new Rectangle(25, 72, 570, 30), TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 12f, FontStyle.Bold), ForeColor = Color.LightGreen };
        // Shows the count exactly as given, so 12 becomes "12 DAY(S) REMAINING", with no clamping.
        var days = new Label { Text = $"{trial.DaysRemaining} DAY(S) REMAINING", AutoSize = false, Bounds = new Rectangle(25, 108, 570, 42), TextAlign = ContentAlignment.MiddleCenter, Font = new Font("Segoe UI", 18f, FontStyle.Bold), ForeColor = Color.White };
        var details = new Label { Text = "Everything in QSO Memory Book is available during your evaluation.\r\nNo trial key or trial registration is required.", AutoSize = false, Bounds = new Rectangle(45, 160, 530, 58), TextAlign = ContentAlignment.MiddleCenter, ForeColor = Color.Gainsboro };
        var continueBtn = new Button { Text = "CONTINUE EVALUATION", Bounds = new Rectangle(35, 252, 190, 42) };
        continueBtn.Click += (_, _) => Finish(EvaluationChoice.ContinueEvaluation);
        var registerBtn = new Button { Text = "REGISTER NOW", Bounds = new Rectangle(235, 252, 150, 42) };
        registerBtn.Click += (_, _) => Finish(EvaluationChoice.RegisterNow);
        var exitBtn = new Button { Text = "EXIT", Bounds = new Rectangle(395, 252, 190, 42) };
        // Exit is the only choice that reports Cancel; the other two buttons use Finish's default
        // of OK.
        exitBtn.Click += (_, _) => Finish(EvaluationChoice.Exit, DialogResult.Cancel);
        Controls.AddRange(new Control[] { title, subtitle, days, details, continueBtn, registerBtn, exitBtn });
        // Enter presses Continue and Escape presses Exit, so closing from the keyboard also runs
        // Finish and sets Choice.
        AcceptButton = continueBtn;
        CancelButton = exitBtn;
    }

    /// <summary>
    /// Choice is stored before the form closes so that it can be read as soon as ShowDialog
    /// returns.
    /// </summary>
    private void Finish(EvaluationChoice choice, DialogResult result = DialogResult.OK)
    {
        Choice = choice;
        DialogResult = result;
        Close();
    }
}
