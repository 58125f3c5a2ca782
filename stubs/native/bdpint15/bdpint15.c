/* Stand-in for bdpint15.dll, the native layer of the Interbase driver (029_ElreviaDataInterbase,
   RenverelIB.cs), written over Firebird's client library (libfbclient), which speaks the Interbase
   API. It keeps the entry points the driver calls; a local database path runs Firebird embedded. */
#include <ibase.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

enum { fldIBSHORT = 1025, fldIBLONG, fldIBFLOAT, fldIBDOUBLE, fldIBCHAR, fldIBVARCHAR, fldIBTIMESTAMP, fldIBBLOB,
       fldIBDATE = 1037, fldIBTIME, fldIBINT64, fldIBARRAY = 1056, fldIBTEXTBLOB, fldIBDECIMAL, fldIBNUMERIC };
/* connection options, as in the driver's Commands class */
enum { CONN_TPB = 1, CONN_ROLE, CONN_CHARSET, CONN_DIALECT, CONN_WAITONLOCKS, CONN_COMMITRETAIN, CONN_ROLLBACKRETAIN };
enum { STMT_PROC = 19, STMT_POPBLOB = 20, STMT_DIALECT = 48 };
enum { TRANS_START = 1, TRANS_COMMIT = 2, TRANS_ROLLBACK = 5 };
enum { ISO_DIRTYREAD = 0, ISO_READCOMMITTED = 1, ISO_REPEATABLEREAD = 2 };

typedef struct { short year; unsigned short month, day, hour, minute, second; unsigned int fraction; } TimeStamp;

typedef struct {
  isc_db_handle db;
  isc_tr_handle tr;
  int explicit_tr, users;            /* users: statements running in an implicit transaction */
  ISC_STATUS status[20];
  char err[1024];
  char role[128], charset[64];
  int dialect, wait, commit_retain, rollback_retain, iso;
} Conn;

typedef struct { int phy, dir, len; void *data; short ind, nullind, *outind; ISC_QUAD blob; } Param;
typedef struct { int phy, len; char *buf; int *ind; short sqlind; } Bind;

typedef struct {
  Conn *c;
  isc_stmt_handle h;
  XSQLDA *in, *out;
  int dialect, type, proc, popblob, open, implicit;
  Param *params; int nparams;
  Bind *binds;
  char **spare;                      /* buffers for procedure outputs no parameter takes */
  int rows;
} Stmt;

static int fail(Conn *c)
{
  const ISC_STATUS *p = c->status;
  char line[512];
  c->err[0] = 0;
  while (fb_interpret(line, sizeof line, &p)) {
    if (c->err[0]) strncat(c->err, "\n", sizeof c->err - strlen(c->err) - 1);
    strncat(c->err, line, sizeof c->err - strlen(c->err) - 1);
  }
  return c->status[1] ? (int)c->status[1] : -1;
}

static XSQLDA *sqlda(int n)
{
  XSQLDA *d = calloc(1, XSQLDA_LENGTH(n < 1 ? 1 : n));
  d->version = SQLDA_VERSION1;
  d->sqln = n < 1 ? 1 : n;
  return d;
}

static int start_tr(Conn *c)
{
  char tpb[8];
  int n = 0;
  tpb[n++] = isc_tpb_version3;
  tpb[n++] = isc_tpb_write;
  if (c->iso == ISO_REPEATABLEREAD) tpb[n++] = isc_tpb_concurrency;
  else { tpb[n++] = isc_tpb_read_committed; tpb[n++] = isc_tpb_rec_version; }
  tpb[n++] = c->wait ? isc_tpb_wait : isc_tpb_nowait;
  if (isc_start_transaction(c->status, &c->tr, 1, &c->db, (unsigned short)n, tpb)) return fail(c);
  return 0;
}

static int commit(Conn *c, int retain)
{
  if (retain ? isc_commit_retaining(c->status, &c->tr) : isc_commit_transaction(c->status, &c->tr)) return fail(c);
  return 0;
}

/* A statement outside an explicit transaction runs in an implicit one, committed when the last
   statement using it is done. */
static int begin_implicit(Stmt *s)
{
  Conn *c = s->c;
  if (c->explicit_tr || s->implicit) return 0;
  if (!c->tr) { int r = start_tr(c); if (r) return r; }
  c->users++;
  s->implicit = 1;
  return 0;
}

static int end_implicit(Stmt *s)
{
  Conn *c = s->c;
  if (!s->implicit) return 0;
  s->implicit = 0;
  if (--c->users > 0 || c->explicit_tr || !c->tr) return 0;
  return commit(c, c->commit_retain);
}

static void close_cursor(Stmt *s)
{
  if (s->open) { isc_dsql_free_statement(s->c->status, &s->h, DSQL_close); s->open = 0; }
}

int SQLInit(const char *vendorLib, const char *resource) { return 0; }
int SQLExit(void) { return 0; }

int SQLAllocConnection(void **out)
{
  Conn *c = calloc(1, sizeof(Conn));
  c->dialect = 3;
  c->iso = ISO_READCOMMITTED;
  *out = c;
  return 0;
}

int SQLSetConnectionOption(Conn *c, int option, intptr_t value)
{
  switch (option) {
    case CONN_TPB: c->iso = (int)value; break;
    case CONN_ROLE: snprintf(c->role, sizeof c->role, "%s", value ? (const char *)value : ""); break;
    case CONN_CHARSET: snprintf(c->charset, sizeof c->charset, "%s", value ? (const char *)value : ""); break;
    case CONN_DIALECT: c->dialect = (int)value; break;
    case CONN_WAITONLOCKS: c->wait = (int)value; break;
    case CONN_COMMITRETAIN: c->commit_retain = (int)value; break;
    case CONN_ROLLBACKRETAIN: c->rollback_retain = (int)value; break;
    default: snprintf(c->err, sizeof c->err, "unknown connection option %d", option); return -1;
  }
  return 0;
}

static int dpb_str(char *dpb, int n, char tag, const char *s)
{
  size_t l = strlen(s);
  if (l == 0 || l > 255) return n;
  dpb[n++] = tag;
  dpb[n++] = (char)l;
  memcpy(dpb + n, s, l);
  return n + (int)l;
}

int SQLGetConnection(Conn *c, const char *database, const char *user, const char *password)
{
  char dpb[1024];
  int n = 0;
  dpb[n++] = isc_dpb_version1;
  n = dpb_str(dpb, n, isc_dpb_user_name, user ? user : "");
  n = dpb_str(dpb, n, isc_dpb_password, password ? password : "");
  n = dpb_str(dpb, n, isc_dpb_sql_role_name, c->role);
  n = dpb_str(dpb, n, isc_dpb_lc_ctype, c->charset);
  dpb[n++] = isc_dpb_sql_dialect;
  dpb[n++] = 1;
  dpb[n++] = (char)c->dialect;
  if (isc_attach_database(c->status, 0, database, &c->db, (short)n, dpb)) return fail(c);
  return 0;
}

int SQLDisConnect(Conn *c)
{
  if (c->tr) isc_rollback_transaction(c->status, &c->tr);
  c->tr = 0;
  c->explicit_tr = c->users = 0;
  if (c->db && isc_detach_database(c->status, &c->db)) return fail(c);
  return 0;
}

int SQLFreeConnection(Conn *c)
{
  free(c);
  return 0;
}

int SQLTransact(Conn *c, int command, int transId, int gid, int isolation)
{
  int r = 0;
  switch (command) {
    case TRANS_START:
      if (!c->tr) r = start_tr(c);
      if (!r) c->explicit_tr = 1;
      return r;
    case TRANS_COMMIT:
      c->explicit_tr = 0;
      return commit(c, c->commit_retain);
    case TRANS_ROLLBACK:
      c->explicit_tr = 0;
      if (c->rollback_retain ? isc_rollback_retaining(c->status, &c->tr) : isc_rollback_transaction(c->status, &c->tr))
        return fail(c);
      return 0;
  }
  snprintf(c->err, sizeof c->err, "unknown transaction command %d", command);
  return -1;
}

int SQLGetError(Conn *c, char *buffer, int size, short *len)
{
  const char *e = c ? c->err : "";
  snprintf(buffer, size, "%s", e);
  if (len) *len = (short)strlen(buffer);
  return 0;
}

int SQLGetStatement(Conn *c, void **out)
{
  Stmt *s = calloc(1, sizeof(Stmt));
  s->c = c;
  s->dialect = c->dialect;
  if (isc_dsql_allocate_statement(c->status, &c->db, &s->h)) { free(s); return fail(c); }
  *out = s;
  return 0;
}

static void free_spare(Stmt *s)
{
  if (s->spare && s->out) for (int i = 0; i < s->out->sqld; i++) free(s->spare[i]);
  free(s->spare);
  s->spare = NULL;
}

int SQLFreeStatement(Stmt *s, int option)
{
  if (!s) return 0; /* a statement already released: a reader closed after its command has nothing left to free */
  Conn *c = s->c;
  close_cursor(s);
  int r = end_implicit(s);
  if (option == 1) {
    if (s->h) isc_dsql_free_statement(c->status, &s->h, DSQL_drop);
    free_spare(s);
    free(s->in); free(s->out); free(s->params); free(s->binds); free(s);
  }
  return r;
}

int SQLSetStatementOption(Stmt *s, int option, int value)
{
  switch (option) {
    case STMT_DIALECT: s->dialect = value; break;
    case STMT_PROC: s->proc = value; break;
    case STMT_POPBLOB: s->popblob = value; break;
    default: snprintf(s->c->err, sizeof s->c->err, "unknown statement option %d", option); return -1;
  }
  return 0;
}

int SQLPrepare(Stmt *s, const char *sql)
{
  Conn *c = s->c;
  char item = isc_info_sql_stmt_type, info[16];
  int r;
  close_cursor(s);
  if ((r = begin_implicit(s))) return r;
  free_spare(s);
  free(s->out); free(s->in); free(s->binds);
  s->out = sqlda(1);
  s->in = sqlda(1);
  s->binds = NULL;
  if (isc_dsql_prepare(c->status, &c->tr, &s->h, 0, sql, (unsigned short)s->dialect, s->out)) { r = fail(c); end_implicit(s); return r; }
  if (s->out->sqld > s->out->sqln) {
    int n = s->out->sqld;
    free(s->out);
    s->out = sqlda(n);
    isc_dsql_describe(c->status, &s->h, 1, s->out);
  }
  isc_dsql_describe_bind(c->status, &s->h, 1, s->in);
  if (s->in->sqld > s->in->sqln) {
    int n = s->in->sqld;
    free(s->in);
    s->in = sqlda(n);
    isc_dsql_describe_bind(c->status, &s->h, 1, s->in);
  }
  s->binds = calloc(s->out->sqld ? s->out->sqld : 1, sizeof(Bind));
  if (isc_dsql_sql_info(c->status, &s->h, 1, &item, sizeof info, info)) { r = fail(c); end_implicit(s); return r; }
  s->type = isc_vax_integer(info + 3, (short)isc_vax_integer(info + 1, 2));
  return end_implicit(s);
}

int SQLSetParameter(Stmt *s, short column, const char *name, short phy, short subType, short scale,
                    int len, void *data, short *ind, int paramType)
{
  if (column == 1) s->nparams = 0;
  if (column > s->nparams) {
    s->params = realloc(s->params, column * sizeof(Param));
    memset(s->params + s->nparams, 0, (column - s->nparams) * sizeof(Param));
    s->nparams = column;
  }
  Param *p = &s->params[column - 1];
  p->phy = phy;
  p->dir = paramType;
  p->len = len;
  p->data = data;
  p->ind = ind ? *ind : 0;
  p->outind = paramType == 2 ? ind : NULL; /* an output's indicator is written when the procedure runs */
  return 0;
}

/* Points an XSQLVAR at a buffer in the layout of the driver's physical type. */
static void describe_as(XSQLVAR *v, int phy, int len, void *data, short *ind)
{
  int scale = v->sqlscale;
  v->sqldata = data;
  v->sqlind = ind;
  switch (phy) {
    case fldIBSHORT: v->sqltype = SQL_SHORT; v->sqllen = 2; v->sqlscale = 0; break;
    case fldIBLONG: v->sqltype = SQL_LONG; v->sqllen = 4; v->sqlscale = 0; break;
    case fldIBFLOAT: v->sqltype = SQL_FLOAT; v->sqllen = 4; break;
    case fldIBDOUBLE: v->sqltype = SQL_DOUBLE; v->sqllen = 8; break;
    case fldIBCHAR: v->sqltype = SQL_TEXT; v->sqllen = (short)len; break;
    case fldIBVARCHAR: v->sqltype = SQL_VARYING; v->sqllen = (short)len; break;
    case fldIBTIMESTAMP: v->sqltype = SQL_TIMESTAMP; v->sqllen = 8; break;
    case fldIBDATE: v->sqltype = SQL_TYPE_DATE; v->sqllen = 4; break;
    case fldIBTIME: v->sqltype = SQL_TYPE_TIME; v->sqllen = 4; break;
    case fldIBBLOB: v->sqltype = SQL_BLOB; v->sqllen = 8; break;
    case fldIBTEXTBLOB: v->sqltype = SQL_BLOB; v->sqllen = 8; v->sqlsubtype = 1; break;
    case fldIBARRAY: v->sqltype = SQL_ARRAY; v->sqllen = 8; break;
    default: v->sqltype = SQL_INT64; v->sqllen = 8; v->sqlscale = (short)scale; break;
  }
  v->sqltype |= 1;
}

static int write_blob(Stmt *s, Param *p)
{
  Conn *c = s->c;
  isc_blob_handle b = 0;
  if (isc_create_blob2(c->status, &c->db, &c->tr, &b, &p->blob, 0, NULL)) return fail(c);
  for (int off = 0; off < p->len; off += 32768) {
    int n = p->len - off < 32768 ? p->len - off : 32768;
    if (isc_put_segment(c->status, &b, (unsigned short)n, (char *)p->data + off)) { isc_cancel_blob(c->status, &b); return fail(c); }
  }
  if (isc_close_blob(c->status, &b)) return fail(c);
  return 0;
}

static int records(Stmt *s)
{
  char item = isc_info_sql_records, info[64];
  int n = 0;
  if (isc_dsql_sql_info(s->c->status, &s->h, 1, &item, sizeof info, info) || info[0] != isc_info_sql_records) return 0;
  for (char *p = info + 3; p < info + sizeof info - 3 && *p != isc_info_end;) {
    char t = *p++;
    short l = (short)isc_vax_integer(p, 2);
    p += 2;
    if (t == isc_info_req_insert_count || t == isc_info_req_update_count || t == isc_info_req_delete_count)
      n += isc_vax_integer(p, l);
    p += l;
  }
  return n;
}

int SQLExecute(Stmt *s, short *resultCols)
{
  Conn *c = s->c;
  int r, nin = 0, nout = 0, proc = s->type == isc_info_sql_stmt_exec_procedure;
  close_cursor(s);
  if ((r = begin_implicit(s))) return r;
  for (int i = 0; i < s->nparams; i++) {
    Param *p = &s->params[i];
    if (p->dir == 2) {
      if (proc && nout < s->out->sqld) {
        int len = p->phy == fldIBVARCHAR ? p->len - 2 : p->len;
        describe_as(&s->out->sqlvar[nout], p->phy, len, p->data, p->outind ? p->outind : &p->nullind);
      }
      nout++;
      continue;
    }
    if (nin >= s->in->sqld) { nin++; continue; }
    XSQLVAR *v = &s->in->sqlvar[nin++];
    p->nullind = p->ind == -1 ? -1 : 0;
    if (p->ind != -1 && (p->phy == fldIBBLOB || p->phy == fldIBTEXTBLOB)) {
      if ((r = write_blob(s, p))) { end_implicit(s); return r; }
      describe_as(v, p->phy, 8, &p->blob, &p->nullind);
    } else
      describe_as(v, p->phy, p->phy == fldIBVARCHAR ? p->len - 2 : p->len, p->data, &p->nullind);
  }
  if (nin < s->in->sqld) {
    snprintf(c->err, sizeof c->err, "the statement has %d parameters, %d are set", s->in->sqld, nin);
    end_implicit(s);
    return -1;
  }
  if (proc) {
    if (!s->spare) s->spare = calloc(s->out->sqld ? s->out->sqld : 1, sizeof(char *));
    for (int i = nout; i < s->out->sqld; i++) {
      XSQLVAR *v = &s->out->sqlvar[i];
      if (!s->spare[i]) s->spare[i] = calloc(1, v->sqllen + 2 + sizeof(short));
      v->sqldata = s->spare[i] + sizeof(short);
      v->sqlind = (short *)s->spare[i];
    }
    r = isc_dsql_execute2(c->status, &c->tr, &s->h, 1, s->in, s->out);
  } else
    r = isc_dsql_execute(c->status, &c->tr, &s->h, 1, s->in);
  if (r) { r = fail(c); end_implicit(s); return r; }
  s->rows = records(s);
  if (s->type == isc_info_sql_stmt_select || s->type == isc_info_sql_stmt_select_for_upd) {
    s->open = 1;
    *resultCols = s->out->sqld;
    return 0;
  }
  *resultCols = 0;
  return end_implicit(s);
}

int SQLRowsAffected(Stmt *s, int *rows)
{
  *rows = s->rows;
  return 0;
}

int SQLDescribeCol(Stmt *s, short column, char *name, short nameLen, short *pNameLen, short *phy, short *subType,
                   short *length, short *precision, short *scale, short *nullable, char *table)
{
  XSQLVAR *v = &s->out->sqlvar[column - 1];
  int numeric = v->sqlsubtype == 2 ? fldIBDECIMAL : fldIBNUMERIC;
  *subType = 0;
  *scale = 0;
  *nullable = v->sqltype & 1;
  snprintf(name, nameLen, "%.*s", v->aliasname_length, v->aliasname);
  *pNameLen = (short)strlen(name);
  snprintf(table, 256, "%.*s", v->relname_length, v->relname);
  switch (v->sqltype & ~1) {
    case SQL_SHORT: case SQL_LONG: case SQL_INT64:
      if (v->sqlscale < 0) { *phy = numeric; *length = 8; *precision = 18; *scale = -v->sqlscale; }
      else if ((v->sqltype & ~1) == SQL_SHORT) { *phy = fldIBSHORT; *length = 2; *precision = 5; }
      else if ((v->sqltype & ~1) == SQL_LONG) { *phy = fldIBLONG; *length = 4; *precision = 10; }
      else { *phy = fldIBINT64; *length = 8; *precision = 19; }
      break;
    case SQL_FLOAT: *phy = fldIBFLOAT; *length = 4; *precision = 7; break;
    case SQL_DOUBLE: case SQL_D_FLOAT: *phy = fldIBDOUBLE; *length = 8; *precision = 15; break;
    case SQL_TEXT: *phy = fldIBCHAR; *length = v->sqllen; *precision = v->sqllen; break;
    case SQL_VARYING: *phy = fldIBVARCHAR; *length = v->sqllen; *precision = v->sqllen; break;
    case SQL_TIMESTAMP: *phy = fldIBTIMESTAMP; *length = 8; *precision = 0; break;
    case SQL_TYPE_DATE: *phy = fldIBDATE; *length = 4; *precision = 0; break;
    case SQL_TYPE_TIME: *phy = fldIBTIME; *length = 4; *precision = 0; break;
    case SQL_BLOB: *phy = fldIBBLOB; *length = 8; *precision = 0; *scale = v->sqlsubtype; break;
    case SQL_ARRAY: *phy = fldIBARRAY; *length = 8; *precision = 0; break;
    default:
      snprintf(s->c->err, sizeof s->c->err, "column %d has an unsupported type %d", column, v->sqltype & ~1);
      return -1;
  }
  return 0;
}

int SQLBindCol(Stmt *s, short column, short phy, void *buffer, int length, void *pLength)
{
  Bind *b = &s->binds[column - 1];
  b->phy = phy;
  b->len = length;
  b->buf = buffer;
  b->ind = pLength;
  int len = phy == fldIBCHAR ? length - 1 : phy == fldIBVARCHAR ? length - 2 : length;
  describe_as(&s->out->sqlvar[column - 1], phy, len, buffer, &b->sqlind);
  return 0;
}

int SQLGetRecord(Stmt *s)
{
  Conn *c = s->c;
  if (!s->open) return 100;
  ISC_STATUS r = isc_dsql_fetch(c->status, &s->h, 1, s->out);
  if (r == 100) return 100;
  if (r) return fail(c);
  for (int i = 0; i < s->out->sqld; i++) {
    Bind *b = &s->binds[i];
    XSQLVAR *v = &s->out->sqlvar[i];
    int n = b->len;
    if (b->phy == fldIBCHAR) { n = v->sqllen; b->buf[n] = 0; }
    else if (b->phy == fldIBVARCHAR) n = *(short *)b->buf;
    *b->ind = b->sqlind < 0 ? -1 : n;
  }
  return 0;
}

int SQLGetLong(void *record, void *dest, short precision, short scale)
{
  if (precision <= 5) *(short *)dest = *(short *)record;
  else *(int *)dest = *(int *)record;
  return 0;
}

int SQLGetFloat(void *record, void *dest, int length) { memcpy(dest, record, 4); return 0; }
int SQLGetDouble(void *record, void *dest, int length) { memcpy(dest, record, 8); return 0; }

int SQLGetString(void *record, char *dest, int length)
{
  memcpy(dest, record, length);
  dest[length] = 0;
  return 0;
}

int SQLGetDecimalAsString(void *record, char *dest, short phy, short precision, short scale)
{
  int64_t v = *(int64_t *)record;
  uint64_t a = v < 0 ? -(uint64_t)v : (uint64_t)v, p = 1;
  for (int i = 0; i < scale; i++) p *= 10;
  if (scale > 0) sprintf(dest, "%s%llu.%0*llu", v < 0 ? "-" : "", (unsigned long long)(a / p), scale, (unsigned long long)(a % p));
  else sprintf(dest, "%lld", (long long)v);
  return 0;
}

static void from_tm(struct tm *t, TimeStamp *d)
{
  d->year = (short)(t->tm_year + 1900); d->month = (unsigned short)(t->tm_mon + 1); d->day = (unsigned short)t->tm_mday;
  d->hour = (unsigned short)t->tm_hour; d->minute = (unsigned short)t->tm_min; d->second = (unsigned short)t->tm_sec;
}

static void to_tm(const TimeStamp *d, struct tm *t)
{
  memset(t, 0, sizeof *t);
  t->tm_year = d->year - 1900; t->tm_mon = d->month - 1; t->tm_mday = d->day;
  t->tm_hour = d->hour; t->tm_min = d->minute; t->tm_sec = d->second;
}

int SQLGetTimeStamp(void *record, TimeStamp *dest)
{
  struct tm t;
  isc_decode_timestamp((ISC_TIMESTAMP *)record, &t);
  from_tm(&t, dest);
  dest->fraction = (((ISC_TIMESTAMP *)record)->timestamp_time % 10000) / 10;
  return 0;
}

int SQLGetDate(void *record, TimeStamp *dest)
{
  struct tm t;
  isc_decode_sql_date((ISC_DATE *)record, &t);
  from_tm(&t, dest);
  dest->hour = dest->minute = dest->second = 0;
  dest->fraction = 0;
  return 0;
}

int SQLGetTime(void *record, TimeStamp *dest)
{
  struct tm t;
  memset(&t, 0, sizeof t);
  isc_decode_sql_time((ISC_TIME *)record, &t);
  memset(dest, 0, sizeof *dest);
  dest->hour = (unsigned short)t.tm_hour; dest->minute = (unsigned short)t.tm_min; dest->second = (unsigned short)t.tm_sec;
  dest->fraction = (*(ISC_TIME *)record % 10000) / 10;
  return 0;
}

int SQLPutTimeStamp(const TimeStamp *src, void *param)
{
  struct tm t;
  to_tm(src, &t);
  isc_encode_timestamp(&t, (ISC_TIMESTAMP *)param);
  ((ISC_TIMESTAMP *)param)->timestamp_time += src->fraction * 10;
  return 0;
}

int SQLPutDate(const TimeStamp *src, void *param)
{
  struct tm t;
  to_tm(src, &t);
  isc_encode_sql_date(&t, (ISC_DATE *)param);
  return 0;
}

int SQLPutTime(const TimeStamp *src, void *param)
{
  struct tm t;
  to_tm(src, &t);
  isc_encode_sql_time(&t, (ISC_TIME *)param);
  *(ISC_TIME *)param += src->fraction * 10;
  return 0;
}

/* Blobs are read in the running transaction, or in a short one of their own. */
static int open_blob(Conn *c, void *record, isc_blob_handle *b, int *own)
{
  *own = 0;
  if (!c->tr) { int r = start_tr(c); if (r) return r; *own = 1; }
  if (isc_open_blob2(c->status, &c->db, &c->tr, b, (ISC_QUAD *)record, 0, NULL)) {
    int r = fail(c);
    if (*own) isc_rollback_transaction(c->status, &c->tr);
    return r;
  }
  return 0;
}

static void close_blob(Conn *c, isc_blob_handle *b, int own)
{
  isc_close_blob(c->status, b);
  if (own) isc_commit_transaction(c->status, &c->tr);
}

int SQLGetBlobLength(Conn *c, void *record, int *length)
{
  isc_blob_handle b = 0;
  char item = isc_info_blob_total_length, info[32];
  int own, r = open_blob(c, record, &b, &own);
  if (r) return r;
  *length = 0;
  if (isc_blob_info(c->status, &b, 1, &item, sizeof info, info)) r = fail(c);
  else if (info[0] == isc_info_blob_total_length)
    *length = isc_vax_integer(info + 3, (short)isc_vax_integer(info + 1, 2));
  close_blob(c, &b, own);
  return r;
}

int SQLGetBlob(Conn *c, void *record, void *dest, int length)
{
  isc_blob_handle b = 0;
  int own, r = open_blob(c, record, &b, &own), got = 0;
  if (r) return r;
  while (got < length) {
    unsigned short n = 0;
    ISC_STATUS st = isc_get_segment(c->status, &b, &n, (unsigned short)(length - got > 32767 ? 32767 : length - got), (char *)dest + got);
    got += n;
    if (st == isc_segstr_eof) break;
    if (st && st != isc_segment) { r = fail(c); break; }
  }
  close_blob(c, &b, own);
  return r;
}
