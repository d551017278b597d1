// Stand-in for the web licence client's proxy setting. The client always refuses and opens no
// connection: it hands out an empty setting and stores none.
namespace ServiceTool.WebActivation.Models;

/// <summary>How the proxy is chosen.</summary>
public enum ProxySettingType
{
    /// <summary>No proxy.</summary>
    NotUse,

    /// <summary>The system's proxy.</summary>
    UseIE,

    /// <summary>The address and port given.</summary>
    SetManually,
}

/// <summary>The proxy the client connects through.</summary>
public class ProxySetting
{
    /// <summary>Whether a proxy is used.</summary>
    public bool UseProxySetting { get; set; }

    /// <summary>How the proxy is chosen.</summary>
    public ProxySettingType UseType { get; set; }

    /// <summary>The address of the proxy.</summary>
    public string Address { get; set; } = string.Empty;

    /// <summary>The port of the proxy.</summary>
    public string Port { get; set; } = string.Empty;

    /// <summary>Whether the proxy asks for a user ID and password.</summary>
    public bool UseAuthorizationSetting { get; set; }

    /// <summary>The user ID for the proxy.</summary>
    public string UserID { get; set; } = string.Empty;

    /// <summary>The password for the proxy.</summary>
    public string Password { get; set; } = string.Empty;
}
