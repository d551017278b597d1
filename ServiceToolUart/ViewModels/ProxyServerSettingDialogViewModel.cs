/*
 * Edits a proxy setting in a dialog. The constructor spreads a ProxySetting over bindable values,
 * and OKCommand builds a new ProxySetting from them, sets CanRegistration and closes through
 * "CloseDialog". Closing any other way leaves CanRegistration false and ProxySetting null, so the
 * caller can tell a confirmed edit from a dismissed one. The object passed in is never written to.
 */
using System.Net.NetworkInformation;
using Livet;
using ServiceTool.WebActivation;
using ServiceTool.WebActivation.Models;
using Livet.Messaging;
using System.Reactive;
using System.Reactive.Linq;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
namespace ServiceToolUart.ViewModels
{
    /// <summary>
    /// ProxyServerSettingDialogのViewModelです
    /// </summary>
    public class ProxyServerSettingDialogViewModel : ViewModel
    {
        #region ReactiveProperty method

        public ReactivePropertySlim<bool> UseProxy { get; private set; } = new ReactivePropertySlim<bool>();

        public ReactivePropertySlim<bool> DoNotUseProxy { get; private set; } = new ReactivePropertySlim<bool>();

        public ReactivePropertySlim<bool> UseIE { get; private set; } = new ReactivePropertySlim<bool>();

        public ReactivePropertySlim<bool> SetManually { get; private set; } = new ReactivePropertySlim<bool>();

        public ReactivePropertySlim<string> Address { get; private set; } = new ReactivePropertySlim<string>("");

        public ReactivePropertySlim<string> Port { get; private set; } = new ReactivePropertySlim<string>("");

        public ReactivePropertySlim<bool> UseAuthorizationSetting { get; private set; } = new ReactivePropertySlim<bool>();

        public ReactivePropertySlim<string> UserID { get; private set; } = new ReactivePropertySlim<string>("");

        public ReactivePropertySlim<string> Password { get; private set; } = new ReactivePropertySlim<string>("");

        public ProxySetting ProxySetting { get; private set; }

        public bool CanRegistration { get; private set; } = false;

        public ProxyServerSettingDialogViewModel(ProxySetting proxy)
        {
            // UseProxy and DoNotUseProxy start as opposites; OKCommand reads only UseProxy when
            // saving.
            UseProxy.Value = proxy.UseProxySetting;
            DoNotUseProxy.Value = !proxy.UseProxySetting;
            // A NotUse type leaves both UseIE and SetManually false.
            UseIE.Value = proxy.UseType is ProxySettingType.UseIE;
            SetManually.Value = proxy.UseType is ProxySettingType.SetManually;
            Address.Value = proxy.Address;
            Port.Value = proxy.Port;
            UseAuthorizationSetting.Value = proxy.UseAuthorizationSetting;
            UserID.Value = proxy.UserID;
            Password.Value = proxy.Password;
        }

        public void OKCommand()
        {
            CanRegistration = true;
            // UseType gives UseIE precedence over SetManually, and neither being set means NotUse;
            // for example UseIE false with SetManually true stores SetManually. UseProxySetting is
            // stored independently of UseType.
            ProxySetting = new ProxySetting
            {
                UseProxySetting = UseProxy.Value,
                UseType = UseIE.Value ? ProxySettingType.UseIE : ((SetManually.Value) ? ProxySettingType.SetManually : ProxySettingType.NotUse),
                Address = Address.Value,
                Port = Port.Value,
                UseAuthorizationSetting = UseAuthorizationSetting.Value,
                UserID = UserID.Value,
                Password = Password.Value
            };
            Messenger.Raise(new TransitionMessage("CloseDialog"));
        }

        #endregion

    }
}
