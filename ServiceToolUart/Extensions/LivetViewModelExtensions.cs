/*
 * Extension methods that turn an exception or a text into a message-box request, raised through
 * the ViewModel's Livet Messenger with the product name as caption. The error variants write the
 * exception to Tracer before raising. The warning variant for application exceptions only raises
 * the message and does not trace. messageKey selects the receiver on the View side and defaults to
 * "InformationMessage".
 */
using System;
using System.Windows;
using Livet;
using Livet.Messaging;
using ServiceToolUart.Common;
using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.Extensions
{
    /// <summary>
    /// ViewModel拡張クラス
    /// </summary>
    static class LivetViewModelExtensions
    {
        /// <summary>
        /// メッセージ通知(エラー)
        /// </summary>
        /// <param name="self">ViewModel</param>
        /// <param name="ex">例外</param>
        public static void RaiseExceptionMessage(this ViewModel self, Exception ex, string messageKey = "InformationMessage", bool canCheckNullException = true)
        {
            // If canCheckNullException is false, the null check is skipped, so the caller must
            // supply a non-null exception because ex.Message is read below.
            if (canCheckNullException && ex == null)
            {
                return;
            }

            Tracer.Write(ex);
            var message = new InformationMessage(
                ex.Message,
                AppUtils.GetProductName(),
                MessageBoxImage.Error,
                messageKey);
            self.Messenger.Raise(message);
        }

        /// <summary>
        /// メッセージ通知(エラー)
        /// </summary>
        /// <param name="self">ViewModel</param>
        /// <param name="ex">例外</param>
        /// <param name="visibleException">利用者に表示する場合はtrue、トレースのみの場合はfalse</param>
        public static void RaiseExceptionMessage(this ViewModel self, Exception ex, bool visibleException, string messageKey = "InformationMessage")
        {
            // Here a null exception is always ignored; there is no flag to turn the check off.
            if (ex == null)
            {
                return;
            }

            // When true, this calls the first overload, which both traces and shows the error.
            // When false, the exception is only traced and the user sees nothing.
            if (visibleException)
            {
                self.RaiseExceptionMessage(ex, messageKey);
            }
            else
            {
                Tracer.Write(ex);
            }
        }

        /// <summary>
        /// 確認メッセージ通知(エラー)
        /// </summary>
        /// <param name="self">ViewModel</param>
        /// <param name="ex">例外</param>
        public static void RaiseExceptionConfirmationMessage(this ViewModel self, Exception ex, string messageKey)
        {
            if (ex == null)
            {
                return;
            }

            Tracer.Write(ex);
            // Unlike InformationMessage, this request also carries a button set, here OK only,
            // with the Error icon.
            var message = new ConfirmationMessage(
                ex.Message,
                AppUtils.GetProductName(),
                MessageBoxImage.Error,
                MessageBoxButton.OK,
                messageKey);
            self.Messenger.Raise(message);
        }

        /// <summary>
        /// メッセージ通知(情報)
        /// </summary>
        /// <param name="self">ViewModel</param>
        /// <param name="text">メッセージ</param>
        public static void RaiseInformationMessage(this ViewModel self, string text, string messageKey = "InformationMessage")
        {
            // The text is passed as-is with no null check and shown with the Information icon.
            var message = new InformationMessage(
                text,
                AppUtils.GetProductName(),
                MessageBoxImage.Information,
                messageKey);
            self.Messenger.Raise(message);
        }

        /// <summary>
        /// メッセージ通知(エラー)
        /// </summary>
        /// <param name="self">ViewModel</param>
        /// <param name="ex">例外</param>
        public static void RaiseApplicationExceptionMessage(this ViewModel self, Exception ex, string messageKey = "InformationMessage", bool canCheckNullException = true)
        {
            // The flag works as in RaiseExceptionMessage: false skips the check, so ex must then
            // be non-null.
            if (canCheckNullException && ex == null)
            {
                return;
            }

            // This uses the Warning icon, and unlike the error variants it writes nothing to
            // Tracer.
            var message = new InformationMessage(
                ex.Message,
                AppUtils.GetProductName(),
                MessageBoxImage.Warning,
                messageKey);
            self.Messenger.Raise(message);
        }
    }
}
