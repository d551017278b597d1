/*
 * View model for a progress window that runs an action supplied at construction when the view
 * initializes it, and exposes a progress value updated by the event handlers.
 */
using System.Reactive.Linq;
using Reactive.Bindings;
using Livet;
using Livet.Messaging.Windows;
using System;
namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// 操作ウィンドウのビューモデル
    /// </summary>
    public partial class ProgressWindowViewModel : ViewModel
    {
        /// <summary>
        /// 進捗状況
        /// </summary>
        public ReactivePropertySlim<double?> ProgressValue { get; set; } = new ReactivePropertySlim<double?>();
        public Action Execute { get; }
        public ProgressWindowViewModel() { }
        /// <summary>
        /// The parameterless constructor leaves Execute null, and Initialize then does nothing.
        /// </summary>
        public ProgressWindowViewModel(Action execute) : this()
        {
            this.Execute = execute;
        }
        public void Initialize()
        {
            // The action runs synchronously inside Initialize, once per call.
            this.Execute?.Invoke();
        }
    }
}
