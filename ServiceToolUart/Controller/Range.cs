/*
 * Parses address text such as "D10:B3-D12:B5" or "0x0A" into a fixed byte and bit range, and
 * formats ranges back into that text. A "D" or "0x" prefix makes the bytes decimal or hexadecimal.
 * A "-" adds an end byte, and an end of "*" takes a limit supplied by the caller. ":B" followed by
 * digits adds a bit position, and every part left unset holds -1. Successful parses go into a
 * shared thread-safe cache keyed by the address text, so a repeated address returns the stored
 * value. Equality, hashing and deconstruction use all four fields.
 */
using ServiceToolUart.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// 通信文字列の範囲指定を表す値オブジェクトです。
    /// ビット範囲指定に対応します。
    /// </summary> 
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
    public readonly partial struct Range(int StartByte, int StartBit, int FinalByte, int FinalBit) : IEquatable<Range>
    {
        /// <summary>
        /// Explicit backing fields take the primary constructor arguments so the init accessors
        /// below can overwrite them; -1 in any field means that part was not specified.
        /// </summary>
        private readonly int startByte = StartByte;
        private readonly int startBit = StartBit;
        private readonly int finalByte = FinalByte;
        private readonly int finalBit = FinalBit;

        /// <summary> 10進数の接頭辞 </summary>
        private const string DecimalPrefix = "D";

        /// <summary> 16進数の接頭辞 </summary>
        private const string HexaPrefix = "0x";

        // 文字列形式のアドレス指定から情報を取得して保持するインスタンスのキャッシュ
        // （同じアドレス指定は何度も繰り返し使用されることが想定されるのでキャッシュしておく）
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Range> _addressCache = [];

        /// <summary> 通信文字列の範囲指定開始バイト </summary>
        public int StartByte
        {
            get => startByte;
            // The init accessor lets an object initializer or a with expression replace a value
            // after construction; for example, r with { FinalBit = 4 } copies r with only the end
            // bit changed.
            init => startByte = value;
        }

        /// <summary> 通信文字列の範囲指定開始ビット </summary>
        public int StartBit
        {
            get => startBit;
            init => startBit = value;
        }

        /// <summary> 通信文字列の範囲指定終了バイト </summary>
        public int FinalByte
        {
            get => finalByte;
            init => finalByte = value;
        }

        /// <summary> 通信文字列の範囲指定終了ビット </summary>
        public int FinalBit
        {
            get => finalBit;
            init => finalBit = value;
        }

        /// <summary> 空であるか </summary>
        public bool IsEmpty => StartByte == -1 && StartBit == -1 && FinalByte == -1 && FinalBit == -1;

        /// <summary>
        /// 開始バイトおよび終了バイトだけを指定してレンジを作成する
        /// </summary>
        /// <param name="startByte">開始バイト</param>
        /// <param name="finalByte">終了バイト</param>
        public Range(int startByte, int finalByte) : this(startByte, -1, finalByte, -1) { }

        /// <summary>
        /// 空のレンジを生成
        /// </summary>
        public static Range Empty() => new(-1, -1);

        /// <summary>
        /// 文字列形式のアドレス指定解析
        /// </summary>
        /// <param name="address">アドレス指定値</param>
        /// <returns>アドレス指定値</returns>
        public static Range Parse(string address)
        {
            // The limit is -1 here, so an end written as "*" produces FinalByte -1.
            return Parse(address, -1);
        }

        /// <summary>
        /// 文字列形式のアドレス指定解析
        /// </summary>
        /// <param name="address">アドレス指定値</param>
        /// <param name="limit">終了アドレスが"*"の場合に使用する値</param>
        /// <returns>アドレス指定値</returns>
        public static Range Parse(string address, int limit)
        {
            // The cache key is the address string, with the limit appended when the address
            // contains "*", so each limit gets its own FinalByte.
            // A null address throws from the dictionary lookup.
            string cacheKey = address?.Contains('*', StringComparison.Ordinal) == true
                ? address + "|" + limit.ToString(CultureInfo.InvariantCulture)
                : address;
            // Only successful parses are added to the cache below. An address that fails to match
            // returns Empty uncached and is parsed again on every call.
            if (_addressCache.TryGetValue(cacheKey, out var value))
            {
                return value;
            }

            // An "0x" anywhere in the text, in either case, makes both start and end hexadecimal;
            // together with the '-' check this picks one of four byte patterns.
            bool startIsHex = address.Contains(HexaPrefix, StringComparison.OrdinalIgnoreCase);
            bool finalIsSet = address.Contains('-', StringComparison.Ordinal);

            // The hex range pattern needs "-0x" before the end, so mixed prefixes such as
            // "0x10-D20" do not match and produce Empty.
            System.Text.RegularExpressions.Regex regex = (startIsHex, finalIsSet) switch
            {
                (true, true) => RegexByteHexaRange(),
                (false, true) => RegexByteDecimalRange(),
                (true, false) => RegexByteHexaSingle(),
                (false, false) => RegexByteDecimalSingle()
            };

            // The match is not anchored, so text before the prefix is skipped. The start group
            // greedily takes hex digits and "*" and stops at the first other character, such as
            // ':' or '-'.
            System.Text.RegularExpressions.Match byteMatch = regex.Match(address);
            if (!byteMatch.Success)
            {
                return Range.Empty();
            }

            // For "D10:B3-D12:B5" the decimal range pattern captures start "10", so startByte is
            // 10. Hex text goes through the HexStringToInteger extension instead.
            int startByte = startIsHex
                ? byteMatch.Result("${start}").HexStringToInteger()
                : int.Parse(byteMatch.Result("${start}"));

            // Without a '-' the range covers one byte, so the end starts equal to the start.
            int finalByte = startByte;

            if (finalIsSet)
            {
                if (string.Equals(byteMatch.Result("${end}"), "*", StringComparison.Ordinal))
                {
                    // An open end takes the caller's limit as FinalByte; through Parse(string)
                    // this stores -1.
                    finalByte = limit;
                }
                else
                {
                    if (startIsHex)
                    {
                        finalByte = byteMatch.Result("${end}").HexStringToInteger();
                    }
                    else
                    {
                        if (address.Contains(DecimalPrefix, StringComparison.OrdinalIgnoreCase))
                        {
                            finalByte = int.Parse(byteMatch.Result("${end}"));
                        }
                    }
                }
            }

            // With no ':' there are no bit parts, so the range is cached with both bits -1.
            // AddOrUpdate returns whatever is stored under the key, which is an identical range if
            // another thread got there first.
            if (!address.Contains(':', StringComparison.Ordinal))
            {
                return _addressCache.AddOrUpdate(cacheKey,
                        key => new Range(startByte, finalByte),
                        (key, range) => new Range(startByte, finalByte));
            }

            // Pattern choice: two ':' means both ends carry bits. One ':' after the '-' means only
            // the end carries a bit. Otherwise, including one ':' before the '-', only the start
            // bit is read.
            System.Text.RegularExpressions.Regex bitRegex = RegexBitStandard();

            if (address.Contains('-', StringComparison.Ordinal))
            {
                if (address.IndexOf(':') != address.LastIndexOf(':'))
                {
                    bitRegex = RegexBitMulti();
                }
                else if (address.IndexOf('-') < address.IndexOf(':'))
                {
                    bitRegex = RegexBitLastest();
                }
            }

            int startBit = -1;
            int finalBit = -1;

            // Groups.ContainsKey checks the pattern's named groups, so the end-only pattern leaves
            // startBit -1 and the standard pattern leaves finalBit -1. Example: "D10:B3-D12:B5"
            // has two ':' and yields (10, 3, 12, 5), while "D5:B2" yields (5, 2, 5, -1).
            System.Text.RegularExpressions.Match bitMatch = bitRegex.Match(address);
            if (bitMatch.Success)
            {
                // 開始ビット
                if (bitMatch.Groups.ContainsKey("start"))
                {
                    startBit = int.Parse(bitMatch.Result("${start}"));
                }

                // 終了ビット
                if (bitMatch.Groups.ContainsKey("end"))
                {
                    finalBit = int.Parse(bitMatch.Result("${end}"));
                }
            }

            // Stored under the key built at the top, so a later call with the same text and, for
            // "*", the same limit skips all regex work.
            return _addressCache.AddOrUpdate(cacheKey,
                    key => new Range(startByte, startBit, finalByte, finalBit),
                    (key, range) => new Range(startByte, startBit, finalByte, finalBit));
        }

        /// <summary>
        /// 文字列に変換する
        /// </summary>
        /// <param name="toBase">基数</param>
        /// <returns>文字列</returns>
        public string ToString(int toBase)
        {
            // Only bases 10 and 16 are accepted; any other base throws NotSupportedException
            // before formatting.
            if (toBase is not (10 or 16))
            {
                throw new NotSupportedException("対応しない基数が指定されました。");
            }

            // One address is printed when both bytes match and either the bits are equal or only
            // the start bit is set; otherwise both ends are printed. Example: (5, 2, 5, -1) in
            // base 10 gives "D005:B2", which Parse turns back into the same range. (10, 3, 12, 5)
            // in base 16 gives "0x00A:B3-0x00C:B5", and Empty in base 10 gives "D-001".
            return this.StartByte == this.FinalByte && (this.StartBit == this.FinalBit || (this.StartBit != -1 && this.FinalBit == -1)) ?
                    $"{GetPrefix(toBase)}{this.StartByte.ToString(GetFormat(toBase), CultureInfo.InvariantCulture)}{GetBitString(this.StartBit)}" :
                    $"{GetPrefix(toBase)}{this.StartByte.ToString(GetFormat(toBase), CultureInfo.InvariantCulture)}{GetBitString(this.StartBit)}-{GetPrefix(toBase)}{this.FinalByte.ToString(GetFormat(toBase), CultureInfo.InvariantCulture)}{GetBitString(this.FinalBit)}";
        }

        /// <summary>
        /// 指定基数に応じた接頭辞取得処理
        /// </summary>
        private static string GetPrefix(int toBase) => toBase == 16 ? HexaPrefix : DecimalPrefix;

        /// <summary>
        /// 指定基数に応じたフォーマット取得処理
        /// </summary>
        private static string GetFormat(int toBase) => toBase == 16 ? "X3" : "D3";

        /// <summary>
        /// ビット指定の文字列取得処理
        /// </summary>
        private static string GetBitString(int bitIndex) => bitIndex == -1 ? string.Empty : ":B" + bitIndex.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// 開始アドレス(0x)～終了アドレス(0x)指定用正規表現
        /// </summary>
        [System.Text.RegularExpressions.GeneratedRegex("0x(?<start>[0-9A-Fa-f\\*]+).*?-0x(?<end>[0-9A-Fa-f\\*]+).*?", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled)]
        private static partial System.Text.RegularExpressions.Regex RegexByteHexaRange();

        /// <summary>
        /// 開始アドレス(D)～終了アドレス(D)指定用正規表現
        /// </summary>
        [System.Text.RegularExpressions.GeneratedRegex("D(?<start>[0-9A-Fa-f\\*]+).*?-D(?<end>[0-9A-Fa-f\\*]+).*?", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled)]
        private static partial System.Text.RegularExpressions.Regex RegexByteDecimalRange();

        /// <summary>
        /// 開始アドレス(0x)
        /// </summary>
        [System.Text.RegularExpressions.GeneratedRegex("0x(?<start>[0-9A-Fa-f\\*]+).*?", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled)]
        private static partial System.Text.RegularExpressions.Regex RegexByteHexaSingle();

        /// <summary>
        /// 開始アドレス(D)
        /// </summary>
        [System.Text.RegularExpressions.GeneratedRegex("D(?<start>[0-9A-Fa-f\\*]+).*?", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Compiled)]
        private static partial System.Text.RegularExpressions.Regex RegexByteDecimalSingle();

        /// <summary>
        /// ビット指定(単一)
        /// </summary>
        [System.Text.RegularExpressions.GeneratedRegex(".*?:B(?<start>\\d{0,}).*?", System.Text.RegularExpressions.RegexOptions.Compiled)]
        private static partial System.Text.RegularExpressions.Regex RegexBitStandard();

        /// <summary>
        /// ビット指定(複数)
        /// </summary>
        [System.Text.RegularExpressions.GeneratedRegex(".*?:B(?<start>\\d{0,}).*?-.*?:B(?<end>\\d{0,}).*?", System.Text.RegularExpressions.RegexOptions.Compiled)]
        private static partial System.Text.RegularExpressions.Regex RegexBitMulti();

        /// <summary>
        /// 最後のビット指定
        /// </summary>
        [System.Text.RegularExpressions.GeneratedRegex(".*?-.*?:B(?<end>\\d{0,}).*?", System.Text.RegularExpressions.RegexOptions.Compiled)]
        private static partial System.Text.RegularExpressions.Regex RegexBitLastest();

        /// <summary>
        /// 文字列として出力する
        /// </summary>
        /// <returns>このインスタンスの文字列表現</returns>
        public override string ToString()
        {
            // Produces debug text such as "Range { StartByte = 5, StartBit = 2, FinalByte = 5,
            // FinalBit = -1, IsEmpty = False }"; ToString(int) is the one that produces address
            // text.
            var builder = new System.Text.StringBuilder();
            builder.Append("Range");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        /// <summary>
        /// Always returns true, so ToString always adds the space before the closing brace.
        /// </summary>
        private bool PrintMembers(System.Text.StringBuilder builder)
        {
            builder.Append("StartByte = ");
            builder.Append(StartByte.ToString());
            builder.Append(", StartBit = ");
            builder.Append(StartBit.ToString());
            builder.Append(", FinalByte = ");
            builder.Append(FinalByte.ToString());
            builder.Append(", FinalBit = ");
            builder.Append(FinalBit.ToString());
            builder.Append(", IsEmpty = ");
            builder.Append(IsEmpty.ToString());
            return true;
        }

        /// <summary>
        /// equality operator
        /// </summary>
        public static bool operator !=(Range left, Range right) => !(left == right);

        /// <summary>
        /// equality operator
        /// </summary>
        public static bool operator ==(Range left, Range right) => left.Equals(right);

        /// <summary>
        /// get hash code of target item
        /// </summary>
        public override int GetHashCode() => 
            (((EqualityComparer<int>.Default.GetHashCode(startByte)
            * -1521134295)
            + EqualityComparer<int>.Default.GetHashCode(startBit))
            * -1521134295
            + EqualityComparer<int>.Default.GetHashCode(finalByte))
            * -1521134295
            + EqualityComparer<int>.Default.GetHashCode(finalBit);

        /// <summary>
        /// object comparer
        /// </summary>
        public override bool Equals(object obj) => obj is Range && Equals((Range)obj);

        /// <summary>
        /// object comparer
        /// </summary>
        public bool Equals(Range other) => 
            EqualityComparer<int>.Default.Equals(startByte, other.startByte)
            && EqualityComparer<int>.Default.Equals(startBit, other.startBit)
            && EqualityComparer<int>.Default.Equals(finalByte, other.finalByte)
            && EqualityComparer<int>.Default.Equals(finalBit, other.finalBit);

        /// <summary>
        /// deconstruction method
        /// </summary>
        public void Deconstruct(out int StartByte, out int StartBit, out int FinalByte, out int FinalBit)
        {
            // Supports var (sb, sbit, fb, fbit) = range, with values in constructor order.
            StartByte = this.StartByte;
            StartBit = this.StartBit;
            FinalByte = this.FinalByte;
            FinalBit = this.FinalBit;
        }
    }
}
