/*
 * Provides source-generated regular expressions that pull values out of text lines: decimal digits
 * after ":B", or hex digits and asterisks after "0x" or "D". Each comes as a single start value or
 * as a start-to-end pair split by a hyphen; every public method returns its generated instance.
 */
using System.Text.RegularExpressions;


namespace ServiceToolUart_Infrastructure
{
  public static partial class RegexpHelper
  {
    /// <summary>
    /// Since \d{0,} allows zero digits, "x:B" still matches, with an empty start group.
    /// </summary>
    [GeneratedRegex(@".*?:B(?<start>\d{0,}).*?", RegexOptions.Compiled)]
    private static partial Regex formfileline_matching_startpattern();
    public static Regex FormFileLine_Matching_StartPattern() => formfileline_matching_startpattern();

    /// <summary>
    /// The lazy parts take start from the first ":B" and end from the next ":B" after a hyphen, so
    /// "A:B12-C:B34" gives 12 and 34.
    /// </summary>
    [GeneratedRegex(@".*?:B(?<start>\d{0,}).*?-.*?:B(?<end>\d{0,}).*?", RegexOptions.Compiled)]
    private static partial Regex formfileline_matching_startendpattern();
    public static Regex FormFileLine_Matching_StartendPattern() => formfileline_matching_startendpattern();



        /// <summary>
        /// Asterisks are kept in the group, so "0x1F**" yields start "1F**".
        /// </summary>
        [GeneratedRegex(@"0x(?<start>[0-9A-Fa-f\*]+).*?", RegexOptions.IgnoreCase | RegexOptions.Compiled)]
        private static partial Regex gettrans_hexstrpos_pattern_0x();
        public static Regex GetTrans_HexStrPos_Pattern_0x() => gettrans_hexstrpos_pattern_0x();

        /// <summary>
        /// There is no boundary before D, and IgnoreCase also accepts "d", so "ADD5" matches at its
        /// first D and gives start "D5".
        /// </summary>
        [GeneratedRegex(@"D(?<start>[0-9A-Fa-f\*]+).*?", RegexOptions.IgnoreCase | RegexOptions.Compiled)]
        private static partial Regex gettrans_hexstrpos_pattern_D();
        public static Regex GetTrans_HexStrPos_Pattern_D() => gettrans_hexstrpos_pattern_D();

        [GeneratedRegex(@"0x(?<start>[0-9A-Fa-f\*]+).*?-0x(?<end>[0-9A-Fa-f\*]+).*?", RegexOptions.IgnoreCase | RegexOptions.Compiled)]
        private static partial Regex gettrans_hexstrpos_pattern_0xto0x();
        public static Regex GetTrans_HexStrPos_Pattern_0xTo0x() => gettrans_hexstrpos_pattern_0xto0x();

        [GeneratedRegex(@"D(?<start>[0-9A-Fa-f\*]+).*?-D(?<end>[0-9A-Fa-f\*]+).*?", RegexOptions.IgnoreCase | RegexOptions.Compiled)]
        private static partial Regex gettrans_hexstrpos_pattern_DtoD();
        public static Regex GetTrans_HexStrPos_Pattern_DtoD() => gettrans_hexstrpos_pattern_DtoD();
    }
}
