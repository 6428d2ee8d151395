/*
 * Declares a COM interop interface for a shortcut object, with a read-only full name and a
 * read/write target path. Both are passed as BSTR strings through fixed dispatch IDs, and the COM
 * object, not managed code, implements them.
 */
namespace IWshRuntimeLibrary
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [DefaultMember("FullName"), Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), TypeIdentifier, ComImport]
    public interface IWshShortcut
    {
        [DispId(0)]
        string FullName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DebuggerHidden, DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x3ed)]
        string TargetPath { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3ed)] [return: MarshalAs(UnmanagedType.BStr)] [DebuggerHidden] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x3ed), DebuggerHidden] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
