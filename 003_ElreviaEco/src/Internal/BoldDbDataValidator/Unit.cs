/*
 * Holds the SQL text templates used to check stored object tables for broken ownership, type and
 * link rows, and to insert, update, delete or select rows by id. The static constructor assigns
 * every template first, then forces the listed unit classes to initialize in the order written,
 * then calls an empty hook. A plain %s takes the next argument and %n:s reuses argument n, so
 * callers must pass arguments in the order each template expects.
 */
using Elrevia.Delphi;
using Elrevia.Eco;
using Elrevia.Vcl;
using Elrevia.Eco.Persistence;
using Elrevia.Eco.Internal;
using Elrevia.Vcl.Classes;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace Elrevia.Eco.Internal.BoldDbDataValidator{
  public class Unit {
    internal static readonly string cVIOLATIONS_WITHOUT_ANY_OWNER;
    internal static readonly string cPARENT_INVALID_CHILD_TYPE;
    internal static readonly string cCHILD_INVALID_PARENT_TYPE;
    internal static readonly string cCHILD_NOTREFERENCED_FROM_OWNER;
    internal static readonly string cLINK_REFERENCED_TWICE;
    internal static readonly string cLINK_CREATE_STATEMENT;
    internal static readonly string cLINK_REFERENCED_NON_EXISTING_OBJECT;
    internal static readonly string cASSOCIATION_REFERENCED_NON_EXISTING_OBJECT;
    internal static readonly string cLINK_REFERENCED_WRONG_TYPE;
    internal static readonly string cINSERT_STATEMENT;
    internal static readonly string cUPDATE_STATEMENT;
    internal static readonly string cDELETE_STATEMENT;
    internal static readonly string cSELECT_STATEMENT;
    static Unit() {
      // Both arguments are table names; the query returns the id and type of each row in the first
      // table whose BOLD_ID has no row in the second table.
      cVIOLATIONS_WITHOUT_ANY_OWNER = "SELECT OWN.BOLD_ID, OWN.BOLD_TYPE \r\n" + "FROM %s OWN \r\n" + "WHERE NOT EXISTS(\r\n" + "  SELECT PARENT.BOLD_ID \r\n" + "  FROM %s PARENT \r\n" + "  WHERE PARENT.BOLD_ID = OWN.BOLD_ID)";
      // Arguments are the parent table, a comma-separated list of type values, and the owning
      // table. It returns parent rows of one of those types with no row of the same id in the
      // owning table; the type list must be non-empty for a valid IN clause.
      cPARENT_INVALID_CHILD_TYPE = "SELECT PARENT.BOLD_ID, PARENT.BOLD_TYPE \r\n" + "FROM %s PARENT\r\n" + "WHERE PARENT.BOLD_TYPE IN (%s) AND\r\n" + "      NOT EXISTS(\r\n" + "          SELECT BOLD_ID\r\n" + "          FROM %s OWN \r\n" + "          WHERE OWN.BOLD_ID = PARENT.BOLD_ID)";
      // Joins two tables on BOLD_ID and returns each pair whose BOLD_TYPE differs, with both
      // types, so the mismatch can be reported.
      cCHILD_INVALID_PARENT_TYPE = "SELECT PARENT.BOLD_ID, PARENT.BOLD_TYPE, OWN.BOLD_TYPE\r\n" + "FROM %s PARENT, %s OWN\r\n" + "WHERE (PARENT.BOLD_ID = OWN.BOLD_ID) AND\r\n" + "      (PARENT.BOLD_TYPE <> OWN.BOLD_TYPE)";
      // Takes three arguments: a column, the table holding it, and a related table; %0:s and %2:s
      // reuse the first and third. For column X in table A against table B, rows with A.X = -1 are
      // skipped, and the rest are returned when no B row has BOLD_ID equal to A.X.
      cCHILD_NOTREFERENCED_FROM_OWNER = "SELECT OWN.%s, OWN.BOLD_ID\r\n" + "FROM %s OWN\r\n" + "WHERE OWN.%0:s <> -1 AND NOT EXISTS (\r\n" + "  SELECT RELATED.BOLD_ID\r\n" + "  FROM %2:s RELATED\r\n" + "  WHERE RELATED.BOLD_ID = OWN.%0:s)";
      // Arguments are two columns and then the table. Each group of rows sharing both column
      // values with two or more members yields one row, keeping the lowest id. For example, rows
      // 5, 9 and 12 holding the same pair give BOLD_ID 5 with count 3.
      cLINK_REFERENCED_TWICE = "SELECT MIN(LINKTABLE.BOLD_ID) AS BOLD_ID, LINKTABLE.%s, LINKTABLE.%s, COUNT(*)\r\n" + "FROM %s LINKTABLE\r\n" + "GROUP BY LINKTABLE.%0:s, LINKTABLE.%1:s\r\n" + "HAVING COUNT(*) >= 2\r\n" + "ORDER BY %0:s, %1:s";
      // Returns ids in the named table where either of the two named columns holds -1, the same
      // value the update template writes.
      cLINK_CREATE_STATEMENT = "SELECT BOLD_ID\r\n" + "FROM %s\r\n" + "WHERE %s = -1 or %s = -1";
      // Arguments are the link table, the target table and the link column; it returns link rows
      // whose column value matches no BOLD_ID in the target table.
      cLINK_REFERENCED_NON_EXISTING_OBJECT = "SELECT LT.BOLD_ID\r\n" + "FROM %s LT\r\n" + "WHERE NOT EXISTS (SELECT T.BOLD_ID FROM %s T WHERE LT.%s = T.BOLD_ID)";
      // Returns rows of the table whose BOLD_TYPE is outside the given comma-separated list; it
      // compares type values only and reads no second table.
      cASSOCIATION_REFERENCED_NON_EXISTING_OBJECT = "SELECT BOLD_ID, BOLD_TYPE \r\n" + "FROM %s\r\n" + "WHERE NOT BOLD_TYPE IN (%s)";
      // Arguments are the first table, the second table, a column in the first and a column in the
      // second. A first-table row is returned when it points at a second-table row that does not
      // point back. For example, T1 row 7 holding 12, where T2 row 12 holds 9, is returned.
      cLINK_REFERENCED_WRONG_TYPE = "SELECT T1.BOLD_ID, T1.BOLD_TYPE \r\n" + "FROM %s T1, %s T2 \r\n" + "WHERE (T1.%s = T2.BOLD_ID) and (T2.%s <> T1.BOLD_ID)";
      // The second and fifth arguments are placed straight after BOLD_TYPE and after the type
      // value with no separator. Each must therefore begin with its own comma when it adds
      // columns, e.g. ", NAME" and ", 'x'" give (BOLD_ID, BOLD_TYPE, NAME).
      cINSERT_STATEMENT = "INSERT INTO %s (BOLD_ID, BOLD_TYPE%s) VALUES (%s, %s%s)";
      // Sets one column to -1 for every id in a comma-separated list; this and the delete text end
      // in a semicolon, while the select text below does not.
      cUPDATE_STATEMENT = "UPDATE %s SET %s = -1 WHERE BOLD_ID IN (%s);";
      cDELETE_STATEMENT = "DELETE FROM %s WHERE BOLD_ID IN (%s);";
      // As in the update and delete texts, the id list fills IN (...) directly and must hold at
      // least one id.
      cSELECT_STATEMENT = "SELECT * FROM %s WHERE BOLD_ID IN (%s)";
      // All templates are assigned before any dependency is initialized. If a dependency reaches
      // back into this class while this constructor is still running, the fields are already set.
      // RunClassConstructor does nothing for a class whose constructor has already run, so repeats
      // across units cost nothing.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Delphi.System.Unit).TypeHandle);
      // BoldDbValidator's unit in turn triggers Eco.Component's unit, so both are initialized
      // before the persistence and mapper units listed after it.
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDbValidator.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPSDescriptionsSQL.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDBInterfaces.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappers.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappersSQL.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappersDefault.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Vcl.SysUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMappersLinkDefault.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldSQLMappingInfo.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPSDescriptionsDefault.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldLogHandler.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPortTemp.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMDefs.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldUtils.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldPMConsts.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Internal.BoldIndexableList.Unit).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Elrevia.Eco.Persistence.Internal.AbstractPersistenceHandleDB.Unit).TypeHandle);
      // Called only after every listed unit is initialized; the body is empty, so this class's
      // startup consists of the field setup and ordering above.
      InitializeUnit();
    }

    public static void InitializeUnit() {
    }
  }
}
