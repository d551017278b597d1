/*
 * Holds one indoor unit's row of display values as a Livet change-notifying object, with every
 * value given as a string. Callers pass a text value and a column number to SetData or the address
 * constructor, and both go through SetColumnData. SetColumnData turns the number into an
 * IndoorDataListColumn, stores the value in the matching property and then raises PropertyChanged
 * under the name that ToPropertyName gives for that column. Setting any of these properties
 * directly raises no notification, except Visible. So a bound view only refreshes when values
 * arrive through SetData.
 */
using Livet;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Models
{
    /// <summary>
    /// Each instance is one row; its properties are plain auto-properties, so change notification
    /// depends on values arriving through SetColumnData.
    /// </summary>
    public class IndoorDataList : NotificationObject
    {
        /// <summary>
        /// Backing field for Visible, the only property here whose setter raises its own
        /// notification.
        /// </summary>
        private bool visible;

        /// <summary>
        /// No.
        /// </summary>
        public int IndoorAddress { get; set; }
        /// <summary>
        /// 中枢アドレス
        /// </summary>
        public string CRA { get; set; } = "";
        /// <summary>
        /// 機種名
        /// </summary>
        public string ModelName { get; set; } = "";
        /// <summary>
        /// 製造番号
        /// </summary>
        public string SerialNo { get; set; } = "";
        /// <summary>
        /// 機種
        /// </summary>
        public string Kind { get; set; } = "";
        /// <summary>
        /// 形状
        /// </summary>
        public string Type { get; set; } = "";
        /// <summary>
        /// 能力HP
        /// </summary>
        public string HP { get; set; } = "";
        /// <summary>
        /// 運転モード
        /// </summary>
        public string OperationMode { get; set; } = "";
        /// <summary>
        /// 運転／停止
        /// </summary>
        public string Operation { get; set; } = "";
        /// <summary>
        /// 遠隔/集中制御
        /// </summary>
        public string RCMode { get; set; } = "";
        /// <summary>
        /// 設定温度
        /// </summary>
        public string RCSetPoint { get; set; } = "";
        /// <summary>
        /// 風量
        /// </summary>
        public string RCFanMode { get; set; } = "";
        /// <summary>
        /// 風向き
        /// </summary>
        public string RCFlapPosition { get; set; } = "";
        /// <summary>
        /// フリーズ通知
        /// </summary>
        public string IndoorFreeze { get; set; } = "";
        /// <summary>
        /// 要求容量
        /// </summary>
        public string ReauirmentCapacity { get; set; } = "";
        /// <summary>
        /// 運転状態/Sコード
        /// </summary>
        public string SCode { get; set; } = "";
        /// <summary>
        /// 風量
        /// </summary>
        public string FanMode { get; set; } = "";
        /// <summary>
        /// Like the documented properties above, these are written through SetColumnData. Assigning
        /// them directly changes the value without telling bound views.
        /// </summary>
        public string PMV { get; set; } = "";
        public string TC1 { get; set; } = "";
        public string TC2 { get; set; } = "";
        public string TCJ { get; set; } = "";
        public string Acutual { get; set; } = "";
        public string Target { get; set; } = "";
        public string Zone { get; set; } = "";
        public string Satisfaction { get; set; } = "";
        public string TA { get; set; } = "";
        public string TOA { get; set; } = "";
        public string TSA { get; set; } = "";
        public string TF { get; set; } = "";
        public string CheckCode { get; set; } = "";
        public string NoticeCode { get; set; } = "";
        /// <summary>
        /// FS and SV have no initializer, so they start as null rather than empty. The == check in
        /// SetColumnData still works with null, and the first non-null value is stored and
        /// notified.
        /// </summary>
        public string FS { get; set; }
        public string SV { get; set; }
        public string PMVL { get; set; } = "";
        public string PMVD { get; set; } = "";
        public string PMVS { get; set; } = "";
        public string Pump { get; set; } = "";
        public string Heater { get; set; } = "";
        public string Valve { get; set; } = "";
        /// <summary>
        /// These two flags change only when a column value parses as a bool that differs from the
        /// current one; other text leaves them as they are.
        /// </summary>
        public bool RefrigerantSensor { get; set; }
        public bool LeakDetector { get; set; }
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the new value equals
        /// the old one.
        /// </summary>
        public bool Visible
        {
            get => visible;
            set
            {
                visible = value;
                RaisePropertyChanged();
            }
        }

        public IndoorDataList() { }
        /// <summary>
        /// Stores the given string as column 1, meaning whichever IndoorDataListColumn member has
        /// the value 1, and raises the same notification as a later SetData call.
        /// </summary>
        public IndoorDataList(string address)
        {
            SetColumnData(address, 1);
        }
        /// <summary>
        /// The public entry for updates; column must be an IndoorDataListColumn value given as an
        /// int.
        /// </summary>
        public void SetData(string data, int column)
        {
            SetColumnData(data, column);
        }

        /// <summary>
        /// 内部データ設定用関数
        /// </summary>
        /// <param name="data"></param>
        /// <param name="column"></param>
        private void SetColumnData(string data, int column)
        {
            // The int is cast without a range check. A number with no matching case skips the
            // switch, changes nothing, and still reaches the notification at the end.
            switch ((IndoorDataListColumn)column)
            {
                // This is the only case without an equality check. "12" stores 12, but "abc" fails
                // to parse, keeps the old number and still raises the notification.
                case IndoorDataListColumn.IndoorAddress:
                    if (int.TryParse(data, out int value))
                    {
                        IndoorAddress = value;
                    }
                    break;
                case IndoorDataListColumn.CentralAddress:
                    // Each string column returns early when the text is unchanged, so repeated
                    // identical updates raise no PropertyChanged. Only a real change reaches the
                    // notification at the end.
                    if (CRA == data) return;
                    CRA = data;
                    break;
                case IndoorDataListColumn.ModelName:
                    if (ModelName == data) return;
                    ModelName = data;
                    break;
                case IndoorDataListColumn.SerialNo:
                    if (SerialNo == data) return;
                    SerialNo = data;
                    break;
                case IndoorDataListColumn.Kind:
                    if (Kind == data) return;
                    Kind = data;
                    break;
                case IndoorDataListColumn.Type:
                    if (Type == data) return;
                    Type = data;
                    break;
                case IndoorDataListColumn.HP:
                    if (HP == data) return;
                    HP = data;
                    break;
                case IndoorDataListColumn.OperationMode:
                    if (OperationMode == data) return;
                    OperationMode = data;
                    break;
                case IndoorDataListColumn.Operation:
                    if (Operation == data) return;
                    Operation = data;
                    break;
                case IndoorDataListColumn.RCMode:
                    if (RCMode == data) return;
                    RCMode = data;
                    break;
                case IndoorDataListColumn.RCSetPoint:
                    if (RCSetPoint == data) return;
                    RCSetPoint = data;
                    break;
                case IndoorDataListColumn.RCFanMode:
                    if (RCFanMode == data) return;
                    RCFanMode = data;
                    break;
                case IndoorDataListColumn.RCFlapPosition:
                    if (RCFlapPosition == data) return;
                    RCFlapPosition = data;
                    break;
                case IndoorDataListColumn.IndoorFreeze:
                    if (IndoorFreeze == data) return;
                    IndoorFreeze = data;
                    break;
                // The early return compares the stored text with the raw input, before any
                // rewrite.
                case IndoorDataListColumn.Capacity:
                    if (ReauirmentCapacity == data) return;
                    // Text that IsKeyword matches against "---%" is stored as "---". Because the
                    // stored "---" then differs from the incoming text, sending that same text
                    // again passes the check above and notifies again.
                    ReauirmentCapacity = data.IsKeyword("---%") ? "---" : data;
                    break;
                case IndoorDataListColumn.SCode:
                    if (SCode == data) return;
                    SCode = data;
                    break;
                case IndoorDataListColumn.FanMode:
                    if (FanMode == data) return;
                    FanMode = data;
                    break;
                case IndoorDataListColumn.PMV:
                    if (PMV == data) return;
                    PMV = data;
                    break;
                case IndoorDataListColumn.TC1:
                    if (TC1 == data) return;
                    TC1 = data;
                    break;
                case IndoorDataListColumn.TC2:
                    if (TC2 == data) return;
                    TC2 = data;
                    break;
                case IndoorDataListColumn.TCJ:
                    if (TCJ == data) return;
                    TCJ = data;
                    break;
                case IndoorDataListColumn.Actual:
                    if (Acutual == data) return;
                    Acutual = data;
                    break;
                case IndoorDataListColumn.Target:
                    if (Target == data) return;
                    Target = data;
                    break;
                case IndoorDataListColumn.Zone:
                    if (Zone == data) return;
                    Zone = data;
                    break;
                case IndoorDataListColumn.Satisfaction:
                    if (Satisfaction == data) return;
                    Satisfaction = data;
                    break;
                case IndoorDataListColumn.TA:
                    if (TA == data) return;
                    TA = data;
                    break;
                case IndoorDataListColumn.TOA:
                    if (TOA == data) return;
                    TOA = data;
                    break;
                case IndoorDataListColumn.TSA:
                    if (TSA == data) return;
                    TSA = data;
                    break;
                case IndoorDataListColumn.TF:
                    if (TF == data) return;
                    TF = data;
                    break;
                // CheckBool is true only when the text parses as a bool unlike the current one, so
                // flipping the flag gives exactly the parsed value. For example, current false
                // with "True" becomes true and notifies; "false" or "1" returns without notifying.
                case IndoorDataListColumn.RefrigerantSensor:
                    if (CheckBool(data, RefrigerantSensor))
                    {
                        RefrigerantSensor = !RefrigerantSensor;
                    }
                    else
                    {
                        // Returning here skips the notification for unparsable or unchanged text,
                        // just as the string columns do for equal values.
                        return;
                    }
                    break;
                case IndoorDataListColumn.CheckCode:
                    if (CheckCode == data) return;
                    CheckCode = data;
                    break;
                case IndoorDataListColumn.NoticeCode:
                    if (NoticeCode == data) return;
                    NoticeCode = data;
                    break;
                // FS may still be null here, and == with a null stored value and non-null data is
                // false, so the first value is always stored.
                case IndoorDataListColumn.FS:
                    if (FS == data) return;
                    FS = data;
                    break;
                case IndoorDataListColumn.SV:
                    if (SV == data) return;
                    SV = data;
                    break;
                case IndoorDataListColumn.PMVL:
                    if (PMVL == data) return;
                    PMVL = data;
                    break;
                case IndoorDataListColumn.PMVD:
                    if (PMVD == data) return;
                    PMVD = data;
                    break;
                case IndoorDataListColumn.PMVS:
                    if (PMVS == data) return;
                    PMVS = data;
                    break;
                // Handled the same way as RefrigerantSensor: a parsed, different bool flips the
                // flag, and anything else returns without notifying.
                case IndoorDataListColumn.LeakDetector:
                    if (CheckBool(data, LeakDetector))
                    {
                        LeakDetector = !LeakDetector;
                    }
                    else
                    {
                        return;
                    }
                    break;
                case IndoorDataListColumn.Pump:
                    if (Pump == data) return;
                    Pump = data;
                    break;
                case IndoorDataListColumn.Heater:
                    if (Heater == data) return;
                    Heater = data;
                    break;
                case IndoorDataListColumn.Valve:
                    if (Valve == data) return;
                    Valve = data;
                    break;
            }
            // Reached after any stored change and after the address and unmatched-column paths.
            // The name comes from the ToPropertyName extension for the column, and bound views
            // then read the property that was just written.
            RaisePropertyChanged(((IndoorDataListColumn)column).ToPropertyName());
        }
        /// <summary>
        /// Returns true only when data parses with bool.TryParse (for example "True" or "false", in
        /// any letter case) and differs from nowValue. Text that doesn't parse gives false, as a
        /// matching value does.
        /// </summary>
        private bool CheckBool(string data, bool nowValue)
        {
            bool value;
            return bool.TryParse(data, out value) && nowValue != value;
        }
    }
}
