/*
 * Holds three on/off correction flags, reachable both as typed properties and by name through
 * GetValue and SetValue. A name is upper-cased with the invariant culture before it is matched
 * against the constant keys, so any letter case reaches the same flag. An unknown name throws
 * ArgumentException when reading and when writing. Clear resets all three flags to false.
 */
namespace ServiceToolUart.Entity
{
  public sealed class FrequencyControlStatus : IStatus
  {
    private const string OverCorrectionPropertyName = "OVERCORRECTION";
    private const string ShortCorrectionPropertyName = "SHORTCORRECTION";
    private const string ShortCorrectionHoldName = "SHORTCORRECTIONHOLD";

    /// <summary>
    /// 過剰補正の状態を取得、または設定します。
    /// </summary>
    public bool OverCorrection { get; set; }

    /// <summary>
    /// 不足補正の状態を取得、または設定します。
    /// </summary>
    public bool ShortCorrection { get; set; }

    public bool ShortCorrectionHold { get; set; }

    /// <summary>
    /// 過剰補正と不足補正の項目を初期値にします。
    /// </summary>
    public void Clear()
    {
      OverCorrection = false;
      ShortCorrection = false;
      ShortCorrectionHold = false;
    }

    public object GetValue(string name) => name.ToUpperInvariant() switch
    {
      OverCorrectionPropertyName => OverCorrection,
      ShortCorrectionPropertyName => ShortCorrection,
      ShortCorrectionHoldName => ShortCorrectionHold,
      _ => throw new ArgumentException("該当するデータが見つかりません。", nameof(name)),
    };

    public void SetValue(string name, object value)
    {
      switch (name.ToUpperInvariant())
      {
        case OverCorrectionPropertyName:
          // Only a value that converts to the integer 1 sets the flag; 0, 2 or a null value (which
          // converts to 0) store false.
          OverCorrection = Convert.ToInt32(value) == 1;
          break;

        case ShortCorrectionPropertyName:
          ShortCorrection = Convert.ToInt32(value) == 1;
          break;

        case ShortCorrectionHoldName:
          ShortCorrectionHold = Convert.ToInt32(value) == 1;
          break;

        default:
          throw new ArgumentException("該当するデータが見つかりません。", nameof(name));
      }
    }
  }
}
