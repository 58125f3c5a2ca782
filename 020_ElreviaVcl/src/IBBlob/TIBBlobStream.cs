/*
 * Holds a whole database blob in one unmanaged buffer. Opening reads the entire blob into
 * DataBuffer through the GDS client library and closes it again. Read, Write and Seek then work
 * only on that buffer through CurrentPos, and FinalizeBlob, called by CloseBlob, writes the full
 * buffer out as a newly created blob. EnsureBlobInitialized picks open or create on first access,
 * based on Mode and the current blob id. Changing the mode, id, database or transaction clears
 * Initialized, so the next access repeats that choice. Each isc_ call goes through Call, which
 * defers to the transaction when one is set.
 */
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.IB;
using Elrevia.Vcl.IBDatabase;
using Elrevia.Vcl.IBHeader;
using Elrevia.Vcl.IBIntf;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.IBBlob
{
  public class TIBBlobStream : TStream, IDisposable
  {
    protected internal bool Disposed_;
    internal TIBBase Base;
    /// <summary>
    /// Unmanaged 8-byte quad with the high half at offset 0 and the low half at offset 4. SetBlobID
    /// and CreateBlob write it in this layout, and GetBlobID reads it back as TGDS_QUAD.
    /// </summary>
    internal IntPtr BlobIdHandle;
    internal int MaxSegmentSize;
    internal int NumSegments;
    internal int Size;
    internal short BlobKind;
    internal IntPtr DataBuffer;
    internal bool Initialized;
    /// <summary>
    /// Unmanaged pointer-sized slot that the client library fills with the blob handle. A zero
    /// value means no blob is open, which CloseBlob and Dispose check before closing.
    /// </summary>
    internal IntPtr BlobHandle;
    internal TBlobStreamMode StreamMode;
    internal bool IsModified;
    internal int CurrentPos;
    internal IGDSLibrary GdsLibrary;

    protected internal void CloseBlob()
    {
      FinalizeBlob();
      // With no transaction, Call returns 0 here, so an error is raised only when the transaction
      // reports one.
      if (Marshal.ReadIntPtr(BlobHandle) != IntPtr.Zero && Call(GdsLibrary.isc_close_blob(Elrevia.Vcl.IB.Unit.StatusVector(), BlobHandle), false) > 0)
        Elrevia.Vcl.IB.Unit.IBDataBaseError();
    }
    
    protected internal void CreateBlob()
    {
      CheckWritable();
      // Zeroing both halves leaves no stored blob referenced, and FinalizeBlob creates the real
      // one later.
      Marshal.WriteInt32(BlobIdHandle, 0);
      Marshal.WriteInt32(BlobIdHandle, 4, 0);
      Truncate();
    }
    
    protected internal void EnsureBlobInitialized()
    {
      if (!Initialized)
      {
        switch (StreamMode)
        {
          case TBlobStreamMode.bmWrite:
            CreateBlob();
            break;
            
          case TBlobStreamMode.bmReadWrite:
            TGDS_QUAD blobId = DBBlobID;
            // An id of zero in both halves means nothing is stored yet, so read-write mode starts
            // with an empty buffer instead of opening a blob.
            if (blobId.gds_quad_high == 0 && blobId.gds_quad_low == 0U)
            {
              CreateBlob();
              break;
            }
            OpenBlob();
            break;
            
          default:
            OpenBlob();
            break;
        }
      }
      Initialized = true;
    }
    
    protected internal void GetBlobInfo()
    {
      int blobSize = 0;
      // The helper fills the segment count, the largest segment size, the total length and the
      // blob type through the refs. The buffer is then resized to the total length so ReadBlob can
      // fill it.
      Unit.GetBlobInfo(BlobHandle, ref NumSegments, ref MaxSegmentSize, ref blobSize, ref BlobKind);
      SetSize((long) blobSize);
    }
    
    protected internal TIBDatabase GetDatabase() => Base.Database;
    protected internal IntPtr GetDBHandle() => Base.DBHandle;
    protected internal TIBTransaction GetTransaction() => Base.Transaction;
    protected internal IntPtr GetTRHandle() => Base.TRHandle;
    
    protected internal void OpenBlob()
    {
      CheckReadable();
      // The handle slot and id buffer are passed by address. With RaiseError true, a failed open
      // throws before any data is read.
      Call(GdsLibrary.isc_open_blob2(Elrevia.Vcl.IB.Unit.StatusVector(), DBHandle, TRHandle, BlobHandle, BlobIdHandle, 0, IntPtr.Zero), true);
      try
      {
        GetBlobInfo();
        SetSize((long) Size);
        Unit.ReadBlob(BlobHandle, DataBuffer, Size);
      }
      catch
      {
        // Closing with RaiseError false keeps a second failure from replacing the exception that
        // is being rethrown.
        Call(GdsLibrary.isc_close_blob(Elrevia.Vcl.IB.Unit.StatusVector(), BlobHandle), false);
        throw;
      }
      // The blob is closed right after loading, so the stream holds no open server handle while it
      // is in use.
      Call(GdsLibrary.isc_close_blob(Elrevia.Vcl.IB.Unit.StatusVector(), BlobHandle), true);
    }
    
    protected internal void SetBlobID(TGDS_QUAD Value)
    {
      // The low half is cast to int to fit WriteInt32, and its bits are unchanged.
      Marshal.WriteInt32(BlobIdHandle, Value.gds_quad_high);
      Marshal.WriteInt32(BlobIdHandle, 4, (int) Value.gds_quad_low);
      // Clearing Initialized makes the next Read, Write or Seek open or create again for the new
      // id.
      Initialized = false;
    }
    
    protected internal TGDS_QUAD GetBlobID() => (TGDS_QUAD) Marshal.PtrToStructure(BlobIdHandle, typeof (TGDS_QUAD));
    
    protected internal void SetDatabase(TIBDatabase Value)
    {
      Base.Database = Value;
      Initialized = false;
    }
    
    protected internal void SetMode(TBlobStreamMode Value)
    {
      StreamMode = Value;
      Initialized = false;
    }
    
    protected internal void SetTransaction(TIBTransaction Value)
    {
      Base.Transaction = Value;
      Initialized = false;
    }
    
    protected internal override void SetSize(long NewSize)
    {
      if (NewSize != Size)
      {
        // Example: growing from 10 to 13 bytes reallocates and keeps the first 10 bytes. A size of
        // 0 frees the buffer and leaves DataBuffer zero, so the next growth uses AllocHGlobal.
        DataBuffer = DataBuffer == IntPtr.Zero ? Marshal.AllocHGlobal((int) NewSize) : Marshal.ReAllocHGlobal(DataBuffer, (IntPtr) NewSize);
        Size = (int) NewSize;
        if (NewSize == 0L)
        {
          Marshal.FreeHGlobal(DataBuffer);
          DataBuffer = IntPtr.Zero;
        }
      }
    }
    
    public TIBBlobStream()
    {
      Base = new TIBBase(this);
      DataBuffer = IntPtr.Zero;
      Size = 0;
      GdsLibrary = Elrevia.Vcl.IBIntf.Unit.GetGDSLibrary();
      BlobIdHandle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof (TGDS_QUAD)));
      Marshal.WriteInt32(BlobIdHandle, 0);
      Marshal.WriteInt32(BlobIdHandle, 4, 0);
      // The handle starts at zero so Dispose and CloseBlob know that no blob is open.
      BlobHandle = Marshal.AllocHGlobal(Marshal.SizeOf(typeof (IntPtr)));
      Marshal.WriteIntPtr(BlobHandle, IntPtr.Zero);
    }
    
    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        // The open handle is closed before its slot's memory is freed below, and SetSize(0)
        // releases DataBuffer.
        if (Marshal.ReadIntPtr(BlobHandle) != IntPtr.Zero && Call(GdsLibrary.isc_close_blob(Elrevia.Vcl.IB.Unit.StatusVector(), BlobHandle), false) > 0)
          Elrevia.Vcl.IB.Unit.IBDataBaseError();
        Base.Free();
        SetSize(0L);
        GdsLibrary = null;
        Marshal.FreeHGlobal(BlobIdHandle);
        Marshal.FreeHGlobal(BlobHandle);
        Disposed_ = true;
      }
    }
    
    public int Call(int ErrCode, bool RaiseError)
    {
      int result = 0;
      // Without a transaction the result is 0, and an error is raised only when RaiseError is set
      // and ErrCode is positive.
      if (Transaction != null)
        result = Transaction.Call(ErrCode, RaiseError);
      else if (RaiseError && ErrCode > 0)
        Elrevia.Vcl.IB.Unit.IBDataBaseError();
      return result;
    }
    
    public void Cancel()
    {
      if (Initialized && StreamMode != TBlobStreamMode.bmRead)
      {
        // Reloading from the database discards the in-memory changes. An unmodified buffer is left
        // as it is.
        if (IsModified)
          OpenBlob();
        IsModified = false;
      }
    }
    
    public void CheckReadable()
    {
      if (StreamMode == TBlobStreamMode.bmWrite)
        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeBlobCannotBeRead, new object[] { null });
    }
    
    public void CheckWritable()
    {
      if (StreamMode == TBlobStreamMode.bmRead)
        Elrevia.Vcl.IB.Unit.IBError(TIBClientError.ibxeBlobCannotBeWritten, new object[] { null });
    }
    
    public void FinalizeBlob()
    {
      if (Initialized && StreamMode != TBlobStreamMode.bmRead)
      {
        // isc_create_blob2 writes the new blob's id into BlobIdHandle, so DBBlobID refers to the
        // stored copy afterwards. WriteBlob then sends the whole buffer in one call.
        Call(GdsLibrary.isc_create_blob2(Elrevia.Vcl.IB.Unit.StatusVector(), DBHandle, TRHandle, BlobHandle, BlobIdHandle, 0, IntPtr.Zero), true);
        Unit.WriteBlob(BlobHandle, DataBuffer, Size);
        Call(GdsLibrary.isc_close_blob(Elrevia.Vcl.IB.Unit.StatusVector(), BlobHandle), true);
        IsModified = false;
      }
    }
    
    public void LoadFromFile(string Filename)
    {
      TStream fileStream = (TStream) new TFileStream(Filename, 0);
      try
      {
        LoadFromStream(fileStream);
      }
      finally
      {
        fileStream.Free();
      }
    }
    
    public void LoadFromStream(TStream Stream)
    {
      CheckWritable();
      EnsureBlobInitialized();
      // The source is rewound and the buffer is sized to it, so loading replaces the whole blob
      // instead of writing at CurrentPos.
      Stream.Position = 0L;
      SetSize(Stream.Size);
      if (Size != 0)
      {
        byte[] buffer = new byte[Size];
        Stream.ReadBuffer(buffer, Size);
        Marshal.Copy(buffer, 0, DataBuffer, Size);
      }
      IsModified = true;
    }
    
    public override int Read(ref byte[] Buffer, int Offset, int Count)
    {
      CheckReadable();
      EnsureBlobInitialized();
      int bytesRead;
      if (Count <= 0)
      {
        bytesRead = 0;
      }
      else
      {
        // Example: Size 10, CurrentPos 8 and Count 5 give bytesRead 2, and CurrentPos ends at 10.
        if (CurrentPos + Count > Size)
          bytesRead = Size - CurrentPos;
        else
          bytesRead = Count;
        for (int i = 0; i < bytesRead; i++)
          Buffer[Offset + i] = Marshal.ReadByte(DataBuffer, CurrentPos + i);
        CurrentPos += bytesRead;
      }
      return bytesRead;
    }
    
    public void SaveToFile(string Filename)
    {
      TStream fileStream = (TStream) new TFileStream(Filename, 65535);
      try
      {
        SaveToStream(fileStream);
      }
      finally
      {
        fileStream.Free();
      }
    }
    
    public void SaveToStream(TStream Stream)
    {
      CheckReadable();
      EnsureBlobInitialized();
      if (Size != 0)
      {
        // Rewinds CurrentPos to the start. The copy below takes the whole buffer whatever the
        // position.
        Seek(0L, TSeekOrigin.soFromBeginning);
        byte[] buffer = new byte[Size];
        Marshal.Copy(DataBuffer, buffer, 0, Size);
        Stream.WriteBuffer(buffer, Size);
        // Cuts the target off after the blob's bytes, in case it was longer beforehand.
        Stream.Size = Stream.Position;
      }
    }
    
    public override long Seek([In] long Offset, TSeekOrigin Origin)
    {
      EnsureBlobInitialized();
      switch (Origin)
      {
        case TSeekOrigin.soFromBeginning:
          CurrentPos = (int) Offset;
          break;
          
        case TSeekOrigin.soFromCurrent:
          CurrentPos += (int) Offset;
          break;
          
        case TSeekOrigin.soFromEnd:
          // Example: Size 100 and Offset -10 give CurrentPos 90.
          CurrentPos = (int) ((long) Size + Offset);
          break;
      }
      return (long) CurrentPos;
    }
    
    public void Truncate() => SetSize(0L);
    
    public override int Write([In] byte[] Buffer, int Offset, int Count)
    {
      CheckWritable();
      EnsureBlobInitialized();
      int result = Count;
      if (Count > 0)
      {
        // Example: Size 10, CurrentPos 8 and Count 5 grow the buffer to 13, copy the 5 bytes at
        // offset 8 and leave CurrentPos at 13. Writes that fit inside the buffer overwrite it in
        // place.
        if (CurrentPos + Count > Size)
          SetSize((long) (CurrentPos + Count));
        Marshal.Copy(Buffer, Offset, DataBuffer + CurrentPos, Count);
        CurrentPos += Count;
        IsModified = true;
      }
      return result;
    }
    
    [Browsable(false)]
    public IntPtr Handle => BlobHandle;
    [Browsable(false)]
    public IntPtr BlobID => BlobIdHandle;
    [Browsable(false)]
    public TGDS_QUAD DBBlobID { get => GetBlobID(); set => SetBlobID(value); }
    [Browsable(false)]
    public int BlobMaxSegmentSize => MaxSegmentSize;
    [Browsable(false)]
    public int BlobNumSegments => NumSegments;
    [Browsable(false)]
    public int BlobSize => Size;
    [Browsable(false)]
    public short BlobType => BlobKind;
    [Browsable(false)]
    public TIBDatabase Database { get => GetDatabase(); set => SetDatabase(value); }
    [Browsable(false)]
    public IntPtr DBHandle => GetDBHandle();
    [Browsable(false)]
    public TBlobStreamMode Mode { get => StreamMode; set => SetMode(value); }
    [Browsable(false)]
    public bool Modified => IsModified;
    [Browsable(false)]
    public TIBTransaction Transaction { get => GetTransaction(); set => SetTransaction(value); }
    [Browsable(false)]
    public IntPtr TRHandle => GetTRHandle();
  }
}
