/*
 * Lays out the shell folder-browse structure in sequential order with automatic character set, so
 * it can be passed to Win32SDK.SHBrowseForFolder as a class.
 */
using System;
using System.Runtime.InteropServices;

namespace Folder
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    [ComVisible(true)]
    public class BROWSEINFO
    {
        public IntPtr hwndOwner;
        public IntPtr pidlRoot;
        public IntPtr pszDisplayName;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string lpszTitle;
        public int ulFlags;
        public IntPtr lpfn;
        public IntPtr lParam;
        public int iImage;
    }
}
