/*
 * Runs an action again after failures and logs each exception through Tracer.
 */
using System;
using System.Threading.Tasks;

namespace ServiceToolUart.Common.Utils {
    /// <summary>
    /// リトライ処理ユーティリティ
    /// </summary>
    public class RetryUtility {

        /// <summary>
        /// リトライ処理
        /// </summary>
        /// <param name="action"></param>
        /// <param name="maxRetry"></param>
        /// <param name="waitTime"></param>
        public static void Retry(Action action, int maxRetry = 3, int waitTime = 1000) {

            var retryCount = 0;

            // With maxRetry 3, the first two failures are each logged and followed by a blocking
            // wait of waitTime ms, and the third is rethrown with its original stack. A maxRetry
            // of zero or less never invokes the action.
            while(retryCount < maxRetry) {
                try {
                    action.Invoke();
                    break;
                }
                catch(Exception ex) {
                    Tracer.Write(ex);

                    ++retryCount;

                    if(retryCount < maxRetry) {
                        Task.Delay(waitTime).Wait();
                    }
                    else {
                        throw;
                    }
                }
            }
        }
    }
}
