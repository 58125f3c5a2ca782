// Stand-in for the streams and filers of the component library's Classes unit: TStream over a .NET stream
// (TMemoryStream, TFileStream), and TReader/TWriter, which read and write defined properties as a name followed
// by its value in a plain binary form.
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using Elrevia.Delphi.System;

namespace Elrevia.Vcl.Classes
{
    public class EReadError : Exception { public EReadError(string msg) : base(msg) { } }

    public enum TSeekOrigin { soBeginning, soCurrent, soEnd, soFromBeginning = 0, soFromCurrent = 1, soFromEnd = 2 }

    /// <summary>
    /// A stream: TMemoryStream and TFileStream keep a .NET stream (Inner); the parts' own streams override Read,
    /// Write, Seek and SetSize instead, and everything else goes through those four.
    /// </summary>
    public abstract partial class TStream : MarshalByRefObject, IDisposable
    {
        protected virtual Stream Inner => null;

        public virtual int Read(ref byte[] Buffer, int Offset, int Count) => Inner.Read(Buffer, Offset, Count);
        public virtual int Write(byte[] Buffer, int Offset, int Count) { Inner.Write(Buffer, Offset, Count); return Count; }
        public virtual long Seek(long Offset, TSeekOrigin Origin) => Inner.Seek(Offset, (SeekOrigin)Origin);
        protected internal virtual void SetSize(long NewSize) => Inner.SetLength(NewSize);

        public long Position { get => Seek(0, TSeekOrigin.soCurrent); set => Seek(value, TSeekOrigin.soBeginning); }
        public long Size
        {
            get
            {
                long pos = Seek(0, TSeekOrigin.soCurrent);
                long size = Seek(0, TSeekOrigin.soEnd);
                Seek(pos, TSeekOrigin.soBeginning);
                return size;
            }
            set => SetSize(value);
        }

        public int Read(byte[] Buffer, int Count) => Read(ref Buffer, 0, Count);
        /// <summary>Reads into Buffer, which grows to Count bytes when it is shorter.</summary>
        public int Read(ref byte[] Buffer, int Count)
        {
            if (Buffer == null || Buffer.Length < Count) Array.Resize(ref Buffer, Count);
            return Read(ref Buffer, 0, Count);
        }
        public int Read(byte[] Buffer, int Offset, int Count) => Read(ref Buffer, Offset, Count);
        public int Write(byte[] Buffer, int Count) => Write(Buffer, 0, Count);

        /// <summary>Reads exactly Count bytes or raises EReadError.</summary>
        public void ReadBuffer(byte[] Buffer, int Count)
        {
            int done = 0;
            while (done < Count)
            {
                int n = Read(ref Buffer, done, Count - done);
                if (n <= 0) throw new EReadError(Elrevia.Delphi.System.Unit.LoadResString(typeof(RTLConsts.Unit), RTLConsts.Unit.SReadError));
                done += n;
            }
        }
        /// <summary>Reads Count little-endian bytes into the low bytes of Value.</summary>
        public void ReadBuffer(ref int Value, int Count) { Value = (int)ReadLE(Count, (uint)Value); }
        public void ReadBuffer(ref ushort Value, int Count) { Value = (ushort)ReadLE(Count, Value); }
        public void ReadBuffer(ref byte Value, int Count) { Value = (byte)ReadLE(Count, Value); }
        uint ReadLE(int count, uint old)
        {
            var b = new byte[count];
            ReadBuffer(b, count);
            uint v = count >= 4 ? 0 : old & ~(uint)((1L << (8 * count)) - 1);
            for (int i = 0; i < count && i < 4; i++) v |= (uint)b[i] << (8 * i);
            return v;
        }

        public void WriteBuffer(byte[] Buffer, int Count) => Write(Buffer, 0, Count);

        /// <summary>Copies Count bytes from Source; 0 copies the whole of Source from its start.</summary>
        public long CopyFrom(TStream Source, long Count)
        {
            if (Count == 0) { Source.Position = 0; Count = Source.Size; }
            var buf = new byte[System.Math.Min(Count, 61440)];
            long left = Count;
            while (left > 0)
            {
                int n = (int)System.Math.Min(left, buf.Length);
                Source.ReadBuffer(buf, n);
                WriteBuffer(buf, n);
                left -= n;
            }
            return Count;
        }

        public virtual void Dispose() => Inner?.Dispose();
        public void Free() => Dispose();
    }

    public abstract class TCustomMemoryStream : TStream
    {
        public abstract byte[] Memory { get; }
    }

    public class TMemoryStream : TCustomMemoryStream
    {
        readonly MemoryStream stream = new MemoryStream();
        protected override Stream Inner => stream;
        public override byte[] Memory => stream.ToArray();
        public void SaveToStream(TStream Stream) { if (Size > 0) Stream.WriteBuffer(Memory, (int)Size); }
        public void Clear() => stream.SetLength(0);

        public class __nd9c8bd3e9fba7ae587f1e256 : ClassReference
        {
            public static __nd9c8bd3e9fba7ae587f1e256 __nb235c1e93c71e7796b98d39c = new __nd9c8bd3e9fba7ae587f1e256();
            public __nd9c8bd3e9fba7ae587f1e256() { FInstanceTypeHandle = typeof(TMemoryStream).TypeHandle; }
        }
    }

    /// <summary>A memory stream over the ANSI bytes of a string; DataString is its content as a string.</summary>
    public class TStringStream : TStream
    {
        readonly MemoryStream stream = new MemoryStream();
        protected override Stream Inner => stream;
        public TStringStream(string AString) { byte[] b = Elrevia.Delphi.System.Unit.BytesOf(AString); stream.Write(b, 0, b.Length); stream.Position = 0; }
        public string DataString => Elrevia.Delphi.System.Unit.StringOf(stream.ToArray());
    }

    public class TFileStream : TStream
    {
        public const ushort fmCreate = 0xFFFF, fmOpenRead = 0, fmOpenWrite = 1, fmOpenReadWrite = 2;
        readonly FileStream stream;
        protected override Stream Inner => stream;

        public TFileStream(string FileName, ushort Mode)
        {
            if (Mode == fmCreate) stream = new FileStream(FileName, FileMode.Create, FileAccess.ReadWrite);
            else stream = new FileStream(FileName, FileMode.Open, (Mode & 3) == fmOpenRead ? FileAccess.Read : (Mode & 3) == fmOpenWrite ? FileAccess.Write : FileAccess.ReadWrite);
        }
        public TFileStream(string FileName, int Mode) : this(FileName, (ushort)Mode) { }
    }

    public abstract class TFiler : IDisposable
    {
        protected readonly TStream Stream;
        protected TFiler(TStream Stream) { this.Stream = Stream; }

        /// <summary>The ancestor component being compared against while writing; null otherwise.</summary>
        public object Ancestor;

        public abstract void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData);
        public abstract void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData);
        public virtual void Dispose() { }
        public void Free() => Dispose();
    }

    public partial class TReader : TFiler
    {
        public TReader(TStream Stream) : base(Stream) { }

        /// <summary>Reads one property, its name and its value, and sets it on Instance.</summary>
        protected internal void ReadProperty(object Instance) => SetProperty(Instance, ReadStr(), ReadVariant());

        public Component Parent;
        /// <summary>The name of the defined property that is read next; set by ReadPropName.</summary>
        public string PropName = "";

        public string ReadPropName() => PropName = ReadString();

        public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
        {
            if (ReadData != null && string.Equals(Name, PropName, StringComparison.OrdinalIgnoreCase)) { ReadData(this); PropName = ""; }
        }

        public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
        {
            if (ReadData == null || !string.Equals(Name, PropName, StringComparison.OrdinalIgnoreCase)) return;
            int size = 0;
            Stream.ReadBuffer(ref size, 4);
            var mem = new TMemoryStream();
            if (size > 0) mem.CopyFrom(Stream, size);
            mem.Position = 0;
            ReadData(mem);
            PropName = "";
        }

        public bool ReadBoolean() { byte b = 0; Stream.ReadBuffer(ref b, 1); return b != 0; }

        public string ReadString()
        {
            int len = 0;
            Stream.ReadBuffer(ref len, 4);
            var b = new byte[len];
            Stream.ReadBuffer(b, len);
            return Encoding.UTF8.GetString(b);
        }
    }

    public partial class TWriter : TFiler
    {
        public TWriter(TStream Stream) : base(Stream) { }

        public override void DefineProperty(string Name, TReaderProc ReadData, TWriterProc WriteData, bool HasData)
        {
            if (!HasData || WriteData == null) return;
            WriteString(Name);
            WriteData(this);
        }

        public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
        {
            if (!HasData || WriteData == null) return;
            WriteString(Name);
            var mem = new TMemoryStream();
            WriteData(mem);
            Stream.WriteBuffer(BitConverter.GetBytes((int)mem.Size), 4);
            mem.SaveToStream(Stream);
        }

        public void WriteBoolean(bool Value) => Stream.WriteBuffer(new[] { (byte)(Value ? 1 : 0) }, 1);

        public void WriteString(string Value)
        {
            byte[] b = Encoding.UTF8.GetBytes(Value ?? "");
            Stream.WriteBuffer(BitConverter.GetBytes(b.Length), 4);
            Stream.WriteBuffer(b, b.Length);
        }
    }
}
