/*
 * Backs the information window. The constructor loads update details from WebLicenseActivator, in
 * the set chosen by Preference.IsJapan, and EnterCommand closes the window through "WindowClose".
 */
using System;
using Livet;
using System.Collections.ObjectModel;
using ServiceTool.WebActivation.Models;
using ServiceTool.WebActivation;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using Livet.Messaging;
namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// InformationWindowのViewModelです
    /// </summary>
    public class InformationWindowViewModel : ViewModel
    {
        public ReactiveCommand EnterCommand { get; } = new ReactiveCommand();

        public ObservableCollection<UpdateDetailContent> VersionInformation { get; set; }
            = new ObservableCollection<UpdateDetailContent>();

        public InformationWindowViewModel()
        {
            // Replaces the initializer's empty collection; the auto-property raises no change
            // notice, so this must happen before the view binds.
            VersionInformation = new ObservableCollection<UpdateDetailContent>(WebLicenseActivator.GetUpdateInformations(Preference.IsJapan));

            EnterCommand
                .Subscribe(() =>
                {
                    Messenger.Raise(new TransitionMessage("WindowClose"));
                })
                .AddTo(CompositeDisposable);
        }

    }
}
