// Stand-in for the J# runtime's java.io classes (vjslib): the streams the layouts write with, over
// .NET streams and writers.
using System;
using System.IO;

namespace java.io
{
    public interface Serializable
    {
    }

    public class IOException : java.lang.Exception
    {
        public IOException(string message) : base(message) { }
    }

    public abstract class OutputStream
    {
        public abstract void write(int b);
        public virtual void flush() { }
        /// <summary>
        /// Here close calls flush first, whereas java.io.OutputStream's close does nothing.
        /// </summary>
        public virtual void close() { flush(); }
    }

    public class FileOutputStream : OutputStream
    {
        private readonly Stream stream;

        public FileOutputStream(string name)
        {
            try { stream = File.Create(name); }
            catch (System.Exception e) { throw new FileNotFoundException(name + " (" + e.Message + ")"); }
        }

        public override void write(int b) { stream.WriteByte((byte)b); }
        public override void flush() { stream.Flush(); }
        public override void close() { stream.Dispose(); }
    }

    public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException(string message) : base(message) { }
    }

    /// <summary>Characters written to a byte stream in a named encoding (.NET's encoding of that
    /// name, without a byte order mark).</summary>
    public class OutputStreamWriter
    {
        private readonly OutputStream @out;
        private readonly global::System.Text.Encoding encoding;

        public OutputStreamWriter(OutputStream @out, string encodingName)
        {
            this.@out = @out;
            encoding = com.ms.vjsharp.lang.StringImpl.GetEncoding(encodingName);
        }

        public virtual void write(string s)
        {
            foreach (byte b in encoding.GetBytes(s)) @out.write(b);
        }

        public virtual void flush() { @out.flush(); }
        public virtual void close() { @out.close(); }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    public class FilterOutputStream : OutputStream
    {
        protected OutputStream @out;

        public FilterOutputStream(OutputStream @out) { this.@out = @out; }

        public override void write(int b) { @out.write(b); }
        public override void flush() { @out.flush(); }
        public override void close() { flush(); @out.close(); }
    }

    public class BufferedOutputStream : FilterOutputStream
    {
        /// <summary>
        /// The size is ignored and no buffer is kept, so each byte goes straight to the wrapped
        /// stream; java.io.BufferedOutputStream holds bytes until its buffer fills or flush is
        /// called.
        /// </summary>
        public BufferedOutputStream(OutputStream @out, int size) : base(@out) { }
    }

    /// <summary>Writes Java's big-endian primitives.</summary>
    public class DataOutputStream : FilterOutputStream
    {
        public DataOutputStream(OutputStream @out) : base(@out) { }

        public void writeBytes(string s) { foreach (char c in s) write((byte)c); }
    }

    public class PrintStream : OutputStream
    {
        private readonly TextWriter writer;

        public PrintStream(TextWriter writer) { this.writer = writer; }

        public override void write(int b) { writer.Write((char)(b & 255)); }
        public void print(string s) { writer.Write(s ?? "null"); }
        public void println() { writer.WriteLine(); }
        public void println(string s) { writer.WriteLine(s ?? "null"); }
        public void println(object o) { writer.WriteLine(com.ms.vjsharp.lang.ObjectImpl.jloToString(o)); }
        public override void flush() { writer.Flush(); }
    }
}
