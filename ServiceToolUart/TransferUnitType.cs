/*
 * Transfer unit kinds; None is zero, Outdoor is 1 and Indoor is 2.
 */
namespace ServiceToolUart
{
    public enum TransferUnitType
    {
        None,
        Outdoor,
        Indoor,
    }

}
