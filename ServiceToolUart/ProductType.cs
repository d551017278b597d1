/*
 * Product kinds; None is zero, then Outdoor is 1 and Indoor is 2.
 */
namespace ServiceToolUart
{
    public enum ProductType
    {
        None,
        Outdoor,
        Indoor,
    }
}
