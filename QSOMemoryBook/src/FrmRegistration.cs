/*
 * Collects a callsign and registration key and checks the pair with RegistrationValidator.IsValid,
 * using product code "QMB" and the embedded RSA public key. Blank fields get a prompt and focus
 * instead. A valid pair is saved through RegistrationStorage and the form closes with
 * DialogResult.OK. Cancel or the window close button end the dialog with a result other than OK,
 * which LicenseGate reads as refusal.
 */
using BriroRel;

namespace QSOMemoryBook;

public partial class frmRegistration : Form
{
    public frmRegistration()
    {
        InitializeComponent();
    }

    private void btnRegister_Click(object sender, EventArgs e)
    {
        // Upper-casing with the invariant culture means the text validated here is exactly what
        // Save stores and IsRegistered later re-checks.
        var callsign = txtCallsign.Text.Trim().ToUpperInvariant();
        var key = txtRegistrationKey.Text.Trim();

        if (string.IsNullOrWhiteSpace(callsign))
        {
            MessageBox.Show(
                "Please enter your callsign.",
                "QSO Memory Book Registration",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);

            txtCallsign.Focus();
            return;
        }

        if (string.IsNullOrWhiteSpace(key))
        {
            MessageBox.Show(
                "Please enter your registration key.",
                "QSO Memory Book Registration",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);

            txtRegistrationKey.Focus();
            return;
        }

        // Product code and public key must match the ones in RegistrationStorage.IsRegistered, or
        // a key accepted now would be rejected at the next launch.
        if (!RegistrationValidator.IsValid(
            "QMB",
            callsign,
            key,
            "-----BEGIN RSA PUBLIC KEY-----\r\nMIIBCgKCAQEA4JmAKH86otTaUt1l5xNtbLYYWfpxVhx/priDoknjQq9zm6yw1Egz\r\nlu6c43fNJfX36Wj1pHfZAMuUWAO+sCsg4rvnriFBGcldPQfsCFKsEsl4Ls6B8zqw\r\n7hPDpQnigo3UR97/IlTTWyV/RryMX2xxb666i0w1xhB1hIFg/iK9v9WUeE4IkIlJ\r\nEVVXlbI2pRQDzB9GmWJwiBf80reJbajT6t3VdgYiZQC6CUg2mNklHk4SFMpsAiVw\r\n9/+zllqNvnhdoOKy9ypm7H9k3aGejIzR2w3F6AQ+EQT0ErkAFoMVhVqcE/dBP0v2\r\nnDtaNF3UOyiffq/mmnoR6EGbcVwca/3OrQIDAQAB\r\n-----END RSA PUBLIC KEY-----"))
        {
            MessageBox.Show(
                "The callsign or registration key is not valid.",
                "Registration Not Accepted",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);

            return;
        }

        RegistrationStorage.Save(callsign, key);

        MessageBox.Show(
            $"Registration accepted.\r\n\r\nQSO Memory Book is registered to {callsign}.",
            "Registration Successful",
            MessageBoxButtons.OK,
            MessageBoxIcon.Information);

        // Setting OK before Close is what makes ShowRegistrationForm return true and let startup
        // continue.
        DialogResult = DialogResult.OK;
        Close();
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }
}
