/*
 * Holds the lookup data for extracting schema. It contains privilege bit flags paired with their
 * keywords, a table from numeric column-type codes to type names, string tables indexed by subtype
 * or trigger number, and groups of numeric constants. The static constructor fills the readonly
 * tables first, then forces the dependency units' static constructors, then calls an empty init
 * hook. Code that indexes the string tables by number depends on the entry order written there.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elrevia.Vcl.IBExtract
{
  [StructLayout(LayoutKind.Auto)]
  internal struct PrecisionInfo
  {
    public bool PrecisionKnown;
  }
  public class Unit
  {
    /// <summary>
    /// Each privilege constant is a distinct power of two, so one byte can hold any combination:
    /// SELECT plus UPDATE is 2 | 8 = 10.
    /// </summary>
    public const byte priv_UNKNOWN = 1;
    public const byte priv_SELECT = 2;
    public const byte priv_INSERT = 4;
    public const byte priv_UPDATE = 8;
    public const byte priv_DELETE = 16;
    public const byte priv_EXECUTE = 32;
    public const byte priv_REFERENCES = 64;
    /// <summary>
    /// Filled in the order DELETE, EXECUTE, INSERT, SELECT, UPDATE, REFERENCES. priv_UNKNOWN has no
    /// entry, so a mask containing only that bit matches nothing.
    /// </summary>
    public static readonly TPrivTypes[] PrivTypes;
    /// <summary>
    /// Entries are not ordered by code (TIME 13 comes after BLOB 261), so a type name is found by
    /// comparing SqlType, not by position.
    /// </summary>
    public static readonly TSQLType[] ColumnTypes;

    /// <summary>
    /// Indices run from 0 to 8, so MAXSUBTYPES (8) is the highest valid index, not a count.
    /// </summary>
    public static readonly System.String[] SubTypes;

    /// <summary>
    /// Index 0 is an empty string, and indices 1 to 6 pair BEFORE and AFTER for insert, update and
    /// delete.
    /// </summary>
    public static readonly System.String[] TriggerTypes;

    /// <summary>
    /// Indices run from 0 to 2, matching MAX_INTSUBTYPES as the last valid index.
    /// </summary>
    public static readonly System.String[] IntegralSubtypes;
    public const byte ODS_VERSION6 = 6;
    public const byte ODS_VERSION7 = 7;
    public const byte ODS_VERSION8 = 8;
    public const byte ODS_VERSION9 = 9;
    public const byte ODS_VERSION10 = 10;
    /// <summary>
    /// FILE_ values are the single bits 1 to 16 and LOG_ values are the single bits 1 to 8, so each
    /// group can be combined as a mask.
    /// </summary>
    public const byte FILE_shadow = 0x01;
    public const byte FILE_inactive = 0x02;
    public const byte FILE_manual = 0x04;
    public const byte FILE_cache = 0x08;
    public const byte FILE_conditional = 0x10;
    public const byte LOG_serial = 0x01;
    public const byte LOG_default = 0x02;
    public const byte LOG_raw = 0x04;
    public const byte LOG_overflow = 0x08;
    public const byte MAX_INTSUBTYPES = 2;
    public const byte MAXSUBTYPES = 8;
    /// <summary>
    /// Object codes run consecutively from 0 to 13.
    /// </summary>
    public const byte obj_relation = 0;
    public const byte obj_view = 1;
    public const byte obj_trigger = 2;
    public const byte obj_computed = 3;
    public const byte obj_validation = 4;
    public const byte obj_procedure = 5;
    public const byte obj_expression_index = 6;
    public const byte obj_exception = 7;
    public const byte obj_user = 8;
    public const byte obj_field = 9;
    public const byte obj_index = 10;
    public const byte obj_count = 11;
    public const byte obj_user_group = 12;
    public const byte obj_sql_role = 13;
    /// <summary>
    /// The arrays are assigned before any dependency is initialised, so they are already populated
    /// when the dependencies' initialisers and InitExtract run.
    /// </summary>
    static Unit()
    {
      PrivTypes = new TPrivTypes[] {new TPrivTypes { PrivFlag = priv_DELETE, PrivString = "DELETE" },new TPrivTypes { PrivFlag = priv_EXECUTE, PrivString = "EXECUTE" },new TPrivTypes { PrivFlag = priv_INSERT, PrivString = "INSERT" },new TPrivTypes { PrivFlag = priv_SELECT, PrivString = "SELECT" },new TPrivTypes { PrivFlag = priv_UPDATE, PrivString = "UPDATE" },new TPrivTypes { PrivFlag = priv_REFERENCES, PrivString = "REFERENCES" }};
      ColumnTypes = new TSQLType[] {new TSQLType { SqlType = 7, TypeName = "SMALLINT" },new TSQLType { SqlType = 8, TypeName = "INTEGER" },new TSQLType { SqlType = 9, TypeName = "QUAD" },new TSQLType { SqlType = 10, TypeName = "FLOAT" },new TSQLType { SqlType = 14, TypeName = "CHAR" },new TSQLType { SqlType = 27, TypeName = "DOUBLE PRECISION" },new TSQLType { SqlType = 37, TypeName = "VARCHAR" },new TSQLType { SqlType = 40, TypeName = "CSTRING" },new TSQLType { SqlType = 45, TypeName = "BLOB_ID" },new TSQLType { SqlType = 261, TypeName = "BLOB" },new TSQLType { SqlType = 13, TypeName = "TIME" },new TSQLType { SqlType = 12, TypeName = "DATE" },new TSQLType { SqlType = 35, TypeName = "TIMESTAMP" },new TSQLType { SqlType = 16, TypeName = "INT64" },new TSQLType { SqlType = 17, TypeName = "BOOLEAN" }};
      SubTypes = new System.String[] {"UNKNOWN","TEXT","BLR","ACL","RANGES","SUMMARY","FORMAT","TRANSACTION_DESCRIPTION","EXTERNAL_FILE_DESCRIPTION"};
      TriggerTypes = new System.String[] {"","BEFORE INSERT","AFTER INSERT","BEFORE UPDATE","AFTER UPDATE","BEFORE DELETE","AFTER DELETE"};
      IntegralSubtypes = new System.String[] {"UNKNOWN","NUMERIC","DECIMAL"};
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBDatabaseInfo.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBSQL.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBHeader.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IB.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBIntf.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.IBExternals.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Variants.Unit).TypeHandle);
      InitExtract();
    }
    
    public static void InitExtract()
    {
    }
  }
}
