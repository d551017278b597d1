// Stand-in for the licence-file activation that ServiceToolUart names under
// ServiceToolUart.Controllers. It always refuses: the remaining days are a constant (never the
// negative "activated" value) not read from the clock, Registration always throws, and no key,
// licence file or password handed to it is read, kept or checked.
namespace ServiceToolUart.Controllers;

/// <summary>Activates the licence from a licence file; this stand-in never activates.</summary>
public static class LicenseActivator
{
    /// <summary>Always 0: not activated (a negative count would mean activated). Not read from the clock.</summary>
    public static int RemainDays => 0;

    /// <summary>Empty: no machine key is made.</summary>
    public static string MachineKey => string.Empty;

    /// <summary>Empty: no licence key is held.</summary>
    public static string LicenseKeyString => string.Empty;

    /// <summary>Always throws <see cref="ActivationException"/>: the password is not checked and nothing is activated.</summary>
    public static void Registration(string password)
        => throw new ActivationException(ActivationErrorCode.NotActivated);
}

/// <summary>The user record of a licence request or licence file.</summary>
public class UserInformation
{
    /// <summary>The country.</summary>
    public string Country { get; set; } = string.Empty;

    /// <summary>The company.</summary>
    public string Sales { get; set; } = string.Empty;

    /// <summary>The full name.</summary>
    public string UserName { get; set; } = string.Empty;

    /// <summary>The e-mail address.</summary>
    public string MailAddress { get; set; } = string.Empty;

    /// <summary>The division.</summary>
    public string Section { get; set; } = string.Empty;

    /// <summary>The job.</summary>
    public string Title { get; set; } = string.Empty;

    /// <summary>The telephone number.</summary>
    public string Telephone { get; set; } = string.Empty;

    /// <summary>The machine key of the request.</summary>
    public string MachineKey { get; set; } = string.Empty;

    /// <summary>The licence key of the request.</summary>
    public string License { get; set; } = string.Empty;

    /// <summary>The title of the requesting application.</summary>
    public string AssemblyTitle { get; set; } = string.Empty;

    /// <summary>The version of the requesting application.</summary>
    public string AssemblyVersion { get; set; } = string.Empty;

    /// <summary>When the request was made.</summary>
    public DateTime Created { get; set; }

    /// <summary>The activation password of a licence file.</summary>
    public string? Password { get; }

    /// <summary>An empty record: the encrypted file at <paramref name="path"/> is not read or decoded.</summary>
    public static UserInformation Decryption(string path, bool option) => new();

    /// <summary>An empty record without a password: the licence file at <paramref name="path"/> is not read.</summary>
    public static UserInformation Read(string path) => new();

    /// <summary>Always throws <see cref="ActivationException"/>: no licence request is made and nothing is written.</summary>
    public static void Write(string path, UserInformation information)
        => throw new ActivationException(ActivationErrorCode.NotActivated);

    /// <summary>Always throws <see cref="ActivationException"/>: nothing is encrypted or stored.</summary>
    public static void Encryption(string path, UserInformation information)
        => throw new ActivationException(ActivationErrorCode.NotActivated);
}

/// <summary>Why an activation failed, by number.</summary>
public sealed class ActivationErrorCode
{
    /// <summary>The licence file could not be read.</summary>
    public static readonly ActivationErrorCode FailedToReadFile = new(1);

    /// <summary>The licence file could not be parsed.</summary>
    public static readonly ActivationErrorCode FailedToParseFile = new(2);

    /// <summary>The licence is not activated.</summary>
    public static readonly ActivationErrorCode NotActivated = new(3);

    private ActivationErrorCode(int no) => No = no;

    /// <summary>The number shown to the user.</summary>
    public int No { get; }
}

/// <summary>An activation failed.</summary>
public class ActivationException(ActivationErrorCode errorCode)
    : Exception($"The licence is not activated (error {errorCode.No}).")
{
    /// <summary>Why it failed.</summary>
    public ActivationErrorCode ErrorCode { get; } = errorCode;
}
