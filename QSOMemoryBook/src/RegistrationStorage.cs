/*
 * Stores the accepted callsign and key as JSON in registration.json under the user's local
 * application data folder, and re-validates them on every read. frmRegistration calls Save after
 * validation, and LicenseGate calls IsRegistered at startup. A file that is missing, unreadable or
 * malformed, or a pair that fails the signature check, all mean unregistered.
 */
using System.IO;
using BriroRel;
using System.Text.Json;

namespace QSOMemoryBook;

public sealed class RegistrationLicenseData
{
    public string Callsign { get; set; } = string.Empty;
    public string RegistrationKey { get; set; } = string.Empty;
}

public static class RegistrationStorage
{
    private static readonly string RegistrationFolder =
        Path.Combine(
            Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData),
            "QSO Memory Book");

    private static readonly string RegistrationFile =
        Path.Combine(
            RegistrationFolder,
            "registration.json");

    public static void Save(
        string callsign,
        string registrationKey)
    {
        // CreateDirectory does nothing when the folder already exists, so Save works on the first
        // and every later run.
        Directory.CreateDirectory(RegistrationFolder);

        var data = new RegistrationLicenseData
        {
            Callsign = callsign.Trim().ToUpperInvariant(),
            RegistrationKey = registrationKey.Trim()
        };

        var json = JsonSerializer.Serialize(data);

        // WriteAllText replaces any earlier registration, and errors from writing are not caught
        // here.
        File.WriteAllText(
            RegistrationFile,
            json);
    }

    public static RegistrationLicenseData? Load()
    {
        try
        {
            if (!File.Exists(RegistrationFile))
            {
                return null;
            }

            var json = File.ReadAllText(
                RegistrationFile);

            return JsonSerializer.Deserialize<RegistrationLicenseData>(
                json);
        }
        catch
        {
            // Any read or parse failure counts as no registration rather than stopping startup.
            return null;
        }
    }

    public static bool IsRegistered()
    {
        var data = Load();

        if (data == null)
        {
            return false;
        }

        if (string.IsNullOrWhiteSpace(data.Callsign) ||
            string.IsNullOrWhiteSpace(data.RegistrationKey))
        {
            return false;
        }

        return RegistrationValidator.IsValid(
            "QMB",
            data.Callsign,
            data.RegistrationKey,
            "-----BEGIN RSA PUBLIC KEY-----\r\nMIIBCgKCAQEA4JmAKH86otTaUt1l5xNtbLYYWfpxVhx/priDoknjQq9zm6yw1Egz\r\nlu6c43fNJfX36Wj1pHfZAMuUWAO+sCsg4rvnriFBGcldPQfsCFKsEsl4Ls6B8zqw\r\n7hPDpQnigo3UR97/IlTTWyV/RryMX2xxb666i0w1xhB1hIFg/iK9v9WUeE4IkIlJ\r\nEVVXlbI2pRQDzB9GmWJwiBf80reJbajT6t3VdgYiZQC6CUg2mNklHk4SFMpsAiVw\r\n9/+zllqNvnhdoOKy9ypm7H9k3aGejIzR2w3F6AQ+EQT0ErkAFoMVhVqcE/dBP0v2\r\nnDtaNF3UOyiffq/mmnoR6EGbcVwca/3OrQIDAQAB\r\n-----END RSA PUBLIC KEY-----");
    }
}
