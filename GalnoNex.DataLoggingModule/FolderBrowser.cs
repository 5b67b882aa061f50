/*
 * Lets the user pick a folder with the Windows shell's folder browser (Folder.Win32SDK), rooted at
 * My Computer. Where shell32 cannot be reached (Mono off Windows) the shell call throws, and a
 * FolderBrowserDialog does the job instead. DirectoryPath holds the chosen folder after OK.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Folder;

namespace GalnoNex.DataLoggingModule
{
    /// <summary>
    /// ShowDialog tries the shell browser first. Only a missing DLL or entry point falls back to
    /// FolderBrowserDialog; any other exception propagates to the caller.
    /// </summary>
    public class FolderBrowser
    {
        /// <summary>
        /// Size in characters of each unmanaged buffer. The allocation is multiplied by the system
        /// character size to give bytes.
        /// </summary>
        const int MAX_PATH = 260;
        /// <summary>
        /// Shell flags: only file-system folders can be chosen, and the newer resizable dialog
        /// style is used.
        /// </summary>
        const int BIF_RETURNONLYFSDIRS = 0x0001;
        const int BIF_NEWDIALOGSTYLE = 0x0040;
        /// <summary>
        /// Shell identifier of My Computer, the folder the browse is rooted at.
        /// </summary>
        const int CSIDL_DRIVES = 0x0011;

        /// <summary>
        /// Empty until a folder is chosen. A cancelled dialog leaves the previous value in place.
        /// </summary>
        private string _directoryPath = "";
        public string DirectoryPath
        {
            get { return _directoryPath; }
        }

        public DialogResult ShowDialog()
        {
            try
            {
                return ShowShellDialog();
            }
            catch (DllNotFoundException) { }
            catch (EntryPointNotFoundException) { }
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK) _directoryPath = dialog.SelectedPath;
                return result;
            }
        }

        private DialogResult ShowShellDialog()
        {
            IntPtr root = IntPtr.Zero;
            IntPtr pidl = IntPtr.Zero;
            // The buffers are allocated before the try, and finally frees them on every path,
            // including exceptions.
            IntPtr displayName = Marshal.AllocHGlobal(MAX_PATH * Marshal.SystemDefaultCharSize);
            IntPtr path = Marshal.AllocHGlobal(MAX_PATH * Marshal.SystemDefaultCharSize);
            try
            {
                // The return value is not checked. If root stays zero, the browse starts at the
                // desktop instead.
                Win32SDK.SHGetSpecialFolderLocation(IntPtr.Zero, CSIDL_DRIVES, ref root);
                BROWSEINFO bi = new BROWSEINFO();
                // The active form owns the dialog, so the dialog sits in front of it. With no
                // active form there is no owner.
                bi.hwndOwner = Form.ActiveForm != null ? Form.ActiveForm.Handle : IntPtr.Zero;
                bi.pidlRoot = root;
                bi.pszDisplayName = displayName;
                bi.lpszTitle = "Select a folder";
                bi.ulFlags = BIF_RETURNONLYFSDIRS | BIF_NEWDIALOGSTYLE;
                pidl = Win32SDK.SHBrowseForFolder(bi);
                // Cancelling (a zero pidl) and choosing an item with no file-system path both
                // return Cancel and leave DirectoryPath unchanged.
                if (pidl == IntPtr.Zero || !Win32SDK.SHGetPathFromIDList(pidl, path)) return DialogResult.Cancel;
                _directoryPath = Marshal.PtrToStringAuto(path);
                return DialogResult.OK;
            }
            finally
            {
                // The shell allocates these ID lists with the COM task allocator, so FreeCoTaskMem
                // releases them.
                if (pidl != IntPtr.Zero) Marshal.FreeCoTaskMem(pidl);
                if (root != IntPtr.Zero) Marshal.FreeCoTaskMem(root);
                Marshal.FreeHGlobal(displayName);
                Marshal.FreeHGlobal(path);
            }
        }
    }
}
