using ABI.System.ComponentModel;
using WinRT;

namespace WinRT.ServiceToolUart_MultiVtableClasses
{
    /// <summary>
    /// Lists the COM interfaces that the view models sharing this table (StreamDisplayWindowViewModel,
    /// GraphCompareWindowViewModel) expose across the WinRT boundary: only INotifyPropertyChanged.
    /// </summary>
    internal sealed class ServiceToolUart_ViewModels_StreamDisplayWindowViewModelWinRTTypeDetails : global::WinRT.IWinRTExposedTypeDetails
    {
        public global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] GetExposedInterfaces()
        {
            return 
            [
                new global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry
                {
                    IID = global::ABI.System.ComponentModel.INotifyPropertyChangedMethods.IID,
                    Vtable = global::ABI.System.ComponentModel.INotifyPropertyChangedMethods.AbiToProjectionVftablePtr,
                },
            ];
        }
    }
}
