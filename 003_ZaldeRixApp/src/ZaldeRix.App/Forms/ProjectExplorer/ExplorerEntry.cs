using System;
using System.Drawing;
using System.Runtime.InteropServices;
using ZaldeRix.App.Windowing;

namespace ZaldeRix.App.Forms.ProjectExplorer
{
    /// <summary>
    /// One row of the project explorer tree. SizeBytes shows the size of a file in Explorer
    /// style ("13 MB") and is empty for folders.
    /// </summary>
    public class ExplorerEntry
    {
        public String Name { get; set; }
        public String FullPath { get; set; }
        public String TypeName { get; set; }

        public Boolean IsFolder { get; set; }

        /// <summary>Size in bytes for files; null for folders.</summary>
        public Int64? Size { get; set; }

        /// <summary>Size in the largest whole unit ("Bytes", "KB", "MB", "GB", "TB"). Without a
        /// size it is empty for folders and "0 Bytes" for files.</summary>
        public String SizeBytes
        {
            get
            {
                String[] labels = new String[] { "Bytes", "KB", "MB", "GB", "TB" };
                Int32 labelIndex = 0;
                if (Size.HasValue)
                {
                    Int64 n = Size.Value;
                    // Each step divides by 1024 with integer truncation. For example, 13,900,000
                    // gives 13574 KB and then "13 MB", 1536 gives "1 KB" and 1023 gives "1023
                    // Bytes". The cap at index 4 keeps very large sizes in TB, so 2^50 bytes gives
                    // "1024 TB".
                    while (n >= 1024 && labelIndex < 4) { labelIndex++; n /= 1024; }
                    return String.Format("{0} {1}", n, labels[labelIndex]);
                }
                return IsFolder ? String.Empty : "0 Bytes";
            }
        }

        public DateTime? DateModified { get; set; }
        public DateTime? DateCreated { get; set; }
        public String Attributes { get; set; }
        public String Owner { get; set; }
        public System.Drawing.Image Image { get; set; }
    }

    /// <summary>
    /// shell32-backed icons and localised type names for files and folders. The path need not
    /// exist: every lookup passes SHGFI_USEFILEATTRIBUTES with a file or directory attribute hint.
    /// Away from Windows (Mono) there is no shell32: the plain type names and a system icon.
    /// </summary>
    internal static class ShellFileInfoHelper
    {
        private static readonly Boolean IsWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        // SHGFI_* flags (shellapi.h) — only the ones this helper uses.
        private const UInt32 SHGFI_ICON = 0x000000100;
        private const UInt32 SHGFI_TYPENAME = 0x000000400;
        private const UInt32 SHGFI_SMALLICON = 0x000000001;
        private const UInt32 SHGFI_SYSICONINDEX = 0x000004000;     // retrieves the icon's index in the system image list
        private const UInt32 SHGFI_USEFILEATTRIBUTES = 0x000000010; // use dwFileAttributes as the FILE_ATTRIBUTE_* hint

        // FILE_ATTRIBUTE_* (winnt.h) — attribute hints for lookups that don't need the file to exist.
        private const UInt32 FILE_ATTRIBUTE_DIRECTORY = 0x000000010;
        private const UInt32 FILE_ATTRIBUTE_NORMAL = 0x000000080;

        // SHGetImageList size selectors: SHIL_LARGE 32x32, SHIL_SMALL 16x16,
        // SHIL_EXTRALARGE 48x48, SHIL_JUMBO 256x256.
        private const Int32 SHIL_LARGE = 0;
        private const Int32 SHIL_SMALL = 1;
        private const Int32 SHIL_EXTRALARGE = 2;
        private const Int32 SHIL_JUMBO = 4;

        // IImageList draw flag (commctrl.h).
        private const Int32 ILD_TRANSPARENT = 0x00000001;

        // IImageList::Draw's parameter block (commctrl.h).
        private struct IMAGELISTDRAWPARAMS
        {
            public Int32 cbSize;
            public IntPtr himl;
            public Int32 i;
            public IntPtr hdcDst;
            public Int32 x;
            public Int32 y;
            public Int32 cx;
            public Int32 cy;
            public Int32 xBitmap;
            public Int32 yBitmap;
            public Int32 rgbBk;
            public Int32 rgbFg;
            public Int32 fStyle;
            public Int32 dwRop;
            public Int32 fState;
            public Int32 Frame;
            public Int32 crEffect;
        }

        /// <summary>
        /// CharSet.Auto on both this import and SHFILEINFO keeps the string fields in the same
        /// width as the entry point that is chosen.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto, EntryPoint = "SHGetFileInfo")]
        private static extern IntPtr SHGetFileInfo(
            String pszPath, UInt32 dwFileAttributes, ref SHFILEINFO psfi, UInt32 cbFileInfo, UInt32 uFlags);

        // Retrieves one of the shell's system image lists by its SHIL_* size.
        [DllImport("shell32.dll", EntryPoint = "SHGetImageList", ExactSpelling = true,
                   CharSet = CharSet.Unicode)]
        private static extern Int32 SHGetImageList(
            Int32 iImageList, [In] ref Guid riid, [Out] out IImageList ppv);
        /// <summary>
        /// This must equal the Guid on IImageList, because SHGetImageList returns the interface
        /// named by this IID.
        /// </summary>
        private static readonly Guid IID_IImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");

        [ComImport, Guid("46EB5926-582E-4017-9FDF-E8998DAA0950"),
         InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IImageList
        {
            [PreserveSig] Int32 Add(IntPtr hbmImage, IntPtr hbmMask, ref Int32 pi);
            [PreserveSig] Int32 ReplaceIcon(Int32 i, IntPtr hicon, ref Int32 pi);
            [PreserveSig] Int32 SetOverlayImage(Int32 iImage, Int32 iOverlay);
            [PreserveSig] Int32 Replace(Int32 i, IntPtr hbmImage, IntPtr hbmMask);
            [PreserveSig] Int32 AddMasked(IntPtr hbmImage, Int32 crMask, ref Int32 pi);
            [PreserveSig] Int32 Draw(ref IMAGELISTDRAWPARAMS pimldp);
            [PreserveSig] Int32 Remove(Int32 i);
            [PreserveSig] Int32 GetIcon(Int32 i, Int32 flags, ref IntPtr picon);
        }

        [DllImport("user32.dll", EntryPoint = "DestroyIcon")]
        private static extern Boolean DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The 260 and 80 sizes must match the native buffers. If they do not, the layout and the
        /// cbFileInfo passed with it are wrong.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public Int32 iIcon;
            public UInt32 dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public String szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public String szTypeName;
        }

        /// <summary>
        /// Shell's localised type name for `path`; when the shell gives none, the localised
        /// "File" or "File folder" is returned instead.
        /// </summary>
        public static String GetTypeName(String path, Boolean isFolder)
        {
            SHFILEINFO info = new SHFILEINFO();
            UInt32 attrs = isFolder ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_NORMAL;
            // The return value is ignored. On failure, or away from Windows, szTypeName stays null
            // and the localised default below is used.
            if (IsWindows) { SHGetFileInfo(path, attrs, ref info, (UInt32)Marshal.SizeOf(info), SHGFI_USEFILEATTRIBUTES | SHGFI_TYPENAME); }

            if (!String.IsNullOrEmpty(info.szTypeName)) { return info.szTypeName; }
            return isFolder
                ? Localizer2.Translate("ProjectExplorerPanel.type.Folder", "File folder")
                : Localizer2.Translate("ProjectExplorerPanel.type.File", "File");
        }

        /// <summary>
        /// 16x16 shell icon for `path` as a Bitmap, or null if the shell can't produce one. The
        /// icon handle is released once it has been copied.
        /// </summary>
        public static System.Drawing.Image GetIcon(String path, Boolean isFolder)
        {
            // Without shell32, stock system icons are scaled to 16x16 instead.
            if (!IsWindows) { return new Icon(isFolder ? SystemIcons.WinLogo : SystemIcons.Application, 16, 16).ToBitmap(); }
            SHFILEINFO info = new SHFILEINFO();
            UInt32 attrs = isFolder ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_NORMAL;
            // If this call fails, hIcon stays zero and the result is null.
            SHGetFileInfo(path, attrs, ref info, (UInt32)Marshal.SizeOf(info), SHGFI_SMALLICON | SHGFI_ICON | SHGFI_USEFILEATTRIBUTES);
            return IconFromHandle(info.hIcon);
        }

        /// <summary>
        /// Shell icon for `path` taken from the system image list that fits `size` pixels:
        /// 256 and up jumbo, 48 and up extra large, below 32 small, otherwise large. Falls back
        /// to GetIcon when the image list can't be obtained.
        /// </summary>
        public static System.Drawing.Image GetSizedIcon(String path, Boolean isFolder, Int32 size)
        {
            if (!IsWindows) { return GetIcon(path, isFolder); }
            SHFILEINFO info = new SHFILEINFO();
            UInt32 attrs = isFolder ? FILE_ATTRIBUTE_DIRECTORY : FILE_ATTRIBUTE_NORMAL;
            SHGetFileInfo(path, attrs, ref info, (UInt32)Marshal.SizeOf(info), SHGFI_SYSICONINDEX | SHGFI_USEFILEATTRIBUTES);

            // Boundary examples: 20 gives small (16), 32 to 47 give large (32), 100 gives extra
            // large (48), and 300 gives jumbo (256).
            Int32 ilSize = size >= 256 ? SHIL_JUMBO
                : size >= 48 ? SHIL_EXTRALARGE
                : size < 32 ? SHIL_SMALL
                : SHIL_LARGE;
            // A local copy is needed because a static readonly field cannot be passed by ref.
            Guid shilGuid = IID_IImageList;
            IImageList imageList;
            if (SHGetImageList(ilSize, ref shilGuid, out imageList) != 0 || imageList == null)
            {
                return GetIcon(path, isFolder);
            }

            IntPtr hIcon = IntPtr.Zero;
            // The HRESULT is ignored. On failure hIcon stays zero and the result is null; if
            // SHGetFileInfo failed, iIcon is 0.
            imageList.GetIcon(info.iIcon, ILD_TRANSPARENT, ref hIcon);
            return IconFromHandle(hIcon);
        }

        private static System.Drawing.Image IconFromHandle(IntPtr hIcon)
        {
            if (hIcon == IntPtr.Zero) { return null; }
            try
            {
                // Icon.FromHandle does not take ownership, so disposing the Icon leaves the handle
                // alive. ToBitmap copies the pixels, so the bitmap remains valid after
                // DestroyIcon, which runs even if ToBitmap throws.
                using (Icon icon = Icon.FromHandle(hIcon))
                {
                    return icon.ToBitmap();
                }
            }
            finally
            {
                // The caller owns the handle; release it now that it has been copied.
                DestroyIcon(hIcon);
            }
        }
    }
}
