/*
 * Writes exception details to both the diagnostics trace and the NLog logger. Write is the entry
 * point: an aggregate exception is unpacked into its inner exceptions, and any other exception is
 * passed to TraceWrite. TraceWrite formats it as one multi-line block with the time, software, OS
 * and stack trace, then sends its inner exception back through Write. A whole chain of nested and
 * aggregated exceptions is therefore logged as one block per exception.
 */
using System;
using System.Diagnostics;
using System.Text;
using ServiceToolUart.Extensions;
using ServiceToolUart.Common.Utils;
using NLog;

namespace ServiceToolUart.Common {
    /// <summary>
    /// トレースクラス
    /// </summary>
    public static class Tracer {

        /// <summary>
        /// The logger is named after this class, and every block written here goes to it at Error
        /// level.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        #region file write method
        public static void Write(Exception ex) {
            switch(ex) {
                case AggregateException ae: {
                    TraceAggregateException(ae);
                    break;
                }
                default: {
                    TraceWrite(ex);
                    break;
                }
            }
        }

        public static void TraceWrite(Exception ex) {
            if(ex == null) {
                return;
            }

            StringBuilder message = new StringBuilder();
            message.AppendFormat("[{0}]\r\n", DateTime.Now);
            message.AppendFormat("(Software)\t{0}\r\n", AppUtils.GetInfomationSoftware());
            message.AppendFormat("(OS)      \t{0}\r\n", AppUtils.GetInfomationOS());
            // When Source is null the argument is null and formats as empty, so this line reads
            // just "0x".
            message.AppendFormat("(HashCode)\t0x{0:X}\r\n", ex.Source?.GetHashCode());
            message.AppendFormat("(Source)  \t{0}\r\n", ex.Source);
            message.AppendFormat("(Name)    \t{0}\r\n", ex.TargetSite?.Name);
            message.AppendFormat("(Exception)\t{0}\r\n", ex.Message);
            message.AppendFormat("(StackTrace)\r\n{0}\r\n", string.Join("\r\n", ex.StackTraceLines()));

            System.Diagnostics.Trace.WriteLine(message.ToString());
            logger.Error(message.ToString());

            if(ex.InnerException == null) {
                return;
            }

            // Going through Write rather than TraceWrite means an AggregateException nested as an
            // inner exception is unpacked as well.
            Write(ex.InnerException);
        }

        public static void TraceAggregateException(AggregateException ex) {
            // InnerException is the first of the inner exceptions, so when it is the only one it
            // is logged directly.
            if(ex.InnerException != null && ex.InnerExceptions.Count == 1) {
                Write(ex.InnerException);
                return;
            }

            if(ex.InnerExceptions != null) {
                // Flatten lifts the inner exceptions of nested aggregates to one level, so each
                // leaf exception is written on its own rather than as an aggregate.
                foreach(Exception innerEx in ex.Flatten().InnerExceptions) {
                    Write(innerEx);
                }
            }
        }
        #endregion
    }
}
