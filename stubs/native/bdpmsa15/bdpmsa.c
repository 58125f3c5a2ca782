/* Stand-in for bdpmsa15.dll and bdpmss15.dll, the native layers of the Access and SQL Server
   drivers (one API, built under both names; -DMSS selects the SQL Server catalogue layouts).
   Their tables are kept in an SQLite database file (see ../common/sqlstub.c). */
#include "../common/sqlstub.h"
#include <stdint.h>
#include <stdio.h>
#include <string.h>

/* physical type codes the drivers use */
enum { PCHAR = 1537, PVARCHAR, PNUMERIC, PDECIMAL, PSMALLINT, PINTEGER, PREAL, PFLOAT, PDOUBLE, PBIT,
       PTINYINT, PBIGINT, PBINARY, PVARBINARY, PDATE, PTIME, PTIMESTAMP, PMONEY, PIMAGE, PTEXT, PGUID,
       PVARIANT, PNCHAR, PNVARCHAR, PNTEXT };

/* connection options and statement options the drivers set */
#define OPT_TXNISOLATION 3
#define STMT_BLOBSIZE 36
/* transaction commands */
#define TX_BEGIN 1
#define TX_COMMIT 2
#define TX_ROLLBACK 5
/* parameter directions as the drivers pass them: input, output, in/out, return value */
#define DIR_IN 1
#define DIR_OUT 2
#define DIR_INOUT 3
#define DIR_RET 4

#ifdef MSS
#define LEAD ""
#else
#define LEAD "ROW_NUMBER() OVER () AS RECNO, "
#endif

static int kind(int phy, int sub)
{
  switch (phy) {
  case PSMALLINT: case PBIT: case PTINYINT: return K_I16;
  case PINTEGER: return K_I32;
  case PBIGINT: return K_I64;
  case PREAL: return K_F32;
  case PFLOAT: case PDOUBLE: return K_F64;
  case PNUMERIC: case PDECIMAL: case PMONEY: return K_DEC;
  case PDATE: case PTIME: case PTIMESTAMP: return K_TS;
  case PBINARY: case PVARBINARY: case PVARIANT: return K_VBIN;
  case PIMAGE: case PTEXT: case PNTEXT: return K_LBIN;
  default: return K_STR;
  }
}

/* columns are copied out plainly: binary and long data as raw bytes */
static int col_kind(int phy)
{
  int k = kind(phy, 0);
  return k == K_VBIN || k == K_LBIN ? K_BYTES : k;
}

static int cls_phy(int cls)
{
  static const int map[] = { 0, PVARCHAR, PCHAR, PTEXT, PIMAGE, PBINARY, PVARBINARY, PTINYINT, PSMALLINT,
                             PINTEGER, PBIGINT, PBIT, PREAL, PDOUBLE, PNUMERIC, PDATE, PTIME, PTIMESTAMP, PGUID };
  return map[cls];
}

static void describe(sq_stmt *s, int i)
{
  sq_col *c = &s->cols[i];
  int len, prec, scale, cls = sq_class(c->decl, c->stype, &len, &prec, &scale);
  c->phy = cls_phy(cls);
  c->len = len; c->prec = prec; c->scale = scale;
  c->sub = 0;
}

/* OLE DB type code, column flags and sizes of a declared type, for the catalogue rowsets */
static void f_dbtype(sqlite3_context *cx, int n, sqlite3_value **v)
{
  static const int map[] = { 0, 129, 129, 129, 128, 128, 128, 17, 2, 3, 20, 11, 4, 5, 131, 133, 134, 135, 72 };
  (void)n;
  sqlite3_result_int(cx, map[sq_class((const char *)sqlite3_value_text(v[0]), SQLITE_NULL, 0, 0, 0)]);
}

static void f_flags(sqlite3_context *cx, int n, sqlite3_value **v)
{
  int cls = sq_class((const char *)sqlite3_value_text(v[0]), SQLITE_NULL, 0, 0, 0);
  int notnull = sqlite3_value_int(v[1]), autoinc = n > 2 && sqlite3_value_int(v[2]);
  int f = 0x4;
  (void)n;
  if (autoinc) { sqlite3_result_int(cx, 0x5A); return; }
  if (cls == C_TEXT || cls == C_BLOB) f |= 0x80;
  else if (cls != C_VARCHAR && cls != C_VARBINARY) f |= 0x10;
  if (!notnull) f |= 0x60;
  sqlite3_result_int(cx, f);
}

static void f_size(sqlite3_context *cx, int n, sqlite3_value **v)
{
  int len, prec, scale, what = sqlite3_value_int(v[1]);
  int cls = sq_class((const char *)sqlite3_value_text(v[0]), SQLITE_NULL, &len, &prec, &scale);
  (void)n;
  if (what == 0 && (cls == C_TEXT || cls == C_BLOB)) len = 0x7fffffff;
  if (what == 1 && !prec) prec = cls == C_SMALL ? 5 : cls == C_INT ? 10 : cls == C_BIG ? 19 : cls == C_TINY ? 3 :
                                 cls == C_REAL ? 7 : cls == C_DOUBLE ? 15 : 0;
  if ((what == 0 && !len) || (what == 1 && !prec)) sqlite3_result_null(cx);
  else sqlite3_result_int(cx, what == 0 ? len : what == 1 ? prec : scale);
}

/* ---- entry points ---- */
int SQLInit(const char *vendor, const char *res) { (void)vendor; (void)res; return SQ_OK; }
int SQLExit(void) { return SQ_OK; }
int SQLAllocConnection(void **pp) { return sq_alloc_conn(pp); }

int SQLGetConnection(sq_conn *c, const char *db, const char *user, const char *pwd)
{
  int rc = sq_connect(c, db, user, pwd);
  if (rc == SQ_OK) {
    sqlite3_create_function(c->db, "STUB_DBTYPE", 1, SQLITE_UTF8, NULL, f_dbtype, NULL, NULL);
    sqlite3_create_function(c->db, "STUB_FLAGS", 3, SQLITE_UTF8, NULL, f_flags, NULL, NULL);
    sqlite3_create_function(c->db, "STUB_SIZE", 2, SQLITE_UTF8, NULL, f_size, NULL, NULL);
  }
  return rc;
}

int SQLDisConnect(sq_conn *c) { return sq_disconnect(c); }
int SQLFreeConnection(sq_conn *c) { return sq_free_conn(c); }

/* the value is an integer or, for string options, a pointer; both come in one register */
int SQLSetConnectionOption(sq_conn *c, int opt, intptr_t val) { return sq_set_conn_opt(c, opt, (int)val, OPT_TXNISOLATION); }

int SQLTransact(sq_conn *c, int cmd)
{
  return sq_transact(c, cmd == TX_BEGIN ? 1 : cmd == TX_COMMIT ? 2 : 3);
}

int SQLGetStatement(sq_conn *c, void **pp)
{
  int rc = sq_alloc_stmt(c, pp);
  if (rc == SQ_OK) { ((sq_stmt *)*pp)->kind = kind; ((sq_stmt *)*pp)->describe = describe; }
  return rc;
}

int SQLFreeStatement(sq_stmt *s, int type) { return sq_free_stmt(s, type == 1); }

/* statement options change nothing in SQLite */
int SQLSetStatementOption(sq_stmt *s, int opt, int val) { (void)s; (void)opt; (void)val; return SQ_OK; }

/* @@IDENTITY, the counter value the connection's last insert made, is SQLite's last_insert_rowid() */
int SQLPrepare(sq_stmt *s, const char *sql, int nparams)
{
  const char *at = sql;
  char *text;
  int rc;
  (void)nparams;
  while (at && *at && sqlite3_strnicmp(at, "@@IDENTITY", 10)) at++;
  if (!at || !*at) return sq_prepare(s, sql);
  text = sqlite3_mprintf("%.*slast_insert_rowid()%s", (int)(at - sql), sql, at + 10);
  rc = sq_prepare(s, text);
  sqlite3_free(text);
  return rc;
}
int SQLExecute(sq_stmt *s, short *ncols) { return sq_execute(s, ncols); }
int SQLRowsAffected(sq_stmt *s, int *n) { *n = s->changes; return SQ_OK; }
int SQLGetNextCursor(sq_stmt *s, short *ncols) { (void)s; *ncols = 0; return SQ_NODATA; }
int SQLGetError(sq_conn *c, sq_stmt *s, char *buf, int size, short *len) { return sq_error(c, s, buf, size, len); }

int SQLCopyData(sq_stmt *s, short col, short phy, void *dest, int len, int *ind)
{
  return sq_copy(s, col, col_kind(phy), dest, len, ind);
}

int SQLCopyParamData(sq_stmt *s, short n, short phy, void *dest, int len, int *ind)
{
  int k = col_kind(phy);
  return sq_copy_param(s, n, k == K_I32 && len == 8 ? K_I64 : k, dest, len, ind);
}

int SQLGetRecord(sq_stmt *s) { return sq_fetch(s); }

int SQLGetBlobLength(sq_stmt *s, short col, short phy, int *len, int *ind)
{
  (void)phy;
  return sq_blob_length(s, col, len, ind);
}

/* the parameter buffer holds the timestamp record as it is */
int SQLPutTimeStamp(const void *src, void *dest) { memcpy(dest, src, sizeof(sq_ts)); return SQ_OK; }

int SQLDescribeCol(sq_stmt *s, short col, char *name, short namesz, short *namelen, short *phy, short *sub,
                   short *len, short *prec, short *scale, short *nullable, char *table)
{
  return sq_describe(s, col, name, namesz, namelen, phy, sub, len, prec, scale, nullable, table);
}

int SQLBindCol(sq_stmt *s, short col, short phy, void *buf, int len, void *ind)
{
  return sq_bind_col(s, col, phy, buf, len, ind);
}

int SQLSetParameter(sq_stmt *s, short n, const char *name, short phy, short sub, int prec, short scale,
                    unsigned len, unsigned offset, unsigned bufsize, void *data, short *ind, int type)
{
  (void)name; (void)sub; (void)offset; (void)bufsize;
  return sq_set_param(s, n, phy, phy == PTEXT || phy == PNTEXT, prec, scale, (int)len, data, ind,
                      type == DIR_OUT ? 1 : type == DIR_INOUT ? 2 : type == DIR_RET ? 3 : 0);
}

/* ---- catalogue rowsets, in the OLE DB schema rowset layouts the metadata classes read ---- */
int SQLObjGetTables(sq_stmt *s, const char *cat, const char *owner, const char *table, int type, short *ncols)
{
  (void)cat; (void)owner;
  return sq_tables(s, "SELECT " LEAD "NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE, "
    "NULL AS TABLE_GUID, NULL AS DESCRIPTION", table, type, ncols);
}

int SQLObjGetColumns(sq_stmt *s, const char *cat, const char *owner, const char *table, const char *column, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT " LEAD "NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, m.name AS TABLE_NAME, "
    "p.name AS COLUMN_NAME, NULL AS COLUMN_GUID, NULL AS COLUMN_PROPID, p.cid + 1 AS ORDINAL_POSITION, "
#ifdef MSS
    "(p.pk = 1 AND UPPER(p.type) = 'INTEGER') AS COLUMN_HASDEFAULT, "
#else
    "p.dflt_value IS NOT NULL AS COLUMN_HASDEFAULT, "
#endif
    "p.dflt_value AS COLUMN_DEFAULT, STUB_FLAGS(p.type, p.\"notnull\" OR p.pk, p.pk = 1 AND UPPER(p.type) = 'INTEGER') AS COLUMN_FLAGS, "
    "NOT (p.\"notnull\" OR p.pk) AS IS_NULLABLE, STUB_DBTYPE(p.type) AS DATA_TYPE, NULL AS TYPE_GUID, "
    "STUB_SIZE(p.type, 0) AS CHARACTER_MAXIMUM_LENGTH, STUB_SIZE(p.type, 0) AS CHARACTER_OCTET_LENGTH, "
    "STUB_SIZE(p.type, 1) AS NUMERIC_PRECISION, STUB_SIZE(p.type, 2) AS NUMERIC_SCALE, NULL AS DATETIME_PRECISION "
    "FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table', 'view') "
    "AND (?1 IS NULL OR m.name LIKE ?1) AND (?2 IS NULL OR p.name LIKE ?2) ORDER BY m.name, p.cid", table, column, ncols);
}

int SQLObjGetProc(sq_stmt *s, const char *cat, const char *owner, const char *proc, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT " LEAD "NULL AS PROCEDURE_CATALOG, NULL AS PROCEDURE_SCHEMA, PROC_NAME AS PROCEDURE_NAME, "
    "CASE WHEN EXISTS (SELECT 1 FROM SYS_PROCEDURE_PARAMS a WHERE a.PROC_NAME = p.PROC_NAME AND a.DIRECTION = 'RETURN') THEN 3 ELSE 2 END "
    "AS PROCEDURE_TYPE FROM SYS_PROCEDURES p WHERE (?1 IS NULL OR PROC_NAME LIKE ?1) ORDER BY PROC_NAME", proc, NULL, ncols);
}

int SQLObjGetProcColumns(sq_stmt *s, const char *cat, const char *owner, const char *proc, const char *param, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT NULL AS PROCEDURE_CATALOG, NULL AS PROCEDURE_SCHEMA, PROC_NAME AS PROCEDURE_NAME, "
    "PARAM_NAME AS PARAMETER_NAME, POSITION AS ORDINAL_POSITION, "
    "CASE UPPER(DIRECTION) WHEN 'INOUT' THEN 2 WHEN 'OUT' THEN 3 WHEN 'RETURN' THEN 4 ELSE 1 END AS PARAMETER_TYPE, "
    "0 AS PARAMETER_HASDEFAULT, NULL AS PARAMETER_DEFAULT, 1 AS IS_NULLABLE, STUB_DBTYPE(DATA_TYPE) AS DATA_TYPE, "
    "STUB_SIZE(DATA_TYPE, 0) AS CHARACTER_MAXIMUM_LENGTH, STUB_SIZE(DATA_TYPE, 0) AS CHARACTER_OCTET_LENGTH, "
    "STUB_SIZE(DATA_TYPE, 1) AS NUMERIC_PRECISION, STUB_SIZE(DATA_TYPE, 2) AS NUMERIC_SCALE, NULL AS DESCRIPTION, "
    "DATA_TYPE AS TYPE_NAME FROM SYS_PROCEDURE_PARAMS WHERE (?1 IS NULL OR PROC_NAME LIKE ?1) "
    "AND (?2 IS NULL OR PARAM_NAME LIKE ?2) ORDER BY PROC_NAME, POSITION", proc, param, ncols);
}

int SQLObjGetIndices(sq_stmt *s, const char *cat, const char *owner, const char *table, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT " LEAD "NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, m.name AS TABLE_NAME, "
    "NULL AS INDEX_CATALOG, NULL AS INDEX_SCHEMA, il.name AS INDEX_NAME, il.origin = 'pk' AS PRIMARY_KEY, "
    "il.\"unique\" AS \"UNIQUE\", "
    "0 AS CLUSTERED, 1 AS TYPE, NULL AS FILL_FACTOR, NULL AS INITIAL_SIZE, NULL AS NULLS, 0 AS SORT_BOOKMARKS, "
    "1 AS AUTO_UPDATE, NULL AS NULL_COLLATION, ii.seqno + 1 AS ORDINAL_POSITION, ii.name AS COLUMN_NAME, "
    "NULL AS COLUMN_GUID, NULL AS COLUMN_PROPID, CASE WHEN ii.desc THEN 2 ELSE 1 END AS COLLATION, "
    "NULL AS CARDINALITY, NULL AS PAGES, NULL AS FILTER_CONDITION, 0 AS INTEGRATED "
    "FROM sqlite_master m, pragma_index_list(m.name) il, pragma_index_xinfo(il.name) ii "
    "WHERE m.type = 'table' AND ii.key = 1 AND (?1 IS NULL OR m.name LIKE ?1) ORDER BY m.name, il.name, ii.seqno",
    table, NULL, ncols);
}

int SQLObjGetPrimaryKeys(sq_stmt *s, const char *cat, const char *owner, const char *table, short *ncols)
{
  (void)cat; (void)owner;
  return sq_catalog(s, "SELECT " LEAD "NULL AS TABLE_CATALOG, NULL AS TABLE_SCHEMA, m.name AS TABLE_NAME, "
    "p.name AS COLUMN_NAME, NULL AS COLUMN_GUID, NULL AS COLUMN_PROPID, p.pk AS ORDINAL, 'PK_' || m.name AS PK_NAME "
    "FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table' AND p.pk > 0 "
    "AND (?1 IS NULL OR m.name LIKE ?1) ORDER BY m.name, p.pk", table, NULL, ncols);
}
