/*
 * Checks registration at three levels: frmRegistration's prompts, RegistrationValidator's
 * signature check and RegistrationStorage's file. The file path is read once through reflection
 * from RegistrationStorage's private static RegistrationFile, and the constructor resets the data
 * folder and deletes that file, so every test starts unregistered.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using BriroRel;
using Org.BouncyCastle.Asn1.X509;
using Xunit;

namespace QSOMemoryBook.Tests;

public class RegistrationTests
{
    private static readonly string RegistrationFile = (string)typeof(RegistrationStorage)
        .GetField("RegistrationFile", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!;

    public RegistrationTests()
    {
        Ui.FreshDataFolder();
        File.Delete(RegistrationFile);
    }

    [Fact]
    public void Register_form_prompts_for_blank_fields_refuses_a_bad_key_and_saves_nothing()
    {
        DialogResult result = DialogResult.None;
        var notices = new List<string>();

        Ui.Run(() =>
        {
            using var registration = new frmRegistration();
            var steps = new Action<Form>[]
            {
                form => Ui.Click(Ui.Find<Button>(form, "REGISTER")),
                form =>
                {
                    Ui.Get<TextBox>(form, "txtCallsign").Text = "w1aw";
                    Ui.Click(Ui.Find<Button>(form, "REGISTER"));
                },
                form =>
                {
                    // Non-blank base64 of 256 bytes gets past both blank checks, so the third
                    // notice is the key check's refusal.
                    Ui.Get<TextBox>(form, "txtRegistrationKey").Text = Convert.ToBase64String(new byte[256]);
                    Ui.Click(Ui.Find<Button>(form, "REGISTER"));
                },
                form => Ui.Click(Ui.Find<Button>(form, "CANCEL"))
            };
            Dialogs dialogs = null!;
            dialogs = new Dialogs(form =>
            {
                // The notice count picks the step: each expected notice moves the script on, and
                // the fourth step, CANCEL, ends it.
                var step = dialogs.Notices.Count;
                if (Dialogs.Idle) steps[step](form);
                return step == steps.Length - 1 && Dialogs.Idle;
            });

            result = registration.ShowDialog();
            notices = dialogs.Notices;
            dialogs.Dispose();
        });

        Assert.Equal(new[]
        {
            "Please enter your callsign.",
            "Please enter your registration key.",
            "The callsign or registration key is not valid."
        }, notices);
        Assert.NotEqual(DialogResult.OK, result);
        // Neither the refused key nor the cancel writes the file.
        Assert.False(File.Exists(RegistrationFile));
    }

    [Fact]
    public void Validator_accepts_only_a_key_signed_over_the_normalized_payload()
    {
        using var rsa = RSA.Create();
        var key = rsa.ExportParameters(false);
        // Builds a PKCS#1 RSAPublicKey from the modulus and exponent, read as unsigned big-endian
        // numbers through the sign argument 1, and wraps it in an RSA PUBLIC KEY PEM.
        var der = new RsaPublicKeyStructure(
            new Org.BouncyCastle.Math.BigInteger(1, key.Modulus),
            new Org.BouncyCastle.Math.BigInteger(1, key.Exponent)).GetEncoded();
        var pem = "-----BEGIN RSA PUBLIC KEY-----\r\n" +
                  Convert.ToBase64String(der, Base64FormattingOptions.InsertLineBreaks) +
                  "\r\n-----END RSA PUBLIC KEY-----";
        // The signature is RSA PKCS#1 v1.5 over SHA-256 of the UTF-8 payload, the scheme IsValid
        // is expected to verify.
        var signature = Convert.ToBase64String(rsa.SignData(
            Encoding.UTF8.GetBytes(RegistrationPayload.Build("QMB", "W1AW")),
            HashAlgorithmName.SHA256,
            RSASignaturePadding.Pkcs1));

        Assert.True(RegistrationValidator.IsValid("QMB", "W1AW", signature, pem));
        // Surrounding spaces and lower case in the inputs still validate; a different callsign, a
        // blank one, and an empty or non-base64 key do not.
        Assert.True(RegistrationValidator.IsValid(" qmb ", "  w1aw ", " " + signature + " ", pem));

        Assert.False(RegistrationValidator.IsValid("QMB", "W1AX", signature, pem));
        Assert.False(RegistrationValidator.IsValid("QMB", " ", signature, pem));
        Assert.False(RegistrationValidator.IsValid("QMB", "W1AW", "", pem));
        Assert.False(RegistrationValidator.IsValid("QMB", "W1AW", "not*base64!", pem));
        // A PEM with no usable key and a text with no PEM at all both give false rather than an
        // exception.
        Assert.False(RegistrationValidator.IsValid("QMB", "W1AW", signature, "-----BEGIN RSA PUBLIC KEY-----\r\nAAAA\r\n-----END RSA PUBLIC KEY-----"));
        Assert.False(RegistrationValidator.IsValid("QMB", "W1AW", signature, "no key here"));
    }

    [Fact]
    public void Storage_keeps_the_normalized_pair_and_reads_anything_unusable_as_unregistered()
    {
        Assert.Null(RegistrationStorage.Load());
        Assert.False(RegistrationStorage.IsRegistered());

        // Save stores the callsign trimmed and upper-cased and the key trimmed, trailing CRLF
        // included.
        RegistrationStorage.Save("  w1aw ", " c2lnbmF0dXJl \r\n");
        var saved = RegistrationStorage.Load()!;
        Assert.Equal("W1AW", saved.Callsign);
        Assert.Equal("c2lnbmF0dXJl", saved.RegistrationKey);
        // A pair that fails the signature check against the embedded key leaves the program unregistered.
        Assert.False(RegistrationStorage.IsRegistered());

        // A file that does not parse loads as null and counts as unregistered.
        File.WriteAllText(RegistrationFile, "{ not json");
        Assert.Null(RegistrationStorage.Load());
        Assert.False(RegistrationStorage.IsRegistered());
    }
}
