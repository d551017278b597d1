/*
 * Holds a motion with a base key and a step size, and derives the key for a given step by moving
 * the base key forward or backward. StepToActualValue turns step text into a number and reads it
 * as hex when it starts with "0x". Equality compares Key, Motion and the two lists through their
 * own Equals. KeyStep is left out of both equality and the hash.
 */
using System.ComponentModel;
using System.Globalization;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity
{
  /// <summary>
  /// 機器固有の情報(モーション)を保持する方法を提供します。
  /// </summary>
  public sealed class MotionInflate : ICloneable, IEquatable<MotionInflate>
  {
    [DefaultValue("")]
    public string Key { get; set; } = string.Empty;

    /// <summary>
    /// ステップを取得、または設定します。
    /// 表示場所が並列に区切る方法の場合は0または、空とし、
    /// 積み重ねる場合は1以上を設定します。
    /// </summary>
    [DefaultValue(0)]
    public int KeyStep { get; set; } = 0;

    public Motion Motion { get; set; } = 0;

    public List<MotionImageInflate> Images { get; set; } = [];

    public List<MotionDesignInflate> Designs { get; set; } = [];

    private static int StepToActualValue(string stepString)
    {
      // Blank or whitespace-only text counts as 0; other text without the "0x" prefix is parsed as
      // a decimal integer with the invariant culture, so "12" gives 12.
      if (string.IsNullOrWhiteSpace(stepString))
        return 0;
      return stepString.StartsWith("0x")
        ? stepString.HexStringToInteger()
        : int.Parse(stepString, CultureInfo.InvariantCulture);
    }

    public string GetKeyInflate(int step)
    {
      var result = Key;

      // The key moves KeyStep times (step - 1) places, so step 1 returns Key itself; with KeyStep
      // 2 and step 3 it is incremented 4 times, and a step below 1 leaves it unchanged.
      if (KeyStep > 0)
      {
        var offset = KeyStep * (step - 1);

        for (var i = 1; i <= offset; i++)
          result = result.Increment();
      }
      else if (KeyStep < 0)
      {
        // A negative product is negated into a count of decrements; KeyStep -1 with step 4
        // decrements 3 times.
        var offset = KeyStep * (step - 1) * -1;

        for (var i = offset; i >= 1; i--)
          result = result.Decrement();
      }

      return result;
    }

    /// <summary>
    /// Images and Designs are assigned, so the copy shares the same lists with the source.
    /// </summary>
    public MotionInflate Clone() => new()
    {
      Motion = Motion,
      Key = Key,
      KeyStep = KeyStep,
      Images = Images,
      Designs = Designs,
    };

    public override bool Equals(object obj) => Equals(obj as MotionInflate);

    public bool Equals(MotionInflate other) =>
      other == null
      ? false
      : Key.Equals(other.Key) && Motion.Equals(other.Motion) && Images.Equals(other.Images) && Designs.Equals(other.Designs);

    /// <summary>
    /// Null members and a Motion of None contribute 0 so the hash does not throw.
    /// </summary>
    public override int GetHashCode() =>
      31 ^
      (Key == null ? 0 : Key.GetHashCode()) ^
      (Motion == Motion.None ? 0 : Motion.GetHashCode()) ^
      (Images == null ? 0 : Images.GetHashCode()) ^
      (Designs == null ? 0 : Designs.GetHashCode());

    public object CloneableClone() => Clone();

    object ICloneable.Clone() => CloneableClone();
  }
}
