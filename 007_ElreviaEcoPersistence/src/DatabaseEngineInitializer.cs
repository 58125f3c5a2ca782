/*
 * Fills a SqlDatabaseConfig with SQL settings and type-to-mapper registrations for a chosen
 * database engine. InitializeDbEngineSettings is the only public entry point. It first resets the
 * config and installs a shared set of default mappers. It then switches on the engine and calls
 * one private method that adjusts name limits, SQL templates and mappers for that engine. The MBCS
 * engine variants reuse their vendor's common method and then register different string and char
 * mappers. The class holds no state, and every change goes into the config that is passed in.
 */
using Elrevia.Eco;
using Elrevia.Eco.Persistence.Configuration;
using System;namespace Elrevia.Eco.Persistence.Configuration{
   public sealed class DatabaseEngineInitializer {
      /// <summary>
      /// The constructor is private and empty, so this class, which has only static members, cannot
      /// be instantiated from outside.
      /// </summary>
      private DatabaseEngineInitializer()
      {
      }
      /// <summary>
      /// This is the baseline for every engine: it resets the basic properties, empties the mapper
      /// table, and registers one default mapper per common CLR type name. Because it clears the
      /// table, it must run before any engine-specific method, or the registrations those methods
      /// make would be lost.
      /// </summary>
      private static void SetForDbeCommonPersistence(SqlDatabaseConfig s)
      {
         s.SetInitialValuesForBasicProperties();
         s.PersistenceMappers.Clear();
         // Common data types
         s.SetPMapper("System.String",typeof(Elrevia.Eco.Persistence.Default.StringAsVarChar));
         s.SetPMapper("System.Boolean",typeof(Elrevia.Eco.Persistence.Default.BooleanAsInteger));
         s.SetPMapper("System.Int32",typeof(Elrevia.Eco.Persistence.Default.Int32AsInteger));
         s.SetPMapper("System.Int64",typeof(Elrevia.Eco.Persistence.Default.Int64AsLongInteger));
         s.SetPMapper("System.Int16",typeof(Elrevia.Eco.Persistence.Default.Int16AsSmallint));
         s.SetPMapper("System.Byte",typeof(Elrevia.Eco.Persistence.Default.ByteAsSmallInt));
         s.SetPMapper("System.Double",typeof(Elrevia.Eco.Persistence.Default.DoubleAsDouble));
         s.SetPMapper("System.Single",typeof(Elrevia.Eco.Persistence.Default.SingleAsSingle));
         s.SetPMapper("System.Char",typeof(Elrevia.Eco.Persistence.Default.CharAsChar));
         s.SetPMapper("System.Decimal",typeof(Elrevia.Eco.Persistence.Default.DecimalAsDecimal));
         s.SetPMapper("System.DateTime",typeof(Elrevia.Eco.Persistence.Default.DateTimeAsTimeStamp));
      }
      /// <summary>
      /// Both SQL Server engines share this method. It sets ALTER TABLE and DROP INDEX templates
      /// whose &lt;TableName&gt;, &lt;ColumnName&gt; and &lt;IndexName&gt; placeholders are filled
      /// elsewhere. It registers SQL Server mappers for DateTime, Decimal, Single and Int64, which
      /// are keys the common step already used. It also adds byte arrays plus StringAsText and
      /// StringAsNText, which are mapper names rather than CLR type names.
      /// </summary>
      private static void SetForDbeCommonMSSQLPersistence(SqlDatabaseConfig s)
      {
         s.DropColumnTemplate="ALTER TABLE <TableName> DROP COLUMN <ColumnName>";
         s.DropIndexTemplate="DROP INDEX <TableName>.<IndexName>";

         s.SetPMapper("System.DateTime",typeof(Elrevia.Eco.Persistence.SqlServer.DateTimeAsDateTime));

         s.SetPMapper("System.Byte[]",typeof(Elrevia.Eco.Persistence.SqlServer.ByteArrayAsImage));
         s.SetPMapper("StringAsText",typeof(Elrevia.Eco.Persistence.SqlServer.StringAsText));
         s.SetPMapper("System.Decimal",typeof(Elrevia.Eco.Persistence.SqlServer.DecimalAsDecimal));
         s.SetPMapper("System.Single",typeof(Elrevia.Eco.Persistence.SqlServer.SingleAsFloat));
         s.SetPMapper("System.Int64",typeof(Elrevia.Eco.Persistence.SqlServer.Int64AsLongInteger));
         s.SetPMapper("StringAsNText",typeof(Elrevia.Eco.Persistence.SqlServer.StringAsNText));

      }
      /// <summary>
      /// For MBCS SQL Server, the shared SQL Server settings are applied first, and then the
      /// default NVarChar and NChar mappers are registered under String and Char, the keys the
      /// common step had given VarChar and Char mappers.
      /// </summary>
      private static void SetForDbeSqlserverPersistence(SqlDatabaseConfig s)
      {
         SetForDbeCommonMSSQLPersistence(s);
         s.SetPMapper("System.String",typeof(Elrevia.Eco.Persistence.Default.StringAsNVarChar));
         s.SetPMapper("System.Char",typeof(Elrevia.Eco.Persistence.Default.CharAsNChar));
      }
      /// <summary>
      /// The body is empty, so the generic ANSI engine keeps only what SetForDbeCommonPersistence
      /// set.
      /// </summary>
      private static void SetForDbeGenericAnsiPersistence(SqlDatabaseConfig s)
      {
      }
      /// <summary>
      /// Interbase dialect 3 caps index names and identifiers at 31 characters and allows metadata
      /// changes inside a transaction. It adds blob mappers for byte arrays and the StringAsBlob
      /// key, a TimeSpan mapper that no other engine registers, and Interbase Decimal and Int64
      /// mappers.
      /// </summary>
      private static void SetForDbeCommonInterbasePersistence(SqlDatabaseConfig s)
      {
         s.MaxIndexNameLength=31;
         s.MaxDbIdentifierLength=31;
         s.AllowMetadataChangesInTransaction=true;
         s.SetPMapper("System.Byte[]",typeof(Elrevia.Eco.Persistence.Interbase.ByteArrayAsRenverelBlob));
         s.SetPMapper("StringAsBlob",typeof(Elrevia.Eco.Persistence.Interbase.StringAsRenverelBlob));
         s.SetPMapper("System.TimeSpan",typeof(Elrevia.Eco.Persistence.Default.TimeSpanAsTimeStamp));
         s.SetPMapper("System.Decimal",typeof(Elrevia.Eco.Persistence.Interbase.DecimalAsDecimal));
         s.SetPMapper("System.Int64",typeof(Elrevia.Eco.Persistence.Interbase.Int64AsLongInteger));
      }
      /// <summary>
      /// MBCS dialect 3 applies the dialect 3 settings and then registers Interbase NChar mappers
      /// for String and Char.
      /// </summary>
      private static void SetForDbeInterbasePersistence(SqlDatabaseConfig s)
      {
         SetForDbeCommonInterbasePersistence(s);
         s.SetPMapper("System.String",typeof(Elrevia.Eco.Persistence.Interbase.StringAsNCharUnicode));
         s.SetPMapper("System.Char",typeof(Elrevia.Eco.Persistence.Interbase.CharAsNCharUnicode));
      }
      /// <summary>
      /// Dialect 1 repeats the length limits, transaction flag and blob mappers of dialect 3 but
      /// not its other mappers. As a result, Decimal and Int64 keep the common defaults and no
      /// TimeSpan mapper is registered.
      /// </summary>
      private static void SetForDbeInterbase1Persistence(SqlDatabaseConfig s)
      {
         s.MaxIndexNameLength=31;
         s.MaxDbIdentifierLength=31;
         s.AllowMetadataChangesInTransaction=true;
         s.SetPMapper("System.Byte[]",typeof(Elrevia.Eco.Persistence.Interbase.ByteArrayAsRenverelBlob));
         s.SetPMapper("StringAsBlob",typeof(Elrevia.Eco.Persistence.Interbase.StringAsRenverelBlob));
      }
      private static void SetForDbeDbisamPersistence(SqlDatabaseConfig s)
      {
         // DBISAM only changes the default string length, to 250, and all mappers stay at the
         // common defaults.
         s.DefaultStringLength=250;
      }
      private static void SetForDbeAdvantagePersistence(SqlDatabaseConfig s)
      {
         // Advantage only replaces the SQL text used for NOT NULL columns.
         s.SQLforNotNull="CONSTRAINT NOT NULL";
      }
      /// <summary>
      /// Oracle gets a 30-character limit on index names and identifiers and a drop-column
      /// template, but no drop-index template. It also gets Oracle mappers for every common type
      /// key except Char, which keeps the common default, plus byte arrays and the StringAsClob and
      /// StringAsNClob keys.
      /// </summary>
      private static void SetForDbeCommonOraclePersistence(SqlDatabaseConfig s)
      {
         s.DropColumnTemplate="ALTER TABLE <TableName> DROP COLUMN <ColumnName>";
         s.MaxIndexNameLength=30;
         s.MaxDbIdentifierLength=30;
         s.SetPMapper("System.String",typeof(Elrevia.Eco.Persistence.Oracle.StringAsVarChar2));
         s.SetPMapper("System.Int32",typeof(Elrevia.Eco.Persistence.Oracle.Int32AsNumber));
         s.SetPMapper("System.Int16",typeof(Elrevia.Eco.Persistence.Oracle.Int16AsNumber));
         s.SetPMapper("System.Byte",typeof(Elrevia.Eco.Persistence.Oracle.ByteAsSmallInt));
         s.SetPMapper("System.Double",typeof(Elrevia.Eco.Persistence.Oracle.DoubleAsNumber));
         s.SetPMapper("System.Single",typeof(Elrevia.Eco.Persistence.Oracle.SingleAsSingle));

         s.SetPMapper("System.Byte[]",typeof(Elrevia.Eco.Persistence.Oracle.ByteArrayAsBlob));
         s.SetPMapper("StringAsClob",typeof(Elrevia.Eco.Persistence.Oracle.StringAsClob));
         s.SetPMapper("System.DateTime",typeof(Elrevia.Eco.Persistence.Oracle.DateTimeAsDate));
         s.SetPMapper("System.Boolean",typeof(Elrevia.Eco.Persistence.Oracle.BooleanAsInteger));
         s.SetPMapper("System.Decimal",typeof(Elrevia.Eco.Persistence.Oracle.DecimalAsDecimal));
         s.SetPMapper("System.Int64",typeof(Elrevia.Eco.Persistence.Oracle.Int64AsLongInteger));
         s.SetPMapper("StringAsNClob",typeof(Elrevia.Eco.Persistence.Oracle.StringAsNClob));

      }
      /// <summary>
      /// MBCS Oracle runs the Oracle settings first, then registers the default NVarChar and NChar
      /// mappers for String and Char after the Oracle VarChar2 one.
      /// </summary>
      private static void SetForDbeOraclePersistence(SqlDatabaseConfig s)
      {
         SetForDbeCommonOraclePersistence(s);
         s.SetPMapper("System.String",typeof(Elrevia.Eco.Persistence.Default.StringAsNVarChar));
         s.SetPMapper("System.Char",typeof(Elrevia.Eco.Persistence.Default.CharAsNChar));
      }
      /// <summary>
      /// Informix only lowers both name limits to 18 characters.
      /// </summary>
      private static void SetForDbeInformixPersistence(SqlDatabaseConfig s)
      {
         s.MaxIndexNameLength=18;
         s.MaxDbIdentifierLength=18;
      }
      /// <summary>
      /// DB2 gets 18-character name limits and takes its byte array and StringAsClob mappers from
      /// the Oracle namespace. It adds DB2 mappers for Decimal, Int64, Single and the
      /// StringAsDBClob key.
      /// </summary>
      private static void SetForDbeDb2CommonPersistence(SqlDatabaseConfig s)
      {
         s.MaxDbIdentifierLength=18;
         s.MaxIndexNameLength=18;
         //DATA TYPES MAPPING
         s.SetPMapper("System.Byte[]",typeof(Elrevia.Eco.Persistence.Oracle.ByteArrayAsBlob));
         s.SetPMapper("StringAsClob",typeof(Elrevia.Eco.Persistence.Oracle.StringAsClob));
         s.SetPMapper("System.Decimal",typeof(Elrevia.Eco.Persistence.Db2.DecimalAsDecimal));
         s.SetPMapper("System.Int64",typeof(Elrevia.Eco.Persistence.Db2.Int64AsLongInteger));
         s.SetPMapper("System.Single",typeof(Elrevia.Eco.Persistence.Db2.SingleAsFloat));
         s.SetPMapper("StringAsDBClob",typeof(Elrevia.Eco.Persistence.Db2.StringAsDbClob));
      }
      /// <summary>
      /// MBCS DB2 applies the DB2 settings and then registers the default NVarChar and NChar
      /// mappers for String and Char.
      /// </summary>
      private static void SetForDbeDb2Persistence(SqlDatabaseConfig s)
      {
         SetForDbeDb2CommonPersistence(s);
         s.SetPMapper("System.String",typeof(Elrevia.Eco.Persistence.Default.StringAsNVarChar));
         s.SetPMapper("System.Char",typeof(Elrevia.Eco.Persistence.Default.CharAsNChar));
      }
      /// <summary>
      /// The config is changed in place. For example, dbeOracleMBCS runs the common step and then
      /// SetForDbeOraclePersistence, which itself runs the Oracle common method before registering
      /// NVarChar and NChar for String and Char. Each listed non-MBCS value calls its vendor's
      /// common method directly.
      /// </summary>
      public static void InitializeDbEngineSettings(DataBaseEngine Engine,SqlDatabaseConfig cfg){
         SetForDbeCommonPersistence(cfg);
         // There is no default case, so an engine value that is not listed ends up with only the
         // common settings, as does dbeGenericANSISQL92 because its method is empty.
         switch(Engine) {
         case DataBaseEngine.dbeSQLServer:
            SetForDbeCommonMSSQLPersistence(cfg);
            break;
         case DataBaseEngine.dbeSQLServerMBCS:
            SetForDbeSqlserverPersistence(cfg);
            break;
         case DataBaseEngine.dbeGenericANSISQL92:
            SetForDbeGenericAnsiPersistence(cfg);
            break;
         case DataBaseEngine.dbeInterbaseSQLDialect3:
            SetForDbeCommonInterbasePersistence(cfg);
            break;
         case DataBaseEngine.dbeInterbaseSQLDialect3MBCS:
            SetForDbeInterbasePersistence(cfg);
            break;
         case DataBaseEngine.dbeInterbaseSQLDialect1:
            SetForDbeInterbase1Persistence(cfg);
            break;
         case DataBaseEngine.dbeDBISAM:
            SetForDbeDbisamPersistence(cfg);
            break;
         case DataBaseEngine.dbeAdvantage:
            SetForDbeAdvantagePersistence(cfg);
            break;
         case DataBaseEngine.dbeOracle:
            SetForDbeCommonOraclePersistence(cfg);
            break;
         case DataBaseEngine.dbeOracleMBCS:
            SetForDbeOraclePersistence(cfg);
            break;
         case DataBaseEngine.dbeInformix:
            SetForDbeInformixPersistence(cfg);
            break;
         case DataBaseEngine.dbeDB2:
            SetForDbeDb2CommonPersistence(cfg);
            break;
         case DataBaseEngine.dbeDB2MBCS:
            SetForDbeDb2Persistence(cfg);
            break;
         }//case
      }
   }
}
