/*
 * Runs a time-limited evaluation keyed by a normalized product ID. Check reads a registry copy and
 * a local file copy of the start record, merges whichever copies pass their HMAC and sanity
 * checks, and decides the status from the current UTC time. Each stored copy is base64 JSON plus a
 * base64 HMAC-SHA256, keyed from the product ID and a machine identity, so a copy written on
 * another machine or for another product reads as invalid. Every non-failing check writes the
 * record back to both places with a forward-only last-seen time, which later calls compare against
 * to catch a clock set back.
 */
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace BriroRel;

/// <summary>
/// Only Active makes a result usable.
/// </summary>
public enum TrialStatus
{
    Active,
    Expired,
    ClockRollbackDetected,
    Tampered,
    UnsupportedPlatform
}

/// <summary>
/// Result of one Check call. StartedUtc and ExpiresUtc keep their default values for the outcomes
/// built by BuildFailure.
/// </summary>
public sealed class TrialResult
{
    public TrialStatus Status { get; init; }

    public bool IsUsable => Status == TrialStatus.Active;

    public DateTimeOffset StartedUtc { get; init; }

    public DateTimeOffset ExpiresUtc { get; init; }

    /// <summary>
    /// While active, whole days are rounded up, so 2.1 days left shows as 3. Every other status
    /// reports 0.
    /// </summary>
    public int DaysRemaining { get; init; }

    public string Message { get; init; } = string.Empty;
}

/// <summary>
/// Shared 30-day trial mechanism for all local MELDANIX Software Works desktop apps.
///
/// Security model:
/// - This is Windows-specific.
/// - The first trial timestamp is stored in HKCU and in a file under the user's local application data.
/// - Per-product/per-machine integrity protection detects edits.
/// - Backwards clock movement beyond the configured tolerance invalidates the trial.
/// - This is evaluation control, not a replacement for code signing or activation servers.
///
/// Use the exact same productId in every MELDANIX app so all apps share one 30-day trial.
/// </summary>
public static class TrialManager
{
    /// <summary>
    /// Used when Check gets no trial length.
    /// </summary>
    public const int DefaultTrialDays = 30;

    // Small tolerance for Windows time service updates / DST edge cases.
    private static readonly TimeSpan ClockRollbackTolerance = TimeSpan.FromMinutes(5);

    /// <summary>
    /// Per-product subkey under HKCU. Together with the file under local application data, it forms
    /// the two copies that Check keeps in step.
    /// </summary>
    private const string RegistryRoot = @"Software\MELDANIX Software Works\Trials";
    private const string RegistryValueName = "TrialState";
    private const string FileName = ".pcdtrial";

    // NOTE: This salt only creates per-product/per-machine isolation.
    // It is not a secret that protects the trial. The protection comes from checking both
    // locations against each other and rejecting malformed or backwards-moving records.
    private const string IntegritySalt = "TRIAL-INTEGRITY-SALT-PLACEHOLDER";

    /// <summary>
    /// Serialized as JSON into both copies. In a copy that passes ParseStoredValue, LastSeenUtc is
    /// never earlier than StartedUtc.
    /// </summary>
    private sealed class TrialRecord
    {
        public DateTimeOffset StartedUtc { get; set; }

        public DateTimeOffset LastSeenUtc { get; set; }

        public string ProductId { get; set; } = string.Empty;
    }

    /// <summary>
    /// Missing means nothing is stored (no key, no value, no file, or blank text). Invalid means
    /// something was there but could not be read or verified. Check only starts a fresh trial when
    /// both copies are Missing.
    /// </summary>
    private enum ReadState
    {
        Missing,
        Valid,
        Invalid
    }

    private sealed record ReadResult(ReadState State, TrialRecord? Record);

    /// <summary>
    /// Creates/verifies the shared fixed trial state and returns the user-visible result.
    /// Parent applications do not need to install anything externally.
    /// </summary>
    public static TrialResult Check(string productId, int trialDays = DefaultTrialDays)
    {
        // Tested before anything else, so on other platforms the product ID and day count are
        // never validated and no storage is touched.
        if (!OperatingSystem.IsWindows())
        {
            return BuildFailure(
                TrialStatus.UnsupportedPlatform,
                "The MELDANIX trial system is intended for Windows applications.");
        }

        // Trimmed and upper-cased, so " abc " and "ABC" share the same registry key, file and MAC
        // key.
        var normalizedProductId = NormalizeProductId(productId);
        if (normalizedProductId.Length == 0)
            throw new ArgumentException("Product ID is required.", nameof(productId));

        if (trialDays < 1)
            throw new ArgumentOutOfRangeException(nameof(trialDays));

        // Read once, so every comparison and the saved LastSeenUtc use the same instant.
        var nowUtc = DateTimeOffset.UtcNow;
        var registry = ReadRegistry(normalizedProductId);
        var file = ReadFile(normalizedProductId);

        // First run: create both copies with the same start date.
        if (registry.State == ReadState.Missing && file.State == ReadState.Missing)
        {
            // Reached only when both copies are Missing. If either copy is Invalid, this branch is
            // skipped, so deleting one copy while damaging the other does not restart the trial.
            var record = new TrialRecord
            {
                ProductId = normalizedProductId,
                StartedUtc = nowUtc,
                LastSeenUtc = nowUtc
            };

            SaveBoth(record);
            return BuildActive(record, nowUtc, trialDays);
        }

        // Null when neither copy verified, for example one deleted and the other edited. That case
        // is reported as tampering.
        var merged = MergeValidRecords(normalizedProductId, registry, file);
        if (merged is null)
        {
            return BuildFailure(
                TrialStatus.Tampered,
                "The local evaluation record could not be verified.");
        }

        // Example: last seen at 12:00 with the clock now at 11:56 passes the 5-minute tolerance,
        // but 11:54 is rejected. Nothing is saved on this path, so the later LastSeenUtc stays
        // stored.
        if (nowUtc + ClockRollbackTolerance < merged.LastSeenUtc)
        {
            return new TrialResult
            {
                Status = TrialStatus.ClockRollbackDetected,
                StartedUtc = merged.StartedUtc,
                ExpiresUtc = merged.StartedUtc.AddDays(trialDays),
                DaysRemaining = 0,
                Message = "The Windows clock appears to have moved backwards."
            };
        }

        // Example: a start at day 0, 09:00 with 30 days expires at day 30, 09:00. From that
        // instant on, the trial counts as expired.
        var expiresUtc = merged.StartedUtc.AddDays(trialDays);
        if (nowUtc >= expiresUtc)
        {
            // LastSeenUtc keeps moving forward even after expiry, so setting the clock back later
            // is still caught instead of reopening the trial.
            if (nowUtc > merged.LastSeenUtc)
            {
                merged.LastSeenUtc = nowUtc;
                SaveBoth(merged);
            }

            return new TrialResult
            {
                Status = TrialStatus.Expired,
                StartedUtc = merged.StartedUtc,
                ExpiresUtc = expiresUtc,
                DaysRemaining = 0,
                Message = "The evaluation period has expired."
            };
        }

        if (nowUtc > merged.LastSeenUtc)
            merged.LastSeenUtc = nowUtc;

        // Saved on every active check. This also rewrites a copy that was Missing or Invalid from
        // the merged record, bringing both locations back into step.
        SaveBoth(merged);
        return BuildActive(merged, nowUtc, trialDays);
    }

    private static TrialResult BuildActive(TrialRecord record, DateTimeOffset nowUtc, int trialDays)
    {
        var expiresUtc = record.StartedUtc.AddDays(trialDays);
        var remainingDays = (expiresUtc - nowUtc).TotalDays;
        // On first run, the remaining time equals trialDays exactly, so 30 days gives 30. Check
        // only calls this before expiry, so the value is never below zero there.
        var daysRemaining = Math.Max(0, (int)Math.Ceiling(remainingDays));

        return new TrialResult
        {
            Status = TrialStatus.Active,
            StartedUtc = record.StartedUtc,
            ExpiresUtc = expiresUtc,
            DaysRemaining = daysRemaining,
            Message = $"Evaluation active - {daysRemaining} day(s) remaining."
        };
    }

    /// <summary>
    /// Used only when no verified record exists, so there are no dates to report.
    /// </summary>
    private static TrialResult BuildFailure(TrialStatus status, string message)
    {
        return new TrialResult
        {
            Status = status,
            DaysRemaining = 0,
            Message = message
        };
    }

    /// <summary>
    /// Only Valid reads count. A single valid copy is cloned and returned. When both verify, the
    /// earliest start and the latest last-seen win, so a copy reset to a newer start cannot extend
    /// the trial or hide a later clock reading.
    /// </summary>
    private static TrialRecord? MergeValidRecords(
        string productId,
        ReadResult registry,
        ReadResult file)
    {
        var registryRecord = registry.State == ReadState.Valid ? registry.Record : null;
        var fileRecord = file.State == ReadState.Valid ? file.Record : null;

        if (registryRecord is null && fileRecord is null)
            return null;

        // If one copy is damaged or deleted, recover from the other.
        if (registryRecord is null)
            return Clone(fileRecord!);

        if (fileRecord is null)
            return Clone(registryRecord);

        // Conflicting timestamps are handled deliberately by choosing the earliest start date.
        return new TrialRecord
        {
            ProductId = productId,
            StartedUtc = registryRecord.StartedUtc <= fileRecord.StartedUtc
                ? registryRecord.StartedUtc
                : fileRecord.StartedUtc,
            LastSeenUtc = registryRecord.LastSeenUtc >= fileRecord.LastSeenUtc
                ? registryRecord.LastSeenUtc
                : fileRecord.LastSeenUtc
        };
    }

    private static TrialRecord Clone(TrialRecord source)
    {
        return new TrialRecord
        {
            ProductId = source.ProductId,
            StartedUtc = source.StartedUtc,
            LastSeenUtc = source.LastSeenUtc
        };
    }

    // ------------------------------------------------------------------
    // Registry and file storage
    // ------------------------------------------------------------------
    private static ReadResult ReadRegistry(string productId)
    {
        try
        {
            // A missing subkey or value yields null text, which ParseStoredValue reports as
            // Missing. Access or type errors count as Invalid instead.
            using var key = Registry.CurrentUser.OpenSubKey($@"{RegistryRoot}\{productId}", false);
            var protectedText = key?.GetValue(RegistryValueName) as string;
            return ParseStoredValue(productId, protectedText);
        }
        catch
        {
            return new ReadResult(ReadState.Invalid, null);
        }
    }

    private static ReadResult ReadFile(string productId)
    {
        try
        {
            // An absent file is Missing. Any read error becomes Invalid, which stops the first-run
            // branch from firing.
            var filePath = GetTrialFilePath(productId);
            if (!File.Exists(filePath))
                return new ReadResult(ReadState.Missing, null);

            var protectedText = File.ReadAllText(filePath, Encoding.UTF8);
            return ParseStoredValue(productId, protectedText);
        }
        catch
        {
            return new ReadResult(ReadState.Invalid, null);
        }
    }

    private static ReadResult ParseStoredValue(string productId, string? protectedText)
    {
        if (string.IsNullOrWhiteSpace(protectedText))
            return new ReadResult(ReadState.Missing, null);

        try
        {
            // Splits at the first '.' only. Base64 never contains '.', so the parts are the
            // encoded JSON and the encoded MAC.
            var parts = protectedText.Split('.', 2, StringSplitOptions.None);
            if (parts.Length != 2)
                return new ReadResult(ReadState.Invalid, null);

            var lengthPrefixedPayload = Convert.FromBase64String(parts[0]);
            var storedMac = Convert.FromBase64String(parts[1]);

            // The MAC is keyed by product and machine, so a copy from another machine fails here.
            // FixedTimeEquals also returns false when the lengths differ.
            var expectedMac = ComputeMac(productId, lengthPrefixedPayload);
            if (!CryptographicOperations.FixedTimeEquals(storedMac, expectedMac))
                return new ReadResult(ReadState.Invalid, null);

            // Deserialized from exactly the bytes the MAC covered.
            var record = JsonSerializer.Deserialize<TrialRecord>(lengthPrefixedPayload);
            // Even with a matching MAC, the record must name this product and hold set, correctly
            // ordered timestamps.
            if (record is null ||
                !string.Equals(NormalizeProductId(record.ProductId), productId, StringComparison.Ordinal) ||
                record.StartedUtc == default ||
                record.LastSeenUtc == default ||
                record.LastSeenUtc < record.StartedUtc)
            {
                return new ReadResult(ReadState.Invalid, null);
            }

            // Replaced with the normalized ID so later saves use the same subkey, path and MAC
            // key.
            record.ProductId = productId;
            return new ReadResult(ReadState.Valid, record);
        }
        catch
        {
            return new ReadResult(ReadState.Invalid, null);
        }
    }

    /// <summary>
    /// Each location is written on its own, and a failure in one is swallowed. The copy that did
    /// save is enough for MergeValidRecords to recover the record next time.
    /// </summary>
    private static void SaveBoth(TrialRecord record)
    {
        // Built once, so both copies hold identical text.
        var storedValue = BuildStoredValue(record);

        try
        {
            using var key = Registry.CurrentUser.CreateSubKey($@"{RegistryRoot}\{record.ProductId}", true);
            key?.SetValue(RegistryValueName, storedValue, RegistryValueKind.String);
        }
        catch
        {
            // ignore - file copy may still preserve integrity state
        }

        try
        {
            var filePath = GetTrialFilePath(record.ProductId);
            var directory = Path.GetDirectoryName(filePath);

            if (!string.IsNullOrWhiteSpace(directory))
                Directory.CreateDirectory(directory);

            File.WriteAllText(filePath, storedValue, Encoding.UTF8);

            // Hidden only to reduce casual discovery. This is not security by itself.
            try { File.SetAttributes(filePath, FileAttributes.Hidden); } catch { /* ignore */ }
        }
        catch
        {
            // ignore - registry copy may still preserve integrity state
        }
    }

    private static string BuildStoredValue(TrialRecord record)
    {
        // Holds the UTF-8 JSON bytes. The MAC is computed over exactly these bytes, and
        // ParseStoredValue recomputes it over the decoded base64.
        var lengthPrefixedPayload = JsonSerializer.SerializeToUtf8Bytes(record);
        var mac = ComputeMac(record.ProductId, lengthPrefixedPayload);

        // Stored form: base64 of the JSON, a '.', then base64 of the 32-byte HMAC.
        return Convert.ToBase64String(lengthPrefixedPayload)
               + "."
               + Convert.ToBase64String(mac);
    }

    private static byte[] ComputeMac(string productId, byte[] lengthPrefixedPayload)
    {
        var key = DeriveIntegrityKey(productId);
        using var hmac = new HMACSHA256(key);
        return hmac.ComputeHash(lengthPrefixedPayload);
    }

    private static byte[] DeriveIntegrityKey(string productId)
    {
        var machineIdentity = GetMachineIdentity();
        // Joins the salt, the normalized product ID and the machine identity with '|'. Hashing
        // with SHA-256 then gives a 32-byte HMAC key.
        var rawMaterial = $"{IntegritySalt}|{productId}|{machineIdentity}";
        return SHA256.HashData(Encoding.UTF8.GetBytes(rawMaterial));
    }

    private static string GetMachineIdentity()
    {
        try
        {
            using var cryptoKey = Registry.LocalMachine.OpenSubKey(
                @"SOFTWARE\Microsoft\Cryptography", false);

            // Uses the upper-cased machine GUID when readable, otherwise the machine name. If the
            // source used changes, the derived key changes and both stored copies fail
            // verification.
            var machineGuid = cryptoKey?.GetValue("MachineGuid") as string;
            if (!string.IsNullOrWhiteSpace(machineGuid))
                return machineGuid.Trim().ToUpperInvariant();
        }
        catch
        {
            // fall through to machine name
        }

        return Environment.MachineName.Trim().ToUpperInvariant();
    }

    private static string GetTrialFilePath(string productId)
    {
        var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        // One folder per normalized product ID, under the per-user local application data folder.
        return Path.Combine(localAppData, "MELDANIX Software Works", "Trials", productId, FileName);
    }

    private static string NormalizeProductId(string? productId)
    {
        // Same trim and upper-casing that RegistrationPayload.Build applies.
        return (productId ?? string.Empty).Trim().ToUpperInvariant();
    }
}
