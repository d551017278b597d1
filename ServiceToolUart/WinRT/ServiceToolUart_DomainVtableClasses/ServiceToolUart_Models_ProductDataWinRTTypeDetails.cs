/*
 * Tells the WinRT/COM interop layer which native interfaces a ProductData instance exposes. It
 * lists one entry, pairing INotifyPropertyChanged's interface ID with its vtable, so native
 * callers can receive property-change notifications.
 */
using ABI.System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Marshalling;
using ServiceToolUart.Models;
using WinRT;

namespace WinRT.ServiceToolUart_DomainVtableClasses
{
    internal sealed class ServiceToolUart_Models_ProductDataWinRTTypeDetails : global::WinRT.IWinRTExposedTypeDetails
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
