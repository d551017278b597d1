// Stand-in for the web licence client. It always refuses: no usage, not approved, no network, no
// login, no update, no registration; the remaining days are a constant not read from the clock.
// It ignores every key, file and setting handed to it, stores nothing and opens no connection.
// Members that callers dereference return empty objects.
using ServiceTool.WebActivation.Models;

namespace ServiceTool.WebActivation;

/// <summary>The licence, registration and update client; this stand-in refuses all three.</summary>
public static class WebLicenseActivator
{
    /// <summary>Always false: the application may not be used.</summary>
    public static bool CanUsage => false;

    /// <summary>Always 0; not read from the clock.</summary>
    public static int RemainDays => 0;

    /// <summary>Always false: the application's region is not approved.</summary>
    public static bool ApprovedAppRegion => false;

    /// <summary>Always <see cref="ApprovalMessageStatus.NotApproved"/>.</summary>
    public static ApprovalMessageStatus ApprovalMessageState => ApprovalMessageStatus.NotApproved;

    /// <summary>Always false: no user registration can be made.</summary>
    public static bool CanUserRegistration => false;

    /// <summary>Always false: no direct application for user information.</summary>
    public static bool CanDirectUserInformation => false;

    /// <summary>Always false: no registration can be sent.</summary>
    public static bool CanSendRegistration => false;

    /// <summary>Always false: no user information is held.</summary>
    public static bool EnabledUserInformation => false;

    /// <summary>Always false: the stand-in has no network.</summary>
    public static bool IsNetworkAvailable => false;

    /// <summary>A fixed text: the application is not licensed.</summary>
    public static string ExpirationdateMessage => "Not licensed.";

    /// <summary>Empty: no product name is kept.</summary>
    public static string ApplicationName => string.Empty;

    /// <summary>An empty setting each time; nothing is stored.</summary>
    public static ProxySetting ProxySetting => new();

    /// <summary>Empty: no update is offered.</summary>
    public static UpdateSetupInfo UpdateSetupInfo => new();

    /// <summary>Keeps nothing of <paramref name="productName"/>.</summary>
    public static void Initialize(string productName)
    {
    }

    /// <summary>Ignores the parameter: no key or setting changes what this client answers.</summary>
    public static void SetParameter(string key, string value)
    {
    }

    /// <summary>Completes at once without logging in: there is no network.</summary>
    public static Task GetLogin() => Task.CompletedTask;

    /// <summary>Always false: no update is available.</summary>
    public static Task<bool> GetUpdate() => Task.FromResult(false);

    /// <summary>Nothing to roll back: no update history is kept.</summary>
    public static void RollbackUpdateHistory()
    {
    }

    /// <summary>Nothing to begin: no update was downloaded.</summary>
    public static void BeginUpdate()
    {
    }

    /// <summary>An empty user without a registration ID; nothing is read.</summary>
    public static WebUserInformation GetUserInformation(bool option) => new();

    /// <summary>An empty user; neither <paramref name="user"/> nor the file at <paramref name="legacyInfoPath"/> is read.</summary>
    public static WebUserInformation RegistCommonUserImformation(WebUserInformation user, string legacyInfoPath) => new();

    /// <summary>Always false: the registration is not sent and nothing is kept.</summary>
    public static Task<bool> UserRegistration(WebUserInformation user) => Task.FromResult(false);

    /// <summary>Ignores the setting; nothing is stored.</summary>
    public static void SaveProxySetting(ProxySetting setting)
    {
    }

    /// <summary>Empty: no update information is offered.</summary>
    public static IEnumerable<UpdateDetailContent> GetUpdateInformations(bool isJapan) => [];
}
