/*
 * String helpers: a character-by-character splitter for setting lines with comment, separator and
 * quote characters, a converter from positive numbers to spreadsheet-style letter labels, and a
 * check for characters not allowed in file names.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ServiceToolUart.Common.Utils {

    /// <summary>
    /// 文字列ユーティリティクラス
    /// </summary>
    public class StringUtils {

        /// <summary>
        /// 設定ファイルの文字列を分割（空白、コンマ区切り。ダブルコーテーション対応）
        /// </summary>
        /// <param name="line"></param>
        public static string[] SplitSettingData(string line) {

            // By default an apostrophe starts a comment, a space or comma separates fields, and
            // double quotes group text that may contain separators.
            List<string> comment = new List<string> { "'" };
            List<string> separator = new List<string> { " ", "," };
            List<string> quote = new List<string> { "\"" };

            return SplitSettingData(line, comment, separator, quote);
        }

        /// <summary>
        /// 文字列を任意の条件で分割する
        /// </summary>
        /// <param name="line"></param>
        /// <param name="comment"></param>
        /// <param name="separator"></param>
        /// <param name="quate"></param>
        /// <returns></returns>
        public static string[] SplitSettingData(string line, List<string> comment, List<string> separator, List<string> quate) {
            List<string> temp = new List<string>();
            string work = string.Empty;

            bool isQuate = false;

            // Each pass takes one character and then removes it, so only single-character entries
            // in the three lists can ever match. For example, a, "b c",d 'x gives a, b c and d.
            while(!string.IsNullOrEmpty(line)) {

                string str = line.Substring(0, 1);

                // コメントはそこで分割終了
                if(comment.Contains(str)) {
                    // The comment check comes before the quote state, so a comment character ends
                    // the line even inside quotes.
                    break;
                }

                // 区切り文字の処理
                if(separator.Contains(str)) {
                    // Inside quotes a separator is kept as text. Outside quotes, runs of
                    // separators yield no empty fields, and an empty quoted pair "" adds nothing.
                    if(isQuate == true) {
                        work += str;
                    }
                    else if(!string.IsNullOrEmpty(work)) {
                        temp.Add(work);
                        work = string.Empty;
                    }
                }
                // クォーテーションの処理
                else if(quate.Contains(str)) {
                    // Quote characters only toggle the state and are never copied into the field.
                    isQuate = !isQuate;
                }
                else {
                    work += str;
                }

                line = line.Remove(0, 1);
            }

            // すべての行を処理した後も、分割後の値が残っていたら配列に追加する
            if(!string.IsNullOrEmpty(work)) {
                temp.Add(work);
            }

            return temp.ToArray();
        }

        /// <summary>
        /// 数値 → アルファベット
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ToAlphabet(int value) {
            if(value < 1) {
                return string.Empty;
            }

            string converted = string.Empty;

            // This works in bijective base 26, where the decrement maps 1..26 onto A..Z. For
            // example, 28 becomes 27, which gives B and leaves 1; that becomes 0, which gives A,
            // so the result is AB.
            do {
                value--;

                char letter = Convert.ToChar(value % 26 + Convert.ToInt32('A'));
                converted = $"{letter}{converted}";

                value /= 26;
            } while(value > 0);

            return converted;
        }

        /// <summary>
        /// 不正なファイル名が含まれているかチェックして、不正なファイル名を返す
        /// </summary>
        /// <param name="value"></param>
        /// <param name="invalidChar"></param>
        /// <returns></returns>
        public static bool HasInvalidFileNameChar(string value, out char invalidChar) {

            // Only the first invalid character is reported. When none is found, invalidChar is set
            // to '\0' and false is returned.
            var index = value.IndexOfAny(Path.GetInvalidFileNameChars());

            var hasIncludeInvalidFileName = index > -1;

            invalidChar = hasIncludeInvalidFileName ? value[index] : '\0';

            return hasIncludeInvalidFileName;
        }

    }
}
