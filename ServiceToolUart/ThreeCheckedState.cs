/*
 * Three check states: unchecked is zero, checked one, indeterminate two.
 */
namespace ServiceToolUart
{
    public enum ThreeCheckedState
    {
        Unchecked,
        Checked,
        Indeteminate,
    }
}
