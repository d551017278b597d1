// Stand-in for the web licence client's update notes. The client always refuses updates: it
// offers none, so it hands out none of these.
namespace ServiceTool.WebActivation.Models;

/// <summary>One entry of the notes of an update.</summary>
public class UpdateDetailContent
{
}
