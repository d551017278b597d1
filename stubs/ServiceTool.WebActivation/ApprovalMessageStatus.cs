// Stand-in for the web licence client: the approval states and their tests. It always refuses:
// the client reports NotApproved, the default, and has no approved state; IsApproved is always false.
namespace ServiceTool.WebActivation
{
    /// <summary>The approval state of the licence; none of them is approved.</summary>
    public enum ApprovalMessageStatus
    {
        /// <summary>Not approved (the default).</summary>
        NotApproved,
    }
}

namespace ServiceTool.WebActivation.Extensions
{
    /// <summary>Tests on <see cref="ApprovalMessageStatus"/>.</summary>
    public static class ApprovalMessageStatusExtensions
    {
        /// <summary>Always false: no state of this client is approved.</summary>
        public static bool IsApproved(this ApprovalMessageStatus status) => false;

        /// <summary>Always false: this client never asks for the application's region to be approved.</summary>
        public static bool IsNeedApp(this ApprovalMessageStatus status) => false;
    }
}
