/*
 * Registers two type-keyed lookups with WinRT.ComWrappersSupport when the module loads, so
 * FileStream, HttpResponseMessage and MemoryStream objects passed to Windows Runtime code expose
 * an IDisposable interface entry and report the Windows.Foundation.IClosable class name; both
 * lookups return null for any other type.
 */
namespace WinRT.ServiceToolUart_ActivationGenericHelpers
{
    static class GlobalVtableLookup
    {
        /// <summary>
        /// ModuleInitializer runs this once, before other code in the module, so both lookups are
        /// registered before any marshaling.
        /// </summary>
        [global::System.Runtime.CompilerServices.ModuleInitializer]
        internal static void InitializeGlobalVtableLookup()
        {
            WinRT.ComWrappersSupport.RegisterTypeComInterfaceEntriesLookup(LookupVtableEntries);
            WinRT.ComWrappersSupport.RegisterTypeRuntimeClassNameLookup(LookupRuntimeClassName);
        }
        private static global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[] LookupVtableEntries(global::System.Type type) 
        {
            // Matching uses the exact full type name, so a subclass of MemoryStream, for example,
            // does not match.
            switch (type.ToString())
            {
                case "System.IO.FileStream":
                case "System.Net.Http.HttpResponseMessage":
                case "System.IO.MemoryStream":
                {
                    return new global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry[]
                    {
                        new global::System.Runtime.InteropServices.ComWrappers.ComInterfaceEntry
                        {
                            IID = global::ABI.System.IDisposableMethods.IID,
                            Vtable = global::ABI.System.IDisposableMethods.AbiToProjectionVftablePtr
                        },
                    };
                }
            }
            // Null means this lookup adds no entries for the type.
            return null;
        }
        private static global::System.String LookupRuntimeClassName(global::System.Type type) 
        {
            switch (type.ToString())
            {
                case "System.IO.FileStream":
                case "System.Net.Http.HttpResponseMessage":
                case "System.IO.MemoryStream":
                {
                    return "Windows.Foundation.IClosable";
                }
            }
            return null;
        }
    }
}
