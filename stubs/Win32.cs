// Stand-in for the Windows shell (shell32.dll), which Mono on Linux does not have.
// SHGetFileInfo names a file's type the way the shell names a type it doesn't know
// ("TXT File") and, like the shell, hands back a new handle to a blank icon each time;
// DestroyIcon (user32.dll) frees it. Under Mono an icon handle is a libgdiplus image.
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace FenleVo
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct ShellExecuteInfo
    {
        public int cbSize;
        public uint fMask;
        public IntPtr hwnd;
        public string lpVerb;
        public string lpFile;
        public string lpParameters;
        public string lpDirectory;
        public uint nShow;
        public IntPtr hInstApp;
        public IntPtr lpIDList;
        public string lpClass;
        public IntPtr hkeyClass;
        public uint dwHotKey;
        public IntPtr hIcon;
        public IntPtr hProcess;
    }

    public static class Win32
    {
        public const uint SHGFI_ICON = 0x100;
        public const uint SHGFI_TYPENAME = 0x400;
        public const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        public const uint SHGFI_SMALLICON = 0x1;

        private static Bitmap BlankIcon = new Bitmap(16, 16);

        [DllImport("gdiplus.dll")]
        private static extern int GdipDisposeImage(IntPtr image);

        public static IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags)
        {
            if ((uFlags & SHGFI_TYPENAME) != 0)
            {
                string Ext = Path.GetExtension(pszPath).TrimStart('.').ToUpper();
                psfi.szTypeName = Ext.Length > 0 ? Ext + " File" : "File";
            }
            if ((uFlags & SHGFI_ICON) != 0)
            {
                psfi.hIcon = BlankIcon.GetHicon();
            }
            return new IntPtr(1);
        }

        public static bool DestroyIcon(IntPtr hIcon)
        {
            return GdipDisposeImage(hIcon) == 0;
        }
    }
}
