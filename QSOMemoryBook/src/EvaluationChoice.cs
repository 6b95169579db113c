/*
 * The three buttons of frmEvaluation, which LicenseGate turns into the start-up decision.
 */
namespace QSOMemoryBook;

internal enum EvaluationChoice
{
    ContinueEvaluation,
    RegisterNow,
    Exit
}
