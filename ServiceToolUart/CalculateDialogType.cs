/*
 * Lists the dialog variants a calculation can use, with None as the zero default.
 */
namespace ServiceToolUart
{
    public enum CalculateDialogType
    {
        None,
        Standard,
        InterlockRefrigerantAndCoefficient,
        RefrigerantCorrectiveMultiOutdoor,
        RefrigerantCorrectiveSingleOutdoor,
        MultiModel,
        RefrigerantIndoorCapacity,
    }
}
