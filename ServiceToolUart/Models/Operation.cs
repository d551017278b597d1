namespace ServiceToolUart.Models;

/// <summary>
/// 室内機の運転状態。指示の文字列から大文字小文字を区別せずに解析する。
/// OFF is zero, so an unknown text and a unit that is not connected read as OFF.
/// </summary>
public enum Operation
{
    OFF = 0,
    Heating,
    HeatingOff,
    Cooling,
    CoolingOff,
    Ventilation,
    StandBy,
}
