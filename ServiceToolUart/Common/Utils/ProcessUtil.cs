/*
 * Opens a URI through the operating system shell, and does nothing for a null or empty string.
 */
using System.Diagnostics;

namespace ServiceToolUart.Common.Utils {
    /// <summary>
    /// プロセスユーティリティクラス
    /// </summary>
    public class ProcessUtil {

        /// <summary>
        /// URLを開く
        /// </summary>
        /// <param name="uri"></param>
        public static void StartURI(string uri) {
            if(string.IsNullOrEmpty(uri)) {
                return;
            }

            // UseShellExecute lets the shell choose the program registered for the URI, such as a
            // browser for a web address.
            var process = new ProcessStartInfo(uri) {
                UseShellExecute = true
            };
            Process.Start(process);
        }
    }
}
