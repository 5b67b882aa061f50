/*
 * Imports the shell32 folder-picker calls. SHBrowseForFolder returns an item-ID list pointer, and
 * SHGetPathFromIDList turns that pointer into a path written into a buffer the caller supplies.
 */
using System;
using System.Runtime.InteropServices;

namespace Folder
{
    public class Win32SDK
    {
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHBrowseForFolder(BROWSEINFO bi);
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern bool SHGetPathFromIDList(IntPtr pidl, IntPtr pszPath);
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern int SHGetSpecialFolderLocation(IntPtr hwnd, int csidl, ref IntPtr ppidl);
    }
}
