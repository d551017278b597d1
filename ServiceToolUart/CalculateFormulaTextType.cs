/*
 * Names the formula text labels for charge amounts, with None as the zero default.
 */
namespace ServiceToolUart
{
    public enum CalculateFormulaTextType
    {
        None,
        ChargeAmountLeftSideLabel,
        AdditionalChargeAmountAPartLabel,
        AdditionalChargeAmountBPartLabel,
        AdditionalChargeAmountCPartLabel,
    }
}
