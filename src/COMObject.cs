using System;
using System.Runtime.InteropServices;

namespace RadioAccess
{
    internal static class ComGuids
    {
        internal const string IID_IRadioAccessInterface = "2472C984-3820-4e71-B801-4FA030E4B87D";
    }

    /// <summary>
    /// Members must stay in the same order as the native vtable, since IUnknown interfaces are
    /// called by slot position, not by name.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid(ComGuids.IID_IRadioAccessInterface)]
    /*
     * Dummy interface class for deriving a c# class from an unmanaged com interface
     * */
    internal interface IRadioAccessInterface
    {
        void RadioGetFrequency(out Boolean enabled, out int frequency);
        void RadioSetFrequency(Boolean enabled, int frequency);
    }
}
