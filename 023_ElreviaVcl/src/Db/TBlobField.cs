using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Elrevia.Delphi;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.Variants;
namespace Elrevia.Vcl.Db
{
	/// <summary>Represents a BLOB (binary large object) field in a dataset.</summary>
	/// <remarks>
	/// <para><B>TBlobField</B> represents BLOB (binary large object) field in a dataset. Rather than store the data in the field itself, the data is stored in a separate, nondisplayable field in the dataset's underlying dataset. The dataset uses a unique identifier located in the specific BLOB field to determine which data object corresponds to a BLOB field.</para>
	/// <para>There are three types of generic binary data objects: bitmaps, OLE objects, and memos. Bitmaps and OLE objects are opaque to applications and are both treated as BLOB fields. Memos are treated as simple ASCII data and are usually implemented as special text fields; however, the dataset's driver can also implement them as a BLOB field.</para>
	/// </remarks>
	public partial class TBlobField : TField
	{
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Returns the current type of a BLOB field, taken from its DataType.</para></remarks>
		internal TBlobType GetBlobType()
		{
			// BlobType is the DataType cast; SetFieldType limits DataType to the BLOB range.
			return (TBlobType)DataType;
		}

		/// <summary>
		/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
		/// Returns whether the field has been modified in memory but not posted to the dataset.
		/// </summary>
		/// <remarks>
		/// <para>Use Modified to determine whether a BLOB field has been modified in memory but not posted to the database. This is useful when deciding whether to prompt the user to save changes.</para>
		/// </remarks>
		/// <returns>
		/// <B>True</B> if the field has a pending update in memory that hasn't been posted to the dataset.
		/// </returns>
		internal bool GetModified()
		{
			// Modified only holds for the record that was active when it was set; after scrolling
			// to another record it reads false.
			return kp && ko == DataSet.ActiveRecord;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Assigns the data of a source BLOB field to this BLOB field.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void AssignFromBlobField(TBlobField r)
		{
			// Opening in write mode replaces the content; the source's data is then streamed in.
			TStream s = DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				r.SaveToStream(s);
			}
			finally
			{
				// The stream is freed in finally so the blob write is closed even if saving
				// throws.
				s.Free();
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Instances of TStrings can be assigned to BLOB fields. The TStrings content is written into the BLOB field.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void AssignFromStrings(TStrings r)
		{
			TStream s = DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				r.SaveToStream(s);
			}
			finally
			{
				s.Free();
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Persistent things can be assigned to BLOB fields.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal unsafe void AssignFromStreamPersist(IStreamPersist r)
		{
			TStream s = DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				// A graphic header is written only when GraphicHeader is on and the type is
				// ftGraphic or ftTypedBinary.
				if (GraphicHeader && (DataType == TFieldType.ftGraphic || DataType == TFieldType.ftTypedBinary))
				{
					TGraphicHeader t;
					// The header is first written with Size 0 as a placeholder because the image
					// length is unknown until it is saved.
					t.Count = 1;
					t.HType = 256;
					t.Size = 0;
					byte[] @as = Unit.GraphicHeaderToBytes(t);
					s.Write(@as, sizeof(TGraphicHeader));
					r.SaveToStream(s);
					// Size is the payload length, the stream position minus the header; for
					// example, 1000 bytes written after the header gives Size 1000.
					t.Size = (int)(s.Position - sizeof(TGraphicHeader));
					// Rewinding and rewriting the header patches in the real size; the stream
					// position ends just past the header.
					s.Position = 0L;
					@as = Unit.GraphicHeaderToBytes(t);
					s.Write(@as, sizeof(TGraphicHeader));
				}
				else
				{
					r.SaveToStream(s);
				}
			}
			finally
			{
				s.Free();
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Instances of TStrings can be assigned to BLOB fields. The BLOB field's content is written into the TStrings instance.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void LoadFromStrings(TStrings r)
		{
			TStream s = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				r.LoadFromStream(s);
			}
			finally
			{
				s.Free();
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>The content of the BLOB field is loaded into the persistent object. A valid graphic header at the start of the content is skipped.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal unsafe void LoadGraphicFromPersist(IStreamPersist r)
		{
			TStream s = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				int size = (int)s.Size;
				// Content shorter than a header cannot carry one, so it is read from the start.
				if (size >= sizeof(TGraphicHeader))
				{
					byte[] buffer = new byte[sizeof(TGraphicHeader)];
					s.Read(ref buffer, sizeof(TGraphicHeader));
					TGraphicHeader header = Unit.BytesToGraphicHeader(buffer);
					// The header is skipped only if Count is 1, HType is 256 and Size equals the
					// remaining length; otherwise the stream is rewound and read whole.
					if (header.Count != 1 || header.HType != 256 || header.Size != size - sizeof(TGraphicHeader))
					{
						s.Position = 0L;
					}
				}
				r.LoadFromStream(s);
			}
			finally
			{
				s.Free();
			}
		}

		/// <summary>Whether a blob type holds bytes (carried as a string one character a byte) rather than text, as the memo types do.</summary>
		internal static bool IsBinary(TFieldType Value)
		{
			return Value == TFieldType.ftBlob || Value == TFieldType.ftGraphic || Value == TFieldType.ftParadoxOle || Value == TFieldType.ftDBaseOle
				|| Value == TFieldType.ftTypedBinary || Value == TFieldType.ftOraBlob;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>The BlobType of a BlobField can be anything. SetFieldType guarantees that it won't be set to something inappropriate.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void SetBlobType(TBlobType r)
		{
			SetFieldType((TFieldType)r);
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Sets the modified flag; when it is set, the active record of the dataset is remembered.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		internal void SetModified(bool r)
		{
			// The active record is captured on set so that Modified can tie the flag to that
			// record.
			kp = r;
			if (kp)
			{
				ko = DataSet.ActiveRecord;
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>If r is a valid object reference that supports IStreamPersist, the interface is assigned to s and <B>True</B> is returned; otherwise s is left unchanged and <B>False</B> is returned.</para></remarks>
		/// <param name="r">[Not supported in .NET]</param>
		/// <param name="s">[Not supported in .NET]</param>
		internal bool TryGetStreamPersist([In] MarshalByRefObject r, ref IStreamPersist s)
		{
			// Null or a non-IStreamPersist object returns false and leaves s untouched.
			bool t = r != null && r is IStreamPersist;
			if (t)
			{
				s = r as IStreamPersist;
			}
			return t;
		}
		
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>The BLOB field's content is assigned to its Dest parameter. Dest can be a TStrings object or an object implementing IStreamPersist; other destinations are handled by the inherited method.</remarks>
		/// <param name="Dest">An object containing the data to assign the field's content to.</param>
		protected internal override void AssignTo(MarshalByRefObject Dest)
		{
			IStreamPersist r = default(IStreamPersist);
			// TStrings is tested before IStreamPersist, so string lists are always loaded as text.
			if (Dest is TStrings)
			{
				this.LoadFromStrings(Dest as TStrings);
			}
			else if (this.TryGetStreamPersist(Dest, ref r))
			{
				this.LoadGraphicFromPersist(r);
			}
			else
			{
				base.AssignTo(Dest);
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>Called to free up internal buffers. If the field is modified, the dataset closes the BLOB and the modified flag is cleared.</para></remarks>
		protected internal override void FreeBuffers()
		{
			// The blob is closed only when it is modified, and the flag is cleared so it is not
			// closed twice.
			if (kp)
			{
				DataSet.CloseBlob(this);
				kp = false;
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>The content of a blob field is returned as a string.</para></remarks>
		protected internal override string GetAsString()
		{
			TStream r = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				int size = (int)r.Size;
				// A negative size is treated as an empty buffer.
				byte[] buffer = new byte[size > 0 ? size : 0];
				r.ReadBuffer(buffer, size);
				// A memo's bytes are its text; a binary blob's are carried one character a byte.
				return IsBinary(DataType) ? TDataSet.BytesToStr(buffer, buffer.Length) : Elrevia.Delphi.System.Unit.StringOf(buffer);
			}
			finally
			{
				r.Free();
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>The content of the BLOB field is returned as a string in GetAsString.</remarks>
		/// <returns>The content of the BLOB field in the dataset</returns>
		[return: Variant]
		protected internal override object GetAsVariant()
		{
			// The variant always holds a string, with no Null even for an empty blob.
			return VariantHelper.op_Implicit(GetAsString());
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>GetBlobSize reports the size of the content of an individual BLOB field.</remarks>
		/// <returns>The size of the BLOB field's contents.</returns>
		protected internal virtual int GetBlobSize()
		{
			TStream r = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				// A size over int range would be truncated by this cast.
				return (int)r.Size;
			}
			finally
			{
				r.Free();
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para><b>GetClassDesc</b> returns the name of the field type in parentheses. If the field is not empty, the description is uppercased.</para>
		/// </remarks>
		/// <returns>A string describing the data type of the field and whether the field is empty or filled.</returns>
		protected internal override string GetClassDesc()
		{
			string t = "(%s)";
			string r;
			object[] s = new object[1];
			// The field type indexes FieldTypeNames directly.
			s[0] = Unit.FieldTypeNames[(int)DataType];
			r = Elrevia.Vcl.SysUtils.Unit.Format(t, s);
			// Uppercase signals that the field holds data; lowercase means empty.
			if (!IsNull)
			{
				r = Elrevia.Vcl.SysUtils.Unit.WideUpperCase(r);
			}
			return r;
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>GetIsNull is called to determine whether a BLOB field is null.</para>
		/// <para>BLOB (binary large object) fields contain generic binary data objects of undefined structure and content. In contrast to character, date/time, and numeric data fields, the type and length of data stored in a BLOB field is undefined. BLOB fields are often used in tables of a database manager to store long, cross-reference fields.</para></remarks>
		/// <returns>
		/// <B>True</B> if the BLOB field is null.
		/// </returns>
		protected internal override bool GetIsNull()
		{
			// A modified blob is null when its pending content is empty; otherwise the base
			// decides.
			if (Modified)
			{
				TStream r = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
				try
				{
					return r.Size == 0L;
				}
				finally
				{
					r.Free();
				}
			}
			else
			{
				return base.GetIsNull();
			}
		}

		/// <summary>
		/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
		/// Retrieves the text of the BLOB field.
		/// </summary>
		/// <remarks>
		/// <para>GetText returns the inherited string representation of the field rather than its content.</para>
		/// </remarks>
		/// <param name="Text">[Not supported in .NET]</param>
		/// <param name="DisplayText">[Not supported in .NET]</param>
		protected internal override void GetText(ref string Text, bool DisplayText)
		{
			// The display text is the base string form, not the blob content.
			Text = base.GetAsString();
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>SetAsString writes the bytes of the string into the BLOB field.</para></remarks>
		/// <param name="Value">An object containing the data to write to the field's BLOB data.</param>
		protected internal override void SetAsString([In] string Value)
		{
			TStream r = DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				byte[] s = IsBinary(DataType) ? TDataSet.StrToBytes(Value) : Elrevia.Delphi.System.Unit.BytesOf(Value);
				// A null byte array writes zero bytes.
				r.WriteBuffer(s, s != null ? s.Length : 0);
			}
			finally
			{
				r.Free();
			}
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>You cannot set the value of a BLOB field using SetText.</para></remarks>
		/// <param name="Value">A string value to set the BLOB field content to.</param>
		/// <exception cref="EDatabaseError">[Not supported in .NET]</exception>
		protected internal override void SetText([In] string Value)
		{
			// Text cannot be assigned on a blob; use Value or AsString instead.
			throw AccessError("Text");
		}

		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks><para>You can call SetVarValue to assign a value to a field using a Variant instead of the more strongly typed As methods.</para></remarks>
		/// <param name="Value">The value to assign to the field.</param>
		protected internal override void SetVarValue([In] [Variant] object Value)
		{
			SetAsString(VariantHelper.op_Implicit(Value));
		}

		#region Native VCL Constructors
		/// <summary>Creates a new instance of TBlobField.</summary>
		/// <remarks>The constructor is not intended to be used directly from your code. Instead you will use the corresponding meta-class</remarks>
		public TBlobField(Component AOwner) : base(AOwner)
		{
			SetDataType(TFieldType.ftBlob);
			// New blob fields write a graphic header by default.
			kq = true;
		}
		#endregion

		/// <summary>Copies the value of another BLOB field, a string list or a persistent object into the field.</summary>
		/// <param name="Source">The object to copy from.</param>
		public override void Assign(MarshalByRefObject Source)
		{
			IStreamPersist r = default(IStreamPersist);
			// A TBlobField source is checked first, before the more general TStrings and
			// IStreamPersist.
			if (Source is TBlobField)
			{
				AssignFromBlobField(Source as TBlobField);
			}
			else if (Source is TStrings)
			{
				AssignFromStrings(Source as TStrings);
			}
			else if (TryGetStreamPersist(Source, ref r))
			{
				AssignFromStreamPersist(r);
			}
			else
			{
				base.Assign(Source);
			}
		}

		/// <summary>Empties the content of the BLOB field.</summary>
		public override void Clear()
		{
			// Opening and freeing a write stream truncates the content to empty.
			DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite).Free();
		}

		/// <summary>Loads the content of the BLOB field from a file.</summary>
		/// <param name="FileName">The name of the file to read.</param>
		public void LoadFromFile([In] string FileName)
		{
			// The file is opened with mode 0.
			TStream r = new TFileStream(FileName, 0);
			try
			{
				LoadFromStream(r);
			}
			finally
			{
				r.Free();
			}
		}

		/// <summary>Loads the content of the BLOB field from a stream.</summary>
		/// <param name="Stream">The stream to read.</param>
		public void LoadFromStream(TStream Stream)
		{
			TStream r = DataSet.CreateBlobStream(this, TBlobStreamMode.bmWrite);
			try
			{
				// A count of 0 copies the whole source stream from its start.
				r.CopyFrom(Stream, 0L);
			}
			finally
			{
				r.Free();
			}
		}

		/// <summary>Saves the content of the BLOB field to a file.</summary>
		/// <param name="FileName">The name of the file to create.</param>
		public void SaveToFile([In] string FileName)
		{
			// The file is opened with mode 65535.
			TStream r = new TFileStream(FileName, 65535);
			try
			{
				SaveToStream(r);
			}
			finally
			{
				r.Free();
			}
		}

		/// <summary>Saves the content of the BLOB field to a stream.</summary>
		/// <param name="Stream">The stream to write.</param>
		public void SaveToStream(TStream Stream)
		{
			TStream r = DataSet.CreateBlobStream(this, TBlobStreamMode.bmRead);
			try
			{
				Stream.CopyFrom(r, 0L);
			}
			finally
			{
				r.Free();
			}
		}

		/// <summary>Changes the data type of the field if the new type is a BLOB type.</summary>
		/// <param name="Value">The new field type.</param>
		public override void SetFieldType(TFieldType Value)
		{
			// Types outside ftBlob through ftOraClob are ignored silently, with no error.
			if (Value >= TFieldType.ftBlob && Value <= TFieldType.ftOraClob)
			{
				SetDataType(Value);
			}
		}

		#region Property implementors
		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Returns the size of the content of the BLOB field.
		/// </summary>
		[Browsable(false)]
		public int BlobSize
		{
			get
			{
				return GetBlobSize();
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies the type of BLOB field.
		/// </summary>
		/// <remarks>
		/// <para>Different types of field use different descendants of TBlobField. When you add fields at design time using the Fields editor, the Fields editor automatically uses the appropriate field type for the field. However, when you create fields dynamically using FieldDefs or AddFields, all the fields you create are of the most generic blob field (ftBlob). The correct BLOB field type cannot be derived from data types in older versions of Elrevia Database Engine.</para>
		/// <para>You can change the type of field using one of two different techniques:</para>
		/// 	<list type="bullet">
		/// 		<item>Assign a value to BlobType.</item>
		/// <item>Call TField.SetDataType to assign a new field type (DataType), which constructs a new descendant of TBlobField. For more details, see TField.SetDataType.</item>
		/// 	</list>
		/// </remarks>
		[DefaultValue((short)15)]
		[Browsable(true)]
		public TBlobType BlobType
		{
			get
			{
				return this.GetBlobType();
			}

			set
			{
				this.SetBlobType(value);
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Indicates whether the BLOB field has been modified in memory but not posted to the underlying dataset.
		/// </summary>
		/// <remarks>
		/// If
		/// <B>Modified</B>
		/// is
		/// <B>True</B>
		/// , the BLOB field's value has changed and is not yet saved to the underlying dataset.
		/// </remarks>
		[Browsable(false)]
		public bool Modified
		{
			get
			{
				return this.GetModified();
			}

			set
			{
				this.SetModified(value);
			}
		}

		/// <summary>
		/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
		/// Specifies the value of the field as a string.
		/// </summary>
		/// <remarks>
		/// <para>Use
		/// <B>Value</B>
		/// to get or set the value of data field as a string.
		/// </para>
		/// <para>For more information about the
		/// <B>Value</B>
		///  property, see
		/// <help url='v7_clientdataset_delphi.chm::/doref/dbmobcfield_propvalue.htm'>Value</help>
		/// in Delphi.
		/// </para>
		/// </remarks>
		[Browsable(false)]
		public string Value
		{
			get
			{
				return GetAsString();
			}

			[param: In]
			set
			{
				SetAsString(value);
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies whether field should transliterate your file from one character to another.
		/// </summary>
		[Browsable(false)]
		public bool Transliterate
		{
			get
			{
				return c;
			}

			set
			{
				c = value;
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Specifies if typed binary fields have a graphic header identifier preceding it.
		/// </summary>
		[DefaultValue((short)-1)]
		[Browsable(true)]
		public bool GraphicHeader
		{
			get
			{
				return kq;
			}

			set
			{
				kq = value;
			}
		}

		/// <summary>
		/// [Not supported in .NET - for VCL internal use only] Returns the size in bytes of the field.
		/// </summary>
		/// <remarks>
		/// <para><B>Size</B>returns the size in bytes of the field. If <B>TField.DataType</B>is a variable-length type, as returns the size of the field's internal buffer. Internal buffers are always parallel to a physical buffer that holds the field's value. If the value is modified prior to being posted back to the dataset, the value will not take up the entire size of the buffer.</para>
		/// <para>For more information about the <B>Size</B>property, see <help url='v7_clientdataset_delphi.chm::/doref/dbmobcfield_propsize.htm'>Size</help>in Delphi.</para>
		/// </remarks>
		[DefaultValue(0)]
		[Browsable(true)]
		public new int Size
		{
			get
			{
				return base.Size;
			}

			set
			{
				base.Size = value;
			}
		}
		#endregion

		static TBlobField()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Db.Unit).TypeHandle);
		}

		#region Nested type: BlobFieldFactory
		/// <summary>[Not supported in .NET - for VCL internal use only]</summary>
		/// <remarks>
		/// <para>Meta-class of TBlobField.</para>
		/// </remarks>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class BlobFieldFactory : FieldClass
		{
			public BlobFieldFactory()
			{
				FInstanceTypeHandle = typeof(TBlobField).TypeHandle;
				FClassParent = FieldClass.Instance;
			}

			public static BlobFieldFactory oi;
			static BlobFieldFactory()
			{
				oi = new TBlobField.BlobFieldFactory();
				RuntimeHelpers.RunClassConstructor(typeof(TBlobField).TypeHandle);
			}

			/// <summary>
			/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
			/// Returns an instance of type TBlobField.
			/// </summary>
			/// <param name="AOwner">[not supported in .NET]</param>
			/// <returns>An instance of type TBlobField.</returns>
			public override object CreateField(Component AOwner)
			{
				return new TBlobField(AOwner);
			}

			/// <summary>
			/// <para><em>This API supports the VCL infrastructure and is not intended to be used directly from your code.</em></para>
			/// Returns a value that indicates whether this field is a TBlobField.
			/// </summary>
			/// <remarks>
			/// <para>Always returns true.</para>
			/// </remarks>
			/// <returns>
			/// Always returns <em>true.</em>
			/// </returns>
			public override bool IsBlob()
			{
				return true;
			}
		}
		#endregion
	}
}
