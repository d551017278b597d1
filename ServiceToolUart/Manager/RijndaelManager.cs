/*
 * Encrypts and decrypts with AES, using a key and IV derived from a password and the stored salt
 * by PBKDF2 (Rfc2898DeriveBytes). Each direction is a chain of overloads: the string form converts
 * UTF-16 text to and from Base64, the byte[] form collects output in a MemoryStream, the password
 * form derives 32 key bytes and then 16 IV bytes, and the Key/IV form writes through a
 * CryptoStream.
 */
using System.Security.Cryptography;
using System.Text;

namespace ServiceToolUart.Manager;

public class RijndaelManager
{
    /// <summary>
    /// ASCII bytes of the salt key; encryption and decryption only produce matching results when
    /// both sides use the same salt.
    /// </summary>
    private byte[] _salt;

    public RijndaelManager() : this("placeholder-salt-key")
    {
    }

    public RijndaelManager(string saltKey)
    {
        this._salt = Encoding.ASCII.GetBytes(saltKey);
    }

    public string Decrypt(string cipherText, string password)
    {
        var cipherData = Convert.FromBase64String(cipherText);
        return Encoding.Unicode.GetString(this.Decrypt(cipherData, password));
    }

    public byte[] Decrypt(byte[] cipherData, string password)
    {
        using var ms = new MemoryStream();
        this.Decrypt(ms, cipherData, password);
        return ms.ToArray();
    }

    public void Decrypt(Stream stream, byte[] cipherData, string password)
    {
        // The key and then the IV are read in sequence from one derive stream, and Encrypt reads
        // them in the same order, which is why the two sides get identical values.
        var db = new Rfc2898DeriveBytes(password, _salt);
        this.Decrypt(stream, cipherData, db.GetBytes(32), db.GetBytes(16));
    }

    public void Decrypt(Stream stream, byte[] cipherData, byte[] Key, byte[] IV)
    {
        var RMCrypto = Aes.Create();
        RMCrypto.Key = Key;
        RMCrypto.IV = IV;

        // Disposing the CryptoStream at method end writes the final padded block and also closes
        // the caller's stream; the byte[] overloads call MemoryStream.ToArray after that, which
        // still works on a closed MemoryStream.
        using var cs = new CryptoStream(stream, RMCrypto.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(cipherData, 0, cipherData.Length);
    }

    public string Encrypt(string clearText, string password)
    {
        var clearData = Encoding.Unicode.GetBytes(clearText);
        return Convert.ToBase64String(this.Encrypt(clearData, password));
    }

    public byte[] Encrypt(byte[] clearData, string password)
    {
        using var ms = new MemoryStream();
        this.Encrypt(ms, clearData, password);
        return ms.ToArray();
    }

    public void Encrypt(Stream stream, byte[] clearData, string password)
    {
        var db = new Rfc2898DeriveBytes(password, _salt);
        this.Encrypt(stream, clearData, db.GetBytes(32), db.GetBytes(16));
    }

    public void Encrypt(Stream stream, byte[] clearData, byte[] Key, byte[] IV)
    {
        var RMCrypto = Aes.Create();
        RMCrypto.Key = Key;
        RMCrypto.IV = IV;

        using var cs = new CryptoStream(stream, RMCrypto.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(clearData, 0, clearData.Length);
    }
}
