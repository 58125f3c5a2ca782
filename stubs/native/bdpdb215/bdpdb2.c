/* Stand-in for bdpdb215.dll, the native layer of the DB2 driver (entry points SQLObj*, in the
   shape of a call-level interface). Its tables are kept in an SQLite database file (see
   ../common/sqlstub.c). Rows are fetched into the record buffer the driver binds: text and exact
   numbers as text, floating numbers and dates as binary records, binary data as bytes, large
   objects as locators that SQLObjGetBlob reads; each indicator is -1 or the value's length. */
#include "../common/sqlstub.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* DB2 type codes (DB2Types) */
enum { TCHAR = 1, TNUMERIC = 2, TDECIMAL = 3, TINTEGER = 4, TSMALLINT = 5, TFLOAT = 6, TREAL = 7, TDOUBLE = 8,
       TVARCHAR = 12, TLONGVARCHAR = -1, TBIT = -7, TTINYINT = -6, TBIGINT = -5, TBINARY = -2, TVARBINARY = -3,
       TLONGVARBINARY = -4, TDATE = 91, TTIME = 92, TTIMESTAMP = 93, TBLOB = -98, TCLOB = -99, TDBCLOB = -350,
       TGRAPHIC = -95, TVARGRAPHIC = -96, TLONGVARGRAPHIC = -97 };

#define OPT_ISOLATION 6
#define TX_BEGIN 1
#define TX_COMMIT 2
#define DIR_OUT 2
#define DIR_INOUT 3
#define DIR_RET 4
#define FREE_DROP 1

static int kind(int phy, int sub)
{
  (void)sub;
  switch (phy) {
  case TSMALLINT: case TBIT: case TTINYINT: return K_I16;
  case TINTEGER: return K_I32;
  case TBIGINT: return K_I64;
  case TREAL: return K_F32;
  case TFLOAT: case TDOUBLE: return K_F64;
  case TDECIMAL: case TNUMERIC: return K_DEC;
  case TDATE: return K_DATE;
  case TTIME: return K_TIME;
  case TTIMESTAMP: return K_TS;
  case TBINARY: case TVARBINARY: return K_VBIN;
  case TBLOB: case TCLOB: case TDBCLOB: case TLONGVARBINARY: return K_LBIN;
  default: return K_STR;
  }
}

static int colkind(int phy)
{
  switch (phy) {
  case TSMALLINT: case TBIT: case TTINYINT: case TINTEGER: case TBIGINT: case TDECIMAL: case TNUMERIC: return K_DEC;
  case TBINARY: case TVARBINARY: return K_BYTES;
  case TBLOB: case TCLOB: case TDBCLOB: case TLONGVARBINARY: return K_LOB;
  default: return kind(phy, 0);
  }
}

static const int cls_phy[] = { 0, TVARCHAR, TCHAR, TCLOB, TBLOB, TBINARY, TVARBINARY, TSMALLINT, TSMALLINT, TINTEGER,
                               TBIGINT, TSMALLINT, TREAL, TDOUBLE, TDECIMAL, TDATE, TTIME, TTIMESTAMP, TCHAR };
static const char *cls_name[] = { "", "VARCHAR", "CHAR", "CLOB", "BLOB", "CHAR FOR BIT DATA", "VARCHAR () FOR BIT DATA",
                                  "SMALLINT", "SMALLINT", "INTEGER", "BIGINT", "SMALLINT", "REAL", "DOUBLE", "DECIMAL",
                                  "DATE", "TIME", "TIMESTAMP", "CHAR" };

static void describe(sq_stmt *s, int i)
{
  sq_col *c = &s->cols[i];
  int len, prec, scale, cls = sq_class(c->decl, c->stype, &len, &prec, &scale);
  c->phy = cls_phy[cls];
  c->len = cls == C_GUID ? 38 : len;
  c->prec = prec; c->scale = scale; c->sub = 0;
}

/* DB2 type code, type name and sizes of a declared type, for the catalogue result sets; the
   double-byte types keep their own names */
static void f_type(sqlite3_context *cx, int n, sqlite3_value **v)
{
  static const char *gname[] = { "DBCLOB", "VARGRAPHIC", "GRAPHIC" };
  static const int gphy[] = { TDBCLOB, TVARGRAPHIC, TGRAPHIC };
  const char *decl = (const char *)sqlite3_value_text(v[0]);
  int cls = sq_class(decl, SQLITE_NULL, 0, 0, 0);
  int g = sq_decl_is(decl, "DBCLOB") ? 0 : sq_decl_is(decl, "VARGRAPHIC") ? 1 : sq_decl_is(decl, "GRAPHIC") ? 2 : -1;
  (void)n;
  if (sqlite3_value_int(v[1])) sqlite3_result_text(cx, g < 0 ? cls_name[cls] : gname[g], -1, SQLITE_STATIC);
  else sqlite3_result_int(cx, g < 0 ? cls_phy[cls] : gphy[g]);
}

static void f_size(sqlite3_context *cx, int n, sqlite3_value **v)
{
  int len, prec, scale, what = sqlite3_value_int(v[1]);
  int cls = sq_class((const char *)sqlite3_value_text(v[0]), SQLITE_NULL, &len, &prec, &scale);
  static const int width[] = { 0, 0, 0, 0x7fffffff, 0x7fffffff, 0, 0, 5, 5, 10, 19, 5, 7, 15, 0, 10, 8, 26, 38 };
  (void)n;
  if (!len) len = width[cls];
  if (!prec) prec = width[cls];
  sqlite3_result_int(cx, what == 0 ? len : what == 1 ? prec : scale);
}

/* ---- entry points ---- */
int SQLObjInit(const char *vendor, const char *res) { (void)vendor; (void)res; return SQ_OK; }
int SQLObjExit(void) { return SQ_OK; }
int SQLObjAllocConnection(void **pp) { return sq_alloc_conn(pp); }

int SQLObjGetConnection(sq_conn *c, const char *db, const char *user, const char *pwd)
{
  int rc = sq_connect(c, db, user, pwd);
  if (rc == SQ_OK) {
    sqlite3_create_function(c->db, "STUB_TYPE", 2, SQLITE_UTF8, NULL, f_type, NULL, NULL);
    sqlite3_create_function(c->db, "STUB_SIZE", 2, SQLITE_UTF8, NULL, f_size, NULL, NULL);
  }
  return rc;
}

int SQLObjDisConnect(sq_conn *c) { return sq_disconnect(c); }
int SQLObjFreeConnection(sq_conn *c) { return sq_free_conn(c); }

int SQLObjSetConnectionOption(sq_conn *c, int opt, int val) { return sq_set_conn_opt(c, opt, (int)val, OPT_ISOLATION); }

int SQLObjTransact(sq_conn *c, int cmd) { return sq_transact(c, cmd == TX_BEGIN ? 1 : cmd == TX_COMMIT ? 2 : 3); }

int SQLObjGetStatement(sq_conn *c, void **pp)
{
  int rc = sq_alloc_stmt(c, pp);
  if (rc == SQ_OK) { sq_stmt *s = *pp; s->kind = kind; s->colkind = colkind; s->describe = describe; }
  return rc;
}

int SQLObjFreeStatement(sq_stmt *s, int type) { return sq_free_stmt(s, type == FREE_DROP); }

/* statement options change nothing in SQLite */
int SQLObjSetStatementOption(sq_stmt *s, int opt, int val) { (void)s; (void)opt; (void)val; return SQ_OK; }

int SQLObjPrepare(sq_stmt *s, const char *sql) { return sq_prepare(s, sql); }
int SQLObjExecute(sq_stmt *s, short *ncols) { sq_read_indicators(s); return sq_execute(s, ncols); }
int SQLObjRowsAffected(sq_stmt *s, int *n) { *n = s->changes; return SQ_OK; }
int SQLObjGetError(sq_conn *c, sq_stmt *s, char *buf, int size, short *len) { return sq_error(c, s, buf, size, len); }
int SQLObjGetRecord(sq_stmt *s) { return sq_fetch(s); }

/* ---- reading the record buffer ---- */
int SQLObjGetTimeStamp(const void *rec, sq_ts *dest) { memcpy(dest, rec, sizeof *dest); return SQ_OK; }

int SQLObjGetDate(const unsigned short *rec, sq_ts *dest)
{
  memset(dest, 0, sizeof *dest);
  dest->year = rec[0]; dest->month = rec[1]; dest->day = rec[2];
  return SQ_OK;
}

int SQLObjGetTime(const unsigned short *rec, sq_ts *dest)
{
  memset(dest, 0, sizeof *dest);
  dest->hour = rec[0]; dest->minute = rec[1]; dest->second = rec[2];
  return SQ_OK;
}

int SQLObjGetDecimalAsString(const char *rec, char *dest, short phy, short prec, short scale)
{
  (void)phy; (void)prec; (void)scale;
  strcpy(dest, rec);
  return SQ_OK;
}

int SQLObjGetString(const char *rec, char *dest, int len) { memcpy(dest, rec, len); dest[len] = 0; return SQ_OK; }
int SQLObjGetShort(const char *rec, short *dest, short prec, short scale) { (void)prec; (void)scale; *dest = (short)strtoll(rec, 0, 10); return SQ_OK; }
int SQLObjGetLong(const char *rec, int *dest, short prec, short scale) { (void)prec; (void)scale; *dest = (int)strtoll(rec, 0, 10); return SQ_OK; }
int SQLObjGetInt64(const char *rec, long long *dest, short prec, short scale) { (void)prec; (void)scale; *dest = strtoll(rec, 0, 10); return SQ_OK; }
int SQLObjGetFloat(const void *rec, float *dest, int len) { *dest = len == 8 ? (float)*(const double *)rec : *(const float *)rec; return SQ_OK; }
int SQLObjGetDouble(const void *rec, double *dest, int len) { *dest = len == 4 ? *(const float *)rec : *(const double *)rec; return SQ_OK; }
int SQLObjGetBytes(const void *rec, void *dest, int phy, int len) { (void)phy; memcpy(dest, rec, len); return SQ_OK; }
int SQLObjGetBlob(sq_conn *c, const void *rec, void *dest, int len) { return sq_lob_read(c, rec, dest, len); }
int SQLObjGetBlobLength(sq_conn *c, const void *rec, int *len) { return sq_lob_length(c, rec, len); }

/* ---- parameter buffers ---- */
int SQLObjPutTimeStamp(const sq_ts *src, void *dest) { memcpy(dest, src, sizeof *src); return SQ_OK; }

int SQLObjPutDate(const sq_ts *src, unsigned short *dest)
{
  dest[0] = src->year; dest[1] = src->month; dest[2] = src->day;
  return SQ_OK;
}

int SQLObjPutTime(const sq_ts *src, unsigned short *dest)
{
  dest[0] = src->hour; dest[1] = src->minute; dest[2] = src->second;
  return SQ_OK;
}

int SQLObjDescribeCol(sq_stmt *s, short col, char *name, short namesz, short *namelen, short *phy, short *sub,
                      short *len, short *prec, short *scale, short *nullable, char *table)
{
  return sq_describe(s, col, name, namesz, namelen, phy, sub, len, prec, scale, nullable, table);
}

int SQLObjBindCol(sq_stmt *s, short col, short phy, void *buf, int len, void *ind)
{
  return sq_bind_col(s, col, phy, buf, len, ind);
}

int SQLObjSetParameter(sq_stmt *s, short n, const char *name, short phy, short sub, short prec, short scale,
                       int len, void *data, short *ind, int type)
{
  (void)name;
  return sq_set_param(s, n, phy, sub == 53 || phy == TCLOB, prec, scale, len, data, ind,
                      type == DIR_OUT ? 1 : type == DIR_INOUT ? 2 : type == DIR_RET ? 3 : 0);
}

/* ---- catalogue result sets, in the layouts of the call-level interface ---- */
int SQLObjGetTables(sq_stmt *s, const char *cat, const char *owner, const char *table, int type, short *ncols)
{
  (void)cat; (void)owner;
  return sq_tables(s, "SELECT NULL AS TABLE_CAT, NULL AS TABLE_SCHEM, TABLE_NAME, TABLE_TYPE, NULL AS REMARKS", table, type, ncols);
}

int SQLObjGetColumns(sq_stmt *s, const char *cat, const char *owner, const char *table, const char *column, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT NULL AS TABLE_CAT, NULL AS TABLE_SCHEM, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, "
    "STUB_TYPE(p.type, 0) AS DATA_TYPE, STUB_TYPE(p.type, 1) AS TYPE_NAME, STUB_SIZE(p.type, 1) AS COLUMN_SIZE, "
    "STUB_SIZE(p.type, 0) AS BUFFER_LENGTH, STUB_SIZE(p.type, 2) AS DECIMAL_DIGITS, 10 AS NUM_PREC_RADIX, "
    "NOT (p.\"notnull\" OR p.pk) AS NULLABLE, NULL AS REMARKS, p.dflt_value AS COLUMN_DEF, STUB_TYPE(p.type, 0) AS SQL_DATA_TYPE, "
    "NULL AS SQL_DATETIME_SUB, STUB_SIZE(p.type, 0) AS CHAR_OCTET_LENGTH, p.cid + 1 AS ORDINAL_POSITION, "
    "CASE WHEN p.\"notnull\" OR p.pk THEN 'NO' ELSE 'YES' END AS IS_NULLABLE "
    "FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table', 'view') "
    "AND (?1 IS NULL OR m.name LIKE ?1) AND (?2 IS NULL OR p.name LIKE ?2) ORDER BY m.name, p.cid", table, column, ncols);
}

int SQLObjGetProc(sq_stmt *s, const char *cat, const char *owner, const char *proc, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT NULL AS PROCEDURE_CAT, NULL AS PROCEDURE_SCHEM, PROC_NAME AS PROCEDURE_NAME, "
    "(SELECT COUNT(*) FROM SYS_PROCEDURE_PARAMS a WHERE a.PROC_NAME = p.PROC_NAME AND UPPER(a.DIRECTION) IN ('IN', 'INOUT')) AS NUM_INPUT_PARAMS, "
    "(SELECT COUNT(*) FROM SYS_PROCEDURE_PARAMS a WHERE a.PROC_NAME = p.PROC_NAME AND UPPER(a.DIRECTION) IN ('OUT', 'INOUT', 'RETURN')) AS NUM_OUTPUT_PARAMS, "
    "0 AS NUM_RESULT_SETS, NULL AS REMARKS, CASE WHEN EXISTS (SELECT 1 FROM SYS_PROCEDURE_PARAMS a WHERE "
    "a.PROC_NAME = p.PROC_NAME AND UPPER(a.DIRECTION) = 'RETURN') THEN 2 ELSE 1 END AS PROCEDURE_TYPE "
    "FROM SYS_PROCEDURES p WHERE (?1 IS NULL OR PROC_NAME LIKE ?1) ORDER BY PROC_NAME", proc, NULL, ncols);
}

int SQLObjGetProcColumns(sq_stmt *s, const char *cat, const char *owner, const char *proc, const char *param, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT NULL AS PROCEDURE_CAT, NULL AS PROCEDURE_SCHEM, PROC_NAME AS PROCEDURE_NAME, PARAM_NAME AS COLUMN_NAME, "
    "CASE UPPER(DIRECTION) WHEN 'IN' THEN 1 WHEN 'INOUT' THEN 2 WHEN 'OUT' THEN 4 WHEN 'RETURN' THEN 5 ELSE 0 END AS COLUMN_TYPE, "
    "STUB_TYPE(DATA_TYPE, 0) AS DATA_TYPE, STUB_TYPE(DATA_TYPE, 1) AS TYPE_NAME, STUB_SIZE(DATA_TYPE, 1) AS COLUMN_SIZE, "
    "STUB_SIZE(DATA_TYPE, 0) AS BUFFER_LENGTH, STUB_SIZE(DATA_TYPE, 2) AS DECIMAL_DIGITS, 10 AS NUM_PREC_RADIX, 1 AS NULLABLE, "
    "NULL AS REMARKS, NULL AS COLUMN_DEF, STUB_TYPE(DATA_TYPE, 0) AS SQL_DATA_TYPE, NULL AS SQL_DATETIME_SUB, "
    "STUB_SIZE(DATA_TYPE, 0) AS CHAR_OCTET_LENGTH, POSITION AS ORDINAL_POSITION, 'YES' AS IS_NULLABLE "
    "FROM SYS_PROCEDURE_PARAMS WHERE (?1 IS NULL OR PROC_NAME LIKE ?1) AND (?2 IS NULL OR PARAM_NAME LIKE ?2) "
    "ORDER BY PROC_NAME, POSITION", proc, param, ncols);
}

int SQLObjGetIndices(sq_stmt *s, const char *cat, const char *owner, const char *table, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT NULL AS TABLE_CAT, NULL AS TABLE_SCHEM, m.name AS TABLE_NAME, NOT il.\"unique\" AS NON_UNIQUE, "
    "NULL AS INDEX_QUALIFIER, il.name AS INDEX_NAME, 3 AS TYPE, ii.seqno + 1 AS ORDINAL_POSITION, ii.name AS COLUMN_NAME, "
    "CASE WHEN ii.desc THEN 'D' ELSE 'A' END AS ASC_OR_DESC, NULL AS CARDINALITY, NULL AS PAGES, NULL AS FILTER_CONDITION "
    "FROM sqlite_master m, pragma_index_list(m.name) il, pragma_index_xinfo(il.name) ii "
    "WHERE m.type = 'table' AND ii.key = 1 AND (?1 IS NULL OR m.name LIKE ?1) ORDER BY m.name, il.name, ii.seqno",
    table, NULL, ncols);
}

int SQLObjGetPrimaryKeys(sq_stmt *s, const char *cat, const char *owner, const char *table, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT NULL AS TABLE_CAT, NULL AS TABLE_SCHEM, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, "
    "p.pk AS KEY_SEQ, 'PK_' || m.name AS PK_NAME FROM sqlite_master m, pragma_table_info(m.name) p "
    "WHERE m.type = 'table' AND p.pk > 0 AND (?1 IS NULL OR m.name LIKE ?1) ORDER BY m.name, p.pk", table, NULL, ncols);
}
