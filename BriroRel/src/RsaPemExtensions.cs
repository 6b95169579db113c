/*
 * Brings RSA.ImportFromPem, which net48 lacks, for the PKCS#1 "RSA PUBLIC KEY" PEM that
 * RegistrationValidator checks keys against. BouncyCastle reads the PEM; a text it cannot read as
 * an RSA public key throws, which IsValid reports as an invalid key.
 */
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace BriroRel;

internal static class RsaPemExtensions
{
    internal static void ImportFromPem(this RSA rsa, string pem)
    {
        using var reader = new StringReader(pem);
        var key = (RsaKeyParameters)new PemReader(reader).ReadObject();
        rsa.ImportParameters(DotNetUtilities.ToRSAParameters(key));
    }
}
