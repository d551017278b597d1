/*
 * Maps a file version number to the object that describes that version's format.
 */
using System;

namespace ServiceToolUart.File
{
    public class FormatInfoFactory
    {
        private const int Dd3FileVersion = 0;
        private const int Dd4OldFileVersion = 1;
        private const int Dd4NewFileVersion = 2;
        /// <summary>
        /// Private, so the class is used only through the static Create.
        /// </summary>
        private FormatInfoFactory() { }

        /// <summary>
        /// バージョン情報からフォーマット情報を作成する
        /// </summary>
        /// <param name="version">対象バージョン</param>
        public static AbstractFormatInfo Create(int version)
        {
            AbstractFormatInfo formatInfo;
            // Versions 0, 1 and 2 select the DD3, old DD4 and current DD4 layouts. Any other value
            // throws ArgumentException instead of returning null.
            switch (version)
            {
                case Dd3FileVersion:
                    formatInfo = new Dd3FormatInfo();
                    break;
                case Dd4OldFileVersion:
                    formatInfo = new Dd4OldFormatInfo();
                    break;
                case Dd4NewFileVersion:
                    formatInfo = new Dd4FormatInfo();
                    break;
                default:
                    throw new ArgumentException("対応するフォーマットが見つかりません。", nameof(version));
            }
            return formatInfo;
        }
    }
}
