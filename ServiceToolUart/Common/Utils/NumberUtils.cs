using System;

namespace ServiceToolUart.Common.Utils {
    /// <summary>
    /// 数値関連のユーティリティ
    /// </summary>
    public class NumberUtils {

        /// <summary>
        /// 固定小数点数からdoubleに変換
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimalBits"></param>
        /// <returns></returns>
        public static double ToDoubleFromFixedPointNumber(int value, int decimalBits) {
            // decimalBits is the number of fraction bits, for example 384 with 8 bits gives 384 /
            // 256 = 1.5.
            return value / Math.Pow(2, decimalBits);
        }

        /// <summary>
        /// 飽和処理（上下限を超えた値は上下限の値となる）
        /// </summary>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int Saturate(int high, int low, int value) {
            // This clamp has no branches. value >> 31 is all ones when the value is negative, so
            // the mask clears values under low and keeps values over high. The subtractions can
            // overflow when the range is near the int limits.
            value -= low;
            value &= ~(value >> 31);
            value += low;
            value -= high;
            value &= (value >> 31);
            value += high;
            return value;
        }
    }
}
