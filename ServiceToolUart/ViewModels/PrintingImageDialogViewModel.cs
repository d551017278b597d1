/*
 * Backs a print dialog that prints one of the application's open windows as a WPF visual. The
 * constructor reads the default printer's settings into the printer name and maximum-copies values
 * and collects the windows that can be chosen; when no printer is installed it only disables
 * printing. ShowPrintDialog replaces the stored print dialog and the copy values when the user
 * confirms a printer. PrintExecute prints through that stored dialog, so the printer confirmed
 * there is the one used; before any confirmation, the dialog created with the field is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;
using System.Reactive.Linq;
using ServiceToolUart.Extensions;
using ServiceToolUart.Properties;
using Livet;
using Reactive.Bindings;
using Unity;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.Messaging.Windows;
using System.Windows.Media;
using Reactive.Bindings.Extensions;
using System.Windows.Controls;
using System.Windows;
using System.Drawing.Printing;
using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// 印刷ダイアログ
    /// </summary>
    public class PrintingImageDialogViewModel : ViewModel
    {
        /// <summary>
        /// ダイアログのタイトル取得
        /// </summary>
		public string Title { get { return Resources.PrintingImageDialogTitle; } }
        public ReactiveProperty<string> PrinterName { get; set; } = new ReactiveProperty<string>("", ReactivePropertyMode.DistinctUntilChanged | ReactivePropertyMode.RaiseLatestValueOnSubscribe);
        public ReactiveProperty<short> Copies { get; set; } = new ReactiveProperty<short>(1, ReactivePropertyMode.DistinctUntilChanged | ReactivePropertyMode.RaiseLatestValueOnSubscribe);
        private PrinterSettings _printerSettings { get; set; }

        /// <summary>
        /// 部数の入力範囲
        /// </summary>
        public ReadOnlyReactiveProperty<string> CopiesRange { get; private set; }
        /// <summary>
        /// Kept as a string because it only feeds the CopiesRange text: a value of "5" produces
        /// "{number:1-5}".
        /// </summary>
        private ReactiveProperty<string> maximumCopies = new ReactiveProperty<string>("", ReactivePropertyMode.DistinctUntilChanged | ReactivePropertyMode.RaiseLatestValueOnSubscribe);
        /// <summary>
        /// Starts true and is set false only by the constructor, when no printer is installed.
        /// </summary>
        public ReactiveProperty<bool> canPrint { get; set; } = new ReactiveProperty<bool>(true, ReactivePropertyMode.DistinctUntilChanged | ReactivePropertyMode.RaiseLatestValueOnSubscribe);
        /// <summary>
        /// The default pair has a null window, which PrintExecute treats as nothing selected.
        /// </summary>
        public ReactivePropertySlim<KeyValuePair<Window, string>> selectWindows { get; set; } = new ReactivePropertySlim<KeyValuePair<Window, string>>(default, mode: ReactivePropertyMode.DistinctUntilChanged | ReactivePropertyMode.RaiseLatestValueOnSubscribe);
        public KeyValuePair<Window, string>[] currentWindows { get; set; }
        /// <summary>
        /// Used by PrintExecute until ShowPrintDialog stores a dialog the user confirmed.
        /// </summary>
        private PrintDialog _dialog = new PrintDialog();
        public PrintingImageDialogViewModel()
        {
            // Without printers, CopiesRange and currentWindows stay null and PrinterName stays
            // empty.
            if (PrinterSettings.InstalledPrinters.Count > 0)
            {
                CopiesRange = maximumCopies.Select(x => { return @"{number:1-" + x + @"}"; }).ToReadOnlyReactiveProperty(@"{{number:1-1}}");
                // A new PrintDocument's settings describe the default printer; the page range is
                // fixed to 1..1 and collation is off, since one visual is printed.
                var dg = new System.Drawing.Printing.PrintDocument();
                dg.PrinterSettings.MinimumPage = 1;
                dg.PrinterSettings.MaximumPage = 1;
                dg.PrinterSettings.Collate = false;
                _printerSettings = dg.PrinterSettings;
                PrinterName.Value = _printerSettings.PrinterName;
                maximumCopies.Value = _printerSettings.MaximumCopies.ToString();
                CompositeDisposable.Add(CopiesRange);
                // The window list is captured once here, so windows opened later do not appear in
                // it.
                this.currentWindows = this.GetComboboxItem();
            }
            else
            {
                canPrint.Value = false;
            }
        }
        /// <summary>
        /// プリンターを選択
        /// </summary>
        public void ShowPrintDialog()
        {
            var dialog = new PrintDialog();
            dialog.PageRangeSelection = PageRangeSelection.AllPages;
            dialog.UserPageRangeEnabled = false;
            if (dialog.ShowDialog() == true)
            {
                this._dialog = dialog;
                PrinterName.Value = dialog.PrintQueue.Name;
                // With MaxPage 5 and Copies 10, Copies becomes 5; with MaxPage 5 and Copies 2,
                // Copies takes the ticket's CopyCount instead.
                Copies.Value = dialog.MaxPage <= Copies.Value ? (short)dialog.MaxPage : (short)dialog.PrintTicket.CopyCount;
                maximumCopies.Value = dialog.MaxPage.ToString();
            }
        }
        /// <summary>
        /// 印刷を実行
        /// </summary>
        public void PrintExecute()
        {
            // Printing needs both a selected window and a non-empty title; otherwise the call does
            // nothing.
            if (selectWindows.Value.Key is not null && !string.IsNullOrEmpty(selectWindows.Value.Value))
            {
                // The copy count is written into the ticket just before printing, so the latest
                // Copies value is used.
                _dialog.PrintTicket.CopyCount = Copies.Value;
                // The window title is passed as the print job description.
                _dialog.PrintVisual(selectWindows.Value.Key, selectWindows.Value.Value);
            }
        }
        private KeyValuePair<Window, string>[] GetComboboxItem()
        {
            List<KeyValuePair<Window, string>> list = new List<KeyValuePair<Window, string>>();
            foreach (Window window in Application.Current.Windows)
            {
                // Skipping windows whose title equals this dialog's Title keeps the print dialog
                // off its own list; untitled and hidden windows are skipped too.
                if (!String.IsNullOrEmpty(window.Title) && window.Title != Title && window.IsVisible)
                {
                    list.Add(new(window ,window.Title));
                }
            }
            return list.ToArray();
        }
    }
}
