/*
 * Wraps the BDE's native callback registration, manages nested and reference datasets over a
 * parent cursor, and streams BLOB field contents through BDE calls. TBDECallback captures whatever
 * callback is already registered for a handle and type, registers its own delegate, forwards each
 * native call to an event and then to the earlier callback, and puts the earlier registration back
 * on Dispose. TBDEBufferList empties itself once its session list reports finalization.
 * TNestedTable opens its cursor from the parent dataset's handle and field number. TBlobStream
 * reads and writes one BLOB field of a record buffer, either through an open BDE blob or from the
 * dataset's cached bytes, and raises a field-change event on Dispose after a write.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Db;
using Elrevia.Vcl.BDEConst;
using Elrevia.Vcl.DBConsts;
using Elrevia.Vcl.BDE;
namespace Elrevia.Vcl.DBTables
{
	public class TBDECallback : IDisposable
	{
		internal IntPtr Handle;
		internal System.Object Owner;
		internal CBType CallbackType;
		internal int UserData;
		/// <summary>
		/// These four values are filled by DbiGetCallBack in the constructor and are handed back to
		/// DbiRegisterCallBack in Dispose to restore the earlier registration.
		/// </summary>
		internal IntPtr PreviousBuffer;
		internal ushort PreviousBufferSize;
		internal pfDBICallBack PreviousCallback;
		internal bool IsRegistered;
		internal TBDECallbackEvent CallbackEvent;
		internal IntPtr CallbackBuffer;
		/// <summary>
		/// Holding the delegate in a field keeps it reachable by the garbage collector for as long
		/// as native code may call it.
		/// </summary>
		internal pfDBICallBack CallbackDelegate;

		/// <summary>
		/// Entry point for native code; the userData argument is ignored, and Invoke forwards the
		/// value captured at construction instead.
		/// </summary>
		internal CBRType HandleCallback(CBType callType, int userData, IntPtr cbInfo)
		{
			return Invoke(callType, cbInfo);
		}

		/// <summary>
		/// The event runs only for the registered callback type; other types default to cbrUSEDEF.
		/// When an earlier callback exists, it runs too and its result replaces the event's result.
		/// </summary>
		protected internal CBRType Invoke(CBType CallType, IntPtr CBInfo)
{
			CBRType result;
			if(CallType == CallbackType) result = CallbackEvent(CBInfo); else result = CBRType.cbrUSEDEF;
			if(PreviousCallback != null)
				result = PreviousCallback(CallType, UserData, CBInfo);
			return result;
		}

		public TBDECallback(System.Object AOwner, IntPtr Handle, CBType CBType, IntPtr CBBuf, int CBBufSize, TBDECallbackEvent CallbackEvent, bool Chain)
{
			Owner = AOwner;
			this.Handle = Handle;
			CallbackType = CBType;
			CallbackBuffer = CBBuf;
			this.CallbackEvent = CallbackEvent;
			CallbackDelegate = new pfDBICallBack(HandleCallback);
			// Reads the current registration for this handle and type before replacing it, so that
			// it can be chained and later restored.
			Elrevia.Vcl.BDE.Unit.DbiGetCallBack(Handle, CallbackType, ref UserData, ref PreviousBufferSize, ref PreviousBuffer, ref PreviousCallback);
			// Registers when nothing was registered before or when Chain is true; otherwise
			// IsRegistered stays false and Dispose does nothing but set the flag.
			if(!((PreviousCallback != null)) | Chain)
			{
				DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiRegisterCallBack(this.Handle, CallbackType, 0, (ushort) CBBufSize, CBBuf, CallbackDelegate));
				IsRegistered = true;
			}
		}

		/// <summary>
		/// Runs once, guarded by Disposed_. The buffer is freed and the registration undone only
		/// when this instance actually registered.
		/// </summary>
		public virtual void Dispose()
		{
			if(!(Disposed_))
			{
				if(IsRegistered)
				{
					if(CallbackBuffer != IntPtr.Zero)
						{
							DBTables.Unit.BufferList.FreeHGlobal(CallbackBuffer);
							CallbackBuffer = IntPtr.Zero;
						}
					if(PreviousCallback != null)
					{
						try
						{
							// Errors while restoring the earlier callback are swallowed so that
							// Dispose still completes.
							Elrevia.Vcl.BDE.Unit.DbiRegisterCallBack(Handle, CallbackType, UserData, PreviousBufferSize, PreviousBuffer, PreviousCallback);
						}
						catch(Exception)
						{
						}
					}
					 else Elrevia.Vcl.BDE.Unit.DbiRegisterCallBack(Handle, CallbackType, 0, 0, IntPtr.Zero, null);
				}
				Disposed_ = true;
			}
		}

		protected internal bool Disposed_;
	}

	internal class TBDEBufferList : TDBBufferList
	{
		internal TFinalizeNotifyProc FinalizeNotifyProc;
		internal TSessionList SessionList;

		/// <summary>
		/// Called by the session list after it finalizes; it frees the buffers and drops the list
		/// reference.
		/// </summary>
		internal void OnFinalizeNotify()
		{
			FreeList();
			SessionList = null;
		}

		public TBDEBufferList(TSessionList SessionList)
		{
			this.SessionList = SessionList;
			FinalizeNotifyProc = new TFinalizeNotifyProc(OnFinalizeNotify);
			// The fnAfterFinalizeList kind makes the notification arrive after the session list's
			// own finalization.
			this.SessionList.RegisterFinalizeNotify(FinalizeNotifyProc, TFinalizeNotifyKind.fnAfterFinalizeList);
		}
	}

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct TKeyBuffer
	{
		public bool Modified;
		public bool Exclusive;
		public int FieldCount;
	}

	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct TRecInfo
	{
		public int RecordNumber;
		public TUpdateStatus UpdateStatus;
		public TBookmarkFlag BookmarkFlag;
	}

	public class ENoResultSet : EDatabaseError
	{
		public ENoResultSet()
		{}

		public ENoResultSet(string message)
			: base(message)
		{}

		public ENoResultSet(string message, System.Exception innerException)
			: base(message, innerException)
		{}
	}

	public partial class TNestedTable : TBDEDataSet
	{
		/// <summary>
		/// Fails when no DataSetField is assigned. Otherwise the master is the field's own dataset,
		/// which is opened first so its Handle is valid.
		/// </summary>
		protected internal override IntPtr CreateHandle()
		{
			TDataSetField field;
			IntPtr nestedHandle;
			IntPtr parentHandle;
			if(((Elrevia.Vcl.Db.TField) DataSetField) == null)
			Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.BDEConst.Unit.SNoDataSetField, this);
			MasterDataSet = (TBDEDataSet) ((Elrevia.Vcl.Db.TField) DataSetField).DataSet;
			OpenParentDataSet(MasterDataSet);
			parentHandle = MasterDataSet.Handle;
			field = DataSetField;
			// A dataset field opens a nested table cursor, and any other field type opens a
			// reference cursor; a read-only field passes -1 as the LongBool true value.
			if(field.DataType == TFieldType.ftDataSet)
			DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenNestedTable(parentHandle, (ushort) field.FieldNo, (Elrevia.Delphi.System.LongBool) (field.ReadOnly ? -1 : 0), (Elrevia.Delphi.System.LongBool) 0, out nestedHandle));
			 else DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenRef(parentHandle, (ushort) field.FieldNo, (Elrevia.Delphi.System.LongBool) (field.ReadOnly ? -1 : 0), (Elrevia.Delphi.System.LongBool) 0, out nestedHandle));
			base.FieldDefs.HiddenFields = MasterDataSet.FieldDefs.HiddenFields;
			// The field-number offset is 1 when the dataset field includes its object field and 2
			// when it does not.
			if(DataSetField.IncludeObjectField) FieldNoOfs = 1; else FieldNoOfs = 2;
			return nestedHandle;
		}

		protected internal override void DoAfterPost()
		{
			ushort length;
			byte[] reference;
			// After posting into a reference dataset, the cursor's reference is read into a
			// 256-byte buffer. It is stored in the field, trimmed to the returned length, only if
			// it fits: a length of 20 with a DataSize of 24 stores 20 bytes, while a length of 30
			// leaves the field unchanged.
			if(((Elrevia.Vcl.Db.TField) DataSetField).DataType == TFieldType.ftReference)
				{
					reference = new byte[256];
					DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetProp(CursorHandle, (int)Elrevia.Vcl.BDE.Unit.curGETREF, reference, (ushort) reference.Length, out length));
					if(length <= ((Elrevia.Vcl.Db.TField) DataSetField).DataSize)
					{
						Array.Resize(ref reference, length);
						((Elrevia.Vcl.Db.TField) DataSetField).AsVariant = (object) reference;
					}
				}
			base.DoAfterPost();
		}

		protected internal override void DoBeforeInsert()
		{
			base.DoBeforeInsert();
			// For a nested dataset field, a master row still being inserted is posted before the
			// nested insert begins.
			if(((Elrevia.Vcl.Db.TField) DataSetField).DataType == TFieldType.ftDataSet && MasterDataSet.State == TDataSetState.dsInsert) MasterDataSet.Post();
		}

		protected internal override void InternalPost()
		{
			if(((Elrevia.Vcl.Db.TField) DataSetField).DataType == TFieldType.ftReference && State == TDataSetState.dsInsert)
				{
					// A new reference row needs a reference table name; it is pushed to the cursor
					// before the post.
					if(string.IsNullOrEmpty(((Elrevia.Vcl.Db.TReferenceField) DataSetField).ReferenceTableName))
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.BDEConst.Unit.SNoReferenceTableName, new System.Object[]{((Elrevia.Vcl.Db.TField) DataSetField).DisplayName}, null);
					DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiSetProp(CursorHandle, (int)Elrevia.Vcl.BDE.Unit.curREFINSERTTABLENAME, ((Elrevia.Vcl.Db.TReferenceField) DataSetField).ReferenceTableName));
				}
			base.InternalPost();
		}

		public TNestedTable(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			ObjectView = true;
		}

		[Browsable(true)]
		public TDataSetField DataSetField
		{
			get
			{return base.DataSetField;}
			set
			{base.DataSetField = value;}
		}

		[DefaultValue((short) (-1))]
		[Browsable(true)]
		public bool ObjectView
		{
			get
			{return base.ObjectView;}
			set
			{base.ObjectView = value;}
		}
	}

	public class TBlobStream : TStream, IDisposable
	{
		internal TBlobField blobField;
		internal TBDEDataSet dataSet;
		internal IntPtr fieldBuffer;
		internal TBlobStreamMode mode;
		internal int fieldNo;
		internal bool isOpen;
		internal bool isDirty;
		internal int position;
		internal byte[] cachedData;
		internal bool isCached;
		internal int cachedLength;

		/// <summary>
		/// Returns 0 when the stream never opened. A cached blob is measured from the dataset's
		/// record, and an uncached one through the open BDE blob.
		/// </summary>
		internal int GetBlobSize()
		{
			int size = 0;
			if(isOpen)
			if(isCached) size = dataSet.GetBlobSize(blobField, fieldBuffer);
			 else DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiGetBlobSize(dataSet.Handle, fieldBuffer, (ushort) fieldNo, out size));
			return size;
		}

		protected internal bool Disposed_;

		protected internal override void SetSize(long NewSize)
		{}

		public TBlobStream(TBlobField Field, TBlobStreamMode Mode)
		{
			mode = Mode;
			blobField = Field;
			dataSet = (TBDEDataSet) ((Elrevia.Vcl.Db.TField) blobField).DataSet;
			fieldNo = ((Elrevia.Vcl.Db.TField) blobField).FieldNo;
			// TryGetStateBuffer supplies the record buffer for the dataset's current state; when
			// it fails, isOpen stays false and every read, write and truncate does nothing.
			if(dataSet.TryGetStateBuffer(ref fieldBuffer))
				{
					DBIOpenMode openMode;
					if(dataSet.State == TDataSetState.dsFilter)
					Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.BDEConst.Unit.SNoFieldAccess, new System.Object[]{((Elrevia.Vcl.Db.TField) blobField).DisplayName}, dataSet);
					// When the field is already modified, no BDE blob is opened here and the
					// stream is simply marked open.
					if(!blobField.Modified)
					{
						// Reads are served from cache only when the cache is enabled, the buffer
						// is the active one, and the field is null or already has cached bytes.
						// For example, a non-null field with no cached bytes opens a BDE blob
						// instead.
						if(Mode == TBlobStreamMode.bmRead)
						 {isCached = !(!dataSet.BlobCacheEnabled || !(fieldBuffer == dataSet.ActiveBuffer()) || (!((Elrevia.Vcl.Db.TField) blobField).IsNull && !dataSet.HasBlobData(blobField, fieldBuffer)));openMode = DBIOpenMode.dbiREADONLY;}
						 else {dataSet.SetBlobBytes(blobField, fieldBuffer, null);
						{
							// Write mode clears any cached bytes, then requires a field that is
							// not read-only and a dataset in edit or insert state.
							if(((Elrevia.Vcl.Db.TField) blobField).ReadOnly) Elrevia.Vcl.Db.Unit.DatabaseErrorFmt(Elrevia.Vcl.DBConsts.Unit.SFieldReadOnly, new System.Object[]{((Elrevia.Vcl.Db.TField) blobField).DisplayName}, dataSet);
							 TDataSetState dataSetState = dataSet.State; 
 {
								 if(dataSetState != TDataSetState.dsEdit && dataSetState != TDataSetState.dsInsert) Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Vcl.DBConsts.Unit.SNotEditing, dataSet);
							} 
						}openMode = DBIOpenMode.dbiREADWRITE;}
						if(!isCached)
						{
							// While browsing, the active record is re-read before the blob is
							// opened on that buffer.
							if(dataSet.State == TDataSetState.dsBrowse) dataSet.GetCurrentRecord(dataSet.ActiveBuffer());
							DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiOpenBlob(dataSet.Handle, fieldBuffer, (ushort) fieldNo, openMode));
						}
					}
					isOpen = true;
					// A write-mode stream starts at position 0, so this truncation empties the
					// blob before the first write.
					if(Mode == TBlobStreamMode.bmWrite) Truncate();
				}
		}

		public virtual void Dispose()
		{
			if(!(Disposed_))
			{
				if(isOpen)
				{
					// A dirty stream marks the field modified. The BDE blob is freed only when the
					// field is unmodified and was read from BDE rather than from the cache.
					if(isDirty) blobField.Modified = true;
					if(!blobField.Modified && !isCached) Elrevia.Vcl.BDE.Unit.DbiFreeBlob(dataSet.Handle, fieldBuffer, (ushort) fieldNo);
				}
				if(isDirty)
				{
					try
					{
						// Exceptions from the field-change event are passed to HandleException
						// instead of escaping Dispose.
						dataSet.DataEvent(TDataEvent.deFieldChange, blobField);
					}
					catch(Exception)
					{
						DBTables.Unit.HandleException(this);
					}
				}
				Disposed_ = true;
			}
		}

		/// <summary>
		/// Only an offset of 0 is accepted; data always lands at the start of Buffer.
		/// </summary>
		public override int Read(ref byte[] Buffer, int Offset, int Count)
		{
			if(Offset != 0) throw new Exception(Elrevia.Vcl.BDEConst.Unit.SInvalidStreamOffset);
			ushort status;
			int count = 0;
			if(isOpen)
			if(isCached)
				{
					// Clamps the request to the bytes left: with a Size of 100, a position of 90
					// and a Count of 20, 10 bytes are copied.
					if(Count > Size - position) count = (int) (Size - position); else count = Count;
					if(count > 0)
					{
						Array.Copy(dataSet.GetBlobBytes(blobField, fieldBuffer), position, Buffer, 0, count);
						position += count;
					}
				}
				 else switch(status = Elrevia.Vcl.BDE.Unit.DbiGetBlob(dataSet.Handle, fieldBuffer, (ushort) fieldNo, position, Count, Buffer, out count))
				{
					 // Status 9998 breaks out with the returned count and leaves the position
					 // where it was; 0 and 8711 are treated as a successful read, and any other
					 // status raises through DbiError.
					 case 9998:
						 break;
					 case 0:
					 case 8711:
						 if( blobField.Transliterate )
						DBTables.Unit.NativeToAnsiBuf(dataSet.Locale, Buffer, ref Buffer, count);
						// Sequential reads from the start of an unmodified field on the active
						// buffer build up cachedData. With a Size of 10, reads of 6 and then 4
						// bytes reach a cachedLength of 10, so the bytes go to the dataset, the
						// stream switches to the cache, and the BDE blob is freed.
						if(dataSet.BlobCacheEnabled && fieldBuffer == dataSet.ActiveBuffer() && mode == TBlobStreamMode.bmRead && !blobField.Modified && position == cachedLength)
						{
							cachedLength = position + count;
							Array.Resize(ref cachedData, cachedLength);
							Array.Copy(Buffer, 0, cachedData, position, count);
							if(cachedLength == Size)
							{
								dataSet.SetBlobBytes(blobField, fieldBuffer, cachedData);
								cachedData = null;
								isCached = true;
								Elrevia.Vcl.BDE.Unit.DbiFreeBlob(dataSet.Handle, fieldBuffer, (ushort) fieldNo);
							}
						}
						position += count;
						break;
					 default:
						 DBTables.Unit.DbiError(status);
						 break;
				}
			return count;
		}

		public override int Write(byte[] Buffer, int Offset, int Count)
		{
			if(Offset != 0) throw new Exception(Elrevia.Vcl.BDEConst.Unit.SInvalidStreamOffset);
			int written = 0;
			byte[] nativeBuffer = default(byte[]);

			if(isOpen)
			{
				// With transliteration on, the bytes are converted into a separate native-encoding
				// buffer before being written, so the caller's Buffer is left unchanged.
				if(blobField.Transliterate)
				{
					nativeBuffer = new byte[Count > 0 ? Count : 0];
					DBTables.Unit.AnsiToNativeBuf(dataSet.Locale, Buffer, ref nativeBuffer, Count);
					DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiPutBlob(dataSet.Handle, fieldBuffer, (ushort) fieldNo, position, Count, nativeBuffer));
				}
				 else DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiPutBlob(dataSet.Handle, fieldBuffer, (ushort) fieldNo, position, Count, Buffer));
				// The position moves by the requested Count. Cached bytes are cleared so that
				// later cached reads cannot return stale data.
				position += Count;
				written = Count;
				isDirty = true;
				dataSet.SetBlobBytes(blobField, fieldBuffer, null);
			}
			return written;
		}

		public override long Seek(long Offset, TSeekOrigin Origin)
		{
			switch(Origin)
			{
				 case TSeekOrigin.soBeginning:
					 position = (int) Offset;
					 break;
				 case TSeekOrigin.soCurrent:
					 position = position + (int) Offset;
					 break;
				 case TSeekOrigin.soEnd:
					 // The end is measured with GetBlobSize, so it is 0 when the stream is not
					 // open. Positions are kept as int and are not range-checked.
					 position = (int) (((long) (GetBlobSize())) + Offset);
					 break;
			}
			return position;
		}

		public void Truncate()
		{
			if(isOpen)
			{
				// Cuts the blob at the current position, marks the stream dirty and drops any
				// cached bytes.
				DBTables.Unit.Check(Elrevia.Vcl.BDE.Unit.DbiTruncateBlob(dataSet.Handle, fieldBuffer, (ushort) fieldNo, position));
				isDirty = true;
				dataSet.SetBlobBytes(blobField, fieldBuffer, null);
			}
		}
	}
}
