/*
 * Turns the manually selected items of one transfer unit into history records of display text. The
 * constructor reads an input setting once. Create keeps each item whose UseManual is checked,
 * names the target with a language format and the unit number, names the item from the setting,
 * and renders its value. Rendering starts at the first non-null entry in Values, picks that editor
 * and dispatches on its type. Combo boxes without options of their own borrow them through
 * triggers, and radio buttons may append the next editor's value.
 */
using System.Data;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;

namespace ServiceToolUart.Entity
{
    public class TransferHistoryCreator
    {
        /// <summary>
        /// Keys into the setting's Languages table; the text looked up is a composite format whose
        /// placeholder receives the unit number.
        /// </summary>
        private const string OutdoorTemplateKey = "#= HistoryTarget.Outdoor #";
        private const string IndoorTemplateKey = "#= HistoryTarget.Indoor #";
        private TransferInputSetting _inputSetting;

        public TransferHistoryCreator(string transmissionPath)
        {
            LoadInputSetting(transmissionPath);
        }

        /// <summary>
        /// Every record shares sendDateTime, and allUnitItems supplies the other items a combo box
        /// may need to find its options through a trigger. A unit with no checked items yields an
        /// empty collection.
        /// </summary>
        public TransferHistoryCollection Create(DateTime sendDateTime, TransferUnit source, IEnumerable<TransferUnitItem> allUnitItems)
        {
            return new TransferHistoryCollection(
                source.Items.Where(item => item.UseManual.IsChecked()).Select(item => new TransferHistory.Builder
                {
                    SendDateTime = sendDateTime,
                    Target = GetTargetName(source.Type, source.No),
                    Item = GetItemName(source.Type, item.Key),
                    Data = GetItemData(source.Type, item, allUnitItems)
                }.Build()));
        }

        private string GetTargetName(TransferUnitType unitType, int unitNo)
        {
            CompositeFormat outputFormat = GetTargetFormat(unitType);
            // A null provider formats with the current culture; for example, a format of "Indoor
            // {0}" with unitNo 3 would give "Indoor 3".
            return string.Format(null, outputFormat,unitNo);
        }

        private CompositeFormat GetTargetFormat(TransferUnitType unitType)
        {
            // Unit types other than Outdoor and Indoor throw ArgumentException.
            switch (unitType)
            {
                case TransferUnitType.Outdoor:
                    return this._inputSetting.Languages.GetCompositeFormat(OutdoorTemplateKey);
                case TransferUnitType.Indoor:
                    return this._inputSetting.Languages.GetCompositeFormat(IndoorTemplateKey);
                default:
                    throw new ArgumentException($"対応しない機器の種別 {unitType} が指定されました。");
            }
        }

        private string GetItemName(TransferUnitType unitType, string itemKey)
        {
            var inputItem = this._inputSetting.GetSource(unitType)
                .Where(element => element.Key == itemKey).FirstOrDefault();

            return inputItem != null ? inputItem.Name : "";
        }

        private string GetItemData(TransferUnitType unitType, TransferUnitItem unitItem, IEnumerable<TransferUnitItem> allUnitItems)
        {
            var inputItems = this._inputSetting.GetSource(unitType);
            // The position of the first non-null value selects the editor that holds the entry, so
            // Values of [null, 5] give index 1. All-null or empty Values give -1, which
            // GetInputValue turns into null and this method into an empty string.
            var inputIndex = unitItem.Values.FindIndex(value => value != null);
            // Unlike GetItemName, First throws InvalidOperationException when the setting has no
            // item with this key.
            var inputItem = inputItems.Where(item => item.Key == unitItem.Key).First();
            var inputValue = GetInputValue(inputIndex, inputItem, unitItem, allUnitItems);

            return inputValue != null ? inputValue.ToString() : "";
        }

        private object GetInputValue(int inputIndex, TransferInputItem inputItem, TransferUnitItem unitItem, IEnumerable<TransferUnitItem> allUnitItems)
        {
            if (inputIndex < 0)
            {
                return null;
            }

            // SkipWhile drops only leading CheckBox editors, so the index counts from the first
            // non-checkbox editor: with editors [CheckBox, Number, ComboBox], index 1 picks the
            // ComboBox. An index past the end makes ElementAt throw ArgumentOutOfRangeException.
            var inputEditor = inputItem.Editors.SkipWhile(editor => editor.Type == TransferEditorType.CheckBox).ElementAt(inputIndex);

            switch (inputEditor.Type)
            {
                case TransferEditorType.ComboBox:
                    return this.GetComboBoxInputValue(inputEditor, inputIndex, inputItem, unitItem, allUnitItems);
                case TransferEditorType.Number:
                    return this.GetNumberInputValue(inputEditor, inputIndex, inputItem, unitItem, allUnitItems);
                case TransferEditorType.RadioButton:
                    return this.GetRadioButtonInputValue(inputEditor, inputIndex, inputItem, unitItem, allUnitItems);
                default:
                    return null;
            }
        }

        private object GetComboBoxInputValue(TransferEditor inputEditor, int inputIndex, TransferInputItem inputItem, TransferUnitItem unitItem, IEnumerable<TransferUnitItem> allUnitItems)
        {
            if (inputEditor.Items.Count != 0)
            {
                return inputEditor.Items
                    .FirstOrDefault(item => object.Equals(unitItem.Values[inputIndex], item.Value))
                    .GetOrDefault(item => item.Content)!;
            }

            // Without options of its own, the combo box finds them through a chain of lookups. It
            // takes the trigger whose action targets this item, reads the first non-null value of
            // the unit item with that trigger's key and picks the trigger for that value. From
            // that trigger it takes the first ChangeItem action aimed at this item and uses the
            // action's first parameter as the key of an Others entry, whose first ComboBox
            // supplies the items matched below.
            var triggerKey = this._inputSetting.GetTriggerKey(unitItem.Key);
            var triggerValue = allUnitItems.FirstOrDefault(item => item.Key == triggerKey)
                .GetOrDefault(item => item.Values.FirstOrDefault(v => v != null));

            return this._inputSetting.GetTrigger(triggerKey, triggerValue).GetOrDefault(trigger => trigger.Actions
                .FirstOrDefault(action => action.Target == unitItem.Key && action.Type == TriggerActionType.ChangeItem))
                .GetOrDefault(action => action.Parameters.FirstOrDefault())
                .GetOrDefault(parameter => this._inputSetting.Others.FirstOrDefault(item => item.Key == parameter))
                .GetOrDefault(other => other.Editors.FirstOrDefault(editor => editor.Type == TransferEditorType.ComboBox))
                .GetOrDefault(combo => combo.Items.FirstOrDefault(item => object.Equals(unitItem.Values[inputIndex], item.Value)))
                .GetOrDefault(item => item.Content)!;
        }

        private object GetNumberInputValue(TransferEditor inputEditor, int inputIndex, TransferInputItem inputItem, TransferUnitItem unitItem, IEnumerable<TransferUnitItem> allUnitItems)
        {
            var value = unitItem.Values[inputIndex];

            // Digit is a .NET numeric format string applied after conversion to double in the
            // current culture; for example, Digit "0.0" with value 12 gives "12.0". A null value
            // or an empty Digit returns the raw value.
            return value != null && !string.IsNullOrEmpty(inputEditor.Digit) ? Convert.ToDouble(value).ToString(inputEditor.Digit) : value;
        }

        private object GetRadioButtonInputValue(TransferEditor inputEditor, int inputIndex, TransferInputItem inputItem, TransferUnitItem unitItem, IEnumerable<TransferUnitItem> allUnitItems)
        {
            // When the next non-checkbox editor exists and is not another radio button, its value
            // is rendered recursively at inputIndex + 1 and appended after a space. A label "ON"
            // followed by a number 5 gives "ON 5", and a null second value leaves "ON ".
            var secondEditor = inputItem.Editors.SkipWhile(editor => editor.Type == TransferEditorType.CheckBox).ElementAtOrDefault(inputIndex + 1);

            if (secondEditor != null && secondEditor.Type != TransferEditorType.RadioButton)
            {
                var secondValue = this.GetInputValue(inputIndex + 1, inputItem, unitItem, allUnitItems);

                return $"{inputEditor.Items[0].Content} {secondValue}";
            }

            // Only the first item's Content is used as the label, so a radio editor needs at least
            // one item or the indexer throws ArgumentOutOfRangeException.
            return inputEditor.Items[0].Content;
        }

        private void LoadInputSetting(string transmissionPath)
        {
            var inputSettingManager = new TransferInputSettingManager();

            this._inputSetting = inputSettingManager.Read(transmissionPath);
        }

    }
}
