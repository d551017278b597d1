/*
 * Numbers the indoor data list columns and maps each one to the IndoorDataList property that holds
 * its value. ToPropertyName returns the member's own name, except for three columns whose
 * properties are named differently.
 */
namespace ServiceToolUart.Models;

/// <summary>
/// 室内機データ一覧の列。値は表示定義の列番号（ColumnIndex、1 から）で、一覧の列の並びと同じ。
/// </summary>
public enum IndoorDataListColumn
{
    /// <summary>
    /// Counting starts at 1, so each later member equals its column number; for example, ModelName
    /// is 3. Inserting a member renumbers every member after it.
    /// </summary>
    IndoorAddress = 1,
    CentralAddress,
    ModelName,
    SerialNo,
    Kind,
    Type,
    HP,
    OperationMode,
    Operation,
    RCMode,
    RCSetPoint,
    RCFanMode,
    RCFlapPosition,
    IndoorFreeze,
    Capacity,
    SCode,
    FanMode,
    PMV,
    TC1,
    TC2,
    TCJ,
    Actual,
    Target,
    Zone,
    Satisfaction,
    TA,
    TOA,
    TSA,
    TF,
    RefrigerantSensor,
    CheckCode,
    NoticeCode,
    FS,
    SV,
    PMVL,
    PMVD,
    PMVS,
    LeakDetector,
    Pump,
    Heater,
    Valve,
}

/// <summary>
/// <see cref="IndoorDataListColumn"/> の拡張メソッドを提供します。
/// </summary>
public static class IndoorDataListColumnExtensions
{
    /// <summary>
    /// 列の値を持つ <see cref="IndoorDataList"/> のプロパティ名を取得します。
    /// </summary>
    public static string ToPropertyName(this IndoorDataListColumn column) => column switch
    {
        IndoorDataListColumn.CentralAddress => nameof(IndoorDataList.CRA),
        IndoorDataListColumn.Capacity => nameof(IndoorDataList.ReauirmentCapacity),
        IndoorDataListColumn.Actual => nameof(IndoorDataList.Acutual),
        _ => column.ToString(),
    };
}
