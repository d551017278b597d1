/*
 * Ways of matching text: equality, containment, prefix, suffix or regular expression.
 */
namespace ServiceToolUart
{
    public enum CompareMethod
    {
        Equal,
        Contains,
        StartWith,
        EndWith,
        Regex,
    }
}
