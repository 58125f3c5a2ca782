// Stand-in for the ShlObj unit: the shell's folder browser. There is no shell here: asking for a special folder
// fails with E_NOTIMPL, so no browse dialog is shown and the callers report that it is not supported.
using System;
using Elrevia.Vcl.ActiveX;

namespace Elrevia.Vcl.ShlObj
{
    public struct _browseinfo
    {
        public uint hwndOwner;
        public IntPtr pidlRoot;
        public IntPtr pszDisplayName;
        public string lpszTitle;
        public uint ulFlags;
    }

    public class Unit
    {
        const int E_NOTIMPL = unchecked((int)0x80004001);
        public static int SHGetSpecialFolderLocation(uint hwndOwner, int nFolder, ref IntPtr ppidl) => E_NOTIMPL;
        public static IntPtr SHBrowseForFolder(ref _browseinfo lpbi) => IntPtr.Zero;
        public static int SHGetMalloc(ref IMalloc ppMalloc) => E_NOTIMPL;
    }
}

namespace Elrevia.Vcl.ActiveX
{
    public interface IMalloc
    {
        void Free(IntPtr pv);
    }
}
