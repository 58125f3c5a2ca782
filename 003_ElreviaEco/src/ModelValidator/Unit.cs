/*
 * Provides name checks backed by fixed word data: two small string arrays, a comma-separated list
 * of SQL reserved words, and three predicates. One predicate tests a name against identifier
 * character rules; the other two compare it, entry by entry, with one of the arrays and stop at
 * the first match. The static constructor fills both arrays before forcing the class constructors
 * of its dependency units and calling an empty hook, so the arrays are set before any predicate
 * can run. Every predicate starts from a false result.
 */
namespace Elrevia.Eco.ModelValidator {
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Text;
  using Elrevia.Delphi;
  using Elrevia.Delphi.System;
  using Elrevia.Vcl.Classes;
  using Elrevia.Eco.Internal.BoldBase;
  using Elrevia.Eco.Internal.BoldNameExpander;
  using Elrevia.Eco.Internal.BoldDefs;
  using Elrevia.Eco.Internal.BoldMeta;
  using Elrevia.Eco.Internal.BoldUMLTypes;
  using Elrevia.Eco.AbstractModelValidator;
  using Elrevia.Eco.Internal.BoldTaggedValueSupport;
  using Elrevia.Eco.Internal.BoldUtils;
  using Elrevia.Eco.Internal.BoldLogHandler;
  using Elrevia.Eco.Internal.BoldPMapperLists;
  using Elrevia.Eco.Internal.BoldPMappers;
  using Elrevia.Eco.Internal.BoldPMDefs;
  using Elrevia.Eco.Internal.BoldDefaultTaggedValues;
  using Elrevia.Eco.Internal.BoldDefaultStreamNames;
  using Elrevia.Eco.Internal.BoldMoldConsts;
  using Elrevia.Eco.Internal.BoldIndexableList;
  public class Unit {
    public const ushort beModelValidated = 1024;
    /// <summary>
    /// Column names checked by IsBoldReservedWord. That method loops a fixed number of times, so its bound
    /// must change if this list changes size.
    /// </summary>
    internal static readonly string[] BOLD_TRANSIENTPROPERTIES;
    /// <summary>
    /// Query-language operator words that cannot be used as model names. IsOclReservedWord's loop
    /// bound of 8 covers exactly these 7 entries.
    /// </summary>
    internal static readonly string[] BOLD_RESERVED_WORDS;
    /// <summary>
    /// The reserved words of standard SQL (SQL-92), separated by commas: a table or column name
    /// that is one of them, in any case, is reported under a SQL config.
    /// </summary>
    internal const string SQL_RESERVED_WORDS =
      "ABSOLUTE, ACTION, ADD, ALL, ALLOCATE, ALTER, AND, ANY, ARE, AS, ASC, ASSERTION, AT, AUTHORIZATION, " +
      "AVG, BEGIN, BETWEEN, BIT, BIT_LENGTH, BOTH, BY, CASCADE, CASCADED, CASE, CAST, CATALOG, CHAR, " +
      "CHARACTER, CHAR_LENGTH, CHARACTER_LENGTH, CHECK, CLOSE, COALESCE, COLLATE, COLLATION, COLUMN, COMMIT, " +
      "CONNECT, CONNECTION, CONSTRAINT, CONSTRAINTS, CONTINUE, CONVERT, CORRESPONDING, COUNT, CREATE, CROSS, " +
      "CURRENT, CURRENT_DATE, CURRENT_TIME, CURRENT_TIMESTAMP, CURRENT_USER, CURSOR, DATE, DAY, DEALLOCATE, " +
      "DEC, DECIMAL, DECLARE, DEFAULT, DEFERRABLE, DEFERRED, DELETE, DESC, DESCRIBE, DESCRIPTOR, " +
      "DIAGNOSTICS, DISCONNECT, DISTINCT, DOMAIN, DOUBLE, DROP, ELSE, END, END-EXEC, ESCAPE, EXCEPT, " +
      "EXCEPTION, EXEC, EXECUTE, EXISTS, EXTERNAL, EXTRACT, FALSE, FETCH, FIRST, FLOAT, FOR, FOREIGN, FOUND, " +
      "FROM, FULL, GET, GLOBAL, GO, GOTO, GRANT, GROUP, HAVING, HOUR, IDENTITY, IMMEDIATE, IN, INDICATOR, " +
      "INITIALLY, INNER, INPUT, INSENSITIVE, INSERT, INT, INTEGER, INTERSECT, INTERVAL, INTO, IS, ISOLATION, " +
      "JOIN, KEY, LANGUAGE, LAST, LEADING, LEFT, LEVEL, LIKE, LOCAL, LOWER, MATCH, MAX, MIN, MINUTE, MODULE, " +
      "MONTH, NAMES, NATIONAL, NATURAL, NCHAR, NEXT, NO, NOT, NULL, NULLIF, NUMERIC, OCTET_LENGTH, OF, ON, " +
      "ONLY, OPEN, OPTION, OR, ORDER, OUTER, OUTPUT, OVERLAPS, PAD, PARTIAL, POSITION, PRECISION, PREPARE, " +
      "PRESERVE, PRIMARY, PRIOR, PRIVILEGES, PROCEDURE, PUBLIC, READ, REAL, REFERENCES, RELATIVE, RESTRICT, " +
      "REVOKE, RIGHT, ROLLBACK, ROWS, SCHEMA, SCROLL, SECOND, SECTION, SELECT, SESSION, SESSION_USER, SET, " +
      "SIZE, SMALLINT, SOME, SPACE, SQL, SQLCODE, SQLERROR, SQLSTATE, SUBSTRING, SUM, SYSTEM_USER, TABLE, " +
      "TEMPORARY, THEN, TIME, TIMESTAMP, TIMEZONE_HOUR, TIMEZONE_MINUTE, TO, TRAILING, TRANSACTION, " +
      "TRANSLATE, TRANSLATION, TRIM, TRUE, UNION, UNIQUE, UNKNOWN, UPDATE, UPPER, USAGE, USER, USING, VALUE, " +
      "VALUES, VARCHAR, VARYING, VIEW, WHEN, WHENEVER, WHERE, WITH, WORK, WRITE, YEAR, ZONE";
    /// <summary>
    /// Both arrays are filled before any dependency's class constructor is forced, so they are
    /// already set if a dependency's initialization reaches back into this class.
    /// </summary>
    static Unit() {
      string[] transientProperties = new string[2];
      transientProperties[0] = "BOLD_ID";
      transientProperties[1] = "BOLD_TYPE";
      BOLD_TRANSIENTPROPERTIES = transientProperties;
      string[] reservedWords = new string[7];
      reservedWords[0] = "and";
      reservedWords[1] = "div";
      reservedWords[2] = "implies";
      reservedWords[3] = "mod";
      reservedWords[4] = "not";
      reservedWords[5] = "or";
      reservedWords[6] = "xor";
      BOLD_RESERVED_WORDS = reservedWords;
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.Classes.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldBase.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldNameExpander.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMeta.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUMLTypes.Unit).TypeHandle);
      // BoldMeta was forced above, so when AbstractModelValidator's own constructor asks for it
      // again, that request is skipped.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.AbstractModelValidator.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldTaggedValueSupport.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLogHandler.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMapperLists.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappers.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultTaggedValues.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefaultStreamNames.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldMoldConsts.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
      _InitializationCode();
    }
    /// <summary>
    /// Accepts names that start with a dollar sign, underscore or ASCII letter and continue with
    /// those or with ASCII digits. For example "_a1$" passes, "1a" fails at its first character,
    /// and "a-b" fails at the hyphen.
    /// </summary>
    internal static Boolean IsValidSqlIdentifier([In] String Name) {
      int I;
      Byte C;
      Boolean result = false;
      // Null and empty names skip every check and return false.
      if (String.IsNullOrEmpty(Name) != true) {
        C = (Byte)Name[0];
        if (C == '$' || (C >= 'A' && C <= 'Z') || C == '_' || (C >= 'a' && C <= 'z')) {
          // Set true on an acceptable first character, then cleared by the first later character
          // that breaks the rule, which also ends the loop.
          result = true;
          for (I = 2; I <= Name.Length; ++I) {
            C = (Byte)Name[I - 1];
            if (C != '$' && !(C >= '0' && C <= '9') && !(C >= 'A' && C <= 'Z') && C != '_' && !(C >= 'a' && C <= 'z')) {
              result = false;
              break;
            }
          }
        }
      }
      return result;
    }
    /// <summary>
    /// Compares the name with BOLD_ID and then BOLD_TYPE through AnsiSameText and returns true on
    /// the first match. A null name is turned into the empty string first, so it is compared rather
    /// than rejected.
    /// </summary>
    internal static Boolean IsBoldReservedWord([In] String Name) {
      int I;
      Boolean result = false;
      I = 1;
      do {
        // Both strings are converted with Encoding.Default into AnsiString byte data for
        // AnsiSameText; the name is converted again on every pass.
        AnsiString NameText; NameText.Data = Encoding.Default.GetBytes(Name ?? String.Empty);
        AnsiString EntryText; EntryText.Data = Encoding.Default.GetBytes(BOLD_TRANSIENTPROPERTIES[I - 1]);
        if (Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(NameText, EntryText)) {
          result = true;
          break;
        }
        ++I;
      } while (I != 3);
      return result;
    }
    /// <summary>
    /// Same scheme as IsBoldReservedWord, over the seven operator words: "mod" matches the fourth
    /// entry and gives true, while a name like "count" gives false after seven comparisons.
    /// </summary>
    internal static Boolean IsOclReservedWord([In] String Name) {
      int I;
      Boolean result = false;
      I = 1;
      do {
        // A null name again becomes an empty string before conversion.
        AnsiString NameText; NameText.Data = Encoding.Default.GetBytes(Name ?? String.Empty);
        AnsiString EntryText; EntryText.Data = Encoding.Default.GetBytes(BOLD_RESERVED_WORDS[I - 1]);
        if (Elrevia.Eco.Internal.BoldUtils.Unit.AnsiSameText(NameText, EntryText)) {
          result = true;
          break;
        }
        ++I;
      } while (I != 8);
      return result;
    }
    /// <summary>
    /// Empty; the static constructor calls it last, after the dependency units have been forced.
    /// </summary>
    public static void _InitializationCode() {
    }
  }
}
