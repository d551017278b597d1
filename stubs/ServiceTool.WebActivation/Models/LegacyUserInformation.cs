// Stand-in for the web licence client's reader of the older, encrypted user file. It always
// refuses: the file is encrypted by the licence library, and this stand-in decodes nothing and
// reads nothing; it hands back an empty record.
namespace ServiceTool.WebActivation.Models;

/// <summary>The user record of the older licence.</summary>
public class LegacyUserInformation
{
    /// <summary>The company.</summary>
    public string Sales { get; } = string.Empty;

    /// <summary>The e-mail address.</summary>
    public string MailAddress { get; } = string.Empty;

    /// <summary>The division.</summary>
    public string Section { get; } = string.Empty;

    /// <summary>The job.</summary>
    public string Title { get; } = string.Empty;

    /// <summary>The telephone number.</summary>
    public string Telephone { get; } = string.Empty;

    /// <summary>The full name.</summary>
    public string UserName { get; } = string.Empty;

    /// <summary>The country.</summary>
    public string Country { get; } = string.Empty;

    /// <summary>An empty record: the encrypted file at <paramref name="path"/> is not read.</summary>
    public static LegacyUserInformation Decryption(string path) => new();

    /// <summary>Empty: no name is read.</summary>
    public string GetFirstName(bool isTopFirstName) => string.Empty;

    /// <summary>Empty: no name is read.</summary>
    public string GetLastName(bool isTopFirstName) => string.Empty;
}
