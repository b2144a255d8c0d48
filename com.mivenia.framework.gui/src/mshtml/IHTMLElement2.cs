/*
 * Declares a late-bound COM view of an HTML element through which a handler object is attached to
 * or detached from a named event, each call dispatched through IDispatch by its fixed dispatch id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    [Guid("3050F434-98B5-11cf-BB82-00AA00BDCE0B")]
    [TypeIdentifier]
    [CompilerGenerated]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLElement2
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-2147417605)]
        bool attachEvent([MarshalAs(UnmanagedType.BStr), In] string @event, [MarshalAs(UnmanagedType.IDispatch), In] object pdisp);

        /// <summary>
        /// Removes a handler passed earlier to attachEvent for the same event name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-2147417604)]
        void detachEvent([MarshalAs(UnmanagedType.BStr), In] string @event, [MarshalAs(UnmanagedType.IDispatch), In] object pdisp);
    }
}
