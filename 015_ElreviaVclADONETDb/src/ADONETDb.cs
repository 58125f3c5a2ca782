/*
 * Converts between .NET column types and VCL field types, and provides helpers for reading and
 * quoting field names and the factory classes for the ADO.NET field and connector types.
 * ToFieldType and ToNativeType translate types in each direction, and AddColumns uses ToNativeType
 * to build DataTable columns from a TFields set. QuoteIdentifier wraps names that contain SQL
 * delimiter characters in brackets and puts a backslash before each ']'. NormalizeFieldNames and
 * FindClosingBracket read that bracketed, backslash-escaped form back. Each nested factory records
 * the type it creates and links to the factory instance that its base factory's static constructor
 * stores.
 */
namespace Elrevia.Vcl.ADONETDb
{
  using Elrevia.Delphi;
  using Elrevia.Delphi.System;
  using Elrevia.Vcl.Classes;
  using Elrevia.Vcl.Contnrs;
  using Elrevia.Vcl.DBConsts;
  using Elrevia.Vcl.Db;
  using Elrevia.Vcl.FMTBcd;
  using Elrevia.Vcl.MaskUtils;
  using Elrevia.Vcl.SqlTimSt;
  using Elrevia.Vcl.StrUtils;
  using Elrevia.Vcl.SysUtils;
  using Elrevia.Vcl.TypInfo;
  using Elrevia.Vcl.Variants;
  using Elrevia.Vcl.WinUtils;
  using Elrevia.Vcl.Windows;
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Data.SqlTypes;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Text;

  /// <summary>
  /// The UpdateAction and ClearError parameters are passed by ref, so a handler can hand its
  /// choices back to the code that raised the event.
  /// </summary>
  public delegate void TADONETUpdateErrorEvent(TDataSet DataSet, DataRow Row, TUpdateKind UpdateKind, ref TBeforeUpdateAction UpdateAction, ref bool ClearError);
  /// <summary>
  /// Stored in a byte, with four members whose ordinal values run from 0 (buaAbort) to 3
  /// (buaApply).
  /// </summary>
  public enum TBeforeUpdateAction : byte
  {
    buaAbort,
    buaRevert,
    buaAccept,
    buaApply
  }

  /// <summary>
  /// Holds the unit-level resource keys, the delimiter table and the static conversion and parsing
  /// helpers used by the ADO.NET dataset types.
  /// </summary>
  public class Unit
  {
    /// <summary>
    /// Each constant is a resource key of the form "Elrevia.Vcl.ADONETDb:Name", not the message
    /// text, and the attribute marks it as such.
    /// </summary>
    [TResourceKeyString()]
    public const string SDataTable = "Elrevia.Vcl.ADONETDb:SDataTable";
    [TResourceKeyString()]
    public const string SNeedDataSetToSave = "Elrevia.Vcl.ADONETDb:SNeedDataSetToSave";
    [TResourceKeyString()]
    public const string SNeedDataSetToLoad = "Elrevia.Vcl.ADONETDb:SNeedDataSetToLoad";
    [TResourceKeyString()]
    public const string SInvalidSourceDataSet = "Elrevia.Vcl.ADONETDb:SInvalidSourceDataSet";
    [TResourceKeyString()]
    public const string SNoBlobStreams = "Elrevia.Vcl.ADONETDb:SNoBlobStreams";
    [TResourceKeyString()]
    public const string SInvalidRecordBuffer = "Elrevia.Vcl.ADONETDb:SInvalidRecordBuffer";
    [TResourceKeyString()]
    public const string SRowNotInTable = "Elrevia.Vcl.ADONETDb:SRowNotInTable";
    [TResourceKeyString()]
    public const string SCantUseCalcField = "Elrevia.Vcl.ADONETDb:SCantUseCalcField";
    [TResourceKeyString()]
    public const string SUsupportedFieldType = "Elrevia.Vcl.ADONETDb:SUsupportedFieldType";
    [TResourceKeyString()]
    public const string SNoFilterOptions = "Elrevia.Vcl.ADONETDb:SNoFilterOptions";
    [TResourceKeyString()]
    public const string SNoDataTable = "Elrevia.Vcl.ADONETDb:SNoDataTable";
    [TResourceKeyString()]
    public const string SNoRefresh = "Elrevia.Vcl.ADONETDb:SNoRefresh";
    [TResourceKeyString()]
    public const string SNoNesting = "Elrevia.Vcl.ADONETDb:SNoNesting";
    [TResourceKeyString()]
    public const string SCannotCreateDataSet = "Elrevia.Vcl.ADONETDb:SCannotCreateDataSet";
    /// <summary>
    /// QuoteIdentifier adds brackets to a name when FindDelimiter reports any of these characters
    /// past the first position.
    /// </summary>
    internal static readonly char[] SqlDelimiters = new char[] {
  Convert.ToChar(9), '\n', '\r', '~', '(', ')', '#', '\\', '/', '=', '>', '<', '+', '-', '*', '%', '&', '|', '^', '\'', '"', '[', 
  ']'};

    /// <summary>
    /// Runs InitializeUnit once, before the first use of any member of Unit.
    /// </summary>
    static Unit()
    {
      InitializeUnit();
    }

    /// <summary>
    /// Enum types report the type code of their underlying integer type, so an int-based enum maps
    /// to ftInteger. A null type gives TypeCode.Empty and falls through to ftUnknown, as DBNull
    /// does.
    /// </summary>
    internal static TFieldType ToFieldType([In] System.Type type)
    {
      TFieldType fieldType;
      switch (System.Type.GetTypeCode(type))
      {
        case TypeCode.Boolean:
          fieldType = TFieldType.ftBoolean;
          break;
        case TypeCode.Char:
          fieldType = TFieldType.ftSmallint;
          break;
        case TypeCode.DateTime:
          fieldType = TFieldType.ftDateTime;
          break;
        case TypeCode.Decimal:
          fieldType = TFieldType.ftBCD;
          break;
        case TypeCode.Double:
        case TypeCode.Single:
          fieldType = TFieldType.ftFloat;
          break;
        case TypeCode.SByte:
        case TypeCode.Byte:
        case TypeCode.Int16:
          fieldType = TFieldType.ftSmallint;
          break;
        case TypeCode.UInt16:
          fieldType = TFieldType.ftWord;
          break;
        case TypeCode.Int32:
          fieldType = TFieldType.ftInteger;
          break;
        case TypeCode.UInt32:
          fieldType = TFieldType.ftBCD;
          break;
        case TypeCode.Int64:
        case TypeCode.UInt64:
          fieldType = TFieldType.ftLargeint;
          break;
        case TypeCode.String:
          fieldType = TFieldType.ftWideString;
          break;
        case TypeCode.Object:
          fieldType = TFieldType.ftVariant;
          break;
        default:
          fieldType = TFieldType.ftUnknown;
          break;
      }
      // Only a TypeCode.Object result is refined further, by exact type equality, so a type that
      // none of these tests matches stays ftVariant.
      if (fieldType == TFieldType.ftVariant)
        if (type.Equals(typeof(byte[])) || type.Equals(typeof(SqlBinary)))
          fieldType = TFieldType.ftBytes;
        else if (type.Equals(typeof(Guid)) || type.Equals(typeof(SqlGuid)))
          fieldType = TFieldType.ftGuid;
        else if (type.Equals(typeof(SqlBoolean)))
          fieldType = TFieldType.ftBoolean;
        else if (type.Equals(typeof(SqlDateTime)))
          fieldType = TFieldType.ftDateTime;
        else if (type.Equals(typeof(SqlDecimal)))
          fieldType = TFieldType.ftBCD;
        else if (type.Equals(typeof(SqlDouble)) || type.Equals(typeof(SqlSingle)))
          fieldType = TFieldType.ftFloat;
        else if (type.Equals(typeof(SqlInt16)) || type.Equals(typeof(SqlByte)))
          fieldType = TFieldType.ftSmallint;
        else if (type.Equals(typeof(SqlInt32)))
          fieldType = TFieldType.ftInteger;
        else if (type.Equals(typeof(SqlInt64)))
          fieldType = TFieldType.ftLargeint;
        else if (type.Equals(typeof(SqlMoney)))
          fieldType = TFieldType.ftCurrency;
        else if (type.Equals(typeof(SqlString)))
          fieldType = TFieldType.ftWideString;
        else if (type.Equals(typeof(TSQLTimeStamp)))
          fieldType = TFieldType.ftTimeStamp;
        else if (type.Equals(typeof(TBcd)))
          fieldType = TFieldType.ftFMTBcd;
        else if (type.Equals(typeof(AnsiString)))
          fieldType = TFieldType.ftString;
      return fieldType;
    }

    /// <summary>
    /// Not an exact inverse of ToFieldType: UInt32 maps to ftBCD and comes back as decimal, and
    /// TSQLTimeStamp maps to ftTimeStamp and comes back as DateTime. Any field type not listed
    /// gives object.
    /// </summary>
    internal static System.Type ToNativeType([In] TFieldType fieldType)
    {
      switch (fieldType)
      {
        // ftUnknown gives DBNull as the column type rather than object.
        case TFieldType.ftUnknown:
          return typeof(DBNull);
        case TFieldType.ftString:
        case TFieldType.ftWideString:
          return typeof(string);
        case TFieldType.ftSmallint:
          return typeof(short);
        case TFieldType.ftInteger:
        case TFieldType.ftAutoInc:
          return typeof(int);
        case TFieldType.ftWord:
          return typeof(ushort);
        case TFieldType.ftBoolean:
          return typeof(bool);
        case TFieldType.ftFloat:
          return typeof(double);
        case TFieldType.ftCurrency:
        case TFieldType.ftBCD:
          return typeof(decimal);
        case TFieldType.ftDate:
          return typeof(DateTime);
        case TFieldType.ftTime:
          return typeof(DateTime);
        case TFieldType.ftDateTime:
          return typeof(DateTime);
        case TFieldType.ftBytes:
          return typeof(byte[]);
        case TFieldType.ftVarBytes:
          return typeof(byte[]);
        case TFieldType.ftMemo:
          return typeof(string);
        case TFieldType.ftFixedChar:
          return typeof(char[]);
        case TFieldType.ftLargeint:
          return typeof(long);
        case TFieldType.ftGuid:
          return typeof(Guid);
        case TFieldType.ftTimeStamp:
          return typeof(DateTime);
        case TFieldType.ftFMTBcd:
          return typeof(decimal);
        default:
          return typeof(object);
      }
    }

    /// <summary>
    /// Reads one ';'-separated item starting at the 1-based position index and moves index past the
    /// separator. For "a;b" with index 1, the first call stops at endPos 2 and leaves index at 3.
    /// The next call runs off the end and leaves index at 4, which is length + 1.
    /// </summary>
    internal static string ReadNextItem([In] string text, ref int index)
    {
      // A null text is treated as length 0, so the scan loop and the separator skip both do
      // nothing.
      int length = text == null ? 0 : text.Length;
      int endPos = index;
      // text[endPos - 1] is the character at 1-based position endPos.
      while (endPos <= length && text[endPos - 1] != ';')
        endPos++;
      // The start is index and the count is endPos - index, so the range ends just before the ';'
      // or at the end of the text.
      string item = Elrevia.Delphi.System.Unit.__n96faef23f3f411bd0cf79c45(text, index, endPos - index);
      // Steps past the ';' so the next call starts on the following item. At the end of the text
      // there is no separator to skip.
      if (endPos <= length && text[endPos - 1] == ';')
        endPos++;
      index = endPos;
      return item;
    }

    /// <summary>
    /// Returns the name unchanged unless FindDelimiter returns more than 1. Otherwise it returns
    /// the name in brackets, with each ']' inside preceded by a backslash. For "a]b", the ']' at
    /// 0-based index 1 gets a backslash, and the result is "[a\]b]".
    /// </summary>
    internal static string QuoteIdentifier([In] string name)
    {
      // 23 is the number of entries in SqlDelimiters.
      if (Elrevia.Vcl.StrUtils.Unit.FindDelimiter(Elrevia.Delphi.System.Unit.__n9f8204a02822eba8753911a9(SqlDelimiters, 0, 23), name) > 1)
      {
        // Pos returns a 1-based position, or 0 when there is no match, so subtracting 1 gives a
        // 0-based index where -1 means none.
        int bracketPos = Elrevia.Delphi.System.Unit.Pos("]", name) - 1;
        if (bracketPos >= 0)
        {
          // offset counts the backslashes already inserted. Each insertion shifts the later
          // characters in builder one place to the right compared with name.
          int offset = 0;
          System.Text.StringBuilder builder = new System.Text.StringBuilder(name);
          if (bracketPos >= 0)
            do
            {
              builder.Insert(bracketPos + offset, '\\');
              offset++;
              // The search runs over the original name. bracketPos + 2 turns the 0-based index
              // into a 1-based position and moves one character past the last ']'.
              bracketPos = Elrevia.Vcl.StrUtils.Unit.PosEx("]", name, bracketPos + 2) - 1;
            }
            while (bracketPos >= 0);
          // The brackets are added only after every escape has been inserted, so the escape
          // indexes are not shifted by the leading '['.
          builder.Insert(0, '[');
          builder.Append(']');
          return builder.ToString();
        }
        else
        {
          // When the name has no ']', no escaping is needed, and the name is only wrapped in
          // brackets through the format pattern.
          string format = "[%s]";
          object[] args = new object[1];
          args[0] = name;
          return Elrevia.Vcl.SysUtils.Unit.Format(format, args);
        }
      }
      else
        return name;
    }

    /// <summary>
    /// Forwards the sender to the ApplicationHandleException hook if one is assigned. Otherwise the
    /// call does nothing.
    /// </summary>
    internal static void HandleApplicationException([In] object sender)
    {
      if (Elrevia.Vcl.Classes.Unit.ApplicationHandleException != null)
        Elrevia.Vcl.Classes.Unit.ApplicationHandleException.Invoke(sender);
    }

    /// <summary>
    /// Adds one DataColumn per field, in field order. An empty TFields adds nothing because the
    /// count check skips the loop.
    /// </summary>
    internal static void AddColumns([In] DataTable table, [In] TFields fields)
    {
      int first = 0;
      TField field;
      DataColumn column;
      // count starts as the last index and is then raised to Count, so the do-while runs over
      // indexes 0 to Count - 1.
      int count = fields.Count - 1;
      int index = first;
      if (count >= index)
      {
        count = count + 1;
        do
        {
          field = fields.get_Fields(index);
          // The column's .NET type comes from ToNativeType, so an ftAutoInc field becomes an int
          // column.
          column = new DataColumn(field.FieldName, ToNativeType(field.DataType));
          // The column is added to the table before its properties are set, so the property
          // setters run on a column that is already part of the table.
          table.Columns.Add(column);
          column.ReadOnly = field.ReadOnly;
          column.AllowDBNull = !field.Required;
          column.Caption = field.get_DisplayLabel();
          column.ColumnName = field.FieldName;
          // Size goes into MaxLength only for string columns, which are the only ones that accept it.
          if (column.DataType == typeof(string))
            column.MaxLength = field.Size;
          // Auto-increment columns count 1, 2, 3 and so on, because both the seed and the step are
          // 1.
          if (field.DataType == TFieldType.ftAutoInc)
          {
            column.AutoIncrement = true;
            column.AutoIncrementSeed = 1;
            column.AutoIncrementStep = 1;
          }
          else
            column.AutoIncrement = false;
          // The default expression is stored as the column's DefaultValue as is, not evaluated.
          if (field.DefaultExpression != null)
            column.DefaultValue = field.DefaultExpression;
          index = index + 1;
        }
        while (index != count);
      }
    }

    /// <summary>
    /// Returns value unchanged when it is already of targetType. Otherwise it converts value only
    /// for the string, date and time, timestamp and FMTBcd field types. value must not be null,
    /// because GetType is called on it first.
    /// </summary>
    internal static object ConvertValue([In] object value, [In] TFieldType fieldType, [In] System.Type targetType)
    {
      if (object.Equals(value.GetType(), targetType))
        return value;
      switch (fieldType)
      {
        case TFieldType.ftString:
          // For an AnsiString target, the string is wrapped in an AnsiString whose Data comes from
          // the helper. For any other target, value as string is returned, which is null when
          // value is not a string.
          if (object.Equals(targetType, typeof(AnsiString)))
          {
            AnsiString ansiValue = default(AnsiString);
            ansiValue.Data = Elrevia.Delphi.System.Unit.__nb13b4484d67b9c3774c37499(value as string);
            return ansiValue;
          }
          return value as string;
        case TFieldType.ftDate:
        case TFieldType.ftTime:
        case TFieldType.ftDateTime:
          // A TDateTime is unboxed and then converted to System.DateTime. Any other value passes
          // through unchanged.
          if (value is TDateTime)
            return (DateTime) (TDateTime) value;
          return value;
        case TFieldType.ftTimeStamp:
          // A TSQLTimeStamp target gets the value as is. Any other target gets the value as text,
          // through TSQLTimeStamp.ToString or VarToStr.
          if (object.Equals(targetType, typeof(TSQLTimeStamp)))
            return value;
          if (value is TSQLTimeStamp)
          {
            TSQLTimeStamp timeStamp = (TSQLTimeStamp) value;
            return timeStamp.ToString("");
          }
          return Elrevia.Vcl.Variants.Unit.VarToStr(value);
        case TFieldType.ftFMTBcd:
          // Follows the same pattern as the timestamp case: a TBcd target gets the value as is,
          // and any other target gets the value as text.
          if (object.Equals(targetType, typeof(TBcd)))
            return value;
          if (value is TBcd)
          {
            TBcd bcd = (TBcd) value;
            bcd.CloneDigits();
            return bcd.ToString();
          }
          return Elrevia.Vcl.Variants.Unit.VarToStr(value);
        default:
          return value;
      }
    }

    /// <summary>
    /// Turns an index field list into the ';'-separated form. Example: "Name DESC, [Order Date]"
    /// becomes "Name;Order Date". " DESC" and " ASC" are removed everywhere first, including inside
    /// brackets.
    /// </summary>
    internal static string NormalizeFieldNames([In] string fieldNames)
    {
      System.Text.StringBuilder builder = new System.Text.StringBuilder(fieldNames);
      builder.Replace(" DESC", "");
      builder.Replace(" ASC", "");
      int pos;
      bool inBrackets = false;
      pos = 0;
      // After a character is removed, pos is not advanced, because the next character has moved
      // into pos.
      while (pos < builder.Length)
        switch (builder[pos])
        {
          case ',':
            if (inBrackets)
            {
              pos++;
              continue;
            }
            // The ',' becomes ';' in place. On the next pass the default branch sees the ';' and
            // steps past it.
            builder.Replace(',', ';', pos, 1);
            break;
          case ' ':
            if (inBrackets)
            {
              pos++;
              continue;
            }
            // Spaces outside brackets are dropped, while spaces inside a bracketed name are kept.
            builder.Remove(pos, 1);
            break;
          // A '[' inside a bracketed name is kept as a literal character. An opening '[' is
          // removed and starts bracket mode.
          case '[':
            if (inBrackets)
            {
              pos++;
              continue;
            }
            inBrackets = true;
            builder.Remove(pos, 1);
            break;
          // Any unescaped ']' ends bracket mode and is removed, whether or not bracket mode was
          // on.
          case ']':
            inBrackets = false;
            builder.Remove(pos, 1);
            break;
          // Undoes QuoteIdentifier's escape. The backslash is removed, then pos++ skips the ']'
          // that moved into its place, so that ']' stays in the name.
          case '\\':
            if (builder[pos + 1] == ']')
              builder.Remove(pos, 1);
            pos++;
            continue;

          default:
            pos++;
            continue;
        }
      return builder.ToString();
    }

    /// <summary>
    /// Returns the 1-based position of the first ']' at or after startPos that is not preceded by a
    /// backslash, or length + 1 when there is none. Example: for "a\]b]" with startPos 1, the ']'
    /// at 3 is skipped and 5 is returned.
    /// </summary>
    internal static int FindClosingBracket([In] string text, [In] int startPos)
    {
      int pos;
      int length = text == null ? 0 : text.Length;
      pos = startPos;
      if (pos <= length)
        do
        {
          pos = Elrevia.Vcl.StrUtils.Unit.PosEx("]", text, pos);
          // PosEx gives 0 when no ']' remains, which leads to the length + 1 result.
          if (pos <= 0)
            break;
          // A ']' found at startPos itself is returned without checking the character before it.
          // text[pos - 2] is the 0-based index of the preceding character.
          if (pos <= startPos || text[pos - 1 - 1] != '\\')
            return pos;
          // The ']' was escaped, so the search resumes one position past it.
          pos = pos + 1;
        }
        while (pos <= length);
      return length + 1;
    }

    /// <summary>
    /// Has an empty body, so the static constructor's call to it has no effect.
    /// </summary>
    public static void InitializeUnit()
    {
    }
  }

  /// <summary>
  /// Wraps a single TFiler reference in a value type.
  /// </summary>
  [StructLayout(LayoutKind.Auto)]
  internal struct FilerHolder
  {
    public TFiler Filer;
  }

  public partial class TADONETField : TField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class FieldFactory : TField.FieldClass
    {
      /// <summary>
      /// FInstanceTypeHandle names the class this factory creates. FClassParent links this factory
      /// to TField's factory instance.
      /// </summary>
      public FieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETField).TypeHandle;
        FClassParent = TField.FieldClass.Instance;
      }

      /// <summary>
      /// Stores a new factory instance in ba and then runs TADONETField's static constructor. The
      /// derived field factories read ba as their FClassParent.
      /// </summary>
      static FieldFactory()
      {
        ba = new TADONETField.FieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETField).TypeHandle);
      }

      /// <summary>
      /// Left empty, so every size value is accepted for the base ADO.NET field.
      /// </summary>
      protected internal override void CheckTypeSize(int Value)
      {
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETField(AOwner);
      }
    }
  }

  public partial class TCustomADONETConnector : TDataSet
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class CustomConnectorFactory : TDataSet.DataSetClass
    {
      public CustomConnectorFactory()
      {
        FInstanceTypeHandle = typeof(TCustomADONETConnector).TypeHandle;
        FClassParent = TDataSet.DataSetClass.DefaultInstance;
      }

      /// <summary>
      /// Stores a new instance in bb, which AdoConnectorFactory reads as its FClassParent, and then
      /// runs TCustomADONETConnector's static constructor.
      /// </summary>
      static CustomConnectorFactory()
      {
        bb = new TCustomADONETConnector.CustomConnectorFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TCustomADONETConnector).TypeHandle);
      }

      public override object CreateDataSet(Component AOwner)
      {
        return new TCustomADONETConnector(AOwner);
      }
    }
  }

  public partial class TADONETConnector : TCustomADONETConnector
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class AdoConnectorFactory : TCustomADONETConnector.CustomConnectorFactory
    {
      public AdoConnectorFactory()
      {
        FInstanceTypeHandle = typeof(TADONETConnector).TypeHandle;
        // FClassParent is the instance stored in bb by CustomConnectorFactory's static
        // constructor. Reading bb here triggers that static constructor if it has not run yet.
        FClassParent = TCustomADONETConnector.CustomConnectorFactory.bb;
      }

      static AdoConnectorFactory()
      {
        bl = new TADONETConnector.AdoConnectorFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETConnector).TypeHandle);
      }

      public override object CreateDataSet(Component AOwner)
      {
        return new TADONETConnector(AOwner);
      }
    }
  }

  public partial class TADONETBooleanField : TADONETField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class BooleanFieldFactory : TADONETField.FieldFactory
    {
      public BooleanFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETBooleanField).TypeHandle;
        FClassParent = TADONETField.FieldFactory.ba;
      }

      static BooleanFieldFactory()
      {
        bc = new TADONETBooleanField.BooleanFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETBooleanField).TypeHandle);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETBooleanField(AOwner);
      }
    }
  }

  public partial class TADONETDateTimeField : TADONETField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class DateTimeFieldFactory : TADONETField.FieldFactory
    {
      public DateTimeFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETDateTimeField).TypeHandle;
        FClassParent = TADONETField.FieldFactory.ba;
      }

      static DateTimeFieldFactory()
      {
        bd = new TADONETDateTimeField.DateTimeFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETDateTimeField).TypeHandle);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETDateTimeField(AOwner);
      }
    }
  }

  public partial class TADONETStringField : TADONETField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class StringFieldFactory : TADONETField.FieldFactory
    {
      public StringFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETStringField).TypeHandle;
        FClassParent = TADONETField.FieldFactory.ba;
      }

      static StringFieldFactory()
      {
        be = new TADONETStringField.StringFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETStringField).TypeHandle);
      }

      /// <summary>
      /// Accepts zero and any positive size, and raises a database error only for negative sizes.
      /// </summary>
      protected internal override void CheckTypeSize(int Value)
      {
        // The error message is looked up from the DBConsts key SInvalidFieldSize. No component is
        // passed with the error.
        if (Value < 0)
          Elrevia.Vcl.Db.Unit.DatabaseError(Elrevia.Delphi.System.Unit.__n1ed976cf218efd4876055e6d(typeof(Elrevia.Vcl.DBConsts.Unit), "Elrevia.Vcl.DBConsts:SInvalidFieldSize"), (Component) null);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETStringField(AOwner);
      }
    }
  }

  public partial class TADONETNumericField : TADONETField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class NumericFieldFactory : TADONETField.FieldFactory
    {
      public NumericFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETNumericField).TypeHandle;
        FClassParent = TADONETField.FieldFactory.ba;
      }

      static NumericFieldFactory()
      {
        bg = new TADONETNumericField.NumericFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETNumericField).TypeHandle);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETNumericField(AOwner);
      }
    }
  }

  public partial class TADONETFloatField : TADONETNumericField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class FloatFieldFactory : TADONETNumericField.NumericFieldFactory
    {
      public FloatFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETFloatField).TypeHandle;
        // Links to the numeric factory instance stored in bg rather than to ba, which mirrors
        // TADONETFloatField deriving from TADONETNumericField.
        FClassParent = TADONETNumericField.NumericFieldFactory.bg;
      }

      static FloatFieldFactory()
      {
        bf = new TADONETFloatField.FloatFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETFloatField).TypeHandle);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETFloatField(AOwner);
      }
    }
  }

  public partial class TADONETIntegerField : TADONETNumericField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class IntegerFieldFactory : TADONETNumericField.NumericFieldFactory
    {
      public IntegerFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETIntegerField).TypeHandle;
        // As with the float factory, the parent link is the numeric factory instance stored in bg.
        FClassParent = TADONETNumericField.NumericFieldFactory.bg;
      }

      static IntegerFieldFactory()
      {
        bh = new TADONETIntegerField.IntegerFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETIntegerField).TypeHandle);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETIntegerField(AOwner);
      }
    }
  }

  public partial class TADONETBinaryField : TADONETField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class BinaryFieldFactory : TADONETField.FieldFactory
    {
      public BinaryFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETBinaryField).TypeHandle;
        FClassParent = TADONETField.FieldFactory.ba;
      }

      static BinaryFieldFactory()
      {
        bi = new TADONETBinaryField.BinaryFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETBinaryField).TypeHandle);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETBinaryField(AOwner);
      }
    }
  }

  public partial class TADONETGuidField : TADONETField
  {
    [CLSCompliant(false), ComVisible(false)]
    public partial class GuidFieldFactory : TADONETField.FieldFactory
    {
      public GuidFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETGuidField).TypeHandle;
        FClassParent = TADONETField.FieldFactory.ba;
      }

      static GuidFieldFactory()
      {
        bj = new TADONETGuidField.GuidFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETGuidField).TypeHandle);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETGuidField(AOwner);
      }
    }
  }

  public partial class TADONETObjectField : TADONETField
  {
    [ComVisible(false), CLSCompliant(false)]
    public partial class ObjectFieldFactory : TADONETField.FieldFactory
    {
      public ObjectFieldFactory()
      {
        FInstanceTypeHandle = typeof(TADONETObjectField).TypeHandle;
        FClassParent = TADONETField.FieldFactory.ba;
      }

      static ObjectFieldFactory()
      {
        bk = new TADONETObjectField.ObjectFieldFactory();
        RuntimeHelpers.RunClassConstructor(typeof(TADONETObjectField).TypeHandle);
      }

      public override object CreateField(Component AOwner)
      {
        return new TADONETObjectField(AOwner);
      }
    }
  }
}
