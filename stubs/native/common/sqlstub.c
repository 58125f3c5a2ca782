/* Stand-in for the vendor database engines behind the native driver layers: the SQLite-backed
   core that bdpmsa15/bdpmss15, bdpdb215 and bdpora15 share. Connections open an SQLite database
   file, statements run on it, rows and output parameters are converted to the layouts the
   drivers read. Stored procedures are rows of SYS_PROCEDURES (name, body): the body is SQL whose
   ?N stands for the call's N-th parameter; its first row fills the output parameters, or, when
   the call has none, its rows are the result set. */
#define _GNU_SOURCE
#include "sqlstub.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

char *sq_strdup(const char *s) { char *d = malloc(strlen(s) + 1); strcpy(d, s); return d; }

void sq_seterr(sq_conn *c, const char *msg) { if (c) snprintf(c->err, sizeof c->err, "%s", msg); }

static int dberr(sq_conn *c) { sq_seterr(c, sqlite3_errmsg(c->db)); return SQ_ERR; }

int sq_decl_is(const char *decl, const char *word) { return decl && strcasestr(decl, word) != NULL; }

int sq_put_text(void *dest, int size, const char *t)
{
  int n = (int)strlen(t);
  if (n > size - 1)
    for (n = size - 1; n > 0 && ((unsigned char)t[n] & 0xC0) == 0x80; n--) ; /* t[n] continues a character */
  memcpy(dest, t, n); ((char *)dest)[n] = 0;
  return n;
}

int sq_alloc_conn(void **pp) { *pp = calloc(1, sizeof(sq_conn)); return *pp ? SQ_OK : SQ_ERR; }

int sq_connect(sq_conn *c, const char *db, const char *user, const char *pwd)
{
  (void)user; (void)pwd;
  if (!db || !*db) { sq_seterr(c, "No database name given"); return SQ_ERR; }
  if (sqlite3_open_v2(db, &c->db, SQLITE_OPEN_READWRITE, NULL) != SQLITE_OK) {
    snprintf(c->err, sizeof c->err, "Cannot open database '%s': %s", db, sqlite3_errmsg(c->db));
    sqlite3_close(c->db); c->db = NULL;
    return SQ_ERR;
  }
  c->err[0] = 0;
  /* the servers refuse a row whose parent is missing: SQLite does so once foreign keys are on */
  if (sqlite3_exec(c->db, "PRAGMA foreign_keys = ON;"
      "CREATE TABLE IF NOT EXISTS SYS_PROCEDURES(PROC_NAME VARCHAR(128) PRIMARY KEY, PROC_BODY TEXT);"
      "CREATE TABLE IF NOT EXISTS SYS_PROCEDURE_PARAMS(PROC_NAME VARCHAR(128), PARAM_NAME VARCHAR(128), "
      "POSITION INTEGER, DIRECTION VARCHAR(8), DATA_TYPE VARCHAR(32))", NULL, NULL, NULL) != SQLITE_OK)
    return dberr(c);
  return SQ_OK;
}

int sq_disconnect(sq_conn *c)
{
  if (c->db) { sqlite3_close_v2(c->db); c->db = NULL; }
  c->txn = 0;
  return SQ_OK;
}

int sq_free_conn(sq_conn *c) { if (c) { sq_disconnect(c); free(c); } return SQ_OK; }

int sq_transact(sq_conn *c, int op)
{
  const char *sql = op == 1 ? "BEGIN" : op == 2 ? "COMMIT" : "ROLLBACK";
  if (!c->db) { sq_seterr(c, "Not connected"); return SQ_ERR; }
  if (op != 1 && sqlite3_get_autocommit(c->db)) { c->txn = 0; return SQ_OK; }
  if (sqlite3_exec(c->db, sql, NULL, NULL, NULL) != SQLITE_OK) return dberr(c);
  c->txn = op == 1;
  return SQ_OK;
}

int sq_alloc_stmt(sq_conn *c, void **pp)
{
  sq_stmt *s;
  if (!c || !c->db) { sq_seterr(c, "Not connected"); return SQ_ERR; }
  s = calloc(1, sizeof(sq_stmt));
  s->c = c;
  *pp = s;
  return SQ_OK;
}

static void free_lobs(sq_conn *c, void *owner)
{
  sq_lob **pl = &c->lobs;
  while (*pl) {
    sq_lob *l = *pl;
    if (l->owner == owner) { *pl = l->next; free(l->data); free(l); } else pl = &l->next;
  }
}

static void close_cursor(sq_stmt *s)
{
  if (s->st) { sqlite3_finalize(s->st); s->st = NULL; }
  free_lobs(s->c, s);
  s->row = s->done = 0;
  s->ncols = 0;
}

int sq_free_stmt(sq_stmt *s, int drop)
{
  int i;
  if (!s) return SQ_OK;
  close_cursor(s);
  for (i = 0; i < SQ_MAXPARS; i++)
    if (s->pars[i].out) { sqlite3_value_free(s->pars[i].out); s->pars[i].out = NULL; }
  if (drop) { free(s->sql); free(s); }
  return SQ_OK;
}

int sq_prepare(sq_stmt *s, const char *sql)
{
  int i;
  close_cursor(s);
  free(s->sql);
  s->sql = sq_strdup(sql ? sql : "");
  s->isproc = 0;
  for (i = 0; i < SQ_MAXPARS; i++) s->pars[i].set = 0;
  s->npars = 0;
  return SQ_OK;
}

int sq_set_param(sq_stmt *s, int n, int phy, int sub, int prec, int scale, int len, void *data, short *ind, int dir)
{
  sq_par *p;
  if (n < 1 || n > SQ_MAXPARS) { sq_seterr(s->c, "Parameter number out of range"); return SQ_ERR; }
  if (n == 1) { int i; for (i = 0; i < SQ_MAXPARS; i++) s->pars[i].set = 0; s->npars = 0; }
  p = &s->pars[n - 1];
  p->set = 1; p->phy = phy; p->sub = sub; p->prec = prec; p->scale = scale; p->len = len;
  p->data = data; p->isnull = ind && *ind == -1; p->ind = ind; p->dir = dir;
  p->kind = s->kind(phy, sub);
  if (n > s->npars) s->npars = n;
  return SQ_OK;
}

/* ---- conversions ---- */
static void ts_from_text(const char *t, sq_ts *ts)
{
  int Y = 0, M = 0, D = 0, h = 0, m = 0; double sec = 0;
  memset(ts, 0, sizeof *ts);
  if (!t) return;
  if (strchr(t, '-')) {
    sscanf(t, "%d-%d-%d%*[ T]%d:%d:%lf", &Y, &M, &D, &h, &m, &sec);
  } else sscanf(t, "%d:%d:%lf", &h, &m, &sec);
  ts->year = Y; ts->month = M; ts->day = D; ts->hour = h; ts->minute = m;
  ts->second = (unsigned short)sec;
  ts->fraction = (unsigned int)((sec - (int)sec) * 1000.0 + 0.5);
}

static void ts_to_text(const sq_ts *ts, int kind, char *out)
{
  if (kind == K_DATE) sprintf(out, "%04d-%02d-%02d", ts->year, ts->month, ts->day);
  else if (kind == K_TIME) sprintf(out, "%02d:%02d:%02d", ts->hour, ts->minute, ts->second);
  else if (ts->fraction)
    sprintf(out, "%04d-%02d-%02d %02d:%02d:%02d.%03u", ts->year, ts->month, ts->day, ts->hour, ts->minute,
            ts->second, ts->fraction);
  else sprintf(out, "%04d-%02d-%02d %02d:%02d:%02d", ts->year, ts->month, ts->day, ts->hour, ts->minute, ts->second);
}

static void value_text(sqlite3_value *v, char *buf, int size)
{
  int t = sqlite3_value_type(v);
  if (t == SQLITE_INTEGER) snprintf(buf, size, "%lld", (long long)sqlite3_value_int64(v));
  else if (t == SQLITE_FLOAT) snprintf(buf, size, "%.15g", sqlite3_value_double(v));
  else snprintf(buf, size, "%s", (const char *)sqlite3_value_text(v));
}

static int new_lob(sq_conn *c, void *owner, sqlite3_value *v)
{
  sq_lob *l = calloc(1, sizeof *l);
  const void *b = sqlite3_value_type(v) == SQLITE_BLOB ? sqlite3_value_blob(v) : (const void *)sqlite3_value_text(v);
  l->len = sqlite3_value_bytes(v);
  l->data = malloc(l->len + 1);
  if (l->len) memcpy(l->data, b, l->len);
  l->owner = owner; l->id = ++c->lobid;
  l->next = c->lobs; c->lobs = l;
  return l->id;
}

/* Writes v into dest in the layout of kind; *ind becomes -1 for NULL, else the data length. */
static int conv_out(sq_stmt *s, sqlite3_value *v, int kind, void *dest, int len, int *ind, int scale)
{
  int n;
  char tmp[64];
  sq_ts ts;
  if (!v || sqlite3_value_type(v) == SQLITE_NULL) { if (ind) *ind = -1; return SQ_OK; }
  switch (kind) {
  case K_STR: case K_DEC: case K_GUID: {
    const char *t;
    if (kind == K_DEC && scale > 0 && sqlite3_value_type(v) != SQLITE_TEXT) {
      snprintf(tmp, sizeof tmp, "%.*f", scale, sqlite3_value_double(v)); t = tmp; }
    else if (kind == K_DEC || sqlite3_value_type(v) == SQLITE_FLOAT) { value_text(v, tmp, sizeof tmp); t = tmp; }
    else t = (const char *)sqlite3_value_text(v);
    n = (int)strlen(t);
    if (dest && len > 0) n = sq_put_text(dest, len, t);
    break; }
  case K_I16: { short x = (short)sqlite3_value_int64(v); n = 2; if (dest) memcpy(dest, &x, 2); break; }
  case K_I32: { int x = (int)sqlite3_value_int64(v); n = 4; if (dest) memcpy(dest, &x, 4); break; }
  case K_I64: { long long x = sqlite3_value_int64(v); n = 8; if (dest) memcpy(dest, &x, 8); break; }
  case K_F32: { float x = (float)sqlite3_value_double(v); n = 4; if (dest) memcpy(dest, &x, 4); break; }
  case K_F64: { double x = sqlite3_value_double(v); n = 8; if (dest) memcpy(dest, &x, 8); break; }
  case K_TS:
    ts_from_text((const char *)sqlite3_value_text(v), &ts);
    n = sizeof ts; if (dest) memcpy(dest, &ts, n); break;
  case K_DATE: case K_TIME: {
    unsigned short d[3];
    ts_from_text((const char *)sqlite3_value_text(v), &ts);
    if (kind == K_DATE) { d[0] = ts.year; d[1] = ts.month; d[2] = ts.day; }
    else { d[0] = ts.hour; d[1] = ts.minute; d[2] = ts.second; }
    n = 6; if (dest) memcpy(dest, d, 6); break; }
  case K_ORADATE: {
    unsigned char *o = dest;
    ts_from_text((const char *)sqlite3_value_text(v), &ts);
    n = 7;
    if (o) { o[0] = ts.year / 100 + 100; o[1] = ts.year % 100 + 100; o[2] = ts.month; o[3] = ts.day;
             o[4] = ts.hour + 1; o[5] = ts.minute + 1; o[6] = ts.second + 1; }
    break; }
  case K_LOB: { int id = new_lob(s->c, s, v); n = sqlite3_value_bytes(v); if (dest) memcpy(dest, &id, 4); break; }
  default: { /* K_BYTES raw, K_VBIN 2-byte length, K_LBIN 4-byte length */
    const void *b = sqlite3_value_type(v) == SQLITE_BLOB ? sqlite3_value_blob(v) : (const void *)sqlite3_value_text(v);
    int pre = kind == K_VBIN ? 2 : kind == K_LBIN ? 4 : 0, room = len - pre;
    n = sqlite3_value_bytes(v);
    if (dest && room >= 0) {
      int c = n < room ? n : room;
      if (pre == 2) { short x = (short)c; memcpy(dest, &x, 2); }
      if (pre == 4) memcpy(dest, &c, 4);
      if (c) memcpy((char *)dest + pre, b, c);
    }
    break; }
  }
  if (ind) *ind = n;
  return SQ_OK;
}

/* Binds driver parameter p as SQLite parameter i */
static int bind_param(sqlite3_stmt *st, int i, sq_par *p)
{
  char tmp[64];
  const char *d = p->data;
  if (p->dir == 1 || p->dir == 3 || !d || p->isnull) return sqlite3_bind_null(st, i);
  switch (p->kind) {
  case K_STR: case K_DEC: case K_GUID: {
    int n = p->len > 0 ? (int)strnlen(d, p->len) : (int)strlen(d);
    return sqlite3_bind_text(st, i, d, n, SQLITE_TRANSIENT); }
  case K_I16: case K_I32: case K_I64:
    if (p->len == 2) return sqlite3_bind_int(st, i, *(short *)d);
    if (p->len == 8) return sqlite3_bind_int64(st, i, *(long long *)d);
    return sqlite3_bind_int(st, i, *(int *)d);
  case K_F32: return sqlite3_bind_double(st, i, p->len == 8 ? *(double *)d : *(float *)d);
  case K_F64: return sqlite3_bind_double(st, i, p->len == 4 ? *(float *)d : *(double *)d);
  case K_TS: ts_to_text((const sq_ts *)d, K_TS, tmp); return sqlite3_bind_text(st, i, tmp, -1, SQLITE_TRANSIENT);
  case K_DATE: case K_TIME: {
    sq_ts ts; const unsigned short *u = (const unsigned short *)d;
    memset(&ts, 0, sizeof ts);
    if (p->kind == K_DATE) { ts.year = u[0]; ts.month = u[1]; ts.day = u[2]; }
    else { ts.hour = u[0]; ts.minute = u[1]; ts.second = u[2]; }
    ts_to_text(&ts, p->kind, tmp);
    return sqlite3_bind_text(st, i, tmp, -1, SQLITE_TRANSIENT); }
  case K_ORADATE: {
    const unsigned char *o = (const unsigned char *)d;
    sq_ts ts;
    memset(&ts, 0, sizeof ts);
    ts.year = (o[0] - 100) * 100 + (o[1] - 100); ts.month = o[2]; ts.day = o[3];
    ts.hour = o[4] - 1; ts.minute = o[5] - 1; ts.second = o[6] - 1;
    ts_to_text(&ts, K_TS, tmp);
    return sqlite3_bind_text(st, i, tmp, -1, SQLITE_TRANSIENT); }
  case K_VBIN: return sqlite3_bind_blob(st, i, d + 2, *(short *)d, SQLITE_TRANSIENT);
  case K_LBIN: case K_LOB:
    if (p->sub) return sqlite3_bind_text(st, i, d + 4, *(int *)d, SQLITE_TRANSIENT);
    return sqlite3_bind_blob(st, i, d + 4, *(int *)d, SQLITE_TRANSIENT);
  default: return sqlite3_bind_blob(st, i, d, p->len, SQLITE_TRANSIENT);
  }
}

/* ---- execution ---- */
static int fill_bound(sq_stmt *s)
{
  int i;
  free_lobs(s->c, s);
  for (i = 0; i < s->ncols; i++) {
    sq_col *c = &s->cols[i];
    if (c->buf) conv_out(s, sqlite3_column_value(s->st, i), s->colkind ? s->colkind(c->phy) : s->kind(c->phy, c->sub), c->buf, c->buflen, c->ind, c->scale);
  }
  return SQ_OK;
}

static void describe_all(sq_stmt *s)
{
  int i;
  s->ncols = sqlite3_column_count(s->st);
  if (s->ncols > SQ_MAXCOLS) s->ncols = SQ_MAXCOLS;
  for (i = 0; i < s->ncols; i++) {
    sq_col *c = &s->cols[i];
    const char *t = sqlite3_column_table_name(s->st, i), *d = sqlite3_column_decltype(s->st, i);
    const char *org = sqlite3_column_origin_name(s->st, i);
    int notnull = 0, pk = 0;
    memset(c, 0, sizeof *c);
    snprintf(c->name, sizeof c->name, "%s", sqlite3_column_name(s->st, i));
    snprintf(c->table, sizeof c->table, "%s", t ? t : "");
    snprintf(c->decl, sizeof c->decl, "%s", d && !s->catalog ? d : "");
    if (t && org) sqlite3_table_column_metadata(s->c->db, NULL, t, org, NULL, NULL, &notnull, &pk, NULL);
    c->nullable = !notnull && !pk;
    c->stype = s->row ? sqlite3_column_type(s->st, i) : SQLITE_NULL;
    /* an integer result without a declared type that needs more than 32 bits is a BIGINT */
    if (!*c->decl && c->stype == SQLITE_INTEGER && sqlite3_column_int64(s->st, i) != (int)sqlite3_column_int64(s->st, i))
      strcpy(c->decl, "BIGINT");
    s->describe(s, i);
  }
}

/* runs the statements of sql; the last one that yields rows (or the last one) stays open */
static int run(sq_stmt *s, const char *sql, int proc, short *ncols)
{
  const char *tail = sql;
  int i, rc, nouts = 0;
  close_cursor(s);
  s->changes = 0;
  for (i = 0; i < s->npars; i++) if (s->pars[i].set && s->pars[i].dir) nouts++;
  while (tail && *tail) {
    sqlite3_stmt *st = NULL;
    if (sqlite3_prepare_v2(s->c->db, tail, -1, &st, &tail) != SQLITE_OK) return dberr(s->c);
    if (!st) break;
    for (i = 1; i <= sqlite3_bind_parameter_count(st); i++) {
      const char *nm = sqlite3_bind_parameter_name(st, i);
      int n = nm && (nm[0] == '?' || nm[0] == ':') && isdigit((unsigned char)nm[1]) ? atoi(nm + 1) : i;
      if (n >= 1 && n <= s->npars && s->pars[n - 1].set) bind_param(st, i, &s->pars[n - 1]);
    }
    rc = sqlite3_step(st);
    if (rc != SQLITE_ROW && rc != SQLITE_DONE) { dberr(s->c); sqlite3_finalize(st); return SQ_ERR; }
    if (sqlite3_column_count(st) == 0 || (proc && nouts)) {
      s->changes += sqlite3_changes(s->c->db);
      if (rc == SQLITE_ROW && proc && nouts) { /* first row fills the output parameters */
        int k = 0;
        for (i = 0; i < s->npars && k < sqlite3_column_count(st); i++) {
          sq_par *p = &s->pars[i];
          if (!p->set || !p->dir) continue;
          if (p->out) sqlite3_value_free(p->out);
          p->out = sqlite3_value_dup(sqlite3_column_value(st, k++));
          if (p->data && sqlite3_value_type(p->out) == SQLITE_NULL) memset(p->data, 0, p->len); /* a NULL reads back empty */
          else if (p->data) conv_out(s, p->out, p->kind, p->data, p->kind == K_STR ? p->len + 1 : p->len, NULL, p->scale);
        }
      }
      while (rc == SQLITE_ROW) rc = sqlite3_step(st);
      sqlite3_finalize(st);
      continue;
    }
    if (s->st) sqlite3_finalize(s->st);
    s->st = st;
    s->row = rc == SQLITE_ROW;
    s->done = rc == SQLITE_DONE;
  }
  if (s->st) describe_all(s);
  *ncols = (short)s->ncols;
  return SQ_OK;
}

/* recognises "{? = CALL P(...)}", "[?=] CALL P(...)", "CALL P(...)", "BEGIN P(...); END;" */
static int proc_name(const char *sql, char *name, int size)
{
  const char *p = sql;
  int n = 0;
  while (*p && (isspace((unsigned char)*p) || *p == '{' || *p == '[' || *p == '?' || *p == ']' || *p == '=')) p++;
  if (!strncasecmp(p, "CALL", 4) && isspace((unsigned char)p[4])) p += 4;
  else if (!strncasecmp(p, "BEGIN", 5) && isspace((unsigned char)p[5])) {
    p += 5;
    while (isspace((unsigned char)*p)) p++;
    if (*p == ':') { while (*p && *p != '=') p++; if (*p) p++; }
  } else return 0;
  while (isspace((unsigned char)*p)) p++;
  while (*p && (isalnum((unsigned char)*p) || *p == '_' || *p == '.' || *p == '"' || *p == '$') && n < size - 1)
    if (*p != '"') name[n++] = *p++; else p++;
  name[n] = 0;
  return n > 0;
}

/* the body of a stored procedure, its row of SYS_PROCEDURES (the caller frees it), or NULL */
char *sq_proc_body(sqlite3 *db, const char *name)
{
  sqlite3_stmt *q;
  char *body = NULL;
  sqlite3_prepare_v2(db, "SELECT PROC_BODY FROM SYS_PROCEDURES WHERE UPPER(PROC_NAME) = UPPER(?1)", -1, &q, NULL);
  sqlite3_bind_text(q, 1, name, -1, SQLITE_TRANSIENT);
  if (sqlite3_step(q) == SQLITE_ROW) body = sq_strdup((const char *)sqlite3_column_text(q, 0));
  sqlite3_finalize(q);
  return body;
}

void sq_read_indicators(sq_stmt *s)
{
  int i;
  for (i = 0; i < s->npars; i++) if (s->pars[i].set && s->pars[i].ind) s->pars[i].isnull = *s->pars[i].ind == -1;
}

int sq_execute(sq_stmt *s, short *ncols)
{
  char name[128];
  *ncols = 0;
  if (!s->sql) { sq_seterr(s->c, "No statement prepared"); return SQ_ERR; }
  if (proc_name(s->sql, name, sizeof name)) {
    int rc;
    const char *dot = strrchr(name, '.');
    char *body = sq_proc_body(s->c->db, dot ? dot + 1 : name);
    if (!body) { snprintf(s->c->err, sizeof s->c->err, "Procedure '%s' not found", name); return SQ_ERR; }
    rc = run(s, body, 1, ncols);
    free(body);
    return rc;
  }
  return run(s, s->sql, 0, ncols);
}

int sq_exec_catalog(sq_stmt *s, const char *sql, const char **args, int nargs, short *ncols)
{
  int i, rc;
  sqlite3_stmt *st;
  close_cursor(s);
  *ncols = 0;
  if (sqlite3_prepare_v2(s->c->db, sql, -1, &st, NULL) != SQLITE_OK) return dberr(s->c);
  for (i = 0; i < nargs; i++)
    if (args[i] && *args[i]) sqlite3_bind_text(st, i + 1, args[i], -1, SQLITE_TRANSIENT);
    else sqlite3_bind_null(st, i + 1);
  rc = sqlite3_step(st);
  if (rc != SQLITE_ROW && rc != SQLITE_DONE) { dberr(s->c); sqlite3_finalize(st); return SQ_ERR; }
  s->st = st; s->row = rc == SQLITE_ROW; s->done = !s->row;
  s->catalog = 1; /* catalogue columns take their types from their values */
  describe_all(s);
  s->catalog = 0;
  *ncols = (short)s->ncols;
  return SQ_OK;
}

int sq_fetch(sq_stmt *s)
{
  int rc;
  if (!s->st) return SQ_NODATA;
  if (s->row == 1) { s->row = 2; return fill_bound(s); } /* the row the execute step left */
  if (s->done) return SQ_NODATA;
  rc = sqlite3_step(s->st);
  if (rc == SQLITE_DONE) { s->done = 1; return SQ_NODATA; }
  if (rc != SQLITE_ROW) return dberr(s->c);
  return fill_bound(s);
}

int sq_error(sq_conn *c, sq_stmt *s, char *buf, int size, short *len)
{
  const char *e = s && s->c ? s->c->err : c ? c->err : "";
  int n;
  if (!buf || size <= 0) return SQ_OK;
  snprintf(buf, size, "%s", e);
  n = (int)strlen(buf);
  if (len) *len = (short)n;
  return SQ_OK;
}

int sq_describe(sq_stmt *s, int col, char *name, int namesz, short *namelen, short *phy, short *sub,
                short *len, short *prec, short *scale, short *nullable, char *table)
{
  sq_col *c;
  if (col < 1 || col > s->ncols) { sq_seterr(s->c, "Column number out of range"); return SQ_ERR; }
  c = &s->cols[col - 1];
  if (name && namesz > 0) snprintf(name, namesz, "%s", c->name);
  if (namelen) *namelen = (short)strlen(c->name);
  if (phy) *phy = c->phy;
  if (sub) *sub = c->sub;
  if (len) *len = c->len;
  if (prec) *prec = c->prec;
  if (scale) *scale = c->scale;
  if (nullable) *nullable = c->nullable;
  if (table) strcpy(table, c->table);
  return SQ_OK;
}

int sq_bind_col(sq_stmt *s, int col, int phy, void *buf, int len, void *ind)
{
  sq_col *c;
  if (col < 1 || col > s->ncols) { sq_seterr(s->c, "Column number out of range"); return SQ_ERR; }
  c = &s->cols[col - 1];
  c->phy = phy; c->buf = buf; c->buflen = len; c->ind = ind;
  return SQ_OK;
}

int sq_copy(sq_stmt *s, int col, int kind, void *dest, int len, int *ind)
{
  if (!s->st || s->row != 2 || col < 1 || col > s->ncols) { sq_seterr(s->c, "No current row"); return SQ_ERR; }
  return conv_out(s, sqlite3_column_value(s->st, col - 1), kind, dest, len, ind, s->cols[col - 1].scale);
}

int sq_copy_param(sq_stmt *s, int n, int kind, void *dest, int len, int *ind)
{
  if (n < 1 || n > s->npars) { sq_seterr(s->c, "Parameter number out of range"); return SQ_ERR; }
  return conv_out(s, s->pars[n - 1].out, kind, dest, len, ind, s->pars[n - 1].scale);
}

int sq_blob_length(sq_stmt *s, int col, int *len, int *ind)
{
  sqlite3_value *v;
  if (!s->st || s->row != 2 || col < 1 || col > s->ncols) { sq_seterr(s->c, "No current row"); return SQ_ERR; }
  v = sqlite3_column_value(s->st, col - 1);
  if (sqlite3_value_type(v) == SQLITE_NULL) { if (ind) *ind = -1; if (len) *len = 0; return SQ_OK; }
  if (len) *len = sqlite3_value_bytes(v);
  if (ind) *ind = 0;
  return SQ_OK;
}

static sq_lob *find_lob(sq_conn *c, const void *rec)
{
  int id;
  sq_lob *l;
  memcpy(&id, rec, 4);
  for (l = c->lobs; l; l = l->next) if (l->id == id) return l;
  sq_seterr(c, "Invalid large object locator");
  return NULL;
}

int sq_lob_read(sq_conn *c, const void *rec, void *dest, int len)
{
  sq_lob *l = find_lob(c, rec);
  if (!l) return SQ_ERR;
  memcpy(dest, l->data, len < l->len ? len : l->len);
  return SQ_OK;
}

int sq_lob_length(sq_conn *c, const void *rec, int *len)
{
  sq_lob *l = find_lob(c, rec);
  if (!l) return SQ_ERR;
  *len = l->len;
  return SQ_OK;
}

/* classifies a declared type such as "VARCHAR(20)" or "DECIMAL(10,2)"; with no declared type the
   storage class of the first row decides */
int sq_class(const char *decl, int stype, int *len, int *prec, int *scale)
{
  int a = 0, b = 0, cls;
  const char *p = decl ? strchr(decl, '(') : NULL;
  if (p) sscanf(p, "(%d,%d", &a, &b);
  if (len) *len = 0;
  if (prec) *prec = 0;
  if (scale) *scale = 0;
  if (!decl || !*decl)
    cls = stype == SQLITE_INTEGER ? C_INT : stype == SQLITE_FLOAT ? C_DOUBLE : stype == SQLITE_BLOB ? C_BLOB : C_VARCHAR;
  else if (sq_decl_is(decl, "GUID") || sq_decl_is(decl, "UNIQUEIDENTIFIER")) cls = C_GUID;
  else if (sq_decl_is(decl, "BIGINT")) cls = C_BIG;
  else if (sq_decl_is(decl, "SMALLINT")) cls = C_SMALL;
  else if (sq_decl_is(decl, "TINYINT")) cls = C_TINY;
  else if (sq_decl_is(decl, "INT")) cls = C_INT;
  else if (sq_decl_is(decl, "BIT") || sq_decl_is(decl, "BOOL") || sq_decl_is(decl, "YESNO")) cls = C_BIT;
  else if (sq_decl_is(decl, "CLOB") || sq_decl_is(decl, "TEXT") || sq_decl_is(decl, "MEMO")
           || (sq_decl_is(decl, "LONG") && !sq_decl_is(decl, "RAW") && !sq_decl_is(decl, "BIN"))) cls = C_TEXT;
  else if (sq_decl_is(decl, "CHAR")) cls = (!strncasecmp(decl, "CHAR", 4) || !strncasecmp(decl, "NCHAR", 5)) ? C_CHAR : C_VARCHAR;
  else if (sq_decl_is(decl, "BLOB") || sq_decl_is(decl, "IMAGE") || sq_decl_is(decl, "LONG")) cls = C_BLOB;
  else if (sq_decl_is(decl, "VARBINARY") || sq_decl_is(decl, "RAW")) cls = C_VARBINARY;
  else if (sq_decl_is(decl, "BINARY")) cls = C_BINARY;
  else if (sq_decl_is(decl, "REAL") || sq_decl_is(decl, "SINGLE")) cls = C_REAL;
  else if (sq_decl_is(decl, "FLOA") || sq_decl_is(decl, "DOUB")) cls = C_DOUBLE;
  else if (sq_decl_is(decl, "DEC") || sq_decl_is(decl, "NUM") || sq_decl_is(decl, "MONEY") || sq_decl_is(decl, "CURRENCY")) cls = C_DEC;
  else if (sq_decl_is(decl, "DATETIME") || sq_decl_is(decl, "TIMESTAMP")) cls = C_TS;
  else if (sq_decl_is(decl, "DATE")) cls = C_DATE;
  else if (sq_decl_is(decl, "TIME")) cls = C_TIME;
  else cls = C_VARCHAR;
  if (len) *len = cls == C_VARCHAR || cls == C_CHAR || cls == C_BINARY || cls == C_VARBINARY ? (a > 0 ? a : 255) : 0;
  if (cls == C_DEC) { if (prec) *prec = a > 0 ? a : 18; if (scale) *scale = b; if (len) *len = (a > 0 ? a : 18) + 2; }
  return cls;
}

int sq_set_conn_opt(sq_conn *c, int opt, int val, int isolation)
{
  if (opt == isolation && c->db) /* 0 is a dirty read */
    sqlite3_exec(c->db, val == 0 ? "PRAGMA read_uncommitted = 1" : "PRAGMA read_uncommitted = 0", 0, 0, 0);
  return SQ_OK;
}

int sq_catalog(sq_stmt *s, const char *sql, const char *a, const char *b, short *ncols)
{
  const char *args[2] = { a, b };
  return sq_exec_catalog(s, sql, args, 2, ncols);
}

int sq_tables(sq_stmt *s, const char *head, const char *table, int type, short *ncols)
{
  char sql[2048], t[16];
  snprintf(t, sizeof t, "%d", type);
  snprintf(sql, sizeof sql, "%s%s", head, " FROM (SELECT name AS TABLE_NAME, CASE WHEN type = 'view' THEN 'VIEW' WHEN "
    SQ_SYSNAME("name") " THEN 'SYSTEM TABLE' ELSE 'TABLE' END AS TABLE_TYPE FROM sqlite_master "
    "WHERE type IN ('table', 'view') AND (?1 IS NULL OR name LIKE ?1) ORDER BY name) "
    "WHERE (CAST(?2 AS INTEGER) & 1 AND TABLE_TYPE = 'TABLE') OR (CAST(?2 AS INTEGER) & 2 AND TABLE_TYPE = 'VIEW') "
    "OR (CAST(?2 AS INTEGER) & 4 AND TABLE_TYPE = 'SYSTEM TABLE')");
  return sq_catalog(s, sql, table, t, ncols);
}

/* day numbers: 0001-01-01 is day 1 */
long sq_day_number(int y, int m, int d)
{
  long era; unsigned yoe, doy, doe;
  y -= m <= 2;
  era = (y >= 0 ? y : y - 399) / 400;
  yoe = (unsigned)(y - era * 400);
  doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1;
  doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
  return era * 146097 + (long)doe - 719468 + 719163; /* 1970-01-01 is day 719163 */
}
void sq_civil_date(long z, int *y, int *m, int *d)
{
  long era; unsigned doe, yoe, doy, mp;
  z -= 719163; z += 719468;
  era = (z >= 0 ? z : z - 146096) / 146097;
  doe = (unsigned)(z - era * 146097);
  yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365;
  *y = (int)(yoe + era * 400);
  doy = doe - (365 * yoe + yoe / 4 - yoe / 100);
  mp = (5 * doy + 2) / 153;
  *d = (int)(doy - (153 * mp + 2) / 5 + 1);
  *m = (int)(mp < 10 ? mp + 3 : mp - 9);
  *y += *m <= 2;
}
/* a day number, milliseconds of the day, and milliseconds from day 0 as SQL text */
void sq_day_text(long day, char *out)
{
  int y, m, d;
  sq_civil_date(day, &y, &m, &d);
  sprintf(out, "%04d-%02d-%02d", y, m, d);
}
void sq_time_text(long ms, char *out)
{
  sprintf(out, "%02ld:%02ld:%02ld", ms / 3600000, ms / 60000 % 60, ms / 1000 % 60);
}
void sq_stamp_text(double ms, char *out)
{
  long day = (long)(ms / 86400000.0);
  sq_day_text(day, out);
  out[10] = ' ';
  sq_time_text((long)(ms - (double)day * 86400000.0), out + 11);
}
