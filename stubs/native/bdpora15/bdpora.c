/* Stand-in for bdpora15.dll, the native layer of the Oracle driver. Its tables are kept in an
   SQLite database file (see ../common/sqlstub.c); the catalogue views the driver's metadata
   queries read (SYS.ALL_OBJECTS, SYS.ALL_TAB_COLUMNS, SYS.ALL_INDEXES, SYS.ALL_ARGUMENTS, ...) are
   temporary views over SQLite's own catalogue, owned by the user who connected. Statements are
   taken in Oracle's dialect as far as those queries use it: the SYS schema, the (+) outer-join
   marker (the constraint view has a row for every index, so a plain join finds the same rows) and
   :N parameter markers. Numbers arrive in the record as text, dates in Oracle's 7-byte
   form, RAW data after a 2-byte length and large objects as locators. */
#include "../common/sqlstub.h"
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* physical types (RenverelParamPhyType) */
enum { PCHAR = 1, PFCHAR, PLCHAR, PLVCHAR, PLVCHARCLOB, PNUMBER, PORANUMBER, PDATE, PBINARY, PLVBINARY,
       PLVBINARYBLOB, PBFILE, PBOOLEAN };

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
  case PNUMBER: case PORANUMBER: return K_DEC;
  case PDATE: return K_ORADATE;
  case PBINARY: return K_VBIN;
  case PLVCHAR: case PLVCHARCLOB: case PLVBINARY: case PLVBINARYBLOB: case PBFILE: return K_LBIN;
  case PBOOLEAN: return K_I16;
  default: return K_STR;
  }
}

static int colkind(int phy)
{
  int k = kind(phy, 0);
  return k == K_LBIN ? K_LOB : k;
}

static const int cls_phy[] = { 0, PCHAR, PFCHAR, PLVCHARCLOB, PLVBINARYBLOB, PBINARY, PBINARY, PNUMBER, PNUMBER, PNUMBER,
                               PNUMBER, PNUMBER, PNUMBER, PNUMBER, PNUMBER, PDATE, PDATE, PDATE, PFCHAR };
static const char *cls_name[] = { "", "VARCHAR2", "CHAR", "CLOB", "BLOB", "RAW", "RAW", "NUMBER", "NUMBER", "NUMBER",
                                  "NUMBER", "NUMBER", "NUMBER", "NUMBER", "NUMBER", "DATE", "DATE", "TIMESTAMP(6)", "CHAR" };
static const int cls_prec[] = { 0, 0, 0, 0, 0, 0, 0, 3, 5, 10, 19, 1, 0, 0, 0, 0, 0, 0, 0 };

static void describe(sq_stmt *s, int i)
{
  sq_col *c = &s->cols[i];
  int len, prec, scale, cls = sq_class(c->decl, c->stype, &len, &prec, &scale);
  c->phy = cls_phy[cls];
  c->len = cls == C_GUID ? 38 : c->phy == PLVCHARCLOB || c->phy == PLVBINARYBLOB ? 4 : c->phy == PNUMBER ? 22 : len;
  c->prec = prec ? prec : cls_prec[cls];
  c->scale = scale; c->sub = 0;
}

/* Oracle type name and sizes of a declared type, for the catalogue views */
static void f_type(sqlite3_context *cx, int n, sqlite3_value **v)
{
  int len, prec, scale, what = sqlite3_value_int(v[1]);
  int cls = sq_class((const char *)sqlite3_value_text(v[0]), SQLITE_NULL, &len, &prec, &scale);
  (void)n;
  if (what == 0) sqlite3_result_text(cx, cls_name[cls], -1, SQLITE_STATIC);
  else if (what == 1) sqlite3_result_int(cx, cls == C_TS ? 11 : cls_phy[cls] == PDATE ? 7 : cls_phy[cls] == PNUMBER ? 22 : cls == C_GUID ? 38 : len ? len : 4000);
  else if (what == 2) { if (cls_phy[cls] == PNUMBER && (prec || cls_prec[cls])) sqlite3_result_int(cx, prec ? prec : cls_prec[cls]); else sqlite3_result_null(cx); }
  else if (cls == C_TS) sqlite3_result_int(cx, 6);
  else { if (cls_phy[cls] == PNUMBER && (prec || cls_prec[cls])) sqlite3_result_int(cx, scale); else sqlite3_result_null(cx); }
}

#define OWNER_OF(name) "CASE WHEN " SQ_SYSNAME(name) " THEN 'SYS' ELSE USER_NAME END"

static const char *views[] = {
  "ALL_OBJECTS AS SELECT " OWNER_OF("m.name") " AS OWNER, m.name AS OBJECT_NAME, UPPER(m.type) AS OBJECT_TYPE, "
    "'VALID' AS STATUS, m.rowid AS OBJECT_ID FROM sqlite_master m, STUB_USER WHERE m.type IN ('table', 'view') "
    "UNION ALL SELECT USER_NAME, PROC_NAME, CASE WHEN EXISTS (SELECT 1 FROM SYS_PROCEDURE_PARAMS a WHERE a.PROC_NAME = p.PROC_NAME "
    "AND UPPER(a.DIRECTION) = 'RETURN') THEN 'FUNCTION' ELSE 'PROCEDURE' END, 'VALID', -p.rowid FROM SYS_PROCEDURES p, STUB_USER",
  "ALL_TABLES AS SELECT OWNER, OBJECT_NAME AS TABLE_NAME FROM ALL_OBJECTS WHERE OBJECT_TYPE = 'TABLE'",
  "ALL_TAB_COLUMNS AS SELECT " OWNER_OF("m.name") " AS OWNER, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, "
    "p.cid + 1 AS COLUMN_ID, STUB_TYPE(p.type, 0) AS DATA_TYPE, NULL AS DATA_TYPE_MOD, STUB_TYPE(p.type, 1) AS DATA_LENGTH, "
    "STUB_TYPE(p.type, 2) AS DATA_PRECISION, STUB_TYPE(p.type, 3) AS DATA_SCALE, "
    "CASE WHEN p.\"notnull\" OR p.pk THEN 'N' ELSE 'Y' END AS NULLABLE, NULL AS LOW_VALUE, NULL AS HIGH_VALUE "
    "FROM sqlite_master m, pragma_table_info(m.name) p, STUB_USER WHERE m.type IN ('table', 'view')",
  /* real indexes, and one for a primary key that SQLite keeps in the row id */
  "STUB_INDEX_COLUMNS AS SELECT m.name AS TABLE_NAME, il.name AS INDEX_NAME, il.\"unique\" AS IS_UNIQUE, il.origin AS ORIGIN, "
    "ii.name AS COLUMN_NAME, ii.seqno + 1 AS COLUMN_POSITION, ii.desc AS IS_DESC "
    "FROM sqlite_master m, pragma_index_list(m.name) il, pragma_index_xinfo(il.name) ii WHERE m.type = 'table' AND ii.key = 1 "
    "UNION ALL SELECT m.name, 'PK_' || m.name, 1, 'pk', p.name, p.pk, 0 FROM sqlite_master m, pragma_table_info(m.name) p "
    "WHERE m.type = 'table' AND p.pk > 0 AND NOT EXISTS (SELECT 1 FROM pragma_index_list(m.name) x WHERE x.origin = 'pk')",
  "ALL_INDEXES AS SELECT DISTINCT " OWNER_OF("TABLE_NAME") " AS OWNER, INDEX_NAME, TABLE_NAME, "
    "CASE WHEN IS_UNIQUE THEN 'UNIQUE' ELSE 'NONUNIQUE' END AS UNIQUENESS FROM STUB_INDEX_COLUMNS, STUB_USER",
  "ALL_IND_COLUMNS AS SELECT " OWNER_OF("TABLE_NAME") " AS INDEX_OWNER, INDEX_NAME, TABLE_NAME, COLUMN_NAME, "
    "COLUMN_POSITION, CASE WHEN IS_DESC THEN 'DESC' ELSE 'ASC' END AS DESCEND FROM STUB_INDEX_COLUMNS, STUB_USER",
  "ALL_CONSTRAINTS AS SELECT DISTINCT " OWNER_OF("TABLE_NAME") " AS OWNER, INDEX_NAME AS CONSTRAINT_NAME, "
    "CASE ORIGIN WHEN 'pk' THEN 'P' WHEN 'u' THEN 'U' END AS CONSTRAINT_TYPE, TABLE_NAME FROM STUB_INDEX_COLUMNS, STUB_USER",
  "ALL_ARGUMENTS AS SELECT USER_NAME AS OWNER, a.PROC_NAME AS OBJECT_NAME, NULL AS PACKAGE_NAME, -p.rowid AS OBJECT_ID, "
    "CASE WHEN UPPER(a.DIRECTION) = 'RETURN' THEN NULL ELSE a.PARAM_NAME END AS ARGUMENT_NAME, "
    "CASE WHEN UPPER(a.DIRECTION) = 'RETURN' THEN 0 ELSE a.POSITION END AS POSITION, "
    "CASE UPPER(a.DIRECTION) WHEN 'INOUT' THEN 'IN/OUT' WHEN 'IN' THEN 'IN' ELSE 'OUT' END AS IN_OUT, "
    "STUB_TYPE(a.DATA_TYPE, 0) AS DATA_TYPE, STUB_TYPE(a.DATA_TYPE, 1) AS DATA_LENGTH, STUB_TYPE(a.DATA_TYPE, 2) AS DATA_PRECISION, "
    "STUB_TYPE(a.DATA_TYPE, 3) AS DATA_SCALE, NULL AS TYPE_NAME, 0 AS DATA_LEVEL "
    "FROM SYS_PROCEDURE_PARAMS a JOIN SYS_PROCEDURES p ON UPPER(p.PROC_NAME) = UPPER(a.PROC_NAME), STUB_USER "
    "UNION ALL SELECT USER_NAME, p.PROC_NAME, NULL, -p.rowid, NULL, 1, 'IN', NULL, NULL, NULL, NULL, NULL, 0 FROM SYS_PROCEDURES p, STUB_USER "
    "WHERE NOT EXISTS (SELECT 1 FROM SYS_PROCEDURE_PARAMS a WHERE UPPER(a.PROC_NAME) = UPPER(p.PROC_NAME))",
  "ALL_SYNONYMS AS SELECT NULL AS OWNER, NULL AS SYNONYM_NAME, NULL AS TABLE_NAME WHERE 0",
  "ALL_TYPES AS SELECT NULL AS TYPE_NAME WHERE 0",
  "ALL_USERS AS SELECT USER_NAME AS USERNAME FROM STUB_USER",
  "ROLE_SYS_PRIVS AS SELECT NULL AS ROLE WHERE 0",
  NULL
};

/* ---- entry points ---- */
int SQLInit(const char *vendor, const char *res) { (void)vendor; (void)res; return SQ_OK; }
int SQLExit(void) { return SQ_OK; }
int SQLAllocConnection(void **pp) { return sq_alloc_conn(pp); }

int SQLGetConnection(sq_conn *c, const char *db, const char *user, const char *pwd)
{
  int i, rc = sq_connect(c, db, user, pwd);
  sqlite3_stmt *st;
  char sql[4096];
  if (rc != SQ_OK) return rc;
  sqlite3_create_function(c->db, "STUB_TYPE", 2, SQLITE_UTF8, NULL, f_type, NULL, NULL);
  sqlite3_exec(c->db, "CREATE TEMP TABLE STUB_USER(USER_NAME VARCHAR(30))", 0, 0, 0);
  sqlite3_prepare_v2(c->db, "INSERT INTO STUB_USER VALUES (UPPER(?1))", -1, &st, NULL);
  sqlite3_bind_text(st, 1, user && *user ? user : "PUBLIC", -1, SQLITE_TRANSIENT);
  sqlite3_step(st);
  sqlite3_finalize(st);
  for (i = 0; views[i]; i++) {
    snprintf(sql, sizeof sql, "CREATE TEMP VIEW %s", views[i]);
    if (sqlite3_exec(c->db, sql, 0, 0, 0) != SQLITE_OK) { sq_seterr(c, sqlite3_errmsg(c->db)); return SQ_ERR; }
  }
  return SQ_OK;
}

int SQLDisConnect(sq_conn *c) { return sq_disconnect(c); }
int SQLFreeConnection(sq_conn *c) { return sq_free_conn(c); }

int SQLSetConnectionOption(sq_conn *c, int opt, int val) { return sq_set_conn_opt(c, opt, val, OPT_ISOLATION); }

int SQLTransact(sq_conn *c, int cmd, int id, int gid, int iso)
{
  (void)id; (void)gid; (void)iso;
  return sq_transact(c, cmd == TX_BEGIN ? 1 : cmd == TX_COMMIT ? 2 : 3);
}

int SQLGetStatement(sq_conn *c, void **pp)
{
  int rc = sq_alloc_stmt(c, pp);
  if (rc == SQ_OK) { sq_stmt *s = *pp; s->kind = kind; s->colkind = colkind; s->describe = describe; }
  return rc;
}

int SQLFreeStatement(sq_stmt *s, int type) { return sq_free_stmt(s, type == FREE_DROP); }

/* statement options change nothing in SQLite */
int SQLSetStatementOption(sq_stmt *s, int opt, int val) { (void)s; (void)opt; (void)val; return SQ_OK; }

/* drops the SYS schema from the catalogue views' names and the (+) outer-join marker */
int SQLPrepare(sq_stmt *s, const char *sql)
{
  char *t = sq_strdup(sql ? sql : ""), *r = t;
  const char *p = t;
  int rc;
  while (*p) {
    if (!strncasecmp(p, "SYS.", 4) && (p == t || !isalnum((unsigned char)p[-1]))) { p += 4; continue; }
    if (!strncmp(p, "(+)", 3)) { p += 3; continue; }
    *r++ = *p++;
  }
  *r = 0;
  rc = sq_prepare(s, t);
  free(t);
  return rc;
}

int SQLExecute(sq_stmt *s, short *ncols) { sq_read_indicators(s); return sq_execute(s, ncols); }
int SQLRowsAffected(sq_stmt *s, int *n) { *n = s->changes; return SQ_OK; }
int SQLGetNextCursor(sq_stmt *s, short *ncols) { (void)s; *ncols = 0; return SQ_NODATA; }
int SQLGetError(sq_conn *c, sq_stmt *s, char *buf, int size, short *len) { return sq_error(c, s, buf, size, len); }
int SQLGetRecord(sq_stmt *s) { return sq_fetch(s); }

/* ---- reading the record buffer ---- */
int SQLGetTimeStamp(const unsigned char *o, sq_ts *dest)
{
  memset(dest, 0, sizeof *dest);
  dest->year = (o[0] - 100) * 100 + (o[1] - 100); dest->month = o[2]; dest->day = o[3];
  dest->hour = o[4] - 1; dest->minute = o[5] - 1; dest->second = o[6] - 1;
  return SQ_OK;
}

int SQLGetDecimalAsString(const char *rec, char *dest, short phy, short prec, short scale)
{
  (void)phy; (void)prec; (void)scale;
  strcpy(dest, rec);
  return SQ_OK;
}

int SQLGetBlob(sq_conn *c, sq_stmt *s, short col, short phy, const void *rec, void *dest, int len)
{
  (void)s; (void)col; (void)phy;
  return sq_lob_read(c, rec, dest, len);
}

int SQLGetBytes(const unsigned char *rec, void *dest, short phy, int len)
{
  short n;
  (void)phy;
  memcpy(&n, rec, 2);
  memcpy(dest, rec + 2, n < len ? n : len);
  return SQ_OK;
}

int SQLGetString(const char *rec, char *dest, int len) { memcpy(dest, rec, len); dest[len] = 0; return SQ_OK; }

int SQLGetBlobLength(sq_conn *c, sq_stmt *s, short col, const void *rec, int *len)
{
  (void)s; (void)col;
  return sq_lob_length(c, rec, len);
}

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
                    int len, void *data, short *ind, int type)
{
  (void)name; (void)sub;
  if (phy == PBOOLEAN) data = NULL;
  return sq_set_param(s, n, phy, phy == PLVCHAR || phy == PLVCHARCLOB, prec, scale, len, data, ind,
                      type == DIR_OUT ? 1 : type == DIR_INOUT ? 2 : type == DIR_RET ? 3 : 0);
}
