// Stand-in for the component library's WinUtils unit (the .NET helpers for Win32 data): native buffers of
// records laid out as the records' marshalled form, and the safe-array result check.
using System;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.WinUtils
{
    /// <summary>A safe-array call failed with the HRESULT it returned.</summary>
    public class ESafeArrayError : Exception
    {
        public ESafeArrayError(int hr) : base("Safe array error " + hr.ToString("X8")) { HResult = hr; }
    }

    public partial class Unit
    {
        public static void SafeArrayCheck(int AResult)
        {
            if (AResult < 0) throw new ESafeArrayError(AResult);
        }

        /// <summary>Marshals the records of AArray into Buffer, allocating it (freed with Marshal.FreeHGlobal) when it is zero.</summary>
        public static IntPtr ArrayToNativeBuf(Array AArray, IntPtr Buffer)
        {
            int size = Marshal.SizeOf(AArray.GetType().GetElementType());
            if (Buffer == IntPtr.Zero) Buffer = Marshal.AllocHGlobal(global::System.Math.Max(1, size * AArray.Length));
            for (int i = 0; i < AArray.Length; i++) Marshal.StructureToPtr(AArray.GetValue(i), Buffer + i * size, false);
            return Buffer;
        }

        /// <summary>Reads AArray's length of records from Buffer into AArray; AArray itself.</summary>
        public static Array NativeBufToArray(IntPtr Buffer, Array AArray)
        {
            Type element = AArray.GetType().GetElementType();
            int size = Marshal.SizeOf(element);
            for (int i = 0; i < AArray.Length; i++) AArray.SetValue(Marshal.PtrToStructure(Buffer + i * size, element), i);
            return AArray;
        }

        /// <summary>The marshalled bytes of a record.</summary>
        public static byte[] StructureToBytes(object AStructure)
        {
            int size = Marshal.SizeOf(AStructure);
            var bytes = new byte[size];
            IntPtr p = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(AStructure, p, false);
                Marshal.Copy(p, bytes, 0, size);
            }
            finally { Marshal.FreeHGlobal(p); }
            return bytes;
        }
    }
}
