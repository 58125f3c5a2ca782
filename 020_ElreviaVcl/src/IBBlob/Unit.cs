/*
 * Wraps the native blob calls of the GDS client library for use over unmanaged memory. GetBlobInfo
 * asks the server for four blob properties and parses the tagged reply into the caller's ref
 * variables. ReadBlob and WriteBlob move a blob between a caller-owned buffer and a blob handle,
 * in chunks of at most DefaultBlobSegmentSize bytes. Any failing native call goes through
 * IB.Unit.IBDataBaseError, which reads the shared IB.Unit.StatusVector(). The static constructor
 * first forces the class constructors of the dependency units, so their state exists before any of
 * these methods run.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Vcl;

namespace Elrevia.Vcl.IBBlob
{
    /// <summary>
    /// Class containing Unit-level members from IBBlob
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// Largest chunk handed to one segment call: 16 * 1024 = 16384 bytes, which fits the UInt16
        /// length the native calls take.
        /// </summary>
        public const UInt16 DefaultBlobSegmentSize = 16 * 1024;

        /// <summary>
        /// Item codes for GetBlobInfo's request and reply; isc_info_end marks the end of the reply.
        /// </summary>
        private const int isc_info_end = 1;
        private const int isc_info_blob_num_segments = 4;
        private const int isc_info_blob_max_segment = 5;
        private const int isc_info_blob_total_length = 6;
        private const int isc_info_blob_type = 7;
        /// <summary>
        /// Status code that ReadBlob accepts after a non-zero return from isc_get_segment instead
        /// of raising an error.
        /// </summary>
        private const int isc_segment = 335544366;

        /// <summary>
        /// Package Initialization method
        /// </summary>
        static Unit()
        {
            // Forces each dependency unit's static constructor in this order, so their static
            // state is set before Initialize runs.
            RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBHeader.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBExternals.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Db.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IB.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBDatabase.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBIntf.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBCustomDataSet.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(IBErrorCodes.Unit).TypeHandle);
            Initialize();
        }

        /// <summary>
        /// Reads a little-endian value whose width comes from a reply's length field: 1, 2 or 4
        /// bytes. Any other length, including 3 or 0, falls to the default, which reads eight bytes
        /// and truncates to int.
        /// </summary>
        internal static int ReadSizedInt(IntPtr Ptr, int Offset, int Len)
        {
            switch (Len)
            {
                case 1:
                    return Marshal.ReadByte(Ptr, Offset);
                case 2:
                    return Marshal.ReadInt16(Ptr, Offset);
                case 4:
                    return Marshal.ReadInt32(Ptr, Offset);
                default:
                    return (int)Marshal.ReadInt64(Ptr, Offset);
            }
        }

        //  Given a blob filled with data, populate the following variables
        //  with  appropriate values
        //
        //  var NumSegments => Number of segments
        //  var MaxSegmentSize -> Maximum length of any segment
        //  var TotalSize => Total size of the BLOB
        //  var BlobType => is a BLOB_text (1) or BLOB_binary (0)
        public static void GetBlobInfo(IntPtr hBlobHandle, ref Int32 NumSegments, ref Int32 MaxSegmentSize, ref Int32 TotalSize, ref Int16 BlobType)
        {
            int n, Len, t;
            const Int32 cBufLen = 200;
            IntPtr BufPtr;
            // The reply buffer and the request buffer are both unmanaged and are freed in the
            // finally block, even when the native call fails.
            IntPtr Buffer = Marshal.AllocHGlobal(cBufLen);
            BufPtr = Marshal.AllocHGlobal(8);  // SizeOf(Items)
            try
            {
                // Only four of the eight request bytes are filled, and the call below passes 4 as
                // the request length.
                Marshal.WriteByte(BufPtr, 0, (byte)isc_info_blob_num_segments);
                Marshal.WriteByte(BufPtr, 1, (byte)isc_info_blob_max_segment);
                Marshal.WriteByte(BufPtr, 2, (byte)isc_info_blob_total_length);
                Marshal.WriteByte(BufPtr, 3, (byte)isc_info_blob_type);
                if (IBIntf.Unit.GetGDSLibrary().isc_blob_info(IB.Unit.StatusVector(),
                   hBlobHandle, 4, BufPtr, (Int16)cBufLen, Buffer) > 0)
                    IB.Unit.IBDataBaseError();
                n = 0;
                // Each reply entry is one item byte, a two-byte length, then the value. The loop
                // stops at isc_info_end or at the 200-byte buffer limit.
                while ((n < cBufLen) && (Marshal.ReadByte(Buffer, n) != isc_info_end))
                {
                    t = Marshal.ReadByte(Buffer, n++);
                    // Only the first byte of the two-byte length field is read. n then skips the
                    // whole field so that it points at the value.
                    Len = Marshal.ReadByte(Buffer, n);
                    n += 2;
                    // An item code not listed here is still skipped by its length. An output whose
                    // item is missing from the reply keeps the value the caller passed in.
                    switch (t)
                    {
                        case isc_info_blob_num_segments:
                            NumSegments = ReadSizedInt(Buffer, n, Len);
                            break;
                        case isc_info_blob_max_segment:
                            MaxSegmentSize = ReadSizedInt(Buffer, n, Len);
                            break;
                        case isc_info_blob_total_length:
                            TotalSize = ReadSizedInt(Buffer, n, Len);
                            break;
                        case isc_info_blob_type:
                            BlobType = (Int16)ReadSizedInt(Buffer, n, Len);
                            break;

                    }
                    n += Len;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(Buffer);
                Marshal.FreeHGlobal(BufPtr);
            }
        }

        // Read a blob one segment at a time and stuff into buffer
        public static void ReadBlob(IntPtr hBlobHandle, IntPtr Buffer, int BlobSize)
        {
            int n = 0;
            UInt16 BufLen;
            IntPtr BufPtr;
            IntPtr BufPtr1 = Buffer;

            // Two-byte cell where isc_get_segment stores the number of bytes it actually
            // delivered.
            BufPtr = Marshal.AllocHGlobal(2);       // sizeof Items
            try
            {
                Marshal.StructureToPtr(Buffer, BufPtr1, false);
                BufLen = DefaultBlobSegmentSize;
                if (n < BlobSize)
                    do
                    {
                        // Shrinks the last request to what remains. With BlobSize 40000 the
                        // requests are 16384, 16384, then 40000 - 32768 = 7232.
                        if ((n + BufLen) > BlobSize)
                            BufLen = (UInt16)(BlobSize - n);
                        // A non-zero return is fatal unless the status value checked equals
                        // isc_segment.
                        if ((IBIntf.Unit.GetGDSLibrary().isc_get_segment(IB.Unit.StatusVector(),
                            hBlobHandle, BufPtr, BufLen, BufPtr1) != 0) &&
                            (Marshal.ReadInt32(IB.Unit.StatusVector(), 1) != isc_segment))
                            IB.Unit.IBDataBaseError();
                        // Moves forward by the delivered length, not the requested one, so a short
                        // segment is followed on from where it ended. The cell is then reset to 0
                        // before the next call.
                        BufPtr1 = BufPtr1 + Marshal.ReadInt16(BufPtr);
                        n += Marshal.ReadInt16(BufPtr);
                        Marshal.WriteInt16(BufPtr, 0);
                    } while (n < BlobSize);
            }
            finally
            {
                Marshal.FreeHGlobal(BufPtr);
            }
        }

        // Write a blob one segment at a time from the buffer
        public static void WriteBlob(IntPtr hBlobHandle, IntPtr Buffer, int BlobSize)
        {
            int n = 0;
            Int32 BufLen;
            IntPtr BufPtr = Buffer;
            BufLen = DefaultBlobSegmentSize;
            // A BlobSize of zero or less writes nothing.
            if (n < BlobSize)
                do
                {
                    // Splits the data the same way as ReadBlob: 40000 bytes go out as 16384, 16384
                    // and 7232. Only a return greater than zero raises an error.
                    if ((n + BufLen) > BlobSize)
                        BufLen = BlobSize - n;
                    if (IBIntf.Unit.GetGDSLibrary().isc_put_segment(IB.Unit.StatusVector(),
                       hBlobHandle, (UInt16)BufLen, BufPtr) > 0)
                        IB.Unit.IBDataBaseError();
                    n += BufLen;
                    BufPtr = BufPtr + BufLen;
                } while (n < BlobSize);
        }

        /// <summary>
        /// Has no body; it is the last step of the static constructor.
        /// </summary>
        public static void Initialize()
        {
        }
    } // Unit
}
