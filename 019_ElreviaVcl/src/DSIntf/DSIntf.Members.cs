// The DSIntf unit's records and marker attributes that the client dataset and the provider hand to the engine:
// field, index and dataset descriptors, bookmarks, the variant array holder and the packet writer's column
// descriptor, laid out as they cross to the engine (names as fixed ANSI text, lists as fixed arrays).
using System;
using System.Runtime.InteropServices;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.DSIntf
{
    /// <summary>Marks a byte that holds record attributes (dsRec*).</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class DSAttrAttribute : Attribute { }

    /// <summary>Marks an integer that is a save point of the change log.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class SAVEPOINTAttribute : Attribute { }

    /// <summary>Marks an integer that is an aggregate handle of a cursor.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class hDSAggregateAttribute : Attribute { }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DSFLDDesc
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        public int iFldType;
        public int iFldSubType;
        public int iUnits1;
        public int iUnits2;
        public int iFldLen;
        public int iFldAttr;
        public LongBool bCalculated;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DSIDXDesc
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        public int iFields;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] iKeyFields;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] bDescending;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public int[] bCaseInsensitive;
        public LongBool bUnique;
        public int iKeyLen;

        public void __Initialize__()
        {
            iKeyFields = new int[16];
            bDescending = new int[16];
            bCaseInsensitive = new int[16];
        }

        /// <summary>Gives a descriptor read back from the engine its key lists where they came back empty.</summary>
        public void bx()
        {
            if (iKeyFields == null) iKeyFields = new int[16];
            if (bDescending == null) bDescending = new int[16];
            if (bCaseInsensitive == null) bCaseInsensitive = new int[16];
        }
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct DSProps
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szName;
        public int iFields;
        public int iRecBufSize;
        public int iBookMarkSize;
        public int iIndexes;
        public LongBool bDelta;

        public void __Initialize__() { }
    }

    /// <summary>A cursor's bookmark: the record's sequence in its dataset.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DSBOOKMRK
    {
        public int iPos;
    }

    /// <summary>A variant's type and its data packet (a byte safe array).</summary>
    public struct TVarArrayData
    {
        public ushort VType;
        public IntPtr VArray;
    }

    /// <summary>A column of a packet being written: name, engine type (dsfld* with its size and flags), attributes.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct TDSDataPacketFldDesc
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string szFieldName;
        public int iFieldType;
        public short iAttributes;
    }
}
