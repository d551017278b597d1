/*
 * Commissioning operating modes; Cooling is an alias equal to Cool.
 */
namespace ServiceToolUart
{
    public enum CommissioningMode
    {
        None,
        Cool,
        Heat,
        Dry,
        Fan,
        Cooling = Cool,
    }
}
