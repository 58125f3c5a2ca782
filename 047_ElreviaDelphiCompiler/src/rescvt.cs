/*
 * Converts resource files between four formats. A line-based text format is handled by the text
 * reader and writer classes here. ResX and binary .resources files go through System.Resources.
 * .dfm/.nfm files are input only and are read through a method of an assembly loaded at run time.
 * Main reads -i/-o switches and two file names, picks each format with GetFileFormat, then calls
 * ResourceConverter.Convert, which pairs one IResourceReader with one IResourceWriter and copies
 * every name/value entry across. Failures become a message written into a caller-supplied byte
 * buffer plus a status flag, which suits the COM interface, and Main prints that message.
 */
using System;
using System.Text;
using System.Collections;
using System.Resources;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

// All the main source code for the resource converter sample

// Resource string lookup class
// The only purpose of this class is to have a wrapper for the private GetString method
internal class ResCvtResources
{
    /// <summary>
    /// Base name of the embedded resource table holding the error and usage texts; ResourceManager
    /// looks for it in the executing assembly.
    /// </summary>
    public static string RsrcNamespace = "ResCvtRsrc";
    public static string GetString(string id)
    {
        // A new ResourceManager is built on every lookup, and ResourceManager.GetString returns
        // null for an id that is not in the table.
        Assembly RC = Assembly.GetExecutingAssembly();
        System.Resources.ResourceManager rm = new System.Resources.ResourceManager(RsrcNamespace, RC);
        return rm.GetString(id);
    }
}

// An exception class for errors that should not display call stack information
internal class ConvertException : System.Exception
{
    /// <summary>
    /// Carries only a message; the catch blocks in ResourceConverter and Main show Message of this
    /// type as it is, while any other exception gets the "EErrorPrefix" text put in front.
    /// </summary>
    public ConvertException(string message) : base(message)
    {
    }
}

// Text ".resources.txt" file resource reader
internal class TextResourceReader : System.Resources.IResourceReader
{
    private string filename;
    /// <summary>
    /// Opened in the constructor and read to its end there; it stays open until Close.
    /// </summary>
    private StreamReader reader;
    /// <summary>
    /// Holds one DictionaryEntry (name, value) per resource line, in file order; the nested
    /// Enumerator indexes it directly.
    /// </summary>
    ArrayList list;

    // Open a file and create the resource list
    public TextResourceReader(string filename)
    {
        this.filename = filename;
        // The whole file is parsed eagerly here, so a format error surfaces as a ConvertException
        // from the constructor, which Convert rethrows unchanged.
        reader = new StreamReader(filename);
        list = new ArrayList(1000);

        string s;
        System.Collections.DictionaryEntry entry;
        // 1-based number for error messages; it counts every physical line, including blank and
        // skipped ones.
        int line = 0;

        while ((s = reader.ReadLine()) != null)
        {
            line++;
            if (s.Length > 0)
            {
                // Ignore comments and indented lines
                char c = s[0];
                // Lines starting with '#', a space or a tab are skipped, and so are empty lines,
                // so any such line is treated as a comment.
                if (c != '#' && c != ' ' && c != '\t')
                {
                    // Look for "resource name = value"
                    int i = s.IndexOf('=');
                    // Every other line must contain '='; one missing '=' fails the whole file.
                    if (i < 0)
                    {
                        throw new ConvertException(
                            String.Format(ResCvtResources.GetString("ENotFound"), filename, line));
                    }
                    
                    // Extract name and value
                    string SResName = s.Substring(0, i>0 && s[i-1] == ' ' ? i-1 : i);
                    // Only one space on each side of the first '=' is dropped: "Caption = Hello"
                    // and "Caption=Hello" both give name "Caption" and value "Hello", while "A  =
                    // B" gives name "A " and value " B".
                    i++;
                    if (i < s.Length && s[i] == ' ') i++;
                    string SValue = s.Substring(i);
                    
                    // Remove and process escape sequences "\t" => '\t', etc.
                    s = SValue;
                    // len is recomputed after each replacement because every two-character escape
                    // shrinks the string by one.
                    int len = s.Length;
                    int j = 0;
                    while (j < len)
                    {
                        // Only \t, \n, \r and \\ are accepted; j++ then steps past the single
                        // character just inserted, so in the text a\\tb the pair \\ becomes one
                        // backslash and the following t stays a plain letter.
                        if (s[j] == '\\')
                        {
                            c = s[j+1];
                            if (c == 't') c = '\t';
                            else if (c == 'n') c = '\n';
                            else if (c == 'r') c = '\r';
                            else if (c == '\\') c = '\\';
                            else 
                            {
                                throw new ConvertException(
                                    String.Format(ResCvtResources.GetString("EUnsupportedEscape"), filename, line, c, SResName));
                            }
                            // Splices the decoded character in place of the backslash and its
                            // letter.
                            s = s.Substring(0, j)+new string(c, 1)+s.Substring(j+2);
                            len = s.Length;
                        }
                        j++;
                    }
                    SValue = s;

                    // Add the resource to the list
                    entry = new System.Collections.DictionaryEntry(SResName, SValue);
                    // Names are not checked for duplicates here; ConvertFiles reports an
                    // ArgumentException thrown by the writer's AddResource as a duplicate name.
                    list.Add(entry);
                }
            }
        }
    }

    // Delphi names the enumerator method GetEnumerator while the .NET
    // IResourceReader interface requires this method to be in the chained
    // IEnumerable interface
    public IDictionaryEnumerator GetEnumerator()
    {
        // Each call returns a new enumerator positioned before the first entry, so the parsed list
        // can be walked more than once.
        return new Enumerator(this);
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Routes the non-generic IEnumerable call to the same dictionary enumerator.
        return GetEnumerator();
    }

    // Close the resource file
    public void Close()
    {
        // Closes only the stream; the parsed list stays in memory, so enumeration still works
        // after Close.
        reader.Close();
    }

    public void Dispose()
    {
        // Releases only the parsed list; the file stream is released by Close.
        list = null;
    }

    // The enumerator class
    private class Enumerator : System.Collections.IDictionaryEnumerator
    {
        /// <summary>
        /// The enumerator keeps the reader itself rather than a copy of its list.
        /// </summary>
        private TextResourceReader Collection;
        private int Position;

        public Enumerator (TextResourceReader coll)
        {
            Collection = coll;
            // -1 means before the first entry, so MoveNext must be called before Entry, Key, Value
            // or Current.
            Position = -1;
        }
        public System.Collections.DictionaryEntry Entry
        {
            get
            {
                // Reading before the first MoveNext throws InvalidOperationException.
                if (Position < 0 || Position > Collection.list.Count)
                {
                    throw new InvalidOperationException();
                }
                return (System.Collections.DictionaryEntry) Collection.list[Position];
            }
        }
        public object Key
        {
            get
            {
                return Entry.Key;
            }
        }
        public object Value
        {
            get
            {
                return Entry.Value;
            }
        }
        /// <summary>
        /// Position stops at Count, so extra calls keep returning false: with two entries,
        /// successive calls move to 0, 1, 2 and return true, true, false, and a fourth call stays
        /// at 2 and returns false.
        /// </summary>
        public bool MoveNext()
        {
            int n = Collection.list.Count;
            if (Position < n)
            {
                Position++;
            }
            return Position < n;
        }
        public object Current
        {
            get
            {
                // Current hands out the boxed DictionaryEntry that the foreach loops in
                // ResourceConverter unbox.
                return Entry;
            }
        }
        public void Reset()
        {
            // Returns to the start so the next MoveNext yields the first entry again.
            Position = -1;
        }
    }
}


// Text ".resources.txt" file resource writer
internal class TextResourceWriter : System.Resources.IResourceWriter
{
    private string filename;
    private StreamWriter writer;
    /// <summary>
    /// Holds finished "name=value" lines; nothing reaches the file until Generate.
    /// </summary>
    private ArrayList list;
    /// <summary>
    /// Set by Generate so the lines are written only once.
    /// </summary>
    private bool generated;
    /// <summary>
    /// Set by Close; Generate refuses to run after it.
    /// </summary>
    private bool closed;

    // Open a file and create the resource list
    public TextResourceWriter(string filename)
    {
        this.generated = false;
        this.closed = false;
        this.filename = filename;
        // Creating the StreamWriter creates or overwrites the file at once, so an output file
        // exists even if no resource is added.
        writer = new StreamWriter(filename);
        list = new ArrayList(1000);
    }

    // Escape quotes and special characters within the strings
    private static string EscapeLiteral(string value)
    {
        // Inverse of the reader's escape pass: each tab, newline, carriage return and backslash
        // becomes a backslash followed by a letter, so a value holding a tab becomes the two
        // characters \t and a single backslash becomes two.
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];

            if (c == '\t') c = 't';
            else if (c == '\n') c = 'n';
            else if (c == '\r') c = 'r';
            else if (c == '\\') c = '\\';
            else
            {
                // Every other character is kept as it is.
                continue;
            }
            value = value.Substring(0, i) + @"\" + new string(c, 1) + value.Substring(i+1);
            // After the splice, index i holds the backslash and i+1 the letter; this i++ plus the
            // loop's i++ moves past both, so the new backslash is not escaped again.
            i++;
        }
        return value;
    }

    // Add a resource
    public void AddResource(string name, byte[] value)
    {
    }

    /// <summary>
    /// Only string values are written; any other object, such as the byte array a .dfm reader
    /// yields, is dropped without an error.
    /// </summary>
    public void AddResource(string name, object value)
    {
        if (value is string)
        {
            AddResource(name, (string) value);
        }
    }

    public void AddResource(string name, string value)
    {
        // The reader strips one space before '=' and one after it, so a space is added before '='
        // when the name ends in one and after '=' when the value starts with one: name "A " and
        // value " B" become "A  =  B", which reads back as the same pair.
        value = EscapeLiteral(value);
        string prefix = "=";
        int n = name.Length;
        if (n > 0 && name[n-1] == ' ')
        {
            prefix = " =";
        }
        if (value.Length > 0 && value[0] == ' ')
        {
            prefix += " ";
        }
        string s = name+prefix+value;
        list.Add(s);
    }

    // Generate the file
    public void Generate()
    {
        // Generate may run only once and only before Close; Close calls it when it has not run
        // yet.
        if (generated)
        {
            throw new InvalidOperationException("Generate called twice");
        }
        if (closed)
        {
            throw new InvalidOperationException("Already closed");
        }
        generated = true;
        int n = list.Count;
        for (int i = 0; i < n; i++)
        {
            // Lines are written in the order AddResource received them, then flushed.
            writer.WriteLine((string) list[i]);
        }
        writer.Flush();
    }

    // Close the file
    public void Close()
    {
        // Close always writes pending lines first; calling it again does nothing, because
        // generated and closed are both set by then.
        if (!generated)
        {
            Generate();
        }
        if (!closed)
        {
            writer.Close();
        }
        closed = true;
    }

    //API provided by IResourceWriter per .NET 2.0 SP1
    public void Dispose()
    {               
        // Dispose without Close closes the stream without generating, so lines added are not
        // written; Convert and ConvertFiles call Close before Dispose.
        if (!closed)      
        {             
            writer.Close();  
        }            
        writer = null;  
        list = null;                
    }                                                   
}


// Elrevia Delphi ".dfm" file resource reader
internal class DfmResourceReader : System.Resources.IResourceReader     
{
    private String Filename;
    ArrayList list;

    // Open a file and create the resource list
    public DfmResourceReader(string filename)
    {
        // Each file yields exactly one entry, a name and a byte array, built here in the
        // constructor.
        list = new ArrayList(1000);
        this.Filename = filename;
        try
        {
            // Loaded by name at run time; when the assembly cannot be found, Assembly.Load throws
            // FileNotFoundException, which is mapped below to ELnkDfmAssemblyNotFound.
            Assembly LnkDFMAssembly = Assembly.Load("Elrevia.Vcl.LnkDfm");
            Module module = LnkDFMAssembly.GetModules()[0];
            // Module.GetType returns null when the type is missing, and the InvokeMember call on
            // null then fails into the general catch below.
            Type type = module.GetType("Elrevia.Vcl.DfmConvert.TConvert");
            object[] args = new object[1];

            args[0] = filename;
            Byte[] ret;
            // Calls a public static GetBytes that takes the file name and returns the converted
            // bytes; exceptions thrown inside it arrive wrapped in a TargetInvocationException.
            ret = (Byte[]) type.InvokeMember("GetBytes",
                System.Reflection.BindingFlags.Static |
                System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.InvokeMethod,
                null, null, args);
            StringBuilder ResName = new StringBuilder(64);

            // The name is read from index 3 up to the first zero byte, each byte widened straight
            // to a char.
            if (ret.Length > 3 || ret[0] == 255 /* Not 16-bit ID */)
            {
                int i = 0;
                while (ret[i+3] != 0)
                {
                    ResName.Append((char) ret[i+3]);
                    i++;
                }
                // The payload starts name length plus 10 bytes in: for a 6-character name at
                // indexes 3 to 8 with its zero at 9, i becomes 16 and bytes from 16 onward are
                // kept.
                i += 10;

                // Make final array with 32-bit size removed
                Byte[] ResData;
                ResData = new Byte[ret.Length - i];
                Array.Copy(ret, i, ResData, 0, ret.Length - i);

                System.Collections.DictionaryEntry entry;
                entry = new System.Collections.DictionaryEntry(ResName.ToString(), ResData);
                // The value is a byte array, which ResX and .resources writers store, while
                // TextResourceWriter skips it.
                list.Add(entry);
           }
            else
            {
                throw new ConvertException(
                    String.Format(ResCvtResources.GetString("EInvalidDfmFormat"), filename));
            }           

        }
        catch (ConvertException)
        {
            // Catch clauses are tried in order, so this one must come before catch (Exception) or
            // its message would be wrapped again.
            throw;
        }
        catch (FileNotFoundException)
        {
            // The message is formatted with an empty argument.
            throw new ConvertException(
                String.Format(ResCvtResources.GetString("ELnkDfmAssemblyNotFound"), ""));
        }
        catch (TargetInvocationException E)
        {
            // The inner exception's message is used when there is one, since it tells what
            // GetBytes itself threw.
            if (E.InnerException != null)
                throw new ConvertException(
                    String.Format(ResCvtResources.GetString("ELnkDfmAssemblyError"), E.InnerException.Message));
            else
                throw new ConvertException(
                    String.Format(ResCvtResources.GetString("ELnkDfmAssemblyError"), E.Message));
        }
        catch (Exception E)
        {
            throw new ConvertException(
                String.Format(ResCvtResources.GetString("ELnkDfmAssemblyError"), E.Message));
        }
    }

    // Delphi names the enumerator method GetEnumerator while the .NET
    // IResourceReader interface requires this method to be in the chained
    // IEnumerable interface
    public IDictionaryEnumerator GetEnumerator()
    {
       // Returns a fresh enumerator over the single-entry list.
       return new Enumerator(this);
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    // Close the resource file
    public void Close()
    {
    }

    //API provided by IResourceReader per .NET 2.0 SP1
    public void Dispose()
    {                                                     
        // Releases the list; there is no open stream, so Close has nothing to do.
        list = null;
    }                                                 

    // The enumerator class
    private class Enumerator : System.Collections.IDictionaryEnumerator
    {
        /// <summary>
        /// Works like the text reader's enumerator; with one entry, MoveNext returns true once and
        /// false after that.
        /// </summary>
        private DfmResourceReader Collection;
        private int Position;

        public Enumerator (DfmResourceReader coll)
        {
            Collection = coll;
            Position = -1;
        }
        public System.Collections.DictionaryEntry Entry
        {
            get
            {
                // Reading before the first MoveNext throws InvalidOperationException.
                if (Position < 0 || Position > Collection.list.Count)
                {
                    throw new InvalidOperationException();
                }
                return (System.Collections.DictionaryEntry) Collection.list[Position];
            }
        }
        public object Key
        {
            get
            {
                return Entry.Key;
            }
        }
        public object Value
        {
            get
            {
                return Entry.Value;
            }
        }
        public bool MoveNext()
        {
            // Position stops at Count, so extra calls keep returning false.
            int n = Collection.list.Count;
            if (Position < n)
            {
                Position++;
            }
            return Position < n;
        }
        public object Current
        {
            get
            {
                return Entry;
            }
        }
        public void Reset()
        {
            Position = -1;
        }
    }
}


namespace Elrevia.Delphi.Compiler
{
    using System.Runtime.InteropServices;
    using System.Text;
    using System;

    // Resource file conversion options
    [ComVisible(true)]
    public enum ResourceFileFormat : uint
    {
        /// <summary>
        /// COM callers pass the underlying uint values, Text 0, ResX 1, Resources 2, Dfm 3, so
        /// reordering the members changes what callers mean.
        /// </summary>
        Text,       // ASCII
        ResX,       // XML
        Resources,  // Binary
        /// <summary>
        /// Accepted only as an input format; the writer selection rejects it.
        /// </summary>
        Dfm,        // DFM or NFM file
    }
    #region interfaces

    // The interface to the resource converter object
    [GuidAttribute("664061AF-9ECB-4844-8D27-9337880E4206")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IResourceConverter
    {
        /// <summary>
        /// Filenames are marshalled as ANSI strings; msgBuf's length comes from inMsgBufLen,
        /// parameter index 5. On return status is 0 for success or 1 for failure, and outMsgBufLen
        /// holds the message length in bytes.
        /// </summary>
        void Convert([In] ResourceFileFormat inputFormat,
            [In, MarshalAs(UnmanagedType.LPStr)] string inputFilename,
            [In] ResourceFileFormat outputFormat,
            [In, MarshalAs(UnmanagedType.LPStr)] string outputFilename,
            [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 5)] byte[] msgBuf,
            [In] int inMsgBufLen,
            [In,Out] ref int outMsgBufLen,
            [In, Out] ref int status);
        /// <summary>
        /// Same contract as Convert, with inputFilenames sized by numInputFiles (index 1) and
        /// msgBuf by inMsgBufLen (index 6).
        /// </summary>
        void ConvertFiles([In] ResourceFileFormat inputFormat,
            [In] int numInputFiles, [In, MarshalAs(UnmanagedType.LPArray,
                SizeParamIndex = 1, ArraySubType = UnmanagedType.LPStr)] string[] inputFilenames,
            [In] ResourceFileFormat outputFormat,
            [In, MarshalAs(UnmanagedType.LPStr)] string outputFilename,
            [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)] byte[] msgBuf,
            [In] int inMsgBufLen,
            [In, Out] ref int outMsgBufLen,
            [In, Out] ref int status);
    }
    #endregion

    // The resource converter class
    [GuidAttribute("CD74B73E-49AA-41D2-9003-5A64E2D48018")]
    [ComVisible(true)]
    public class ResourceConverter : IResourceConverter
    {
        /// <summary>
        /// Opens the reader, then the writer, copies every entry, closes the writer, then the
        /// reader; any exception is caught at the end and turned into a message and status, so none
        /// reaches the caller.
        /// </summary>
        public void Convert([In] ResourceFileFormat inputFormat,
            [In, MarshalAs(UnmanagedType.LPStr)] string inputFilename,
            [In] ResourceFileFormat outputFormat,
            [In, MarshalAs(UnmanagedType.LPStr)] string outputFilename,
            [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 5)] byte[] msgBuf,
            [In] int inMsgBufLen,
            [In, Out] ref int outMsgBufLen,
            [In, Out] ref int status)
        {
            // Encoding.Default is the system ANSI code page on .NET Framework, in line with the
            // LPStr marshalling of the file names.
            Encoding AsciiEncoding = Encoding.Default;
            string msg;
            try
            {
                System.Resources.IResourceReader reader = null;
                System.Resources.IResourceWriter writer = null;
                try
                {
                    // Any failure opening the input other than a ConvertException, such as a
                    // missing file or malformed ResX, is replaced by EInvalidFileFormat naming the
                    // input file.
                    if (inputFormat == ResourceFileFormat.Text)
                    {
                        reader = new TextResourceReader(inputFilename);
                    }
                    else if (inputFormat == ResourceFileFormat.ResX)
                    {
                        reader = new System.Resources.ResXResourceReader(inputFilename);
                    }
                    else if (inputFormat == ResourceFileFormat.Resources)
                    {
                        reader = new System.Resources.ResourceReader(inputFilename);
                    }
                    else if (inputFormat == ResourceFileFormat.Dfm)
                    {
                        reader = new DfmResourceReader(inputFilename);
                    } 
                    else
                    {
                        throw new ConvertException(
                            String.Format(ResCvtResources.GetString("EUnknownFileExtension"), ""));
                    }
                }
                catch (ConvertException)
                {
                    throw;
                }
                catch
                {
                    throw new ConvertException(
                        string.Format(
                        ResCvtResources.GetString("EInvalidFileFormat"), inputFilename));
                }
                // The finally below runs only once a reader exists, because a failed reader
                // construction has already thrown above.
                try
                {
                    // If creating the writer throws, the output is not deleted; deletion covers
                    // only failures after the writer exists.
                    if (outputFormat == ResourceFileFormat.Text)
                    {
                        writer = new TextResourceWriter(outputFilename);
                    }
                    else if (outputFormat == ResourceFileFormat.ResX)
                    {
                        writer = new System.Resources.ResXResourceWriter(outputFilename);
                    }
                    else if (outputFormat == ResourceFileFormat.Resources)
                    {
                        writer = new System.Resources.ResourceWriter(outputFilename);
                    }
                    else
                    {
                        throw new ConvertException(
                            String.Format(ResCvtResources.GetString("EUnknownFileExtension"), ""));
                    }
                    try
                    {
                        try
                        {
                            // Keys are cast to string and values passed as object, so each writer
                            // decides which value types it keeps.
                            foreach (System.Collections.DictionaryEntry entry in reader)
                            {
                                string resName = (string) entry.Key;
                                object value = entry.Value;
                                writer.AddResource(resName, value);
                            }
                        }
                        finally
                        {
                            // Close must come first: for these writers it is Close that writes the
                            // collected resources to the file.
                            writer.Close();
                            writer.Dispose();
                        }
                    }
                    catch
                    {
                        try
                        {
                            // Errors from Delete are swallowed so the original exception is the
                            // one rethrown.
                            File.Delete(outputFilename);
                        }
                        catch
                        {
                        }
                        throw;
                    }
                }
                finally
                {
                    // The input is closed whether or not the copy succeeded.
                    reader.Close();
                }
                // Success leaves an empty, zero-terminated message, length 0 and status 0.
                msgBuf[0] = 0;
                outMsgBufLen = 0;
                status = 0;
            }
            catch (System.Exception TE)
            {
                // ConvertException messages are shown as they are; other exceptions get the
                // EErrorPrefix text in front.
                if (TE is ConvertException)
                {
                    msg = TE.Message;
                }
                else
                {
                    msg = ResCvtResources.GetString("EErrorPrefix") + TE.Message;
                }
                // The terminator is added only if room remains, so a 1024-byte message in a
                // 1024-byte buffer has none; readers should rely on outMsgBufLen.
                outMsgBufLen = AsciiEncoding.GetBytes(msg, 0, msg.Length, msgBuf, 0);
                if (outMsgBufLen < msgBuf.Length)
                {
                    msgBuf[outMsgBufLen] = 0;
                }
                status = 1;
            }
        }
        /// <summary>
        /// Opens one writer first and adds the entries of every input to it in turn, so the output
        /// merges all files and resource names must be unique across all of them.
        /// </summary>
        public void ConvertFiles([In] ResourceFileFormat inputFormat,
            [In] int numInputFiles, [In, MarshalAs(UnmanagedType.LPArray,
                SizeParamIndex = 1, ArraySubType = UnmanagedType.LPStr)] string[] inputFilenames,
            [In] ResourceFileFormat outputFormat,
            [In, MarshalAs(UnmanagedType.LPStr)] string outputFilename,
            [In, Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 6)] byte[] msgBuf,
            [In] int inMsgBufLen,
            [In, Out] ref int outMsgBufLen,
            [In, Out] ref int status)
        {
            Encoding AsciiEncoding = Encoding.Default;
            string msg;
            try
            {
                System.Resources.IResourceReader reader;
                System.Resources.IResourceWriter writer;
                int index;
                // The writer is created before any input is opened, so a bad output format fails
                // before any reading.
                if (outputFormat == ResourceFileFormat.Text)
                {
                    writer = new TextResourceWriter(outputFilename);
                }
                else if (outputFormat == ResourceFileFormat.ResX)
                {
                    writer = new System.Resources.ResXResourceWriter(outputFilename);
                }
                else if (outputFormat == ResourceFileFormat.Resources)
                {
                    writer = new System.Resources.ResourceWriter(outputFilename);
                }
                else
                {
                    throw new ConvertException(
                        String.Format(ResCvtResources.GetString("EUnknownFileExtension"), ""));
                }
                try
                {
                    // The loop count comes from numInputFiles, not from the array's length.
                    for (index = 0; index < numInputFiles; index++)
                    {
                        try
                        {
                            if (inputFormat == ResourceFileFormat.Text)
                            {
                                reader = new TextResourceReader(inputFilenames[index]);
                            }
                            else if (inputFormat == ResourceFileFormat.ResX)
                            {
                                reader = new System.Resources.ResXResourceReader(inputFilenames[index]);
                            }
                            else if (inputFormat == ResourceFileFormat.Resources)
                            {
                                reader = new System.Resources.ResourceReader(inputFilenames[index]);
                            }
                            else if (inputFormat == ResourceFileFormat.Dfm)
                            {
                                reader = new DfmResourceReader(inputFilenames[index]);
                            }
                            else
                            {
                                throw new ConvertException(
                                    String.Format(ResCvtResources.GetString("EUnknownFileExtension"), ""));
                            }
                        }
                        catch (ConvertException)
                        {
                            throw;
                        }
                        catch
                        {
                            // Names the particular input file that could not be opened.
                            throw new ConvertException(
                                string.Format(
                                ResCvtResources.GetString("EInvalidFileFormat"), inputFilenames[index]));
                        }
                        try
                        {
                            foreach (System.Collections.DictionaryEntry entry in reader)
                            {
                                string resName = (string) entry.Key;
                                object value = entry.Value;
                                try
                                {
                                    writer.AddResource(resName, value);
                                }
                                catch (System.ArgumentException)
                                {
                                    // Any ArgumentException from AddResource is reported as a
                                    // duplicate of this entry's name.
                                    throw new ConvertException(
                                        string.Format(ResCvtResources.GetString("EDuplicateResourceName"), resName));
                                }
                            }
                        }
                        finally
                        {
                            // Each input is closed after its entries are copied and before the
                            // next one is opened.
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    // The writer is closed once after all inputs, including on failure, where the
                    // text writer still writes what it has before the catch below deletes the
                    // file.
                    writer.Close();
                    writer.Dispose();
                }
                msgBuf[0] = 0;
                outMsgBufLen = 0;
                status = 0;
            }
            catch (System.Exception TE)
            {
                try
                {
                    // Unlike Convert, deletion is attempted for every failure; errors from Delete
                    // are ignored.
                    File.Delete(outputFilename);
                }
                catch
                {
                }
                if (TE is ConvertException)
                {
                    msg = TE.Message;
                }
                else
                {
                    msg = ResCvtResources.GetString("EErrorPrefix") + TE.Message;
                }
                // Same message encoding and terminator rule as Convert.
                outMsgBufLen = AsciiEncoding.GetBytes(msg, 0, msg.Length, msgBuf, 0);
                if (outMsgBufLen < msgBuf.Length)
                {
                    msgBuf[outMsgBufLen] = 0;
                }
                status = 1;
            }
        }
   }
}


// Command-line interface for the resource converter
public class Program
{
    /// <summary>
    /// s holds the letters after -i or -o, and okDfm allows 'f' and .dfm/.nfm only for input. "-ix"
    /// with "a.txt" gives ResX, because a recognised letter clears the extension. With no letters,
    /// "a.NFM" is lowercased to ".nfm" and gives Dfm for input, but for output it matches nothing
    /// and fails.
    /// </summary>
    private static Elrevia.Delphi.Compiler.ResourceFileFormat GetFileFormat(string filename, string s,
        bool okDfm)
    {
        Elrevia.Delphi.Compiler.ResourceFileFormat filetype;
        String   flname;
        flname = Path.GetExtension(filename).ToLower();
        // A letter given in the switch wins, so the extension is then not looked at.
        if (s.IndexOfAny((okDfm ? "tfxr" : "txr").ToCharArray()) >= 0) flname = "";
        // The tests run in a fixed order, so when several letters are given t wins over f, f over
        // x and x over r; "xr" gives ResX.
        if (s.IndexOf('t') >= 0 || flname == ".txt" || flname == ".drcil")
        {
            filetype = Elrevia.Delphi.Compiler.ResourceFileFormat.Text;
        }
        else if (okDfm && (s.IndexOf('f') >= 0 || flname == ".dfm" || flname == ".nfm"))
        {
            filetype = Elrevia.Delphi.Compiler.ResourceFileFormat.Dfm;
        }
        else if (s.IndexOf('x') >= 0 || flname == ".resx")
        {
            filetype = Elrevia.Delphi.Compiler.ResourceFileFormat.ResX;
        }
        else if (s.IndexOf('r') >= 0 || flname == ".resources")
        {
            filetype = Elrevia.Delphi.Compiler.ResourceFileFormat.Resources;
        }
        else
        {
            // The message includes the lowercased extension, which is empty for a file name
            // without one.
            throw new ConvertException(
                string.Format(ResCvtResources.GetString("EUnknownFileExtension"), flname));
        }
        return filetype;
    }

    /// <summary>
    /// Arguments are switches first, then exactly an input and an output file name.
    /// </summary>
    public static int Main(string[] args)
    {
        // Process switches
        string infl = "";
        string outfl = "";
        int i;
        bool error = false;

        // Stops at the first argument that does not start with '-', leaving i on the input file
        // name; a later -i or -o overrides an earlier one.
        for (i = 0; i < args.Length; i++)
        { 
            string arg1 = args[i];
            int len = arg1.Length;

            // A lone "-" ends the switches and is taken as the input file name.
            if (len < 1 || arg1[0] != '-' || arg1 == "-") break;
            if (len >= 2 && arg1[1] == 'i')
            {
                // Input file format
                infl = arg1.Substring(2);
            }
            else if (len >= 2 && arg1[1] == 'o')
            {
                // Output file format
                outfl = arg1.Substring(2);
            }
            else
            {
                // Any other switch letter leads to the usage text and exit code 1.
                error = true;
                break;
            }
        }
        // Exactly two arguments must follow the switches: for "-ix in.txt out.resources", i is 1
        // and 1 + 2 equals the 3 arguments.
        if (error || (i + 2 != args.Length))
        {
            Console.WriteLine(ResCvtResources.GetString("usage1"));
            Console.WriteLine(ResCvtResources.GetString("usage2"));
            Console.WriteLine(ResCvtResources.GetString("usage3"));
            Console.WriteLine(ResCvtResources.GetString("usage4"));
            Console.WriteLine(ResCvtResources.GetString("usage5"));
            Console.WriteLine(ResCvtResources.GetString("usage6"));
            Console.WriteLine(ResCvtResources.GetString("usage7"));
            Console.WriteLine(ResCvtResources.GetString("usage8"));
            Console.WriteLine(ResCvtResources.GetString("usage9"));
            return 1;
        }

        // Get file formats
        string InFile = args[i];
        string OutFile = args[i+1];
        Elrevia.Delphi.Compiler.ResourceFileFormat iformat, oformat;
        try
        {
            // Only the input side may be a .dfm or .nfm file.
            iformat = GetFileFormat(InFile, infl, true);
            oformat = GetFileFormat(OutFile, outfl, false);
        }
        catch (System.Exception E)
        {
            string msg;
            if (E is ConvertException)
            {
                msg = E.Message;
            }
            else
            {
                msg = ResCvtResources.GetString("EErrorPrefix") + E.Message;
            }
            Console.WriteLine(msg);
            return 1;
        }

        // Do the conversion
        int MsgBufLen = 1024;
        int OutMsgLen = 0;
        int err = 0;
        // 1024-byte buffer for an error message coming back from Convert.
        byte[] MsgBuf = new byte[MsgBufLen];
        Elrevia.Delphi.Compiler.ResourceConverter Conv = new Elrevia.Delphi.Compiler.ResourceConverter();

        // The command line converts a single file through Convert; ConvertFiles is not used here.
        Conv.Convert(iformat, InFile, oformat, OutFile, MsgBuf, MsgBuf.Length, ref OutMsgLen, ref err);

        Encoding AsciiEncoding = Encoding.Default;
        // Only OutMsgLen bytes are decoded, so no terminator is needed, and a successful run
        // decodes an empty string.
        string MessageBuffer = AsciiEncoding.GetString(MsgBuf, 0, OutMsgLen);
        if (err != 0)
        {
            Console.WriteLine(MessageBuffer);
        }
        // The exit code is the status: 0 on success, 1 on failure, matching the usage and
        // format-error paths.
        return err;
    }
}
