// Stand-in for the web licence client's user record. The client always refuses registration: it
// hands out empty records and stores none.
namespace ServiceTool.WebActivation.Models;

/// <summary>The user registered for the licence.</summary>
public class WebUserInformation
{
    /// <summary>The full name.</summary>
    public string UserName { get; set; } = string.Empty;

    /// <summary>The ID given at registration.</summary>
    public string RegistrationID { get; } = string.Empty;

    /// <summary>Whether the user has a registration ID.</summary>
    public bool HasRegistrationID => !string.IsNullOrEmpty(RegistrationID);

    /// <summary>The region.</summary>
    public string Region { get; set; } = string.Empty;

    /// <summary>The country.</summary>
    public string Country { get; set; } = string.Empty;

    /// <summary>The first name.</summary>
    public string FirstName { get; set; } = string.Empty;

    /// <summary>The last name.</summary>
    public string LastName { get; set; } = string.Empty;

    /// <summary>The company.</summary>
    public string CompanyName { get; set; } = string.Empty;

    /// <summary>The e-mail address.</summary>
    public string MailAddress { get; set; } = string.Empty;

    /// <summary>The first additional line (the division).</summary>
    public string Add1 { get; set; } = string.Empty;

    /// <summary>The second additional line (the job).</summary>
    public string Add2 { get; set; } = string.Empty;

    /// <summary>The telephone number.</summary>
    public string Telephone { get; set; } = string.Empty;
}
