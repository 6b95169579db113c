/*
 * Holds the product ID, licensee name and base64 registration key for one registration.
 */
namespace BriroRel;

public sealed class RegistrationLicense
{
    public string ProductId { get; set; } = string.Empty;

    public string RegisteredTo { get; set; } = string.Empty;

    public string RegistrationKey { get; set; } = string.Empty;
}
