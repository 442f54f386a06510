//  SecurityHelper.cs

using System;
using System.Security.Cryptography;

/// <summary>
/// AES for the save files: a random IV before the cipher bytes, all in Base64, so the text never
/// starts with '{' or ' ' and the loaders can tell it from plain JSON.
/// </summary>
public class SecurityHelper
{
    private const string        PASSPHRASE = "ZombieProject.SecurityHelper.SaveData";
    private const int           IV_SIZE = 16;

    private static byte[] GetKey()
    {
        return SHA256.HashData(StringHelper.ToBytes(PASSPHRASE));
    }

    public static string EncryptData(string data)
    {
        byte[] iv = RandomNumberGenerator.GetBytes(IV_SIZE);
        byte[] cipher;
        using (Aes aes = Aes.Create()) {
            aes.Key = GetKey();
            cipher = aes.EncryptCbc(StringHelper.ToBytes(data), iv);
        }

        byte[] result = new byte[IV_SIZE + cipher.Length];
        Buffer.BlockCopy(iv, 0, result, 0, IV_SIZE);
        Buffer.BlockCopy(cipher, 0, result, IV_SIZE, cipher.Length);
        return Convert.ToBase64String(result);
    }

    /// <summary>
    /// Anything unreadable gives an empty string, so the loaders reset to defaults.
    /// </summary>
    public static string DecryptData(string data)
    {
        if (data == null || data.Length < 1) {
            return "";
        }

        try {
            byte[] bytes = Convert.FromBase64String(data);
            if (bytes.Length <= IV_SIZE) {
                return "";
            }

            using (Aes aes = Aes.Create()) {
                aes.Key = GetKey();
                byte[] plain = aes.DecryptCbc(bytes.AsSpan(IV_SIZE), bytes.AsSpan(0, IV_SIZE));
                return StringHelper.ToString(plain);
            }
        }
        catch (FormatException) {
            return "";
        }
        catch (CryptographicException) {
            return "";
        }
    }
}
