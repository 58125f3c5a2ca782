// Stand-in for the ActiveX unit's calls that the data units make: one-dimensional safe arrays in unmanaged
// memory (the SAFEARRAY layout, so native code can read them), the class-factory and error-info interfaces, and
// ProgID/CLSID lookups in Mono's registry (HKEY_CLASSES_ROOT\ProgID\CLSID and CLSID\{...}\ProgID).
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Elrevia.Vcl.ActiveX
{
    [Guid("00000001-0000-0000-C000-000000000046")]
    public interface IClassFactory
    {
        [PreserveSig] int CreateInstance(object unkOuter, [In] ref Guid iid, [MarshalAs(UnmanagedType.Interface)] out object obj);
        [PreserveSig] int LockServer(bool fLock);
    }

    [Guid("DF0B3D60-548F-101B-8E65-08002B2BD119")]
    /// <summary>The component category manager's lookup of the classes that implement categories.</summary>
    public interface ICatInformation
    {
        [PreserveSig] int EnumClassesOfCategories(int cImplemented, Guid[] rgcatidImpl, int cRequired, IntPtr rgcatidReq, out IEnumGUID ppenumClsid);
    }

    public interface IEnumGUID
    {
        [PreserveSig] int Next(uint celt, out Guid rgelt, out uint pceltFetched);
    }

    public interface ISupportErrorInfo
    {
        [PreserveSig] int InterfaceSupportsErrorInfo(Guid iid);
    }

    public class Unit
    {
        const int S_OK = 0, E_INVALIDARG = unchecked((int)0x80070057),
            DISP_E_BADINDEX = unchecked((int)0x8002000B), REGDB_E_CLASSNOTREG = unchecked((int)0x80040154), CO_E_CLASSSTRING = unchecked((int)0x800401F3);

        // SAFEARRAY: cDims (2), fFeatures (2), cbElements (4), cLocks (4), pvData (pointer), then per dimension
        // cElements (4) and lLbound (4).
        static readonly int DataOffset = 12, BoundOffset = 12 + IntPtr.Size;

        static int ElementSize(int vt)
        {
            switch (vt)
            {
                case 16: case 17: return 1;
                case 2: case 18: case 11: return 2;
                case 3: case 19: case 4: return 4;
                case 5: case 6: case 7: case 20: case 21: return 8;
                default: return IntPtr.Size;
            }
        }

        /// <summary>A one-dimensional safe array of vt elements; rgsabound is [count] or [count, low bound].</summary>
        public static IntPtr SafeArrayCreate(int vt, int cDims, int[] rgsabound)
        {
            if (cDims != 1 || rgsabound == null || rgsabound.Length < 1) return IntPtr.Zero;
            int count = rgsabound[0], low = rgsabound.Length > 1 ? rgsabound[1] : 0, size = ElementSize(vt);
            IntPtr sa = Marshal.AllocHGlobal(BoundOffset + 8);
            Marshal.WriteInt16(sa, 0, 1);
            Marshal.WriteInt16(sa, 2, 0);
            Marshal.WriteInt32(sa, 4, size);
            Marshal.WriteInt32(sa, 8, 0);
            Marshal.WriteIntPtr(sa, DataOffset, Marshal.AllocHGlobal(global::System.Math.Max(1, count * size)));
            Marshal.WriteInt32(sa, BoundOffset, count);
            Marshal.WriteInt32(sa, BoundOffset + 4, low);
            return sa;
        }

        public static int SafeArrayAccessData(IntPtr psa, out IntPtr ppvData)
        {
            ppvData = IntPtr.Zero;
            if (psa == IntPtr.Zero) return E_INVALIDARG;
            Marshal.WriteInt32(psa, 8, Marshal.ReadInt32(psa, 8) + 1);
            ppvData = Marshal.ReadIntPtr(psa, DataOffset);
            return S_OK;
        }

        public static int SafeArrayUnaccessData(IntPtr psa)
        {
            if (psa == IntPtr.Zero || Marshal.ReadInt32(psa, 8) == 0) return E_INVALIDARG;
            Marshal.WriteInt32(psa, 8, Marshal.ReadInt32(psa, 8) - 1);
            return S_OK;
        }

        public static int SafeArrayGetUBound(IntPtr psa, int nDim, out int plUbound)
        {
            plUbound = 0;
            if (psa == IntPtr.Zero) return E_INVALIDARG;
            if (nDim != 1) return DISP_E_BADINDEX;
            plUbound = Marshal.ReadInt32(psa, BoundOffset + 4) + Marshal.ReadInt32(psa, BoundOffset) - 1;
            return S_OK;
        }

        public static int SafeArrayDestroy(IntPtr psa)
        {
            if (psa == IntPtr.Zero) return S_OK;
            if (Marshal.ReadInt32(psa, 8) != 0) return unchecked((int)0x8002000D); // DISP_E_ARRAYISLOCKED
            Marshal.FreeHGlobal(Marshal.ReadIntPtr(psa, DataOffset));
            Marshal.FreeHGlobal(psa);
            return S_OK;
        }

        /// <summary>The CLSID registered for a ProgID (a "{...}" string is taken as the CLSID itself).</summary>
        public static int CLSIDFromProgID(IntPtr lpszProgID, ref Guid lpclsid)
        {
            string progID = Marshal.PtrToStringUni(lpszProgID) ?? "";
            if (progID.StartsWith("{") && Guid.TryParse(progID, out Guid direct)) { lpclsid = direct; return S_OK; }
            using (RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(progID + "\\CLSID"))
            {
                if (key?.GetValue("") is string text && Guid.TryParse(text, out Guid clsid)) { lpclsid = clsid; return S_OK; }
            }
            return CO_E_CLASSSTRING;
        }

        /// <summary>As the other form, the ProgID in memory the caller frees with FreeCoTaskMem.</summary>
        public static int ProgIDFromCLSID(Guid clsid, out IntPtr lplpszProgID)
        {
            int hr = ProgIDFromCLSID(clsid, out string progID);
            lplpszProgID = hr == S_OK ? Marshal.StringToCoTaskMemUni(progID) : IntPtr.Zero;
            return hr;
        }

        /// <summary>An instance of the in-process class registered as clsid (as ComObj's CreateComObject), or its failure code.</summary>
        public static int CoCreateInstance(Guid clsid, object pUnkOuter, int dwClsContext, Guid iid, out object ppv)
        {
            ppv = null;
            try { ppv = ComObj.Unit.CreateComObject(clsid); return S_OK; }
            catch (ComObj.EOleSysError e) { return e.HResult; }
        }

        public static int ProgIDFromCLSID(Guid clsid, out string lplpszProgID)
        {
            using (RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID\\" + clsid.ToString("B").ToUpperInvariant() + "\\ProgID"))
                lplpszProgID = key?.GetValue("") as string;
            return lplpszProgID == null ? REGDB_E_CLASSNOTREG : S_OK;
        }
    }
}
