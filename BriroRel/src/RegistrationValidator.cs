/*
 * Rebuilds the signed text from a product ID and a licensee name, then checks a base64
 * registration key against it with an RSA public key. Build normalizes both inputs first, so
 * casing and outer spaces do not change the bytes being checked.
 */
using System.Security.Cryptography;
using System.Text;

namespace BriroRel;

/// <summary>
/// Builds the canonical registration payload that registration keys are signed over.
/// </summary>
public static class RegistrationPayload
{
    public static string Build(string productId, string registeredTo)
    {
        var normalizedProductId = (productId ?? string.Empty).Trim().ToUpperInvariant();
        var normalizedRegisteredTo = (registeredTo ?? string.Empty).Trim().ToUpperInvariant();
        // Example: " widget " and "home user" give "WIDGET|HOME USER". A key signed over any other
        // text fails to verify.
        return normalizedProductId + "|" + normalizedRegisteredTo;
    }
}

/// <summary>
/// Verifies offline registration keys with only an RSA public key.
/// No private key, secret, activation server, or license file is required.
/// </summary>
public static class RegistrationValidator
{
    public static bool IsValid(
        string productId,
        string registeredTo,
        string registrationKey,
        string publicKeyPem)
    {
        if (string.IsNullOrWhiteSpace(productId) ||
            string.IsNullOrWhiteSpace(registeredTo) ||
            string.IsNullOrWhiteSpace(registrationKey) ||
            string.IsNullOrWhiteSpace(publicKeyPem))
        {
            return false;
        }

        try
        {
            var payload = RegistrationPayload.Build(productId, registeredTo);
            var payloadBytes = Encoding.UTF8.GetBytes(payload);
            // Only outer whitespace is trimmed. Malformed base64 throws and lands in the catch.
            var signatureBytes = Convert.FromBase64String(registrationKey.Trim());

            using var rsa = RSA.Create();
            rsa.ImportFromPem(publicKeyPem);

            // Uses SHA-256 with PKCS#1 v1.5 padding, so the signer must use the same scheme over
            // the same UTF-8 bytes.
            return rsa.VerifyData(
                payloadBytes,
                signatureBytes,
                HashAlgorithmName.SHA256,
                RSASignaturePadding.Pkcs1);
        }
        catch
        {
            // Bad PEM, bad base64 and verification errors all come back as an invalid key rather
            // than an exception.
            return false;
        }
    }
}
