/* Stand-in for DbxIntf.dll, the flat entry points of the dbExpress driver interface (GetSQLDriver and the
   ISQLDriver_, ISQLConnection_, ISQLCommand_, ISQLCursor_ and ISQLMetaData_ calls), with one driver behind it:
   the database is an SQLite file (see ../common/sqlstub.c). Values travel in the driver's layouts: strings as
   zero-terminated text, dates as day numbers from 1 Jan 0001 (that day is 1), times as milliseconds of the day,
   date-times as milliseconds from day 0, timestamps as the year..fraction record. Stored procedures are rows of SYS_PROCEDURES and
   SYS_PROCEDURE_PARAMS, as the common core keeps them. */
#include "../common/sqlstub.h"
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* status codes */
#define OK 0
#define E_INVALIDHNDL 4
#define E_NOTSUPPORTED 5
#define E_EOF 10
#define E_NODATA 100
#define E_SQL 101

/* logical field types and subtypes */
enum { fUNKNOWN, fZSTRING, fDATE, fBLOB, fBOOL, fINT16, fINT32, fFLOAT, fBCD, fBYTES, fTIME, fTIMESTAMP, fUINT16,
       fUINT32, fFLOATIEEE, fVARBYTES, fLOCKINFO, fCURSOR, fINT64, fUINT64, fADT, fARRAY, fREF, fTABLE, fDATETIME,
       fFMTBCD };
#define stMEMO 22
#define stBINARY 23
#define stFMTMEMO 24
#define stFIXED 31

/* options */
#define CONN_CALLBACK 9
#define CONN_CALLBACKINFO 12
#define CONN_MAXACTIVECOMM 14
#define CONN_TXNISOLATION 6
#define CONN_QUALIFIEDNAME 0x1a
#define CONN_CATALOGNAME 0x1b
#define CONN_SCHEMANAME 0x1c
#define CONN_OBJECTNAME 0x1d
#define CONN_QUOTEDOBJECTNAME 0x1e
#define META_SUPPORTSTRANSACTION 5
#define META_OBJECTQUOTECHAR 11
#define COMM_STOREDPROC 7

/* trace categories, as the monitor numbers them */
enum { trPREPARE, trEXECUTE, trERROR, trSTMT, trCONNECT, trTRANSACT };

#pragma pack(push, 1)
typedef struct { char text[1024]; int category; int client; unsigned short length; } trace_desc;
#pragma pack(pop)

typedef int (*trace_cb)(int category, void *desc);

typedef struct { int dummy; } driver;

typedef struct {
  sq_conn *sq;
  trace_cb cb;
  int cbinfo;
  char qualified[256];
} conn;

typedef struct { conn *c; } meta;

typedef struct {
  conn *c;
  sq_stmt *st;
  int storedproc;
  void *buf[SQ_MAXPARS];
  int type[SQ_MAXPARS];
} command;

/* a cursor reads the rows of a statement; a metadata cursor owns its statement */
typedef struct { conn *c; sq_stmt *st; int owns; } cursor;

static void trace(conn *c, int category, const char *fmt, const char *arg)
{
  trace_desc d;
  if (!c || !c->cb || !c->cbinfo) return;
  memset(&d, 0, sizeof d);
  snprintf(d.text, sizeof d.text, fmt, arg ? arg : "");
  d.category = category;
  d.client = c->cbinfo;
  d.length = (unsigned short)strlen(d.text);
  c->cb(category, &d);
}

static int fail(conn *c)
{
  trace(c, trERROR, "%s", c->sq->err);
  return E_SQL;
}

/* ---- type mapping ---- */
static int kind(int phy, int sub) { (void)sub; return phy; } /* parameters arrive already as value kinds */

static void describe(sq_stmt *s, int i)
{
  sq_col *c = &s->cols[i];
  int len, prec, scale, cls = sq_class(c->decl, c->stype, &len, &prec, &scale);
  c->sub = 0; c->scale = 0; c->prec = 0;
  switch (cls) {
  case C_VARCHAR: case C_CHAR: case C_GUID:
    c->phy = fZSTRING; c->prec = cls == C_GUID ? 38 : len; c->len = c->prec + 1;
    if (cls == C_CHAR) c->sub = stFIXED;
    break;
  case C_TEXT: c->phy = fBLOB; c->sub = stMEMO; c->len = 0; break;
  case C_BLOB: case C_BINARY: case C_VARBINARY: c->phy = fBLOB; c->sub = stBINARY; c->len = 0; break;
  case C_TINY: case C_SMALL: c->phy = fINT16; c->len = 2; break;
  case C_BIT: c->phy = fBOOL; c->len = 2; break;
  case C_INT: c->phy = fINT32; c->len = 4; break;
  case C_BIG: c->phy = fINT64; c->len = 8; break;
  case C_DATE: c->phy = fDATE; c->len = 4; break;
  case C_TIME: c->phy = fTIME; c->len = 4; break;
  case C_TS: c->phy = fDATETIME; c->len = sizeof(sq_ts); break;
  default: c->phy = fFLOAT; c->len = 8; break; /* REAL, DOUBLE, DECIMAL */
  }
}

/* the type of a declared SQL type, for the procedure-parameter metadata: what = 0 type, 1 subtype, 2 size */
static void f_dbxtype(sqlite3_context *cx, int n, sqlite3_value **v)
{
  sq_stmt s;
  (void)n;
  memset(&s, 0, sizeof s);
  snprintf(s.cols[0].decl, sizeof s.cols[0].decl, "%s", v[0] ? (const char *)sqlite3_value_text(v[0]) : "");
  s.cols[0].stype = SQLITE_NULL;
  describe(&s, 0);
  switch (sqlite3_value_int(v[1])) {
  case 0: sqlite3_result_int(cx, s.cols[0].phy); break;
  case 1: sqlite3_result_int(cx, s.cols[0].sub); break;
  default: sqlite3_result_int(cx, s.cols[0].phy == fZSTRING ? s.cols[0].prec : s.cols[0].len ? s.cols[0].len : 255); break;
  }
}

/* a packed decimal (digit count, scale and sign, two digits a byte) as text */
static void bcd_text(const unsigned char *b, char *out)
{
  int digits = b[0], places = b[1] & 63, i, n = 0;
  if (b[1] & 128) out[n++] = '-';
  for (i = 0; i < digits; i++) {
    if (i == digits - places) { if (i == 0) out[n++] = '0'; out[n++] = '.'; }
    out[n++] = '0' + ((i & 1) ? b[2 + i / 2] & 15 : b[2 + i / 2] >> 4);
  }
  if (!digits) out[n++] = '0';
  out[n] = 0;
}

/* writes a value (column col of the current row, or output parameter col) in the layout of type */
static int put_value(sq_stmt *s, int col, int isparam, int type, void *dest, int len, int *isnull)
{
  int ind = 0, rc, k;
  sq_ts ts;
  switch (type) {
  case fZSTRING: k = K_STR; break;
  case fBOOL: case fINT16: case fUINT16: k = K_I16; len = 2; break;
  case fINT32: case fUINT32: k = K_I32; len = 4; break;
  case fINT64: k = K_I64; len = 8; break;
  case fFLOAT: k = K_F64; len = 8; break;
  case fDATETIME: k = K_TS; break;
  case fDATE: case fTIME: case fTIMESTAMP: k = K_TS; break;
  default: k = K_BYTES; break;
  }
  if (type == fDATE || type == fTIME || type == fTIMESTAMP) {
    rc = isparam ? sq_copy_param(s, col, k, &ts, sizeof ts, &ind) : sq_copy(s, col, k, &ts, sizeof ts, &ind);
    if (rc == SQ_OK && ind != -1) {
      int day = (int)sq_day_number(ts.year, ts.month, ts.day);
      int ms = ((ts.hour * 60 + ts.minute) * 60 + ts.second) * 1000 + (int)ts.fraction;
      if (type == fDATE) memcpy(dest, &day, 4);
      else if (type == fTIME) memcpy(dest, &ms, 4);
      else { double v = (double)day * 86400000.0 + ms; memcpy(dest, &v, 8); }
    }
  } else if (type == fBCD || type == fFMTBCD) {
    return E_NOTSUPPORTED;
  } else
    rc = isparam ? sq_copy_param(s, col, k, dest, len, &ind) : sq_copy(s, col, k, dest, len, &ind);
  if (rc != SQ_OK) return E_SQL;
  *isnull = ind == -1;
  return OK;
}

/* ---- driver ---- */
int GetSQLDriver(int lib, const char *func, const char *vendor, const char *resfile, driver **drv)
{
  (void)lib; (void)func; (void)vendor; (void)resfile;
  *drv = calloc(1, sizeof(driver));
  return OK;
}

int ISQLDriver_getSQLConnection(driver *d, conn **pc)
{
  conn *c;
  if (!d) return E_INVALIDHNDL;
  c = calloc(1, sizeof *c);
  sq_alloc_conn((void **)&c->sq);
  *pc = c;
  return OK;
}

int ISQLDriver_SetOption(driver *d, int opt, int value) { (void)d; (void)opt; (void)value; return OK; }
int ISQLDriver_release(driver *d) { free(d); return OK; }

/* ---- connection ---- */
int ISQLConnection_connect(conn *c, const char *database, const char *user, const char *password)
{
  if (!c) return E_INVALIDHNDL;
  trace(c, trCONNECT, "CONNECT %s", database);
  if (sq_connect(c->sq, database, user, password) != SQ_OK) return fail(c);
  sqlite3_create_function(c->sq->db, "DBX_TYPE", 2, SQLITE_UTF8, NULL, f_dbxtype, NULL, NULL);
  return OK;
}

int ISQLConnection_disconnect(conn *c)
{
  if (!c) return E_INVALIDHNDL;
  trace(c, trCONNECT, "DISCONNECT", NULL);
  sq_disconnect(c->sq);
  return OK;
}

int ISQLConnection_release(conn *c) { if (c) { sq_free_conn(c->sq); free(c); } return OK; }

int ISQLConnection_getSQLCommand(conn *c, command **pcmd)
{
  command *m;
  if (!c) return E_INVALIDHNDL;
  m = calloc(1, sizeof *m);
  m->c = c;
  if (sq_alloc_stmt(c->sq, (void **)&m->st) != SQ_OK) { free(m); return fail(c); }
  m->st->kind = kind; m->st->describe = describe;
  *pcmd = m;
  return OK;
}

int ISQLConnection_getSQLMetaData(conn *c, meta **pm)
{
  if (!c) return E_INVALIDHNDL;
  *pm = calloc(1, sizeof(meta));
  (*pm)->c = c;
  return OK;
}

/* the value is an integer, a callback or a string; all come in one register */
int ISQLConnection_SetOption(conn *c, int opt, intptr_t value)
{
  if (!c) return E_INVALIDHNDL;
  switch (opt) {
  case CONN_CALLBACK: c->cb = (trace_cb)value; break;
  case CONN_CALLBACKINFO: c->cbinfo = (int)value; break;
  case CONN_QUALIFIEDNAME: snprintf(c->qualified, sizeof c->qualified, "%s", value ? (const char *)value : ""); break;
  case CONN_TXNISOLATION: sq_set_conn_opt(c->sq, 0, value == 2 ? 0 : 1, 0); break; /* 2 is a dirty read */
  default: break;
  }
  return OK;
}

/* the object name set last: its parts unquoted, or each part quoted */
static void object_name(const char *name, int quoted, char *out, int size)
{
  int n = 0, start = 1;
  for (; *name && n < size - 3; name++) {
    if (*name == '"') continue;
    if (start && quoted) out[n++] = '"';
    start = 0;
    if (*name == '.') { if (quoted) out[n++] = '"'; out[n++] = '.'; start = 1; continue; }
    out[n++] = *name;
  }
  if (quoted && !start) out[n++] = '"';
  out[n] = 0;
}

int ISQLConnection_GetOption(conn *c, int opt, void *value, short max, short *len)
{
  char text[520];
  if (!c) return E_INVALIDHNDL;
  switch (opt) {
  case CONN_MAXACTIVECOMM: *(unsigned *)value = 0; *len = 4; return OK;
  case CONN_CATALOGNAME: case CONN_SCHEMANAME: text[0] = 0; break;
  case CONN_OBJECTNAME: object_name(c->qualified, 0, text, sizeof text); break;
  case CONN_QUOTEDOBJECTNAME: object_name(c->qualified, 1, text, sizeof text); break;
  default: *len = 0; return E_NOTSUPPORTED;
  }
  snprintf(value, max, "%s", text);
  *len = (short)strlen(value);
  return OK;
}

static int transact(conn *c, int op, const char *name)
{
  if (!c) return E_INVALIDHNDL;
  trace(c, trTRANSACT, "%s", name);
  return sq_transact(c->sq, op) == SQ_OK ? OK : fail(c);
}

int ISQLConnection_beginTransaction(conn *c, void *desc) { (void)desc; return transact(c, 1, "BEGIN TRANSACTION"); }
int ISQLConnection_commit(conn *c, void *desc) { (void)desc; return transact(c, 2, "COMMIT"); }
int ISQLConnection_rollback(conn *c, void *desc) { (void)desc; return transact(c, 3, "ROLLBACK"); }

static int error_text(conn *c, char *buf) { if (!c) return E_INVALIDHNDL; strcpy(buf, c->sq->err); return OK; }
static int error_len(conn *c, short *len) { if (!c) return E_INVALIDHNDL; *len = (short)strlen(c->sq->err); return OK; }

int ISQLConnection_getErrorMessage(conn *c, char *buf) { return error_text(c, buf); }
int ISQLConnection_getErrorMessageLen(conn *c, short *len) { return error_len(c, len); }

/* ---- command ---- */
int ISQLCommand_SetOption(command *m, int opt, intptr_t value)
{
  if (!m) return E_INVALIDHNDL;
  if (opt == COMM_STOREDPROC) m->storedproc = (int)value;
  return OK;
}

/* Takes a copy of the value: the caller frees its buffer when the call returns. The value goes to the core as
   one of its kinds; dates, times and decimals as text. */
int ISQLCommand_setParameter(command *m, unsigned short n, unsigned short child, unsigned dir, unsigned short type,
                             unsigned short sub, int prec, int scale, unsigned length, const void *data, int isnull)
{
  int k, len = (int)length;
  short ind = isnull ? -1 : 0;
  char *b;
  (void)child;
  if (!m) return E_INVALIDHNDL;
  if (n < 1 || n > SQ_MAXPARS) { sq_seterr(m->c->sq, "Parameter number out of range"); return E_SQL; }
  free(m->buf[n - 1]);
  b = m->buf[n - 1] = calloc(1, (len > 64 ? len : 64) + 8);
  m->type[n - 1] = type;
  switch (type) {
  case fZSTRING: k = K_STR; if (data && !isnull && len > 0) memcpy(b, data, strnlen(data, len)); len = (int)strlen(b); break;
  case fBOOL: case fINT16: case fUINT16: k = K_I16; len = 2; break;
  case fINT32: case fUINT32: k = K_I32; len = 4; break;
  case fINT64: k = K_I64; len = 8; break;
  case fFLOAT: k = K_F64; len = len == 4 ? 4 : 8; break;
  case fDATETIME: k = K_TS; len = sizeof(sq_ts); break;
  case fDATE: case fTIME: case fTIMESTAMP: case fBCD: case fFMTBCD: k = K_STR; break;
  case fBLOB: k = K_LBIN; break;
  case fVARBYTES: k = K_VBIN; break;
  default: k = K_BYTES; break;
  }
  if (data && !isnull) {
    if (type == fDATE) sq_day_text(*(const int *)data, b);
    else if (type == fTIME) sq_time_text(*(const int *)data, b);
    else if (type == fTIMESTAMP) sq_stamp_text(*(const double *)data, b);
    else if (type == fBCD || type == fFMTBCD) bcd_text(data, b);
    else if (k == K_LBIN) {
      if (sub == stMEMO || sub == stFMTMEMO) len = (int)strnlen(data, len); /* a memo comes zero-terminated */
      memcpy(b, &len, 4); memcpy(b + 4, data, len);
    }
    else if (k != K_STR) memcpy(b, data, len);
    if (k == K_STR) len = (int)strlen(b);
  }
  (void)prec;
  return sq_set_param(m->st, n, k, type == fBLOB && (sub == stMEMO || sub == stFMTMEMO), prec, scale, len, b, &ind,
                      dir == 2 ? 1 : dir == 3 ? 2 : dir == 4 ? 3 : 0) == SQ_OK ? OK : E_SQL;
}

int ISQLCommand_getParameter(command *m, unsigned short n, unsigned short child, void *value, int length, int *isblank)
{
  int isnull = 0, rc;
  (void)child;
  if (!m) return E_INVALIDHNDL;
  if (n < 1 || n > SQ_MAXPARS) { sq_seterr(m->c->sq, "Parameter number out of range"); return E_SQL; }
  rc = put_value(m->st, n, 1, m->type[n - 1], value, m->type[n - 1] == fZSTRING ? length + 1 : length, &isnull);
  *isblank = isnull;
  return rc;
}

int ISQLCommand_prepare(command *m, const char *sql, unsigned short nparams)
{
  char *call;
  (void)nparams;
  if (!m) return E_INVALIDHNDL;
  trace(m->c, trPREPARE, "%s", sql);
  if (!m->storedproc) return sq_prepare(m->st, sql) == SQ_OK ? OK : fail(m->c);
  call = malloc(strlen(sql) + 8);
  sprintf(call, "CALL %s", sql);
  sq_prepare(m->st, call);
  free(call);
  return OK;
}

static int open_cursor(command *m, cursor **pcur)
{
  short ncols = 0;
  *pcur = NULL;
  if (sq_execute(m->st, &ncols) != SQ_OK) return fail(m->c);
  if (ncols > 0) {
    cursor *cur = calloc(1, sizeof *cur);
    cur->c = m->c; cur->st = m->st;
    *pcur = cur;
  }
  return OK;
}

int ISQLCommand_execute(command *m, cursor **pcur)
{
  if (!m) return E_INVALIDHNDL;
  trace(m->c, trEXECUTE, "%s", m->st->sql);
  return open_cursor(m, pcur);
}

int ISQLCommand_executeImmediate(command *m, const char *sql, cursor **pcur)
{
  if (!m) return E_INVALIDHNDL;
  trace(m->c, trEXECUTE, "%s", sql);
  sq_prepare(m->st, sql);
  return open_cursor(m, pcur);
}

int ISQLCommand_getNextCursor(command *m, cursor **pcur) { (void)m; *pcur = NULL; return E_NODATA; }
int ISQLCommand_getRowsAffected(command *m, unsigned *rows) { if (!m) return E_INVALIDHNDL; *rows = (unsigned)m->st->changes; return OK; }
int ISQLCommand_close(command *m) { if (!m) return E_INVALIDHNDL; sq_free_stmt(m->st, 0); return OK; }

int ISQLCommand_release(command *m)
{
  int i;
  if (!m) return E_INVALIDHNDL;
  sq_free_stmt(m->st, 1);
  for (i = 0; i < SQ_MAXPARS; i++) free(m->buf[i]);
  free(m);
  return OK;
}

int ISQLCommand_getErrorMessage(command *m, char *buf) { return error_text(m ? m->c : NULL, buf); }
int ISQLCommand_getErrorMessageLen(command *m, short *len) { return error_len(m ? m->c : NULL, len); }

/* ---- cursor ---- */
#define COL(cur, n) (&(cur)->st->cols[(n) - 1])
#define CHECKCOL(cur, n) do { if (!(cur)) return E_INVALIDHNDL; \
  if ((n) < 1 || (n) > (cur)->st->ncols) { sq_seterr((cur)->c->sq, "Column number out of range"); return E_SQL; } } while (0)

int ISQLCursor_GetOption(cursor *cur, int opt, void *value, short max, short *len) { (void)cur; (void)opt; (void)value; (void)max; *len = 0; return E_NOTSUPPORTED; }
int ISQLCursor_getErrorMessage(cursor *cur, char *buf) { return error_text(cur ? cur->c : NULL, buf); }
int ISQLCursor_getErrorMessageLen(cursor *cur, short *len) { return error_len(cur ? cur->c : NULL, len); }
int ISQLCursor_getColumnCount(cursor *cur, unsigned short *n) { if (!cur) return E_INVALIDHNDL; *n = (unsigned short)cur->st->ncols; return OK; }

/* names are cut to 31 characters, the room of the field descriptor */
int ISQLCursor_getColumnNameLength(cursor *cur, unsigned short n, unsigned short *len)
{
  CHECKCOL(cur, n);
  *len = (unsigned short)strnlen(COL(cur, n)->name, 31);
  return OK;
}

int ISQLCursor_getColumnName(cursor *cur, unsigned short n, char *name)
{
  CHECKCOL(cur, n);
  snprintf(name, 32, "%s", COL(cur, n)->name);
  return OK;
}

int ISQLCursor_getColumnType(cursor *cur, unsigned short n, unsigned short *type, unsigned short *sub)
{
  CHECKCOL(cur, n);
  *type = (unsigned short)COL(cur, n)->phy; *sub = (unsigned short)COL(cur, n)->sub;
  return OK;
}

int ISQLCursor_getColumnLength(cursor *cur, unsigned short n, unsigned *len) { CHECKCOL(cur, n); *len = (unsigned)COL(cur, n)->len; return OK; }
int ISQLCursor_getColumnPrecision(cursor *cur, unsigned short n, short *prec) { CHECKCOL(cur, n); *prec = (short)COL(cur, n)->prec; return OK; }
int ISQLCursor_getColumnScale(cursor *cur, unsigned short n, short *scale) { CHECKCOL(cur, n); *scale = (short)COL(cur, n)->scale; return OK; }
int ISQLCursor_isNullable(cursor *cur, unsigned short n, int *b) { CHECKCOL(cur, n); *b = COL(cur, n)->nullable ? 1 : 0; return OK; }
int ISQLCursor_isReadOnly(cursor *cur, unsigned short n, int *b) { CHECKCOL(cur, n); *b = 0; return OK; }

int ISQLCursor_next(cursor *cur)
{
  int rc;
  if (!cur) return E_INVALIDHNDL;
  rc = sq_fetch(cur->st);
  return rc == SQ_OK ? OK : rc == SQ_NODATA ? E_EOF : fail(cur->c);
}

int ISQLCursor_release(cursor *cur)
{
  if (!cur) return E_INVALIDHNDL;
  sq_free_stmt(cur->st, cur->owns);
  free(cur);
  return OK;
}

static int get(cursor *cur, unsigned short n, int type, void *value, int len, int *blank)
{
  int isnull = 0, rc;
  CHECKCOL(cur, n);
  rc = put_value(cur->st, n, 0, type, value, len, &isnull);
  if (rc == E_SQL) return fail(cur->c);
  *blank = isnull;
  return rc;
}

int ISQLCursor_getString(cursor *cur, unsigned short n, void *v, int *blank) { CHECKCOL(cur, n); return get(cur, n, fZSTRING, v, COL(cur, n)->prec + 1, blank); }
int ISQLCursor_getShort(cursor *cur, unsigned short n, void *v, int *blank) { return get(cur, n, fINT16, v, 2, blank); }
/* 018 reads a BIGINT (fINT64) column through getLong too: it comes in its 8 bytes */
int ISQLCursor_getLong(cursor *cur, unsigned short n, void *v, int *blank) { CHECKCOL(cur, n); return get(cur, n, COL(cur, n)->phy == fINT64 ? fINT64 : fINT32, v, 4, blank); }
int ISQLCursor_getDouble(cursor *cur, unsigned short n, void *v, int *blank) { return get(cur, n, fFLOAT, v, 8, blank); }
int ISQLCursor_getBcd(cursor *cur, unsigned short n, void *v, int *blank) { return get(cur, n, fBCD, v, 34, blank); }
int ISQLCursor_getTimeStamp(cursor *cur, unsigned short n, void *v, int *blank) { return get(cur, n, fDATETIME, v, sizeof(sq_ts), blank); }
int ISQLCursor_getTime(cursor *cur, unsigned short n, void *v, int *blank) { return get(cur, n, fTIME, v, 4, blank); }
int ISQLCursor_getDate(cursor *cur, unsigned short n, void *v, int *blank) { return get(cur, n, fDATE, v, 4, blank); }
int ISQLCursor_getBytes(cursor *cur, unsigned short n, void *v, int *blank) { CHECKCOL(cur, n); return get(cur, n, fBYTES, v, COL(cur, n)->prec, blank); }

int ISQLCursor_getBlobSize(cursor *cur, unsigned short n, unsigned *len, int *blank)
{
  int l = 0, ind = 0;
  CHECKCOL(cur, n);
  if (sq_blob_length(cur->st, n, &l, &ind) != SQ_OK) return fail(cur->c);
  *len = (unsigned)l; *blank = ind == -1;
  return OK;
}

int ISQLCursor_getBlob(cursor *cur, unsigned short n, void *v, int *blank, unsigned len) { return get(cur, n, fBLOB, v, (int)len, blank); }

/* ---- metadata: each query opens a cursor that owns its statement ---- */
int ISQLMetaData_SetOption(meta *md, int opt, intptr_t value) { (void)md; (void)opt; (void)value; return OK; }

int ISQLMetaData_GetOption(meta *md, int opt, void *value, short max, short *len)
{
  (void)md; (void)max;
  switch (opt) {
  case META_OBJECTQUOTECHAR: *(char *)value = '"'; *len = 1; return OK;
  case META_SUPPORTSTRANSACTION: *(int *)value = 1; *len = 4; return OK;
  default: *len = 0; return E_NOTSUPPORTED;
  }
}

/* a catalog query (sq_catalog's SQL with two names, or sq_tables' head with a table and type) on a cursor that
   owns its statement */
static int catalog_query(meta *md, const char *sql, const char *a, const char *b, int type, cursor **pcur)
{
  sq_stmt *s;
  short ncols;
  cursor *cur;
  *pcur = NULL;
  if (!md) return E_INVALIDHNDL;
  if (sq_alloc_stmt(md->c->sq, (void **)&s) != SQ_OK) return fail(md->c);
  s->kind = kind; s->describe = describe;
  if ((type < 0 ? sq_catalog(s, sql, a, b, &ncols) : sq_tables(s, sql, a, type, &ncols)) != SQ_OK) {
    sq_free_stmt(s, 1);
    return fail(md->c);
  }
  cur = calloc(1, sizeof *cur);
  cur->c = md->c; cur->st = s; cur->owns = 1;
  *pcur = cur;
  return OK;
}

static int catalog(meta *md, const char *sql, const char *a, const char *b, cursor **pcur)
{
  return catalog_query(md, sql, a, b, -1, pcur);
}

int ISQLMetaData_getObjectList(meta *md, int type, cursor **pcur) { (void)md; (void)type; *pcur = NULL; return E_NOTSUPPORTED; }

int ISQLMetaData_getTables(meta *md, const char *table, unsigned type, cursor **pcur)
{
  return catalog_query(md, "SELECT NULL AS CATALOG_NAME, NULL AS SCHEMA_NAME, TABLE_NAME, "
                       "CASE TABLE_TYPE WHEN 'TABLE' THEN 1 WHEN 'VIEW' THEN 2 ELSE 4 END AS TABLE_TYPE",
                       table, NULL, (int)type, pcur);
}

int ISQLMetaData_getColumns(meta *md, const char *table, const char *column, unsigned type, cursor **pcur)
{
  (void)type;
  return catalog(md, "SELECT NULL AS CATALOG_NAME, NULL AS SCHEMA_NAME, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, "
    "p.cid + 1 AS COLUMN_POSITION, p.type AS COLUMN_TYPENAME, DBX_TYPE(p.type, 0) AS COLUMN_DATATYPE, "
    "DBX_TYPE(p.type, 1) AS COLUMN_SUBTYPE, DBX_TYPE(p.type, 2) AS COLUMN_LENGTH, "
    "NOT (p.\"notnull\" OR p.pk) AS COLUMN_NULLABLE FROM sqlite_master m, pragma_table_info(m.name) p "
    "WHERE m.type IN ('table', 'view') AND (?1 IS NULL OR m.name LIKE ?1) AND (?2 IS NULL OR p.name LIKE ?2) "
    "ORDER BY m.name, p.cid", table, column, pcur);
}

/* index types: 1 non-unique, 2 unique, 4 primary key; a rowid table's key is listed under PK_<table> */
int ISQLMetaData_getIndices(meta *md, const char *table, unsigned type, cursor **pcur)
{
  (void)type;
  return catalog(md, "SELECT NULL AS CATALOG_NAME, NULL AS SCHEMA_NAME, m.name AS TABLE_NAME, il.name AS INDEX_NAME, "
    "ii.name AS COLUMN_NAME, ii.seqno + 1 AS COLUMN_POSITION, "
    "CASE WHEN il.origin = 'pk' THEN 6 WHEN il.\"unique\" THEN 2 ELSE 1 END AS INDEX_TYPE, "
    "CASE WHEN ii.desc THEN 'D' ELSE 'A' END AS SORT_ORDER "
    "FROM sqlite_master m, pragma_index_list(m.name) il, pragma_index_xinfo(il.name) ii "
    "WHERE m.type = 'table' AND ii.key = 1 AND (?1 IS NULL OR m.name LIKE ?1) "
    "UNION ALL SELECT NULL, NULL, m.name, 'PK_' || m.name, p.name, p.pk, 6, 'A' "
    "FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table' AND p.pk > 0 "
    "AND (?1 IS NULL OR m.name LIKE ?1) AND NOT EXISTS (SELECT 1 FROM pragma_index_list(m.name) x WHERE x.origin = 'pk') "
    "ORDER BY 3, 4, 6", table, NULL, pcur);
}

int ISQLMetaData_getProcedures(meta *md, const char *proc, unsigned type, cursor **pcur)
{
  (void)type;
  return catalog(md, "SELECT NULL AS CATALOG_NAME, NULL AS SCHEMA_NAME, PROC_NAME, 1 AS PROC_TYPE, "
    "(SELECT COUNT(*) FROM SYS_PROCEDURE_PARAMS a WHERE a.PROC_NAME = p.PROC_NAME AND UPPER(a.DIRECTION) IN ('IN', 'INOUT')) AS IN_PARAMS, "
    "(SELECT COUNT(*) FROM SYS_PROCEDURE_PARAMS a WHERE a.PROC_NAME = p.PROC_NAME AND UPPER(a.DIRECTION) IN ('OUT', 'INOUT', 'RETURN')) AS OUT_PARAMS "
    "FROM SYS_PROCEDURES p WHERE (?1 IS NULL OR PROC_NAME LIKE ?1) ORDER BY PROC_NAME", proc, NULL, pcur);
}

/* parameter types: 1 in, 2 out, 3 in/out, 4 result */
int ISQLMetaData_getProcedureParams(meta *md, const char *proc, const char *param, cursor **pcur)
{
  return catalog(md, "SELECT NULL AS CATALOG_NAME, NULL AS SCHEMA_NAME, PROC_NAME, PARAM_NAME, "
    "CASE UPPER(DIRECTION) WHEN 'OUT' THEN 2 WHEN 'INOUT' THEN 3 WHEN 'RETURN' THEN 4 ELSE 1 END AS PARAM_TYPE, "
    "DBX_TYPE(DATA_TYPE, 0) AS PARAM_DATATYPE, DBX_TYPE(DATA_TYPE, 1) AS PARAM_SUBTYPE, "
    "DBX_TYPE(DATA_TYPE, 2) AS PARAM_PRECISION, 0 AS PARAM_SCALE, DBX_TYPE(DATA_TYPE, 2) AS PARAM_LENGTH, "
    "POSITION AS PARAM_POSITION, 1 AS PARAM_NULLABLE FROM SYS_PROCEDURE_PARAMS "
    "WHERE (?1 IS NULL OR UPPER(PROC_NAME) = UPPER(?1)) AND (?2 IS NULL OR PARAM_NAME LIKE ?2) ORDER BY POSITION",
    proc, param, pcur);
}

int ISQLMetaData_getErrorMessage(meta *md, char *buf) { return error_text(md ? md->c : NULL, buf); }
int ISQLMetaData_getErrorMessageLen(meta *md, short *len) { return error_len(md ? md->c : NULL, len); }
int ISQLMetaData_release(meta *md) { free(md); return OK; }
