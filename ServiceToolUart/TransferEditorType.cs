/*
 * Editor kinds for transfer items; Number is zero and the default.
 */
namespace ServiceToolUart
{
    public enum TransferEditorType
    {
        Number,
        RadioButton,
        CheckBox,
        ComboBox,
        Mask,
        Label,
    }
}
