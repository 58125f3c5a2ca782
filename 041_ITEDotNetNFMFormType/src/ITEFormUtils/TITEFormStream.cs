/*
 * Holds one form description in memory and converts it between text, binary and resource-wrapped
 * layouts. LoadFromFile or LoadFromStream copies the data into rootStream, and CheckFormat
 * rewrites it into the resource layout, a resource header followed by binary form data, while
 * recording the source layout. Reading members skip that header, then the signature, prefix, class
 * name and object name, to reach the root's property list. Root properties are inserted or removed
 * by shifting bytes inside rootStream's memory. Saving converts back to the recorded layout unless
 * another is requested, and the locale ID is swapped in around value and component reading and
 * writing.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Elrevia.Delphi;
using Elrevia.Delphi.System;
using Elrevia.Vcl;
using Elrevia.Vcl.Classes;
using Elrevia.Vcl.SysUtils;
using Elrevia.Vcl.TypInfo;
using Elrevia.Vcl.Variants;
using Elrevia.Vcl.Windows;

namespace ITEFormUtils
{
   public class TITEFormStream : object, IDisposable
   {
      protected internal bool Disposed_;
      [Browsable(false)]
      public uint LocaleID
      {
         get { return lcid; }
         set { lcid = value; }
      }
      [Browsable(false)]
      public string FormClassName { get { return GetFormClassName(); } }
      [Browsable(false)]
      public string FormObjectName { get { return GetFormObjectName(); } }
      /// <summary>
      /// The RootProp indexer reads or writes one root property by name through GetRootProp and
      /// SetRootProp.
      /// </summary>
      [IndexerName("RootProp"), Browsable(false)]
      public object this[ [In] string APropName]
      {
         [return: Variant()]
         get { return GetRootProp(APropName); }
         [param: Variant()]
         set { SetRootProp(APropName, value); }
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      public TFindComponentClassEvent get_OnFindComponentClass()
      {
         return findComponentClassHandler;
      }
      [MethodImpl(MethodImplOptions.Synchronized)]
      public void set_OnFindComponentClass(TFindComponentClassEvent Value)
      {
         findComponentClassHandler = Value;
      }
      [Browsable(false)]
      public event TFindComponentClassEvent OnFindComponentClass
      {
         // Adding a handler replaces the stored one, so only one handler is kept; removing clears
         // it only when the same delegate is passed.
         [MethodImpl(MethodImplOptions.Synchronized)]
         add { set_OnFindComponentClass(value); }
         [MethodImpl(MethodImplOptions.Synchronized)]
         remove { if ((object)get_OnFindComponentClass() == (object)value) set_OnFindComponentClass(null); }
      }
      /// <summary>
      /// Filled lazily from rootStream; a null or empty value means not yet read, and both load
      /// methods clear them.
      /// </summary>
      internal string cachedClassName;
      internal string cachedObjectName;
      internal TMemoryStream rootStream;
      internal uint lcid;
      /// <summary>
      /// Layout the data had when loaded; the save methods use it in place of fsSame.
      /// </summary>
      internal TITEFormStreamFormat sourceFormat;
      internal TFindComponentClassEvent findComponentClassHandler;
      internal void ResolveMethod(TReader Reader, [In] string MethodName, ref MemberInfo Address, ref bool Error)
      {
         // Clearing Error lets reading continue when a method named in the form data cannot be
         // resolved.
         Error = false;
      }
      internal void IgnoreReadError(TReader Reader, [In] string Message, ref bool Handled)
      {
         // Marking every read error as handled makes ReadComponent skip bad data instead of
         // stopping.
         Handled = true;
      }
      protected internal void CheckFormat()
      {
         TMemoryStream stream;
         TReader reader;
         TStream resourceStream;
         int header = 0;
         int position = 0;
         TFilerFlags flags = default(TFilerFlags);

         stream = rootStream;
         // Four bytes pick the layout, and then the position is rewound; an empty stream leaves
         // header at 0 and falls to the text branch.
         stream.Read(ref header, 4);
         stream.Position = 0;
         // Binary data gets a resource header built from its class name, placed in front of the
         // existing bytes.
         if (header == 809914452)
         {
            {
               sourceFormat = TITEFormStreamFormat.fsBinary;
               resourceStream = new TMemoryStream();
               try
               {
                  reader = new TReader(rootStream, 128);
                  try
                  {
                     reader.ReadSignature();
                     reader.ReadPrefix(ref flags, ref position);
                     // After the signature and prefix, the first string is the class name, which
                     // goes into the new header.
                     resourceStream.WriteResourceHeader(reader.ReadStr(), out position);
                  }
                  finally
                  {
                     TObjectHelper.Free(reader);
                  }
                  // The stream grows by the header size and the original bytes shift right; for
                  // example, 1000 bytes with a 40-byte header become 1040 bytes, with bytes 0–999
                  // moved to 40–1039 and the header copied into 0–39.
                  stream.Size += resourceStream.Size;
                  global::System.Array.Copy(stream.Memory, 0L, stream.Memory, resourceStream.Size, stream.Size - resourceStream.Size);
                  stream.Position = 0;
                  stream.CopyFrom(resourceStream, 0L);
                  stream.Position = 0;
               }
               finally
               {
                  object obj = resourceStream;
                  Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref obj);
                  resourceStream = obj as TStream;
               }
            }
         }
         else if ((UInt16) (header) == 2815)
            sourceFormat = TITEFormStreamFormat.fsResource;
         else
         {
            // Data matching neither check is treated as text and replaced by its resource-layout
            // conversion under the stream's locale.
            sourceFormat = TITEFormStreamFormat.fsText;
            resourceStream = new TMemoryStream();
            try
            {
               Unit.ITEObjectTextToResource(rootStream, resourceStream, lcid);
               // The size is set to the converted length before copying, so no text bytes remain
               // past the end.
               stream.Size = resourceStream.Size;
               stream.Position = 0;
               stream.CopyFrom(resourceStream, 0L);
            }
            finally
            {
               object obj = resourceStream;
               Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref obj);
               resourceStream = obj as TStream;
            }
            stream.Position = 0;
         }
      }
      protected internal void ConvertFormat(TStream AStream, TITEFormStreamFormat AFormat)
      {
         // Callers resolve fsSame first; any value not listed writes nothing.
         switch (AFormat)
         {
            case TITEFormStreamFormat.fsBinary:
               rootStream.Position = 0;
               // Binary output is everything after the resource header, starting from the position
               // ReadResHeader leaves.
               rootStream.ReadResHeader();
               AStream.Size = rootStream.Size - rootStream.Position;
               AStream.Position = 0;
               AStream.CopyFrom(rootStream, AStream.Size);
               break;
            case TITEFormStreamFormat.fsResource:
               // A count of 0 makes CopyFrom copy the whole source from its start, giving an exact
               // copy.
               AStream.Size = rootStream.Size;
               AStream.Position = 0;
               AStream.CopyFrom(rootStream, 0L);
               break;
            case TITEFormStreamFormat.fsText:
               rootStream.Position = 0;
               AStream.Position = 0;
               Unit.ITEObjectResourceToText(rootStream, AStream, lcid);
               break;
         }
      }
      protected internal void GetClassAndObjectName()
      {
         TReader reader;
         int position = 0;
         TFilerFlags flags = default(TFilerFlags);

         reader = new TReader(rootStream, 4096);
         try
         {
            rootStream.Position = 0;
            // The header is skipped first; after the signature and prefix, the first two strings
            // are the class name and then the object name.
            rootStream.ReadResHeader();
            reader.ReadSignature();
            reader.ReadPrefix(ref flags, ref position);

            cachedClassName = reader.ReadStr();
            cachedObjectName = reader.ReadStr();
         }
         finally
         {
            TObjectHelper.Free(reader);
         }
      }
      protected internal void InsertRootStream(TStream Stream)
      {
         TReader reader;
         int position = 0;
         TFilerFlags flags = default(TFilerFlags);

         // Positions just past the two names, at the start of the root's property list, so
         // inserted data comes before every existing property.
         rootStream.Position = 0;
         rootStream.ReadResHeader();
         reader = new TReader(rootStream, 256);
         try
         {
            reader.ReadSignature();
            reader.ReadPrefix(ref flags, ref position);
            reader.ReadStr();
            reader.ReadStr();
         }
         finally
         {
            TObjectHelper.Free(reader);
         }
         // The insert point is rootStream.Position as the freed reader left it, and the tail moves
         // right by Stream.Size; for example, 500 bytes, insert point 60 and 20 new bytes give
         // size 520 and 440 bytes moved from 60 to 80, with the new bytes then filling 60–79.
         rootStream.Size += Stream.Size;
         global::System.Array.Copy(rootStream.Memory, rootStream.Position, rootStream.Memory, rootStream.Position + Stream.Size, rootStream.Size - (rootStream.Position + Stream.Size));
         rootStream.CopyFrom(Stream, 0L);
      }
      protected internal string GetFormClassName()
      {
         // An empty cached name counts as unread, so an empty name is parsed again on every call.
         if (string.IsNullOrEmpty(cachedClassName)) GetClassAndObjectName();
         return cachedClassName;
      }
      protected internal string GetFormObjectName()
      {
         if (string.IsNullOrEmpty(cachedObjectName)) GetClassAndObjectName();
         return cachedObjectName;
      }
      /// <returns>Property Value</returns>
      [return: Variant()]
      protected internal object GetRootProp([In] string APropName)
      {
         TReader reader;
         UInt32 previousLocale;

         // A true result leaves rootStream just after the matching name, so the new reader starts
         // at the value; a missing property gives a Null variant.
         if (!RootPropExists(APropName))
            return Elrevia.Vcl.Variants.Unit.Null();
         else
         {
            reader = new TReader(rootStream, 4096);
            try
            {
               // The locale is swapped only around the value read and is restored in finally.
               previousLocale = Unit.SwapLocale(lcid);
               try
               {
                  return reader.ReadVariant();
               }
               finally
               {
                  Unit.SwapLocale(previousLocale);
               }
            }
            finally
            {
               TObjectHelper.Free(reader);
            }
         }
      }
      /// <param name="APropName">Property Name</param>
      /// <param name="AValue">Property Value</param>
      protected internal void SetRootProp([In] string APropName, [Variant()] object AValue)
      {
         TWriter writer;
         TMemoryStream propStream;
         UInt32 previousLocale;

         // The old entry is removed first, so the name appears once and the new value sits at the
         // front of the list.
         RemoveRootProp(APropName);
         propStream = new TMemoryStream();
         try
         {
            writer = new TWriter(propStream, 256);
            try
            {
               // propStream holds the name followed by the value, the same shape RootPropExists
               // and SkipValue walk through.
               writer.WriteStr(APropName);
               previousLocale = Unit.SwapLocale(lcid);
               try
               {
                  writer.WriteVariant(AValue);
               }
               finally
               {
                  Unit.SwapLocale(previousLocale);
               }
            }
            finally
            {
               // Freeing the writer flushes its buffer, so propStream is complete before
               // InsertRootStream copies it.
               TObjectHelper.Free(writer);
            }
            InsertRootStream(propStream);
         }
         finally
         {
            object obj = propStream;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref obj);
            propStream = obj as TMemoryStream;
         }
      }
      public TITEFormStream([DefaultParameterValue(0u)] UInt32 ALCID) : base()
      {
         // rootStream stays empty until a load method runs; the parsing members expect loaded
         // data.
         rootStream = new TMemoryStream();
         lcid = ALCID;
      }
      ///<remarks><summary>Disposes a <see cref="TITEFormStream"/> object.</summary></remarks>
      public virtual void Dispose()
      {
         if (!Disposed_)
         {
            object s = rootStream;
            Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref s);
            rootStream = s as TMemoryStream;
            Disposed_ = true;
         }
      }
      ///<remarks><summary>
      ///Loads a text- or binary-format resource file (or .dfm design file) into a <see cref="TITEFormStream"/> object.
      ///</summary>
      ///<param name="FileName">The name of the text or binary format file to load in to the object.</param>
      ///</remarks>
      public void LoadFromFile([In] string FileName)
      {
         // The cached names belong to the previous content, so they are cleared before loading.
         cachedClassName = null;
         cachedObjectName = null;
         rootStream.LoadFromFile(FileName);
         CheckFormat();
      }
      public void LoadFromStream(TStream Stream)
      {
         cachedClassName = null;
         cachedObjectName = null;
         rootStream.LoadFromStream(Stream);
         CheckFormat();
      }
      public Component ReadComponent(Component Instance)
      {
         TReader reader;
         UInt32 previousLocale;

         reader = new TReader(rootStream, 4096);
         try
         {
            // Any class lookup handler set on this stream is passed on to the reader, while method
            // lookups and read errors are suppressed by the handlers above.
            reader.OnFindComponentClass = get_OnFindComponentClass();
            reader.OnFindMethod = new TFindMethodEvent(ResolveMethod);

            reader.OnError = new TReaderError(IgnoreReadError);

            rootStream.Position = 0;
            // Reading starts after the resource header that CheckFormat put in front.
            rootStream.ReadResHeader();
            previousLocale = Unit.SwapLocale(lcid);
            try
            {
               return reader.ReadRootComponent(Instance);
            }
            finally
            {
               Unit.SwapLocale(previousLocale);
            }
         }
         finally
         {
            TObjectHelper.Free(reader);
         }
      }
      /// <param name="APropName">Property Name</param>
      public void RemoveRootProp([In] string APropName)
      {
         int propStart;
         int propEnd;
         TReader reader;

         if (RootPropExists(APropName))
         {
            // The name was stored as one length byte plus its characters, so stepping back 1 +
            // name length reaches its start; for example, "Caption" with position 120 gives a
            // start of 112.
            propStart = (int)(rootStream.Position - (1 + (APropName?.Length ?? 0)));
            reader = new TReader(rootStream, 4096);
            try
            {
               // After SkipValue, the reader's Position marks the end of the property; with start
               // 112 and end 130, shifting the tail left and shrinking the stream removes 18
               // bytes.
               reader.SkipValue();
               propEnd = reader.Position;
               global::System.Array.Copy(rootStream.Memory, (long)propEnd, rootStream.Memory, (long)propStart, rootStream.Size - propEnd);
               rootStream.Size -= propEnd - propStart;
            }
            finally
            {
               TObjectHelper.Free(reader);
            }
         }
      }
      public bool RootPropExists([In] string APropName)
      {
         int position = 0;
         TFilerFlags flags = default(TFilerFlags);
         TReader reader;

         rootStream.Position = 0;
         rootStream.ReadResHeader();
         reader = new TReader(rootStream, 4096);
         try
         {
            reader.ReadSignature();
            reader.ReadPrefix(ref flags, ref position);
            reader.ReadStr();
            reader.ReadStr();
            // Only the root's own property list is searched, up to its end-of-list marker, and
            // names are compared without regard to case.
            while (!reader.EndOfList())
            {
               // Returning true still frees the reader in finally, leaving rootStream just after
               // the name, which GetRootProp and RemoveRootProp rely on.
               if (Elrevia.Vcl.SysUtils.Unit.SameText(reader.ReadStr(), APropName))
                  return true;
               reader.SkipValue();
            }
         }
         finally
         {
            TObjectHelper.Free(reader);
         }
         return false;
      }
      public void SaveToFile([In] string FileName, [DefaultParameterValue(TITEFormStreamFormat.fsSame)] TITEFormStreamFormat AFormat)
      {
         TMemoryStream outStream;

         // fsSame becomes the recorded layout; the resource layout is written as it is, and any
         // other layout is converted through a temporary stream.
         if (AFormat == TITEFormStreamFormat.fsSame) AFormat = sourceFormat;
         if (AFormat == TITEFormStreamFormat.fsResource)
            rootStream.SaveToFile(FileName);
         else
         {
            outStream = new TMemoryStream();
            try
            {
               ConvertFormat(outStream, AFormat);
               outStream.SaveToFile(FileName);
            }
            finally
            {
               object obj = outStream;
               Elrevia.Vcl.SysUtils.Unit.FreeAndNil(ref obj);
               outStream = obj as TMemoryStream;
            }
         }
      }
      public void SaveToStream(TStream Stream, [DefaultParameterValue(TITEFormStreamFormat.fsSame)] TITEFormStreamFormat AFormat)
      {
         // Follows the same rules as SaveToFile, but conversion writes straight into the caller's
         // stream.
         if (AFormat == TITEFormStreamFormat.fsSame) AFormat = sourceFormat;
         if (AFormat == TITEFormStreamFormat.fsResource)
            rootStream.SaveToStream(Stream);
         else
            ConvertFormat(Stream, AFormat);
      }
   }
}
