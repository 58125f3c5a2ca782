/* Stand-in for idapi32.dll, the BDE engine that the BDE components (016) call: sessions, aliases
   that map a database name to an SQLite file, databases over stubs/native/common, table cursors
   with record buffers, field and index descriptors, ranges and key searches, filters (the
   expression block of DbiAddFilter), blobs, SQL statements with parameters, stored procedures in
   SYS_PROCEDURES form, cached updates (a savepoint under the edits, replayed through the
   cached-update callback when applied), the constraint layer (the dataset's field and table constraints
   and defaults, evaluated by SQLite), batch move and table creation. Record locks are no-ops.
   Handles are pointers to the engine's own structures. */
#define _GNU_SOURCE
#include "../common/sqlstub.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>
#include <unistd.h>

typedef unsigned short u16;
typedef uint32_t u32;

/* engine status codes */
#define E_OK 0
#define E_BOF 8705
#define E_EOF 8706
#define E_NOCURRREC 8709
#define E_RECNOTFOUND 8710
#define E_ENDOFBLOB 8711
#define E_OBJNOTFOUND 8712
#define E_KEYVIOL 9729
#define E_REQDERR 9732
#define E_INVALIDHNDL 9990
#define E_NOSUCHTABLE 10024
#define E_UNKNOWNDB 10242
#define E_NOTSUPPORTED 15620
#define E_SQL 13059
#define E_ABORTED 13062
#define E_CONSTRAINTFAILED 11950
#define E_PROBLEM 12812

/* logical field types and subtypes */
enum { fZSTRING = 1, fDATE, fBLOB, fBOOL, fINT16, fINT32, fFLOAT, fBCD, fBYTES, fTIME, fTIMESTAMP, fUINT16,
       fUINT32, fFLOATIEEE, fVARBYTES, fLOCKINFO, fCURSOR, fINT64 };
enum { stMEMO = 22, stBINARY = 23, stFMTMEMO = 24, stHMEMO = 33 };
#define IS_MEMO(sub) ((sub) == stMEMO || (sub) == stFMTMEMO || (sub) == stHMEMO)

#pragma pack(push, 1)
typedef struct { u16 iFldNum; char szName[32]; u16 iFldType, iSubType; short iUnits1, iUnits2; u16 iOffset, iLen, iNullOffset;
                 u32 efldvVchk, efldrRights; u16 bCalcField; u16 iUnUsed[2]; } FLDDesc;
typedef struct { char szName[261]; u16 iFNameSize; char szTableType[32]; u16 iFields, iRecSize, iRecBufSize, iKeySize, iIndexes,
                 iValChecks, iRefIntChecks, iBookMarkSize, bBookMarkStable; u32 eOpenMode, eShareMode; u16 bIndexed; short iSeqNums;
                 u16 bSoftDeletes, bDeletedOn, iRefRange; u32 exltMode; u16 iRestrVersion, bUniDirectional, eprvRights, Dummy4,
                 iFmlRights, iPasswords, iCodePage, bProtected, iTblLevel; char szLangDriver[32]; u16 bFieldMap, iBlockSize,
                 bStrictRefInt, iFilters, bTempTable; u16 iUnUsed[16]; } CURProps;
typedef struct { char szName[261]; u16 iIndexId; char szTagName[32], szFormat[32]; u16 bPrimary, bUnique, bDescending, bMaintained,
                 bSubset, bExpIdx, iCost, iFldsInKey, iKeyLen, bOutofDate, iKeyExpType; u16 aiKeyFld[16]; char szKeyExp[221],
                 szKeyCond[221]; u16 bCaseInsensitive, iBlockSize, iRestrNum; u16 abDescending[16]; u16 iUnUsed[16]; } IDXDesc;
typedef struct { int iSeqNum, iPhyRecNum; u16 iRecStatus, bSeqNumChanged, bDeleteFlag; } RECProps;
typedef struct { char szName[32], szText[32], szPhyName[261], szDbType[32]; } DBDesc;
typedef struct { char szNodeName[32], szDescription[128]; u16 iDataType; char szValue[128]; u16 bHasSubnodes; } CFGDesc;
typedef struct { u16 uParamNum; char szName[32]; u32 eParamType; u16 uFldType, uSubType; short iUnits1, iUnits2;
                 u16 uOffset, uLen, uNullOffset; } SPParamDesc;
typedef struct { u16 iErrCode; u32 eDelayUpdOpType; u16 iRecBufSize; void *pNewRecBuf, *pOldRecBuf; } DELAYUPDCbDesc;
typedef struct { char szTblName[261], szTblType[32], szErrTblName[261], szUserName[32], szPassword[32]; u16 bProtected, bPack,
                 iFldCount; void *pecrFldOp; FLDDesc *pfldDesc; u16 iIdxCount; void *pecrIdxOp; IDXDesc *pidxDesc;
                 u16 iSecRecCount; void *pecrSecOp, *psecDesc; u16 iValChkCount; void *pecrValChkOp, *pvchkDesc;
                 u16 iRintCount; void *pecrRintOp, *printDesc; u16 iOptParams; void *pfldOptParams, *pOptData; } CRTblDesc;
typedef struct { u16 iFldNum, bRequired, bHasMinVal, bHasMaxVal, bHasDefVal; unsigned char aMinVal[256], aMaxVal[256], aDefVal[256];
                 char szPict[176]; u32 elkupType; char szLkupTblName[261]; } VCHKDesc;
typedef struct { u32 exState, eXIL; u16 uNests; } XInfo;
typedef struct { char szName[65]; int dtDate, tmTime; } SPDesc;
#pragma pack(pop)

typedef int (*callback_fn)(u32 type, int client, void *info);
typedef short (*filter_fn)(int client, void *rec, int phy);

/* ---- errors ---- */
static int last_code, last_native;
static char last_msg[1024];
static const char *code_text(int code);
static u16 fail(int code, const char *msg, int native)
{
  last_code = code; last_native = native;
  snprintf(last_msg, sizeof last_msg, "%s", msg ? msg : code_text(code));
  return (u16)code;
}
static u16 dbfail(sqlite3 *db, int code)
{
  int rc = sqlite3_extended_errcode(db);
  if ((rc & 0xff) == SQLITE_CONSTRAINT) code = (rc == SQLITE_CONSTRAINT_NOTNULL) ? E_REQDERR : E_KEYVIOL;
  if (strstr(sqlite3_errmsg(db), "no such table")) code = E_NOSUCHTABLE;
  return fail(code, sqlite3_errmsg(db), rc);
}

static const char *code_text(int code)
{
  switch (code) {
  case E_BOF: return "At beginning of table.";
  case E_EOF: return "At end of table.";
  case E_NOCURRREC: return "No current record.";
  case E_RECNOTFOUND: return "Record/Key not found.";
  case E_ENDOFBLOB: return "End of BLOB.";
  case E_OBJNOTFOUND: return "Could not find object.";
  case E_KEYVIOL: return "Key violation.";
  case E_REQDERR: return "Field value required.";
  case E_INVALIDHNDL: return "Invalid handle to the function.";
  case E_NOSUCHTABLE: return "Table does not exist.";
  case E_UNKNOWNDB: return "Unknown database.";
  case E_NOTSUPPORTED: return "Capability not supported.";
  case E_SQL: return "General SQL error.";
  case E_ABORTED: return "Operation aborted.";
  case E_CONSTRAINTFAILED: return "Constraint failed.";
  case E_PROBLEM: return "A value does not fit its field.";
  }
  return "Engine error.";
}

u16 DbiGetErrorString(u16 rslt, char *buf) { strcpy(buf, code_text(rslt)); return 0; }

/* entry 1 of the error stack is the last failure's own message and native code */
u16 DbiGetErrorEntry(u16 entry, int *native, char *buf)
{
  if (entry != 1 || !last_code || !last_msg[0]) { if (native) *native = 0; if (buf) buf[0] = 0; return 0; }
  if (native) *native = last_native;
  if (buf) snprintf(buf, 128, "%s", last_msg);
  return (u16)last_code;
}

/* ---- sessions, aliases ---- */
typedef struct { char name[32], driver[32]; char *params; } alias_t;
static alias_t *aliases;
static int naliases;

u16 DbiInitFn(u16 ver, void *env) { (void)ver; (void)env; return 0; }
u16 DbiExit(void) { return 0; }
static char session_obj[1];
u16 DbiStartSession(const char *name, void **h, const char *netdir) { (void)name; (void)netdir; *h = session_obj; return 0; }
u16 DbiGetCurrSession(void **h) { *h = session_obj; return 0; }
u16 DbiSetCurrSession(void *h) { (void)h; return 0; }
u16 DbiCloseSession(void *h) { (void)h; return 0; }
u16 DbiSetPrivateDir(const char *dir) { (void)dir; return 0; }
u16 DbiGetObjFromName(u32 type, const char *name, void **h) { (void)type; (void)name; *h = session_obj; return 0; }
u16 DbiGetObjFromObj(void *h, u32 type, void **out) { (void)type; *out = h; return 0; }
u16 DbiRegisterCallBack(void *cur, u32 type, int client, u16 len, void *buf, callback_fn fn);
u16 DbiGetCallBack(void *cur, u32 type, int *client, u16 *len, void **buf, callback_fn *fn);

static alias_t *find_alias(const char *name)
{
  int i;
  for (i = 0; i < naliases; i++) if (!strcasecmp(aliases[i].name, name)) return &aliases[i];
  return NULL;
}

/* the value of NAME in "NAME:VALUE;NAME:VALUE" */
static int param_value(const char *params, const char *name, char *out, int size)
{
  const char *p = params;
  size_t n = strlen(name);
  while (p && *p) {
    while (*p == ';' || isspace((unsigned char)*p)) p++;
    if (!strncasecmp(p, name, n) && p[n] == ':') {
      const char *v = p + n + 1, *e = strchr(v, ';');
      int len = e ? (int)(e - v) : (int)strlen(v);
      if (len >= size) len = size - 1;
      memcpy(out, v, len); out[len] = 0;
      return 1;
    }
    p = strchr(p, ';');
  }
  return 0;
}

u16 DbiAddAlias(void *cfg, const char *name, const char *driver, const char *params, int persist)
{
  alias_t *a;
  (void)cfg; (void)persist;
  if (!(a = find_alias(name))) {
    aliases = realloc(aliases, (naliases + 1) * sizeof *aliases);
    a = &aliases[naliases++];
    memset(a, 0, sizeof *a);
  } else free(a->params);
  snprintf(a->name, sizeof a->name, "%s", name);
  snprintf(a->driver, sizeof a->driver, "%s", driver && *driver ? driver : "SQLITE");
  a->params = sq_strdup(params ? params : "");
  return 0;
}

static u16 delete_alias(const char *name)
{
  alias_t *a = find_alias(name);
  if (!a) return fail(E_OBJNOTFOUND, name, 0);
  free(a->params);
  *a = aliases[--naliases];
  return 0;
}

static int alias_file(alias_t *a, char *out, int size)
{
  return param_value(a->params, "DATABASE NAME", out, size) || param_value(a->params, "PATH", out, size);
}

u16 DbiGetDatabaseDesc(const char *name, DBDesc *d)
{
  alias_t *a = find_alias(name ? name : "");
  memset(d, 0, sizeof *d);
  if (!a) return fail(E_UNKNOWNDB, name, 0);
  snprintf(d->szName, sizeof d->szName, "%s", a->name);
  alias_file(a, d->szPhyName, sizeof d->szPhyName);
  snprintf(d->szDbType, sizeof d->szDbType, "%s", a->driver);
  return 0;
}

/* ---- list cursors: fixed-size records handed out one by one ---- */
enum { T_DB = 0x44420001, T_CUR, T_STMT, T_LIST, T_FILTER };
typedef struct { u32 tag; int size, n, pos; unsigned char *recs; } list_t;

static list_t *new_list(int size) { list_t *l = calloc(1, sizeof *l); l->tag = T_LIST; l->size = size; return l; }
static void *list_add(list_t *l)
{
  l->recs = realloc(l->recs, (size_t)(l->n + 1) * l->size);
  memset(l->recs + (size_t)l->n * l->size, 0, l->size);
  return l->recs + (size_t)l->n++ * l->size;
}

/* configuration paths \DATABASES\<alias>\DB INFO|DB OPEN and \DRIVERS\<driver>\DB OPEN */
u16 DbiOpenCfgInfoList(void *cfg, u32 mode, u32 cfgmode, const char *path, void **h)
{
  char name[64] = "", part[64] = "";
  list_t *l = new_list(sizeof(CFGDesc));
  (void)cfg; (void)mode; (void)cfgmode;
  *h = l;
  if (sscanf(path, "\\DATABASES\\%63[^\\]\\%63[^\n]", name, part) == 2) {
    alias_t *a = find_alias(name);
    const char *p;
    if (!a) return 0;
    if (!strcasecmp(part, "DB INFO")) {
      CFGDesc *d = list_add(l);
      strcpy(d->szNodeName, "TYPE");
      snprintf(d->szValue, sizeof d->szValue, "%s", a->driver);
    }
    for (p = a->params; p && *p; ) {
      const char *c = strchr(p, ':'), *e = strchr(p, ';');
      CFGDesc *d;
      if (!c || (e && e < c)) break;
      d = list_add(l);
      snprintf(d->szNodeName, sizeof d->szNodeName, "%.*s", (int)(c - p), p);
      snprintf(d->szValue, sizeof d->szValue, "%.*s", e ? (int)(e - c - 1) : (int)strlen(c + 1), c + 1);
      p = e ? e + 1 : NULL;
    }
  } else if (sscanf(path, "\\DRIVERS\\%63[^\\]", name) == 1) {
    CFGDesc *d = list_add(l);
    strcpy(d->szNodeName, "DATABASE NAME");
  }
  return 0;
}

u16 DbiOpenDatabaseList(void **h)
{
  list_t *l = new_list(sizeof(DBDesc));
  int i;
  for (i = 0; i < naliases; i++) DbiGetDatabaseDesc(aliases[i].name, list_add(l));
  *h = l;
  return 0;
}

u16 DbiOpenDriverList(void **h)
{
  list_t *l = new_list(32);
  strcpy(list_add(l), "SQLITE");
  *h = l;
  return 0;
}

/* ---- databases ---- */
typedef struct db_t {
  u32 tag;
  sq_conn *c;
  char file[261];
  int readonly;
} db_t;

static u16 db_connect(db_t *d, const char *file)
{
  sqlite3 *tmp;
  void *c;
  if (sqlite3_open_v2(file, &tmp, SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE, NULL) != SQLITE_OK) {
    u16 r = fail(E_UNKNOWNDB, sqlite3_errmsg(tmp), 0);
    sqlite3_close(tmp);
    return r;
  }
  sqlite3_close(tmp);
  sq_alloc_conn(&c);
  if (sq_connect(c, file, NULL, NULL) != SQ_OK) { u16 r = fail(E_UNKNOWNDB, ((sq_conn *)c)->err, 0); sq_free_conn(c); return r; }
  d->c = c;
  snprintf(d->file, sizeof d->file, "%s", file);
  return 0;
}

/* an alias gives the file; a name that is no alias is an existing file itself, else an unknown database; an empty name waits for DbiSetDirectory */
u16 DbiOpenDatabase(const char *name, const char *type, u32 mode, u32 share, const char *pwd, u16 nopt, void *optdesc,
                    void *optparams, void **h)
{
  db_t *d = calloc(1, sizeof *d);
  char file[261];
  alias_t *a;
  u16 r;
  (void)type; (void)share; (void)pwd; (void)nopt; (void)optdesc; (void)optparams;
  d->tag = T_DB;
  d->readonly = mode == 1;
  *h = NULL;
  if (name && *name) {
    if ((a = find_alias(name))) {
      if (!alias_file(a, file, sizeof file)) { free(d); return fail(E_UNKNOWNDB, "The alias names no database file", 0); }
    } else if (access(name, F_OK)) { free(d); return fail(E_UNKNOWNDB, name, 0); }
    else snprintf(file, sizeof file, "%s", name);
    if ((r = db_connect(d, file))) { free(d); return r; }
  }
  *h = d;
  return 0;
}

u16 DbiSetDirectory(db_t *d, const char *dir)
{
  if (!d || d->tag != T_DB) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  if (d->c) { sq_free_conn(d->c); d->c = NULL; }
  return db_connect(d, dir);
}

u16 DbiGetDirectory(db_t *d, int def, char *dir) { (void)def; strcpy(dir, d ? d->file : ""); return 0; }

u16 DbiCloseDatabase(db_t **h)
{
  if (*h) { if ((*h)->c) sq_free_conn((*h)->c); free(*h); *h = NULL; }
  return 0;
}

static sqlite3 *dbh(db_t *d) { return d && d->tag == T_DB && d->c ? d->c->db : NULL; }

static u16 exec_sql(sqlite3 *db, const char *sql)
{
  if (sqlite3_exec(db, sql, NULL, NULL, NULL) != SQLITE_OK) return dbfail(db, E_SQL);
  return 0;
}

u16 DbiBeginTran(db_t *d, u32 iso, void **x)
{
  (void)iso;
  if (!dbh(d)) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  if (sq_transact(d->c, 1) != SQ_OK) return fail(E_SQL, d->c->err, 0);
  *x = d;
  return 0;
}

u16 DbiEndTran(db_t *d, void *x, u32 end)
{
  (void)x;
  if (!dbh(d)) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  if (sq_transact(d->c, end == 2 ? 3 : 2) != SQ_OK) return fail(E_SQL, d->c->err, 0);
  return 0;
}

u16 DbiGetTranInfo(db_t *d, void *x, XInfo *xi)
{
  (void)x;
  memset(xi, 0, sizeof *xi);
  xi->exState = dbh(d) && !sqlite3_get_autocommit(dbh(d)) ? 1 : 0; /* xsACTIVE */
  return 0;
}

/* ---- type mapping ---- */
typedef struct {
  char name[128], decl[64];
  int type, sub, len, units1, units2, offset, nulloff, notnull, pk, dflt;
} fld_t;

static void map_type(fld_t *f, const char *decl, int stype)
{
  int len = 0, prec = 0, scale = 0;
  int cls = sq_class(decl, stype, &len, &prec, &scale);
  f->sub = 0; f->units1 = 0; f->units2 = 0;
  switch (cls) {
  case C_SMALL: case C_TINY: f->type = fINT16; f->len = 2; break;
  case C_INT: f->type = fINT32; f->len = 4; break;
  case C_BIG: f->type = fINT64; f->len = 8; break;
  case C_BIT: f->type = fBOOL; f->len = 2; break;
  case C_REAL: case C_DOUBLE: f->type = fFLOAT; f->len = 8; break;
  case C_DEC: f->type = fFLOAT; f->len = 8; f->units1 = prec; f->units2 = scale; break;
  case C_DATE: f->type = fDATE; f->len = 4; break;
  case C_TIME: f->type = fTIME; f->len = 4; break;
  case C_TS: f->type = fTIMESTAMP; f->len = 8; break;
  case C_TEXT: f->type = fBLOB; f->sub = stMEMO; f->len = 8; break;
  case C_BLOB: f->type = fBLOB; f->sub = stBINARY; f->len = 8; break;
  case C_BINARY: case C_VARBINARY: f->type = fBLOB; f->sub = stBINARY; f->len = 8; break;
  default: f->type = fZSTRING; f->units1 = len > 0 ? len : 255; f->len = f->units1 + 1; break;
  }
}

static const char *decl_of(int type, int sub, int units1, int units2, char *buf)
{
  switch (type) {
  case fINT16: return "SMALLINT";
  case fINT32: case fUINT16: return "INTEGER";
  case fINT64: return "BIGINT";
  case fBOOL: return "BOOLEAN";
  case fFLOAT: case fBCD: if (units1 > 0) { sprintf(buf, "DECIMAL(%d,%d)", units1, units2); return buf; } return "DOUBLE";
  case fDATE: return "DATE";
  case fTIME: return "TIME";
  case fTIMESTAMP: return "TIMESTAMP";
  case fBLOB: return sub == stMEMO ? "TEXT" : "BLOB";
  case fBYTES: case fVARBYTES: return "BLOB";
  }
  sprintf(buf, "VARCHAR(%d)", units1 > 0 ? units1 : 255);
  return buf;
}

/* dates: day 1 is 0001-01-01; times: milliseconds since midnight; timestamps: day * 86400000 + ms */

/* writes v into dest in the field's record form; returns 1 for NULL */
static int to_record(const fld_t *f, sqlite3_value *v, unsigned char *dest)
{
  int Y = 0, M = 0, D = 0, h = 0, mi = 0; double s = 0;
  const char *t;
  memset(dest, 0, f->len);
  if (!v || sqlite3_value_type(v) == SQLITE_NULL) return 1;
  switch (f->type) {
  case fINT16: case fBOOL: { short x = (short)sqlite3_value_int(v); if (f->type == fBOOL) x = x ? 1 : 0; memcpy(dest, &x, 2); break; }
  case fINT32: case fUINT16: { int x = sqlite3_value_int(v); memcpy(dest, &x, 4); break; }
  case fINT64: { long long x = sqlite3_value_int64(v); memcpy(dest, &x, 8); break; }
  case fFLOAT: { double x = sqlite3_value_double(v); memcpy(dest, &x, 8); break; }
  case fDATE: case fTIME: case fTIMESTAMP:
    t = (const char *)sqlite3_value_text(v);
    if (strchr(t, '-')) sscanf(t, "%d-%d-%d%*[ T]%d:%d:%lf", &Y, &M, &D, &h, &mi, &s);
    else sscanf(t, "%d:%d:%lf", &h, &mi, &s);
    if (f->type == fDATE) { int x = (int)sq_day_number(Y, M, D); memcpy(dest, &x, 4); }
    else if (f->type == fTIME) { int x = (int)((h * 3600 + mi * 60) * 1000 + s * 1000 + 0.5); memcpy(dest, &x, 4); }
    else { double x = (double)sq_day_number(Y, M, D) * 86400000.0 + (double)(long)((h * 3600 + mi * 60) * 1000 + s * 1000 + 0.5); memcpy(dest, &x, 8); }
    break;
  case fZSTRING:
    t = (const char *)sqlite3_value_text(v);
    sq_put_text(dest, f->len, t ? t : "");
    break;
  }
  return 0;
}

static void bind_record(sqlite3_stmt *st, int i, const fld_t *f, const unsigned char *src, int isnull)
{
  char buf[64];
  if (isnull) { sqlite3_bind_null(st, i); return; }
  switch (f->type) {
  case fINT16: case fBOOL: { short x; memcpy(&x, src, 2); sqlite3_bind_int(st, i, x); break; }
  case fINT32: case fUINT16: { int x; memcpy(&x, src, 4); sqlite3_bind_int(st, i, x); break; }
  case fINT64: { long long x; memcpy(&x, src, 8); sqlite3_bind_int64(st, i, x); break; }
  case fFLOAT: { double x; memcpy(&x, src, 8); sqlite3_bind_double(st, i, x); break; }
  case fDATE: { int x; memcpy(&x, src, 4); sq_day_text(x, buf); sqlite3_bind_text(st, i, buf, -1, SQLITE_TRANSIENT); break; }
  case fTIME: { int x; memcpy(&x, src, 4); sq_time_text(x, buf); sqlite3_bind_text(st, i, buf, -1, SQLITE_TRANSIENT); break; }
  case fTIMESTAMP: { double x; memcpy(&x, src, 8); sq_stamp_text(x, buf); sqlite3_bind_text(st, i, buf, -1, SQLITE_TRANSIENT); break; }
  case fZSTRING: sqlite3_bind_text(st, i, (const char *)src, -1, SQLITE_TRANSIENT); break;
  default: sqlite3_bind_null(st, i);
  }
}

/* a memo's text or a blob's bytes */
static void bind_lob(sqlite3_stmt *st, int i, int sub, const void *data, int len)
{
  if (IS_MEMO(sub)) sqlite3_bind_text(st, i, data, len, SQLITE_TRANSIENT);
  else sqlite3_bind_blob(st, i, data, len, SQLITE_TRANSIENT);
}

/* ---- cursors: a snapshot of the rows as record buffers, ordered by the active index ---- */
/* record: the fields at their offsets, one null byte per field, then the row's rowid (8 bytes);
   a blob field holds the number of its entry in the cursor's blob table */
typedef struct { long long rowid; int fld, used, dirty, len; unsigned char *data; } blob_t;
typedef struct filter_t { u32 tag; unsigned char *expr; filter_fn fn; int client, active; } filter_t;
typedef struct { int op; long long rowid; unsigned char *rec, *old; int applied; } logent_t; /* op: 1 modify, 2 insert, 3 delete */
typedef struct { unsigned char *rec; int status; } row_t;
typedef struct { char name[261]; int primary, unique, desc, nocase, n; int flds[16]; } index_t;

typedef struct cur_t {
  u32 tag;
  db_t *db;
  char table[261];
  int nf, datasize, recsize, readonly, isquery;
  fld_t *f;
  row_t *rows; int n, pos, crack;
  row_t *base; int nbase;           /* a query's rows, which a refresh keeps */
  index_t *idx; int nidx, cur_idx;  /* cur_idx -1: rowid order */
  unsigned char *rlo, *rhi; int rlo_n, rhi_n, rlo_len, rhi_len, rlo_incl, rhi_incl;
  filter_t **filters; int nfilters;
  blob_t *blobs; int nblobs;
  int delayed; logent_t *log; int nlog; long long tempid; int oldrecs, display; /* display: the kinds of cached records shown */
  callback_fn cb; int cb_client; DELAYUPDCbDesc *cb_buf; u16 cb_len;
  void *cons_cb; int cons_user, cons_off; /* the constraint layer's callback; off while the dataset disables it */
} cur_t;

static cur_t *curh(void *h) { cur_t *c = h; return c && c->tag == T_CUR ? c : NULL; }
#define CUR(h) cur_t *c = curh(h); if (!c) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0)

static unsigned char *nullp(cur_t *c, unsigned char *rec, int i) { return rec + c->datasize + i; }
static long long rec_rowid(cur_t *c, const unsigned char *rec) { long long r; memcpy(&r, rec + c->datasize + c->nf, 8); return r; }
static void set_rowid(cur_t *c, unsigned char *rec, long long r) { memcpy(rec + c->datasize + c->nf, &r, 8); }
static unsigned char *dup_rec(cur_t *c, const unsigned char *rec) { unsigned char *r = malloc(c->recsize); memcpy(r, rec, c->recsize); return r; }

static void layout(cur_t *c)
{
  int i, off = 0;
  for (i = 0; i < c->nf; i++) { c->f[i].offset = off; off += c->f[i].len; }
  c->datasize = off;
  for (i = 0; i < c->nf; i++) c->f[i].nulloff = off + i;
  c->recsize = off + c->nf + 8;
}

static void init_rec(cur_t *c, unsigned char *rec)
{
  memset(rec, 0, c->recsize);
  memset(rec + c->datasize, 1, c->nf);
}

/* fields of a table from its declaration */
static u16 table_fields(cur_t *c)
{
  sqlite3 *db = dbh(c->db);
  sqlite3_stmt *st;
  char sql[400];
  snprintf(sql, sizeof sql, "PRAGMA table_info(\"%s\")", c->table);
  if (sqlite3_prepare_v2(db, sql, -1, &st, NULL) != SQLITE_OK) return dbfail(db, E_SQL);
  c->nf = 0;
  while (sqlite3_step(st) == SQLITE_ROW) {
    fld_t *f;
    c->f = realloc(c->f, (c->nf + 1) * sizeof *c->f);
    f = &c->f[c->nf++];
    memset(f, 0, sizeof *f);
    snprintf(f->name, sizeof f->name, "%s", sqlite3_column_text(st, 1));
    snprintf(f->decl, sizeof f->decl, "%s", sqlite3_column_text(st, 2) ? (const char *)sqlite3_column_text(st, 2) : "");
    f->notnull = sqlite3_column_int(st, 3);
    f->dflt = sqlite3_column_type(st, 4) != SQLITE_NULL;
    f->pk = sqlite3_column_int(st, 5);
    map_type(f, f->decl, SQLITE_TEXT);
  }
  sqlite3_finalize(st);
  if (c->nf == 0) return fail(E_NOSUCHTABLE, c->table, 0);
  layout(c);
  return 0;
}

static int field_no(cur_t *c, const char *name)
{
  int i;
  for (i = 0; i < c->nf; i++) if (!strcasecmp(c->f[i].name, name)) return i + 1;
  return 0;
}

/* the primary key (when declared), then the indexes created on the table */
static void table_indexes(cur_t *c)
{
  sqlite3 *db = dbh(c->db);
  sqlite3_stmt *st, *st2;
  char sql[400];
  int i;
  index_t pk;
  memset(&pk, 0, sizeof pk);
  for (i = 0; i < c->nf; i++) if (c->f[i].pk && c->f[i].pk <= 16) { pk.flds[c->f[i].pk - 1] = i + 1; if (c->f[i].pk > pk.n) pk.n = c->f[i].pk; }
  c->nidx = 0;
  if (pk.n) {
    strcpy(pk.name, "PRIMARY"); pk.primary = pk.unique = 1;
    c->idx = realloc(c->idx, sizeof *c->idx); c->idx[c->nidx++] = pk;
  }
  snprintf(sql, sizeof sql, "PRAGMA index_list(\"%s\")", c->table);
  if (sqlite3_prepare_v2(db, sql, -1, &st, NULL) != SQLITE_OK) return;
  while (sqlite3_step(st) == SQLITE_ROW) {
    index_t x;
    if (!strcmp((const char *)sqlite3_column_text(st, 3), "pk")) continue;
    memset(&x, 0, sizeof x);
    snprintf(x.name, sizeof x.name, "%s", sqlite3_column_text(st, 1));
    x.unique = sqlite3_column_int(st, 2);
    snprintf(sql, sizeof sql, "PRAGMA index_xinfo(\"%s\")", x.name);
    if (sqlite3_prepare_v2(db, sql, -1, &st2, NULL) == SQLITE_OK) {
      while (sqlite3_step(st2) == SQLITE_ROW && x.n < 16) {
        if (!sqlite3_column_int(st2, 5)) continue; /* not a key column */
        if (sqlite3_column_int(st2, 3)) x.desc = 1;
        if (sqlite3_column_text(st2, 4) && !strcasecmp((const char *)sqlite3_column_text(st2, 4), "NOCASE")) x.nocase = 1;
        x.flds[x.n++] = sqlite3_column_text(st2, 2) ? field_no(c, (const char *)sqlite3_column_text(st2, 2)) : 0;
      }
      sqlite3_finalize(st2);
    }
    c->idx = realloc(c->idx, (c->nidx + 1) * sizeof *c->idx);
    c->idx[c->nidx++] = x;
  }
  sqlite3_finalize(st);
}

static void fill_idxdesc(cur_t *c, int i, IDXDesc *d)
{
  index_t *x = &c->idx[i];
  int k;
  memset(d, 0, sizeof *d);
  snprintf(d->szName, sizeof d->szName, "%s", x->name);
  d->iIndexId = (u16)(i + 1);
  d->bPrimary = x->primary ? 0xFFFF : 0;
  d->bUnique = x->unique ? 0xFFFF : 0;
  d->bDescending = x->desc ? 0xFFFF : 0;
  d->bMaintained = 0xFFFF;
  d->bCaseInsensitive = x->nocase ? 0xFFFF : 0;
  d->iFldsInKey = (u16)x->n;
  for (k = 0; k < x->n; k++) { d->aiKeyFld[k] = (u16)x->flds[k]; d->abDescending[k] = x->desc; }
  d->iKeyLen = (u16)c->recsize; /* a key has the record's layout */
}

/* ---- comparing records on key fields ---- */
static int cmp_field(cur_t *c, int fno, const unsigned char *a, const unsigned char *b, int nocase, int partial)
{
  fld_t *f = &c->f[fno - 1];
  int na = *nullp(c, (unsigned char *)a, fno - 1), nb = *nullp(c, (unsigned char *)b, fno - 1);
  const unsigned char *x = a + f->offset, *y = b + f->offset;
  if (na || nb) return na && nb ? 0 : na ? -1 : 1;
  switch (f->type) {
  case fINT16: case fBOOL: { short p, q; memcpy(&p, x, 2); memcpy(&q, y, 2); return (p > q) - (p < q); }
  case fINT32: case fUINT16: case fDATE: case fTIME: { int p, q; memcpy(&p, x, 4); memcpy(&q, y, 4); return (p > q) - (p < q); }
  case fINT64: { long long p, q; memcpy(&p, x, 8); memcpy(&q, y, 8); return (p > q) - (p < q); }
  case fFLOAT: case fTIMESTAMP: { double p, q; memcpy(&p, x, 8); memcpy(&q, y, 8); return (p > q) - (p < q); }
  case fZSTRING:
    if (partial > 0) return nocase ? strncasecmp((const char *)x, (const char *)y, partial) : strncmp((const char *)x, (const char *)y, partial);
    return nocase ? strcasecmp((const char *)x, (const char *)y) : strcmp((const char *)x, (const char *)y);
  }
  return 0;
}

/* compares the first n key fields of the active order; len > 0 matches the last one partially */
static int cmp_key(cur_t *c, const unsigned char *rec, const unsigned char *key, int n, int len)
{
  index_t *x = c->cur_idx >= 0 ? &c->idx[c->cur_idx] : NULL;
  int k, r;
  if (!x) return 0;
  if (len > 0) n++; /* the field matched partially counts too */
  if (n <= 0 || n > x->n) n = x->n;
  for (k = 0; k < n; k++) {
    r = cmp_field(c, x->flds[k], rec, key, x->nocase, len > 0 && k == n - 1 ? len : 0);
    if (r) return x->desc ? -r : r;
  }
  return 0;
}

static cur_t *sort_cur;
static int cmp_rows(const void *pa, const void *pb)
{
  const row_t *a = pa, *b = pb;
  int r = cmp_key(sort_cur, a->rec, b->rec, 0, 0);
  long long x, y;
  if (r) return r;
  x = rec_rowid(sort_cur, a->rec); y = rec_rowid(sort_cur, b->rec);
  if (x < 0 && y >= 0) return 1; /* rows inserted in the cache come after the stored ones */
  if (y < 0 && x >= 0) return -1;
  return x < 0 ? (x < y) - (x > y) : (x > y) - (x < y);
}

static int eval_filter(cur_t *c, filter_t *flt, unsigned char *rec);

static int row_visible(cur_t *c, unsigned char *rec)
{
  int i;
  if (c->rlo && cmp_key(c, rec, c->rlo, c->rlo_n, c->rlo_len) < (c->rlo_incl ? 0 : 1)) return 0;
  if (c->rhi && cmp_key(c, rec, c->rhi, c->rhi_n, c->rhi_len) > (c->rhi_incl ? 0 : -1)) return 0;
  for (i = 0; i < c->nfilters; i++) {
    filter_t *f = c->filters[i];
    if (!f->active) continue;
    if (f->fn && !f->fn(f->client, rec, 0)) return 0;
    if (f->expr && !eval_filter(c, f, rec)) return 0;
  }
  return 1;
}

static void free_rows(row_t *rows, int n) { int i; for (i = 0; i < n; i++) free(rows[i].rec); free(rows); }

static u16 read_table(cur_t *c, row_t **out, int *nout)
{
  sqlite3 *db = dbh(c->db);
  sqlite3_stmt *st;
  char sql[400];
  int i, n = 0;
  row_t *rows = NULL;
  snprintf(sql, sizeof sql, "SELECT rowid, * FROM \"%s\"", c->table);
  if (sqlite3_prepare_v2(db, sql, -1, &st, NULL) != SQLITE_OK) return dbfail(db, E_SQL);
  while (sqlite3_step(st) == SQLITE_ROW) {
    unsigned char *rec = malloc(c->recsize);
    init_rec(c, rec);
    for (i = 0; i < c->nf; i++) {
      if (c->f[i].type == fBLOB) *nullp(c, rec, i) = sqlite3_column_type(st, i + 1) == SQLITE_NULL;
      else *nullp(c, rec, i) = (unsigned char)to_record(&c->f[i], sqlite3_column_value(st, i + 1), rec + c->f[i].offset);
    }
    set_rowid(c, rec, sqlite3_column_int64(st, 0));
    rows = realloc(rows, (n + 1) * sizeof *rows);
    rows[n].rec = rec; rows[n].status = 0; n++;
  }
  sqlite3_finalize(st);
  *out = rows; *nout = n;
  return 0;
}

static int find_row(row_t *rows, int n, cur_t *c, long long rowid)
{
  int i;
  for (i = 0; i < n; i++) if (rec_rowid(c, rows[i].rec) == rowid) return i;
  return -1;
}

/* rebuilds the rows: stored rows (or a query's), the cached edits over them, the range and filters, the order;
   the cursor stays on the row it was on, or on the crack where it was */
static u16 refresh(cur_t *c)
{
  row_t *rows = NULL;
  int n = 0, i, k, keep = 0;
  long long cur_id = 0;
  int had = 0, oldpos = c->pos;
  u16 r;
  if (c->n > 0 && !c->crack && c->pos >= 0 && c->pos < c->n) { cur_id = rec_rowid(c, c->rows[c->pos].rec); had = 1; }
  if (c->isquery) {
    rows = malloc((c->nbase + 1) * sizeof *rows);
    for (i = 0; i < c->nbase; i++) { rows[i].rec = dup_rec(c, c->base[i].rec); rows[i].status = 0; }
    n = c->nbase;
  } else if ((r = read_table(c, &rows, &n))) return r;
  for (i = 0; i < c->nlog; i++) {
    logent_t *e = &c->log[i];
    if (e->applied && !c->isquery) continue; /* a query's rows hold its applied updates only once committed */
    k = find_row(rows, n, c, e->rowid);
    if (e->op == 2) {
      rows = realloc(rows, (n + 1) * sizeof *rows);
      rows[n].rec = dup_rec(c, e->rec); rows[n].status = 2; n++;
    } else if (k >= 0 && e->op == 1) { memcpy(rows[k].rec, e->rec, c->recsize); if (rows[k].status != 2) rows[k].status = 1; }
    else if (k >= 0 && e->op == 3 && c->display & 4) rows[k].status = 3;
    else if (k >= 0 && e->op == 3) { free(rows[k].rec); memmove(&rows[k], &rows[k + 1], (--n - k) * sizeof *rows); } /* a query keeps its order */
  }
  for (i = 0; i < n; i++) /* a row of a kind shown: status 1, 2, 3 is bit 0, 1, 2 of the display option, unmodified bit 3 */
    if (row_visible(c, rows[i].rec) && c->display >> (rows[i].status ? rows[i].status - 1 : 3) & 1) rows[keep++] = rows[i]; else free(rows[i].rec);
  n = keep;
  sort_cur = c;
  if (c->cur_idx >= 0 || !c->isquery) qsort(rows, n, sizeof *rows, cmp_rows);
  free_rows(c->rows, c->n);
  c->rows = rows; c->n = n;
  if (had && (k = find_row(rows, n, c, cur_id)) >= 0) { c->pos = k; c->crack = 0; }
  else { c->pos = oldpos < 0 ? 0 : oldpos > n ? n : oldpos; c->crack = 1; }
  return 0;
}

static u16 props(cur_t *c, CURProps *p)
{
  int i;
  memset(p, 0, sizeof *p);
  snprintf(p->szName, sizeof p->szName, "%s", c->table);
  p->iFNameSize = 261;
  strcpy(p->szTableType, "SQLITE");
  p->iFields = (u16)c->nf;
  p->iRecSize = (u16)c->datasize;
  p->iRecBufSize = (u16)c->recsize;
  p->iKeySize = (u16)c->recsize;
  p->iIndexes = (u16)c->nidx;
  for (i = 0; i < c->nf; i++) p->iValChecks += c->f[i].notnull != 0; /* one check a NOT NULL column, as DbiGetVchkDesc gives them */
  p->iBookMarkSize = 8;
  p->bBookMarkStable = 0xFFFF;
  p->eOpenMode = c->readonly ? 1 : 0;
  p->bIndexed = c->cur_idx >= 0 ? 0xFFFF : 0;
  p->iSeqNums = 1;
  p->eprvRights = c->readonly ? 1 : 31;
  p->iFilters = (u16)c->nfilters;
  p->bTempTable = c->isquery ? 0xFFFF : 0;
  return 0;
}

static cur_t *new_cur(db_t *d)
{
  cur_t *c = calloc(1, sizeof *c);
  c->tag = T_CUR; c->db = d; c->cur_idx = -1; c->pos = 0; c->crack = 1; c->tempid = -1; c->display = 11; /* modified, inserted, unmodified */
  return c;
}

static int find_index(cur_t *c, const char *name, const char *tag, u16 id)
{
  int i;
  if (name && *name) { for (i = 0; i < c->nidx; i++) if (!strcasecmp(c->idx[i].name, name)) return i; return -2; }
  if (tag && *tag) { for (i = 0; i < c->nidx; i++) if (!strcasecmp(c->idx[i].name, tag)) return i; return -2; }
  if (id == 0) { for (i = 0; i < c->nidx; i++) if (c->idx[i].primary) return i; return -1; }
  if (id != 65535 && id <= c->nidx) return id - 1;
  return -1;
}

u16 DbiOpenTable(db_t *d, const char *table, const char *drv, const char *iname, const char *itag, u16 iid, u32 mode,
                 u32 share, u32 xlt, int unidir, void *opt, void **h)
{
  cur_t *c;
  u16 r;
  (void)drv; (void)share; (void)xlt; (void)unidir; (void)opt;
  *h = NULL;
  if (!dbh(d)) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  c = new_cur(d);
  snprintf(c->table, sizeof c->table, "%s", table ? table : "");
  c->readonly = mode == 1 || d->readonly;
  if ((r = table_fields(c))) { char m[300]; snprintf(m, sizeof m, "Table does not exist: %s", c->table); free(c->f); free(c); return fail(r, m, 0); }
  table_indexes(c);
  c->cur_idx = find_index(c, iname, itag, iid);
  if (c->cur_idx == -2) { free(c->f); free(c->idx); free(c); return fail(E_OBJNOTFOUND, "Index does not exist", 0); }
  if ((r = refresh(c))) { free(c); return r; }
  *h = c;
  return 0;
}

u16 DbiCloseCursor(void **h)
{
  cur_t *c = curh(*h);
  int i;
  if (!c) {
    list_t *l = *h;
    if (l && l->tag == T_LIST) { free(l->recs); free(l); }
    *h = NULL;
    return 0;
  }
  free_rows(c->rows, c->n);
  if (c->base) free_rows(c->base, c->nbase);
  for (i = 0; i < c->nblobs; i++) free(c->blobs[i].data);
  for (i = 0; i < c->nfilters; i++) { free(c->filters[i]->expr); free(c->filters[i]); }
  for (i = 0; i < c->nlog; i++) { free(c->log[i].rec); free(c->log[i].old); }
  free(c->blobs); free(c->filters); free(c->log); free(c->f); free(c->idx); free(c->rlo); free(c->rhi);
  c->tag = 0;
  free(c);
  *h = NULL;
  return 0;
}

u16 DbiGetCursorProps(void *h, CURProps *p)
{
  cur_t *c = curh(h);
  if (!c) {
    list_t *l = h;
    memset(p, 0, sizeof *p);
    if (l && l->tag == T_LIST) { p->iRecBufSize = (u16)l->size; return 0; }
    return fail(E_INVALIDHNDL, "Invalid cursor handle", 0);
  }
  return props(c, p);
}

u16 DbiGetFieldDescs(void *h, FLDDesc *out)
{
  int i;
  CUR(h);
  for (i = 0; i < c->nf; i++) {
    FLDDesc *d = &out[i];
    fld_t *f = &c->f[i];
    memset(d, 0, sizeof *d);
    d->iFldNum = (u16)(i + 1);
    snprintf(d->szName, sizeof d->szName, "%s", f->name);
    d->iFldType = (u16)f->type; d->iSubType = (u16)f->sub;
    d->iUnits1 = (short)f->units1; d->iUnits2 = (short)f->units2;
    d->iOffset = (u16)f->offset; d->iLen = (u16)f->len; d->iNullOffset = (u16)f->nulloff;
    d->efldrRights = c->readonly && !c->delayed && !c->isquery ? 1 : 3; /* a query's answer is read-only as a cursor, not its columns */
  }
  return 0;
}

/* a required field is one declared NOT NULL without a default (the key of an INTEGER PRIMARY KEY fills itself) */
u16 DbiGetVchkDesc(void *h, u16 n, VCHKDesc *d)
{
  int i, k = 0;
  CUR(h);
  memset(d, 0, sizeof *d);
  for (i = 0; i < c->nf; i++)
    if (c->f[i].notnull && ++k == n) { d->iFldNum = (u16)(i + 1); d->bRequired = 0xFFFF; d->bHasDefVal = c->f[i].dflt ? 0xFFFF : 0; return 0; }
  return fail(E_OBJNOTFOUND, "No such check", 0);
}

u16 DbiGetIndexDescs(void *h, IDXDesc *out)
{
  int i;
  CUR(h);
  for (i = 0; i < c->nidx; i++) fill_idxdesc(c, i, &out[i]);
  return 0;
}

u16 DbiGetIndexDesc(void *h, u16 seq, IDXDesc *d)
{
  CUR(h);
  if (seq == 0) { if (c->cur_idx < 0) { memset(d, 0, sizeof *d); return fail(E_NOTSUPPORTED, "No index is active", 0); } fill_idxdesc(c, c->cur_idx, d); return 0; }
  if (seq > c->nidx) return fail(E_OBJNOTFOUND, "No such index", 0);
  fill_idxdesc(c, seq - 1, d);
  return 0;
}

u16 DbiOpenIndexList(db_t *d, const char *table, const char *drv, void **h)
{
  cur_t *c;
  void *t;
  u16 r;
  int i;
  list_t *l;
  if ((r = DbiOpenTable(d, table, drv, NULL, NULL, 65535, 1, 0, 0, 0, NULL, &t))) return r;
  c = t;
  l = new_list(sizeof(IDXDesc));
  for (i = 0; i < c->nidx; i++) fill_idxdesc(c, i, list_add(l));
  DbiCloseCursor(&t);
  *h = l;
  return 0;
}

u16 DbiOpenFieldList(db_t *d, const char *table, const char *drv, int phy, void **h)
{
  cur_t *c;
  void *t;
  u16 r;
  list_t *l;
  (void)phy;
  /* opened as a dataset opens it, so each field's rights are the table's */
  if ((r = DbiOpenTable(d, table, drv, NULL, NULL, 65535, 0, 0, 0, 0, NULL, &t))) return r;
  c = t;
  l = new_list(sizeof(FLDDesc));
  l->recs = malloc(sizeof(FLDDesc) * (c->nf + 1));
  l->n = c->nf;
  DbiGetFieldDescs(c, (FLDDesc *)l->recs);
  DbiCloseCursor(&t);
  *h = l;
  return 0;
}

u16 DbiOpenVchkList(db_t *d, const char *table, const char *drv, void **h)
{
  void *t;
  u16 r;
  list_t *l;
  if ((r = DbiOpenTable(d, table, drv, NULL, NULL, 65535, 1, 0, 0, 0, NULL, &t))) return r;
  l = new_list(sizeof(VCHKDesc));
  for (;;) {
    u16 n = (u16)(l->n + 1);
    if (DbiGetVchkDesc(t, n, list_add(l))) { l->n--; break; } /* the last one asked for is not there */
  }
  DbiCloseCursor(&t);
  *h = l;
  return 0;
}

u16 DbiOpenTableList(db_t *d, int ext, int sys, const char *wild, void **h)
{
  sqlite3_stmt *st;
  list_t *l = new_list(261 + 261 + 4 + 32 + 12 + 4);
  (void)ext;
  if (!dbh(d)) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  sqlite3_prepare_v2(dbh(d), "SELECT name FROM sqlite_master WHERE type IN ('table','view') AND (?1 OR " SQ_SYSNAME("name") " = 0) "
                     "AND (?2 IS NULL OR name LIKE ?2) ORDER BY name", -1, &st, NULL);
  sqlite3_bind_int(st, 1, sys != 0);
  if (wild && *wild) { char w[261]; int i; snprintf(w, sizeof w, "%s", wild); for (i = 0; w[i]; i++) if (w[i] == '*') w[i] = '%'; sqlite3_bind_text(st, 2, w, -1, SQLITE_TRANSIENT); }
  while (sqlite3_step(st) == SQLITE_ROW) snprintf(list_add(l), 261, "%s", sqlite3_column_text(st, 0));
  sqlite3_finalize(st);
  *h = l;
  return 0;
}

u16 DbiOpenSPList(db_t *d, int ext, int sys, void *qual, void **h)
{
  sqlite3_stmt *st;
  list_t *l = new_list(sizeof(SPDesc));
  (void)ext; (void)sys; (void)qual;
  if (!dbh(d)) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  sqlite3_prepare_v2(dbh(d), "SELECT PROC_NAME FROM SYS_PROCEDURES ORDER BY PROC_NAME", -1, &st, NULL);
  while (sqlite3_step(st) == SQLITE_ROW) snprintf(((SPDesc *)list_add(l))->szName, 65, "%s", sqlite3_column_text(st, 0));
  sqlite3_finalize(st);
  *h = l;
  return 0;
}

/* the parameters of SYS_PROCEDURE_PARAMS, in position order */
u16 DbiOpenSPParamList(db_t *d, const char *name, int phy, u16 overload, void **h)
{
  sqlite3_stmt *st;
  list_t *l;
  int found = 0;
  (void)phy; (void)overload;
  if (!dbh(d)) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  sqlite3_prepare_v2(dbh(d), "SELECT COUNT(*) FROM SYS_PROCEDURES WHERE UPPER(PROC_NAME) = UPPER(?1)", -1, &st, NULL);
  sqlite3_bind_text(st, 1, name, -1, SQLITE_TRANSIENT);
  if (sqlite3_step(st) == SQLITE_ROW) found = sqlite3_column_int(st, 0);
  sqlite3_finalize(st);
  if (!found) { char m[300]; snprintf(m, sizeof m, "Stored procedure not found: %s", name); return fail(E_OBJNOTFOUND, m, 0); }
  l = new_list(sizeof(SPParamDesc));
  sqlite3_prepare_v2(dbh(d), "SELECT PARAM_NAME, POSITION, UPPER(DIRECTION), DATA_TYPE FROM SYS_PROCEDURE_PARAMS "
                     "WHERE UPPER(PROC_NAME) = UPPER(?1) ORDER BY POSITION", -1, &st, NULL);
  sqlite3_bind_text(st, 1, name, -1, SQLITE_TRANSIENT);
  while (sqlite3_step(st) == SQLITE_ROW) {
    SPParamDesc *p = list_add(l);
    fld_t f;
    const char *dir = (const char *)sqlite3_column_text(st, 2);
    memset(&f, 0, sizeof f);
    map_type(&f, (const char *)sqlite3_column_text(st, 3), SQLITE_TEXT);
    p->uParamNum = (u16)sqlite3_column_int(st, 1);
    snprintf(p->szName, sizeof p->szName, "%s", sqlite3_column_text(st, 0));
    p->eParamType = !strcmp(dir, "OUT") ? 2 : !strcmp(dir, "INOUT") ? 3 : !strcmp(dir, "RETURN") ? 4 : 1;
    p->uFldType = (u16)f.type; p->uSubType = (u16)f.sub; p->iUnits1 = (short)f.units1; p->uLen = (u16)f.len;
  }
  sqlite3_finalize(st);
  *h = l;
  return 0;
}

/* ---- navigation ---- */
static void copy_out(cur_t *c, void *rec, RECProps *rp)
{
  if (rec) memcpy(rec, c->rows[c->pos].rec, c->recsize);
  if (rp) {
    memset(rp, 0, sizeof *rp);
    rp->iSeqNum = c->pos + 1;
    rp->iPhyRecNum = (int)rec_rowid(c, c->rows[c->pos].rec);
    rp->iRecStatus = (u16)c->rows[c->pos].status;
  }
}

static u16 list_next(list_t *l, void *rec, int prior)
{
  if (prior) { if (l->pos <= 1) { l->pos = 0; return fail(E_BOF, NULL, 0); } l->pos--; }
  else { if (l->pos >= l->n) return fail(E_EOF, NULL, 0); l->pos++; }
  if (rec) memcpy(rec, l->recs + (size_t)(l->pos - 1) * l->size, l->size);
  return 0;
}

u16 DbiSetToBegin(void *h)
{
  cur_t *c = curh(h);
  if (!c) { list_t *l = h; if (l && l->tag == T_LIST) { l->pos = 0; return 0; } return fail(E_INVALIDHNDL, "Invalid cursor handle", 0); }
  c->pos = 0; c->crack = 1;
  return 0;
}

u16 DbiSetToEnd(void *h)
{
  CUR(h);
  c->pos = c->n; c->crack = 1;
  return 0;
}

u16 DbiGetNextRecord(void *h, u32 lock, void *rec, RECProps *rp)
{
  cur_t *c = curh(h);
  int t;
  (void)lock;
  if (!c) { list_t *l = h; if (l && l->tag == T_LIST) return list_next(l, rec, 0); return fail(E_INVALIDHNDL, "Invalid cursor handle", 0); }
  t = c->crack ? c->pos : c->pos + 1;
  if (t >= c->n) { c->pos = c->n; c->crack = 1; return fail(E_EOF, NULL, 0); }
  c->pos = t; c->crack = 0;
  copy_out(c, rec, rp);
  return 0;
}

u16 DbiGetPriorRecord(void *h, u32 lock, void *rec, RECProps *rp)
{
  cur_t *c = curh(h);
  (void)lock;
  if (!c) { list_t *l = h; if (l && l->tag == T_LIST) return list_next(l, rec, 1); return fail(E_INVALIDHNDL, "Invalid cursor handle", 0); }
  if (c->pos - 1 < 0) { c->pos = 0; c->crack = 1; return fail(E_BOF, NULL, 0); }
  c->pos--; c->crack = 0;
  copy_out(c, rec, rp);
  return 0;
}

/* with the old-record property set, the row as it was before the cached edits */
u16 DbiGetRecord(void *h, u32 lock, void *rec, RECProps *rp)
{
  int i;
  CUR(h);
  (void)lock;
  if (c->crack || c->pos < 0 || c->pos >= c->n) return fail(E_NOCURRREC, "No current record", 0);
  copy_out(c, rec, rp);
  if (rec && c->oldrecs)
    for (i = 0; i < c->nlog; i++)
      if (!c->log[i].applied && c->log[i].rowid == rec_rowid(c, c->rows[c->pos].rec) && c->log[i].old) { memcpy(rec, c->log[i].old, c->recsize); break; }
  return 0;
}

u16 DbiSetToSeqNo(void *h, int seq)
{
  CUR(h);
  if (seq < 1 || seq > c->n) return fail(E_RECNOTFOUND, "Record not found", 0);
  c->pos = seq - 1; c->crack = 0;
  return 0;
}

u16 DbiGetRecordCount(void *h, int *n)
{
  cur_t *c = curh(h);
  if (!c) { list_t *l = h; if (l && l->tag == T_LIST) { *n = l->n; return 0; } return fail(E_INVALIDHNDL, "Invalid cursor handle", 0); }
  *n = c->n;
  return 0;
}
u16 DbiGetExactRecordCount(void *h, int *n) { return DbiGetRecordCount(h, n); }

u16 DbiGetBookMark(void *h, void *bm)
{
  long long id;
  CUR(h);
  id = c->pos >= 0 && c->pos < c->n ? rec_rowid(c, c->rows[c->pos].rec) : 0;
  memcpy(bm, &id, 8);
  return 0;
}

u16 DbiSetToBookMark(void *h, void *bm)
{
  long long id;
  int k;
  CUR(h);
  memcpy(&id, bm, 8);
  if ((k = find_row(c->rows, c->n, c, id)) < 0) return fail(E_RECNOTFOUND, "Record not found", 0);
  c->pos = k; c->crack = 0;
  return 0;
}

u16 DbiCompareBookMarks(void *h, void *b1, void *b2, int *res)
{
  long long x, y;
  int i, j;
  CUR(h);
  memcpy(&x, b1, 8); memcpy(&y, b2, 8);
  i = find_row(c->rows, c->n, c, x); j = find_row(c->rows, c->n, c, y);
  *res = i == j ? 0 : i < j ? -1 : 1; /* CMPLT -1, CMPEQ 0, CMPGT 1 */
  return 0;
}

u16 DbiForceReread(void *h) { CUR(h); return refresh(c); }
u16 DbiForceRecordReread(void *h, void *rec) { u16 r; CUR(h); if ((r = refresh(c))) return r; return rec ? DbiGetRecord(h, 0, rec, NULL) : 0; }
u16 DbiSaveChanges(void *h) { (void)h; return 0; }
u16 DbiRelRecordLock(void *h, int all) { (void)h; (void)all; return 0; }
u16 DbiAcqTableLock(void *h, u32 t) { (void)h; (void)t; return 0; }
u16 DbiRelTableLock(void *h, int all, u32 t) { (void)h; (void)all; (void)t; return 0; }

u16 DbiSetToCursor(void *dst, void *src)
{
  cur_t *d = curh(dst), *s = curh(src);
  int k;
  if (!d || !s) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0);
  if (s->crack || s->pos >= s->n) { d->pos = s->pos; d->crack = 1; return 0; }
  if ((k = find_row(d->rows, d->n, d, rec_rowid(s, s->rows[s->pos].rec))) < 0) return fail(E_RECNOTFOUND, "Record not found", 0);
  d->pos = k; d->crack = 0;
  return 0;
}

/* ---- fields ---- */
static u16 fill_defaults(cur_t *c, unsigned char *rec);
u16 DbiInitRecord(void *h, void *rec) { CUR(h); init_rec(c, rec); return fill_defaults(c, rec); }

u16 DbiGetField(void *h, u16 fno, unsigned char *rec, void *dest, int *blank)
{
  fld_t *f;
  CUR(h);
  if (fno < 1 || fno > c->nf) return fail(E_OBJNOTFOUND, "Field number out of range", 0);
  f = &c->f[fno - 1];
  *blank = *nullp(c, rec, fno - 1) ? -1 : 0;
  if (dest && !*blank && f->type != fBLOB) memcpy(dest, rec + f->offset, f->len);
  return 0;
}

u16 DbiPutField(void *h, u16 fno, unsigned char *rec, void *src)
{
  fld_t *f;
  CUR(h);
  if (fno < 1 || fno > c->nf) return fail(E_OBJNOTFOUND, "Field number out of range", 0);
  f = &c->f[fno - 1];
  if (!src) { *nullp(c, rec, fno - 1) = 1; if (f->type != fBLOB) memset(rec + f->offset, 0, f->len); return 0; }
  if (f->type == fZSTRING) sq_put_text(rec + f->offset, f->len, src);
  else if (f->type != fBLOB) memcpy(rec + f->offset, src, f->len);
  *nullp(c, rec, fno - 1) = 0;
  return 0;
}

u16 DbiVerifyField(void *h, u16 fno, void *src, int *blank) { (void)h; (void)fno; *blank = src == NULL ? -1 : 0; return 0; }

/* ---- blobs ---- */
static blob_t *blob_of(cur_t *c, unsigned char *rec, int fno, int open)
{
  fld_t *f = &c->f[fno - 1];
  int id;
  blob_t *b;
  memcpy(&id, rec + f->offset, 4);
  if (id > 0 && id <= c->nblobs && c->blobs[id - 1].used && c->blobs[id - 1].fld == fno && c->blobs[id - 1].rowid == rec_rowid(c, rec))
    return &c->blobs[id - 1];
  if (!open) return NULL;
  for (id = 1; id <= c->nblobs && c->blobs[id - 1].used; id++) {}
  if (id > c->nblobs) { c->blobs = realloc(c->blobs, id * sizeof *c->blobs); c->nblobs = id; }
  b = &c->blobs[id - 1];
  memset(b, 0, sizeof *b);
  b->used = 1; b->fld = fno; b->rowid = rec_rowid(c, rec);
  if (b->rowid > 0 && !c->isquery && !*nullp(c, rec, fno - 1)) {
    sqlite3_stmt *st;
    char sql[600];
    snprintf(sql, sizeof sql, "SELECT \"%s\" FROM \"%s\" WHERE rowid = ?1", f->name, c->table);
    if (sqlite3_prepare_v2(dbh(c->db), sql, -1, &st, NULL) == SQLITE_OK) {
      sqlite3_bind_int64(st, 1, b->rowid);
      if (sqlite3_step(st) == SQLITE_ROW) {
        b->len = sqlite3_column_bytes(st, 0);
        b->data = malloc(b->len + 1);
        memcpy(b->data, sqlite3_column_blob(st, 0), b->len);
      }
      sqlite3_finalize(st);
    }
  }
  memcpy(rec + f->offset, &id, 4);
  return b;
}

static u16 check_blob(cur_t *c, u16 fno)
{
  if (fno < 1 || fno > c->nf || c->f[fno - 1].type != fBLOB) return fail(E_NOTSUPPORTED, "Not a blob field", 0);
  return 0;
}

u16 DbiOpenBlob(void *h, unsigned char *rec, u16 fno, u32 mode)
{
  u16 r;
  CUR(h);
  (void)mode;
  if ((r = check_blob(c, fno))) return r;
  blob_of(c, rec, fno, 1);
  return 0;
}

u16 DbiGetBlobSize(void *h, unsigned char *rec, u16 fno, int *size)
{
  blob_t *b;
  u16 r;
  CUR(h);
  if ((r = check_blob(c, fno))) return r;
  b = blob_of(c, rec, fno, 1);
  *size = b->len;
  return 0;
}

u16 DbiGetBlob(void *h, unsigned char *rec, u16 fno, int off, int len, unsigned char *dest, int *read)
{
  blob_t *b;
  u16 r;
  CUR(h);
  if ((r = check_blob(c, fno))) return r;
  b = blob_of(c, rec, fno, 1);
  *read = 0;
  if (off > b->len) return fail(E_ENDOFBLOB, "End of BLOB", 0);
  *read = len < b->len - off ? len : b->len - off;
  if (*read > 0) memcpy(dest, b->data + off, *read);
  return *read < len ? fail(E_ENDOFBLOB, NULL, 0) : 0;
}

u16 DbiPutBlob(void *h, unsigned char *rec, u16 fno, int off, int len, const unsigned char *src)
{
  blob_t *b;
  u16 r;
  CUR(h);
  if ((r = check_blob(c, fno))) return r;
  b = blob_of(c, rec, fno, 1);
  if (off + len > b->len) { b->data = realloc(b->data, off + len + 1); memset(b->data + b->len, 0, off + len - b->len); b->len = off + len; }
  if (len > 0) memcpy(b->data + off, src, len);
  b->dirty = 1;
  *nullp(c, rec, fno - 1) = 0;
  return 0;
}

u16 DbiTruncateBlob(void *h, unsigned char *rec, u16 fno, int len)
{
  blob_t *b;
  u16 r;
  CUR(h);
  if ((r = check_blob(c, fno))) return r;
  b = blob_of(c, rec, fno, 1);
  if (len < b->len) b->len = len;
  b->dirty = 1;
  *nullp(c, rec, fno - 1) = len == 0;
  return 0;
}

/* a blob with unposted data stays until the record is written */
u16 DbiFreeBlob(void *h, unsigned char *rec, u16 fno)
{
  blob_t *b;
  CUR(h);
  if (check_blob(c, fno)) return 0;
  if ((b = blob_of(c, rec, fno, 0)) && !b->dirty) { free(b->data); b->data = NULL; b->used = 0; memset(rec + c->f[fno - 1].offset, 0, 4); }
  return 0;
}

/* ---- edits ---- */
/* writes rec to the table: op 2 inserts (the fields that are set), 1 updates row rowid, 3 deletes it */
static u16 write_row(cur_t *c, int op, long long rowid, unsigned char *rec, long long *newid)
{
  sqlite3 *db = dbh(c->db);
  sqlite3_stmt *st;
  char *sql;
  size_t size = 256 + c->nf * 300;
  int i, n = 0;
  blob_t *b;
  if (c->isquery) return fail(E_NOTSUPPORTED, "The result of a query cannot be changed", 0);
  sql = malloc(size);
  if (op == 3) snprintf(sql, size, "DELETE FROM \"%s\" WHERE rowid = ?1", c->table);
  else if (op == 2) {
    char *vals = malloc(size);
    snprintf(sql, size, "INSERT INTO \"%s\" (", c->table);
    vals[0] = 0;
    for (i = 0; i < c->nf; i++) {
      if (*nullp(c, rec, i)) continue;
      if (c->f[i].type == fBLOB && !((b = blob_of(c, rec, i + 1, 0)) && b->dirty)) continue;
      sprintf(sql + strlen(sql), "%s\"%s\"", n ? ", " : "", c->f[i].name);
      sprintf(vals + strlen(vals), "%s?%d", n ? ", " : "", n + 1);
      n++;
    }
    if (n) sprintf(sql + strlen(sql), ") VALUES (%s)", vals); else snprintf(sql, size, "INSERT INTO \"%s\" DEFAULT VALUES", c->table);
    free(vals);
  } else {
    snprintf(sql, size, "UPDATE \"%s\" SET ", c->table);
    for (i = 0; i < c->nf; i++) {
      if (c->f[i].type == fBLOB && !(*nullp(c, rec, i) || ((b = blob_of(c, rec, i + 1, 0)) && b->dirty))) continue;
      sprintf(sql + strlen(sql), "%s\"%s\" = ?%d", n ? ", " : "", c->f[i].name, n + 1);
      n++;
    }
    if (!n) { free(sql); return 0; }
    sprintf(sql + strlen(sql), " WHERE rowid = ?%d", n + 1);
  }
  if (sqlite3_prepare_v2(db, sql, -1, &st, NULL) != SQLITE_OK) { free(sql); return dbfail(db, E_SQL); }
  free(sql);
  n = 0;
  if (op == 3) sqlite3_bind_int64(st, 1, rowid);
  else {
    for (i = 0; i < c->nf; i++) {
      int isnull = *nullp(c, rec, i);
      if (c->f[i].type == fBLOB) {
        b = blob_of(c, rec, i + 1, 0);
        if (op == 2 ? (isnull || !(b && b->dirty)) : !(isnull || (b && b->dirty))) continue;
        if (isnull || !b) sqlite3_bind_null(st, ++n);
        else bind_lob(st, ++n, c->f[i].sub, b->data, b->len);
        continue;
      }
      if (op == 2 && isnull) continue;
      bind_record(st, ++n, &c->f[i], rec + c->f[i].offset, isnull);
    }
    if (op == 1) sqlite3_bind_int64(st, ++n, rowid);
  }
  if (sqlite3_step(st) != SQLITE_DONE) { u16 r = dbfail(db, E_SQL); sqlite3_finalize(st); return r; }
  sqlite3_finalize(st);
  if (op == 1 && sqlite3_changes(db) == 0) return fail(E_RECNOTFOUND, "The record was changed or deleted by another user", 0);
  if (newid) *newid = sqlite3_last_insert_rowid(db);
  for (i = 0; rec && i < c->nf; i++)
    if (c->f[i].type == fBLOB && (b = blob_of(c, rec, i + 1, 0))) b->dirty = 0;
  return 0;
}

static void log_add(cur_t *c, int op, long long rowid, unsigned char *rec, unsigned char *old)
{
  logent_t *e;
  c->log = realloc(c->log, (c->nlog + 1) * sizeof *c->log);
  e = &c->log[c->nlog++];
  e->op = op; e->rowid = rowid; e->applied = 0;
  e->rec = rec ? dup_rec(c, rec) : NULL;
  e->old = old ? dup_rec(c, old) : NULL;
  if (e->rec) set_rowid(c, e->rec, rowid);
}

static u16 check_required(cur_t *c, unsigned char *rec)
{
  int i;
  for (i = 0; i < c->nf; i++)
    if (c->f[i].notnull && !c->f[i].dflt && !(c->f[i].pk && c->f[i].type == fINT32) && *nullp(c, rec, i)) {
      char m[200]; snprintf(m, sizeof m, "Field value required: %s", c->f[i].name);
      return fail(E_REQDERR, m, 0);
    }
  return 0;
}

static u16 check_constraints(cur_t *c, unsigned char *rec);

static void go_to(cur_t *c, long long rowid)
{
  int k = find_row(c->rows, c->n, c, rowid);
  if (k >= 0) { c->pos = k; c->crack = 0; }
}

u16 DbiInsertRecord(void *h, u32 lock, unsigned char *rec)
{
  long long id;
  u16 r;
  CUR(h);
  (void)lock;
  if (c->readonly && !c->delayed) return fail(E_NOTSUPPORTED, "The table is read only", 0);
  if ((r = check_required(c, rec)) || (r = check_constraints(c, rec))) return r;
  if (c->delayed) { id = c->tempid--; log_add(c, 2, id, rec, NULL); }
  else if ((r = write_row(c, 2, 0, rec, &id))) return r;
  if ((r = refresh(c))) return r;
  go_to(c, id);
  return 0;
}
u16 DbiAppendRecord(void *h, unsigned char *rec) { return DbiInsertRecord(h, 0, rec); }

u16 DbiModifyRecord(void *h, unsigned char *rec, int freelock)
{
  long long id;
  u16 r;
  CUR(h);
  (void)freelock;
  if (c->crack || c->pos >= c->n) return fail(E_NOCURRREC, "No current record", 0);
  if (c->readonly && !c->delayed) return fail(E_NOTSUPPORTED, "The table is read only", 0);
  if ((r = check_required(c, rec)) || (r = check_constraints(c, rec))) return r;
  id = rec_rowid(c, c->rows[c->pos].rec);
  if (c->delayed) {
    int i;
    for (i = c->nlog - 1; i >= 0; i--) if (!c->log[i].applied && c->log[i].rowid == id && (c->log[i].op == 2 || c->log[i].op == 1)) break;
    if (i >= 0) { memcpy(c->log[i].rec, rec, c->recsize); set_rowid(c, c->log[i].rec, id); } /* one cached update a row */
    else log_add(c, 1, id, rec, c->rows[c->pos].rec);
  } else if ((r = write_row(c, 1, id, rec, NULL))) return r;
  if ((r = refresh(c))) return r;
  go_to(c, id);
  return 0;
}

u16 DbiDeleteRecord(void *h, unsigned char *rec)
{
  long long id;
  u16 r;
  CUR(h);
  (void)rec;
  if (c->crack || c->pos >= c->n) return fail(E_NOCURRREC, "No current record", 0);
  if (c->readonly && !c->delayed) return fail(E_NOTSUPPORTED, "The table is read only", 0);
  id = rec_rowid(c, c->rows[c->pos].rec);
  if (c->delayed) {
    int i, j;
    for (i = j = 0; i < c->nlog; i++) /* a row inserted in the cache leaves it with its edits */
      if (id < 0 && c->log[i].rowid == id && !c->log[i].applied) { free(c->log[i].rec); free(c->log[i].old); }
      else c->log[j++] = c->log[i];
    c->nlog = j;
    if (id >= 0) log_add(c, 3, id, NULL, c->rows[c->pos].rec);
  } else if ((r = write_row(c, 3, id, NULL, NULL))) return r;
  r = refresh(c);
  if (c->pos > c->n) c->pos = c->n;
  c->crack = 1;
  return r;
}

/* ---- keys and ranges (a key is a record buffer) ---- */
u16 DbiExtractKey(void *h, unsigned char *rec, unsigned char *key)
{
  CUR(h);
  if (!rec) { if (c->crack || c->pos >= c->n) return fail(E_NOCURRREC, "No current record", 0); rec = c->rows[c->pos].rec; }
  memcpy(key, rec, c->recsize);
  return 0;
}

u16 DbiSetToKey(void *h, u32 cond, int direct, u16 n, u16 len, unsigned char *key)
{
  int i, r = 0;
  CUR(h);
  (void)direct;
  if (c->cur_idx < 0) return fail(E_NOTSUPPORTED, "No index is active", 0);
  for (i = 0; i < c->n; i++) if ((r = cmp_key(c, c->rows[i].rec, key, n, len)) >= (cond == 1 ? 1 : 0)) break;
  c->pos = i; c->crack = 1;
  if (cond == 0 && (i >= c->n || r != 0)) return fail(E_RECNOTFOUND, "Record/Key not found", 0);
  return 0;
}

u16 DbiGetRecordForKey(void *h, int direct, u16 n, u16 len, unsigned char *key, void *rec)
{
  int i;
  CUR(h);
  (void)direct;
  if (c->cur_idx < 0) return fail(E_NOTSUPPORTED, "No index is active", 0);
  for (i = 0; i < c->n; i++) if (cmp_key(c, c->rows[i].rec, key, n, len) == 0) break;
  if (i >= c->n) return fail(E_RECNOTFOUND, "Record/Key not found", 0);
  c->pos = i; c->crack = 0;
  copy_out(c, rec, NULL);
  return 0;
}

u16 DbiSetRange(void *h, int keyitself, u16 n1, u16 len1, unsigned char *k1, int incl1, u16 n2, u16 len2, unsigned char *k2, int incl2)
{
  CUR(h);
  (void)keyitself;
  free(c->rlo); free(c->rhi);
  c->rlo = k1 ? dup_rec(c, k1) : NULL; c->rlo_n = n1; c->rlo_len = len1; c->rlo_incl = incl1;
  c->rhi = k2 ? dup_rec(c, k2) : NULL; c->rhi_n = n2; c->rhi_len = len2; c->rhi_incl = incl2;
  c->pos = 0; c->crack = 1;
  return refresh(c);
}

u16 DbiResetRange(void *h)
{
  CUR(h);
  free(c->rlo); free(c->rhi); c->rlo = c->rhi = NULL;
  return refresh(c);
}

u16 DbiSwitchToIndex(void **h, const char *name, const char *tag, u16 id, int currec)
{
  int k;
  cur_t *c = curh(*h);
  if (!c) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0);
  k = find_index(c, name, tag, name || tag ? 0 : id);
  if (k == -2) return fail(E_OBJNOTFOUND, "Index does not exist", 0);
  c->cur_idx = k;
  if (!currec) { c->pos = 0; c->crack = 1; }
  return refresh(c);
}

u16 DbiOpenIndex(void *h, const char *name, u16 id) { (void)h; (void)name; (void)id; return 0; }
u16 DbiCloseIndex(void *h, const char *name, u16 id) { (void)h; (void)name; (void)id; return 0; }

u16 DbiCloneCursor(void *h, int ro, int unidir, void **out)
{
  cur_t *n;
  int i;
  CUR(h);
  (void)unidir;
  n = new_cur(c->db);
  strcpy(n->table, c->table);
  n->nf = c->nf; n->f = malloc(c->nf * sizeof *c->f); memcpy(n->f, c->f, c->nf * sizeof *c->f);
  n->datasize = c->datasize; n->recsize = c->recsize; n->readonly = ro || c->readonly; n->isquery = c->isquery;
  n->nidx = c->nidx; n->idx = malloc((c->nidx + 1) * sizeof *c->idx); memcpy(n->idx, c->idx, c->nidx * sizeof *c->idx);
  n->cur_idx = c->cur_idx;
  if (c->isquery) {
    n->nbase = c->nbase; n->base = malloc((c->nbase + 1) * sizeof *c->base);
    for (i = 0; i < c->nbase; i++) { n->base[i].rec = dup_rec(c, c->base[i].rec); n->base[i].status = 0; }
  }
  refresh(n);
  *out = n;
  return 0;
}

/* ---- filters: the expression block (header, node area, literal area) evaluated on a record ---- */
enum { nUNARY = 1, nBINARY, nCOMPARE, nFIELD, nCONST, nFUNC = 10, nLISTELEM };
enum { oISBLANK = 1, oNOTBLANK, oEQ, oNE, oGT, oLT, oGE, oLE, oNOT, oAND, oOR, oADD = 16, oSUB, oMUL, oDIV,
       oLIKE = 30, oIN };
typedef struct { int t; double d; char s[512]; } val_t; /* t: 0 null, 1 number, 2 string */

typedef struct { const unsigned char *blk; cur_t *c; unsigned char *rec; } ectx;

static int w16(const unsigned char *p) { return p[0] | (p[1] << 8); }
static int i32(const unsigned char *p) { int x; memcpy(&x, p, 4); return x; }
static const unsigned char *node_at(ectx *e, int off) { return e->blk + w16(e->blk + 6) + off; }
static const unsigned char *lit_at(ectx *e, int off) { return e->blk + w16(e->blk + 8) + off; }

static void raw_value(int type, const unsigned char *p, int len, val_t *v)
{
  v->t = 1;
  switch (type) {
  case fINT16: case fBOOL: { short x; memcpy(&x, p, 2); v->d = type == fBOOL ? (x != 0) : x; break; }
  case fINT32: case fUINT16: case fDATE: case fTIME: v->d = i32(p); break;
  case fINT64: { long long x; memcpy(&x, p, 8); v->d = (double)x; break; }
  case fFLOAT: memcpy(&v->d, p, 8); break;
  case fZSTRING: v->t = 2; snprintf(v->s, sizeof v->s, "%.*s", len, (const char *)p); break;
  default: v->t = 0;
  }
}

static int like(const char *s, const char *p, int nocase)
{
  for (; *p; p++, s++) {
    if (*p == '%') { for (p++; ; s++) { if (like(s, p, nocase)) return 1; if (!*s) return 0; } }
    if (!*s) return 0;
    if (*p != '_' && (nocase ? tolower((unsigned char)*p) != tolower((unsigned char)*s) : *p != *s)) return 0;
  }
  return !*s;
}

static int cmp_vals(val_t *a, val_t *b, int nocase, int partial)
{
  if (a->t == 2 && b->t == 2) {
    if (partial) return nocase ? strncasecmp(a->s, b->s, partial) : strncmp(a->s, b->s, partial);
    return nocase ? strcasecmp(a->s, b->s) : strcmp(a->s, b->s);
  }
  if (a->t == 2) { double x = atof(a->s); return (x > b->d) - (x < b->d); }
  if (b->t == 2) { double y = atof(b->s); return (a->d > y) - (a->d < y); }
  return (a->d > b->d) - (a->d < b->d);
}

static void eval_node(ectx *e, int off, val_t *v);

static void compare(int op, val_t *a, val_t *b, int nocase, int partial, val_t *v)
{
  int r;
  v->t = 1;
  if (a->t == 0 || b->t == 0) { v->d = 0; return; }
  if (op == oLIKE) { v->d = like(a->s, b->s, nocase); return; }
  r = cmp_vals(a, b, nocase, partial);
  v->d = op == oEQ ? r == 0 : op == oNE ? r != 0 : op == oGT ? r > 0 : op == oLT ? r < 0 : op == oGE ? r >= 0 : r <= 0;
}

static void eval_node(ectx *e, int off, val_t *v)
{
  const unsigned char *n = node_at(e, off), *args = n + 8;
  int cls = i32(n), op = i32(n + 4);
  val_t a, b;
  memset(v, 0, sizeof *v);
  switch (cls) {
  case nFIELD: {
    int fno = w16(args);
    fld_t *f;
    if (fno < 1 || fno > e->c->nf || *nullp(e->c, e->rec, fno - 1)) return;
    f = &e->c->f[fno - 1];
    if (f->type == fTIMESTAMP) { v->t = 1; memcpy(&v->d, e->rec + f->offset, 8); }
    else raw_value(f->type, e->rec + f->offset, f->len, v);
    return;
  }
  case nCONST: {
    int type = w16(args), size = w16(args + 2);
    const unsigned char *p = lit_at(e, w16(args + 4));
    if (type == fTIMESTAMP) { long long ms; memcpy(&ms, p, 8); v->t = 1; v->d = (double)ms; }
    else raw_value(type, p, size, v);
    return;
  }
  case nUNARY:
    eval_node(e, w16(args), &a);
    v->t = 1;
    if (op == oISBLANK) v->d = a.t == 0;
    else if (op == oNOTBLANK) v->d = a.t != 0;
    else if (op == oNOT) { if (a.t == 0) v->t = 0; else v->d = a.d == 0; }
    return;
  case nCOMPARE:
    eval_node(e, w16(args + 4), &a);
    eval_node(e, w16(args + 6), &b);
    compare(op, &a, &b, w16(args), w16(args + 2), v);
    return;
  case nBINARY:
    if (op == oIN) {
      int el = w16(args + 2);
      eval_node(e, w16(args), &a);
      v->t = 1; v->d = 0;
      while (a.t) {
        const unsigned char *ln = node_at(e, el);
        eval_node(e, w16(ln + 8), &b);
        if (b.t && cmp_vals(&a, &b, 0, 0) == 0) { v->d = 1; break; }
        if (!(el = w16(ln + 10))) break;
      }
      return;
    }
    eval_node(e, w16(args), &a);
    eval_node(e, w16(args + 2), &b);
    if (op == oAND) { v->t = 1; v->d = a.t && b.t && a.d != 0 && b.d != 0; return; }
    if (op == oOR) { v->t = 1; v->d = (a.t && a.d != 0) || (b.t && b.d != 0); return; }
    if (op >= oEQ && op <= oLE) { compare(op, &a, &b, 0, 0, v); return; }
    if (op == oLIKE) { compare(op, &a, &b, 0, 0, v); return; }
    if (a.t == 0 || b.t == 0) return;
    v->t = 1;
    if (op == oADD && a.t == 2 && b.t == 2) { v->t = 2; snprintf(v->s, sizeof v->s, "%s%s", a.s, b.s); }
    else if (op == oADD) v->d = a.d + b.d;
    else if (op == oSUB) v->d = a.d - b.d;
    else if (op == oMUL) v->d = a.d * b.d;
    else if (op == oDIV) { if (b.d == 0) v->t = 0; else v->d = a.d / b.d; }
    return;
  case nFUNC: {
    const char *name = (const char *)lit_at(e, w16(args));
    int el = w16(args + 2), i;
    val_t arg[3];
    int na = 0;
    memset(arg, 0, sizeof arg);
    while (el && na < 3) { const unsigned char *ln = node_at(e, el); eval_node(e, w16(ln + 8), &arg[na++]); el = w16(ln + 10); }
    if (na == 0 || arg[0].t == 0) return;
    *v = arg[0];
    if (!strcasecmp(name, "UPPER") || !strcasecmp(name, "LOWER"))
      for (i = 0; v->s[i]; i++) v->s[i] = toupper((unsigned char)name[0]) == 'U' ? toupper((unsigned char)v->s[i]) : tolower((unsigned char)v->s[i]);
    else if (!strcasecmp(name, "TRIM")) {
      char *s = v->s; size_t l;
      while (isspace((unsigned char)*s)) s++;
      memmove(v->s, s, strlen(s) + 1);
      for (l = strlen(v->s); l && isspace((unsigned char)v->s[l - 1]); l--) v->s[l - 1] = 0;
    } else if (!strcasecmp(name, "SUBSTRING") && na >= 2) {
      int start = (int)arg[1].d, len = na > 2 ? (int)arg[2].d : (int)strlen(arg[0].s);
      int l = (int)strlen(arg[0].s);
      if (start < 1) start = 1;
      if (start > l) v->s[0] = 0; else snprintf(v->s, sizeof v->s, "%.*s", len, arg[0].s + start - 1);
    }
    return;
  }
  }
}

static int eval_filter(cur_t *c, filter_t *flt, unsigned char *rec)
{
  ectx e;
  val_t v;
  e.blk = flt->expr; e.c = c; e.rec = rec;
  eval_node(&e, 0, &v);
  return v.t != 0 && (v.t == 2 ? v.s[0] != 0 : v.d != 0);
}

u16 DbiAddFilter(void *h, int client, u16 prio, int canabort, const unsigned char *expr, filter_fn fn, void **out)
{
  filter_t *f;
  CUR(h);
  (void)prio; (void)canabort;
  f = calloc(1, sizeof *f);
  f->tag = T_FILTER; f->fn = fn; f->client = client;
  if (expr) { int size = w16(expr + 2); f->expr = malloc(size); memcpy(f->expr, expr, size); }
  c->filters = realloc(c->filters, (c->nfilters + 1) * sizeof *c->filters);
  c->filters[c->nfilters++] = f;
  *out = f;
  return 0;
}

static int find_filter(cur_t *c, void *f) { int i; for (i = 0; i < c->nfilters; i++) if (c->filters[i] == f) return i; return -1; }

static u16 set_filter(void *h, void *flt, int on)
{
  int i;
  CUR(h);
  for (i = 0; i < c->nfilters; i++) if (!flt || c->filters[i] == flt) c->filters[i]->active = on;
  return refresh(c);
}
u16 DbiActivateFilter(void *h, void *flt) { return set_filter(h, flt, 1); }
u16 DbiDeactivateFilter(void *h, void *flt) { return set_filter(h, flt, 0); }

u16 DbiDropFilter(void *h, void *flt)
{
  int i;
  CUR(h);
  while ((i = flt ? find_filter(c, flt) : c->nfilters - 1) >= 0) {
    free(c->filters[i]->expr); free(c->filters[i]);
    c->filters[i] = c->filters[--c->nfilters];
    if (flt) break;
  }
  return refresh(c);
}

/* ---- callbacks and cached updates ---- */
u16 DbiRegisterCallBack(void *h, u32 type, int client, u16 len, void *buf, callback_fn fn)
{
  cur_t *c = curh(h);
  if (c && type == 25) { c->cb = fn; c->cb_client = client; c->cb_buf = buf; c->cb_len = len; } /* cbDELAYEDUPD */
  return 0;
}

u16 DbiGetCallBack(void *h, u32 type, int *client, u16 *len, void **buf, callback_fn *fn)
{
  cur_t *c = curh(h);
  int mine = c && type == 25 && c->cb;
  *client = mine ? c->cb_client : 0; *len = mine ? c->cb_len : 0; *buf = mine ? c->cb_buf : NULL; *fn = mine ? c->cb : NULL;
  return 0;
}

u16 DbiBeginDelayedUpdates(void **h) { cur_t *c = curh(*h); if (!c) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0); c->delayed = 1; return 0; }

static void clear_log(cur_t *c)
{
  int i;
  for (i = 0; i < c->nlog; i++) { free(c->log[i].rec); free(c->log[i].old); }
  c->nlog = 0;
}

u16 DbiEndDelayedUpdates(void **h)
{
  cur_t *c = curh(*h);
  if (!c) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0);
  clear_log(c);
  c->delayed = 0; c->display = 11;
  return refresh(c);
}

/* asks the callback about one cached update: err 0 before applying it, else after it failed */
static int ask(cur_t *c, logent_t *e, int err)
{
  DELAYUPDCbDesc *d = c->cb_buf;
  int size;
  if (!c->cb || !d) return 0;
  size = d->iRecBufSize < c->recsize ? d->iRecBufSize : c->recsize;
  d->iErrCode = (u16)err;
  d->eDelayUpdOpType = (u32)e->op;
  if (d->pNewRecBuf) { if (e->rec) memcpy(d->pNewRecBuf, e->rec, size); else memcpy(d->pNewRecBuf, e->old, size); }
  if (d->pOldRecBuf) { if (e->old) memcpy(d->pOldRecBuf, e->old, size); else init_rec(c, d->pOldRecBuf); }
  return c->cb(25, c->cb_client, d);
}

/* a query's committed update becomes part of the rows it was opened with (an inserted row numbered after them) */
static void to_base(cur_t *c, logent_t *e)
{
  int i, k = find_row(c->base, c->nbase, c, e->rowid);
  long long id = 0;
  if (e->op == 1 && k >= 0) memcpy(c->base[k].rec, e->rec, c->recsize);
  else if (e->op == 3 && k >= 0) { free(c->base[k].rec); memmove(&c->base[k], &c->base[k + 1], (c->nbase - k - 1) * sizeof *c->base); c->nbase--; }
  else if (e->op == 2) {
    for (i = 0; i < c->nbase; i++) if (rec_rowid(c, c->base[i].rec) > id) id = rec_rowid(c, c->base[i].rec);
    c->base = realloc(c->base, (c->nbase + 1) * sizeof *c->base);
    c->base[c->nbase].rec = dup_rec(c, e->rec); c->base[c->nbase].status = 0;
    set_rowid(c, c->base[c->nbase++].rec, id + 1);
  }
}

/* prepare writes the cached updates (each one offered to the callback first, a failure offered again);
   commit drops the written ones from the cache (a query keeping them in its rows), cancel drops them all,
   cancel current drops the current row's unwritten ones */
u16 DbiApplyDelayedUpdates(void *h, u32 cmd)
{
  sqlite3 *db;
  int i, rc;
  u16 r = 0;
  CUR(h);
  db = dbh(c->db);
  if (cmd == 1) { clear_log(c); return refresh(c); }
  if (cmd == 0 || cmd == 2) {
    int j;
    long long id = cmd == 2 && !c->crack && c->pos < c->n ? rec_rowid(c, c->rows[c->pos].rec) : 0;
    for (i = j = 0; i < c->nlog; i++)
      if (cmd == 0 ? c->log[i].applied : !c->log[i].applied && c->log[i].rowid == id) { if (cmd == 0 && c->isquery) to_base(c, &c->log[i]); free(c->log[i].rec); free(c->log[i].old); } else c->log[j++] = c->log[i];
    c->nlog = j;
    return refresh(c);
  }
  if (cmd != 3) return fail(E_NOTSUPPORTED, "Not supported", 0);
  if ((r = exec_sql(db, "SAVEPOINT DELAYED_UPDATES"))) return r;
  for (i = 0; i < c->nlog && !r; i++) {
    logent_t *e = &c->log[i];
    long long id;
    if (e->applied) continue;
    rc = ask(c, e, 0);
    if (rc == 7) { e->applied = 1; continue; } /* cbrSKIP: the handler applied it */
    if (rc == 2) { r = c->cb_buf && c->cb_buf->iErrCode ? c->cb_buf->iErrCode : E_ABORTED; break; }
    for (;;) {
      u16 w = write_row(c, e->op, e->rowid, e->rec, &id);
      if (!w) { e->applied = 1; break; }
      rc = ask(c, e, w);
      if (rc == 8) continue;              /* cbrRETRY */
      if (rc == 7) { e->applied = 1; break; }
      r = rc == 2 ? E_ABORTED : w;
      if (rc == 2 && c->cb_buf && c->cb_buf->iErrCode) r = c->cb_buf->iErrCode;
      if (r != w) fail(r, r == E_ABORTED ? "Operation aborted" : last_msg, 0);
      break;
    }
  }
  if (r) {
    int code = last_code; char msg[1024];
    snprintf(msg, sizeof msg, "%s", last_msg);
    sqlite3_exec(db, "ROLLBACK TO DELAYED_UPDATES; RELEASE DELAYED_UPDATES", NULL, NULL, NULL);
    for (i = 0; i < c->nlog; i++) c->log[i].applied = 0;
    fail(r == E_ABORTED ? E_ABORTED : code ? code : r, msg, 0);
    refresh(c);
    return r;
  }
  exec_sql(db, "RELEASE DELAYED_UPDATES");
  return refresh(c);
}

/* ---- the constraint layer: the dataset's callback gives each field's domain expressions and default and
   the table constraints; each is SQL, evaluated by SQLite over the record's values as columns of the field names ---- */
#pragma pack(push, 1)
typedef struct { u16 iNumElem; char szDbName[32], szTblName[261], szSourceFldName[32], szOrigFldName[32],
                 szSQLExprImport[8193], szSQLExprCustom[8193], szErrStrImport[128], szErrStrCustom[128]; u32 bRequired; } DataSources;
#pragma pack(pop)
typedef u16 (*sources_fn)(int user, u32 req, DataSources *ds);
enum { dsFieldDefault = 4, dsFieldDomainExpr, dsTblConstraint, dsNumTblConstraint };

u16 DbiBeginConstraintLayer(void *db, void **h, void *cb, int user)
{
  cur_t *c = curh(*h);
  (void)db;
  if (!c) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0);
  c->cons_cb = cb; c->cons_user = user; c->cons_off = 0;
  return 0;
}

u16 DbiEndConstraintLayer(void **h) { cur_t *c = curh(*h); if (c) c->cons_cb = NULL; return 0; }

/* asks the callback; 0 when it answered */
static int ask_sources(cur_t *c, u32 req, int fld, int num, DataSources *ds)
{
  memset(ds, 0, sizeof *ds);
  ds->iNumElem = (u16)num;
  snprintf(ds->szTblName, sizeof ds->szTblName, "%s", c->table);
  if (fld >= 0) snprintf(ds->szSourceFldName, sizeof ds->szSourceFldName, "%s", c->f[fld].name);
  return ((sources_fn)c->cons_cb)(c->cons_user, req, ds);
}

/* SELECT (expr) over one row holding the record's values, stepped to that row; NULL when the SQL fails */
static sqlite3_stmt *expr_row(cur_t *c, const char *expr, unsigned char *rec)
{
  size_t size = strlen(expr) + 64 + c->nf * 150;
  char *sql = malloc(size);
  sqlite3_stmt *st = NULL;
  int i;
  snprintf(sql, size, "SELECT (%s) FROM (SELECT 0", expr);
  for (i = 0; i < c->nf; i++) sprintf(sql + strlen(sql), ", ?%d AS \"%s\"", i + 1, c->f[i].name);
  strcat(sql, ")");
  if (sqlite3_prepare_v2(dbh(c->db), sql, -1, &st, NULL) == SQLITE_OK) {
    for (i = 0; i < c->nf; i++) bind_record(st, i + 1, &c->f[i], rec + c->f[i].offset, *nullp(c, rec, i));
    if (sqlite3_step(st) != SQLITE_ROW) { sqlite3_finalize(st); st = NULL; }
  }
  free(sql);
  return st;
}

/* the imported and the custom expression of ds; one that is false (not unknown) fails with its error text */
static u16 check_exprs(cur_t *c, unsigned char *rec, DataSources *ds)
{
  int k, broken;
  for (k = 0; k < 2; k++) {
    const char *expr = k ? ds->szSQLExprCustom : ds->szSQLExprImport, *msg = k ? ds->szErrStrCustom : ds->szErrStrImport;
    sqlite3_stmt *st;
    if (!*expr) continue;
    if (!(st = expr_row(c, expr, rec))) return dbfail(dbh(c->db), E_SQL);
    broken = sqlite3_column_type(st, 0) != SQLITE_NULL && !sqlite3_column_int(st, 0);
    sqlite3_finalize(st);
    if (broken) return fail(E_CONSTRAINTFAILED, *msg ? msg : expr, 0);
  }
  return 0;
}

/* a record to be written meets each field's domain (a required field is not blank) and each table constraint */
static u16 check_constraints(cur_t *c, unsigned char *rec)
{
  DataSources *ds;
  int i, n;
  u16 r = 0;
  if (!c->cons_cb || c->cons_off) return 0;
  ds = malloc(sizeof *ds);
  for (i = 0; i < c->nf && !r; i++) {
    if (ask_sources(c, dsFieldDomainExpr, i, 0, ds)) continue;
    if (ds->bRequired && *nullp(c, rec, i)) { char m[200]; snprintf(m, sizeof m, "Field value required: %s", c->f[i].name); r = fail(E_REQDERR, m, 0); }
    else r = check_exprs(c, rec, ds);
  }
  n = r || ask_sources(c, dsNumTblConstraint, -1, 0, ds) ? 0 : ds->iNumElem;
  for (i = 1; i <= n && !r; i++)
    if (!ask_sources(c, dsTblConstraint, -1, i, ds)) r = check_exprs(c, rec, ds);
  free(ds);
  return r;
}

/* a new record takes the value of each field's default expression */
static u16 fill_defaults(cur_t *c, unsigned char *rec)
{
  DataSources *ds;
  sqlite3_stmt *st;
  int i;
  u16 r = 0;
  if (!c->cons_cb) return 0;
  ds = malloc(sizeof *ds);
  for (i = 0; i < c->nf && !r; i++) {
    if (c->f[i].type == fBLOB || ask_sources(c, dsFieldDefault, i, 0, ds) || !ds->szSQLExprImport[0]) continue;
    if (!(st = expr_row(c, ds->szSQLExprImport, rec))) { r = dbfail(dbh(c->db), E_SQL); break; }
    *nullp(c, rec, i) = (unsigned char)to_record(&c->f[i], sqlite3_column_value(st, 0), rec + c->f[i].offset);
    sqlite3_finalize(st);
  }
  free(ds);
  return r;
}

/* ---- properties ---- */
static int cfgmode;
static int stmt_rowcount(void *h);

u16 DbiGetProp(void *h, int prop, void *buf, u16 max, u16 *len)
{
  cur_t *c = curh(h);
  int v;
  if (len) *len = 0;
  switch (prop) {
  case 262146: snprintf(buf, max ? max : 32, "SQLITE"); if (len) *len = 7; return 0;  /* dbDATABASETYPE */
  case 131074: ((char *)buf)[0] = 0; return 0;
  case 131084: v = cfgmode; break;                                                    /* sesCFGMODE */
  case -16580607: v = -1; break;                                                      /* transactions supported */
  case 393236: v = stmt_rowcount(h); break;                                           /* stmtROWCOUNT */
  case 327695: if (!c) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0); v = c->nf; break; /* maximum field id */
  case 84213765: if (!c) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0); v = c->nlog; break; /* cached updates pending */
  case 84213763: if (!c) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0); v = c->display; break; /* curDELAYUPDDISPLAYOPT */
  case 67371015: v = 0; break;                                                        /* trace flags */
  default: return fail(E_NOTSUPPORTED, "Property not supported", 0);
  }
  if (max >= 4) memcpy(buf, &v, 4); else memcpy(buf, &v, 2);
  if (len) *len = 4;
  return 0;
}

u16 DbiSetProp(void *h, int prop, intptr_t value)
{
  cur_t *c = curh(h);
  if (prop == 131084) cfgmode = (int)value;
  if (c && prop == 84213764) c->oldrecs = (int)value != 0;                    /* read rows as they were */
  if (c && prop == 84213763) { c->display = (int)value; return refresh(c); }  /* curDELAYUPDDISPLAYOPT */
  if (c && prop == 67436699) c->cons_off = (int)value == 0;                    /* curCONSTSTATE */
  return 0;
}

/* ---- statements ---- */
typedef struct { int set, isnull, type, sub, len; unsigned char *data; } par_t;
typedef struct {
  u32 tag;
  db_t *db;
  char *sql;
  int nparams, rowcount, isproc;
  par_t par[128];
  SPParamDesc *pdesc; int npdesc; unsigned char *prec;
} stmt_t;

static stmt_t *stmth(void *h) { stmt_t *s = h; return s && s->tag == T_STMT ? s : NULL; }
static int stmt_rowcount(void *h) { stmt_t *s = stmth(h); return s ? s->rowcount : 0; }

u16 DbiQAlloc(db_t *d, u32 lang, void **h)
{
  stmt_t *s;
  (void)lang;
  if (!dbh(d)) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  s = calloc(1, sizeof *s);
  s->tag = T_STMT; s->db = d;
  *h = s;
  return 0;
}

u16 DbiQPrepare(void *h, const char *sql)
{
  stmt_t *s = stmth(h);
  sqlite3_stmt *st;
  if (!s) return fail(E_INVALIDHNDL, "Invalid statement handle", 0);
  if (sqlite3_prepare_v2(dbh(s->db), sql, -1, &st, NULL) != SQLITE_OK) return dbfail(dbh(s->db), E_SQL);
  sqlite3_finalize(st);
  free(s->sql);
  s->sql = sq_strdup(sql);
  return 0;
}

u16 DbiQFree(void **h)
{
  stmt_t *s = stmth(*h);
  int i;
  if (s) { for (i = 0; i < 128; i++) free(s->par[i].data); free(s->sql); free(s->pdesc); s->tag = 0; free(s); }
  *h = NULL;
  return 0;
}

/* the value is kept whole (a memo or blob at any length), zero-ended, in room for any fixed type */
static void set_par(par_t *p, int type, int sub, int len, const unsigned char *data, int isnull)
{
  p->set = 1; p->type = type; p->sub = sub; p->isnull = isnull; p->len = len;
  free(p->data);
  p->data = calloc(1, len + 9);
  if (!isnull && data) memcpy(p->data, data, len);
}

static void bind_par(sqlite3_stmt *st, int i, par_t *p)
{
  fld_t f;
  memset(&f, 0, sizeof f);
  f.type = p->type; f.len = p->len;
  if (p->type == fBLOB && !p->isnull) { /* a memo's text ends at its zero, a blob's bytes are its length */
    bind_lob(st, i, p->sub, p->data, IS_MEMO(p->sub) ? -1 : p->len);
    return;
  }
  bind_record(st, i, &f, p->data, p->isnull);
}

/* the parameter record: each value at iOffset, its 16-bit null indicator at iNullOffset (-1: null) */
u16 DbiQSetParams(void *h, u16 n, FLDDesc *d, unsigned char *rec)
{
  stmt_t *s = stmth(h);
  int i;
  if (!s) return fail(E_INVALIDHNDL, "Invalid statement handle", 0);
  for (i = 0; i < n && i < 128; i++) {
    short ind;
    memcpy(&ind, rec + d[i].iNullOffset, 2);
    set_par(&s->par[i], d[i].iFldType, d[i].iSubType, d[i].iLen, rec + d[i].iOffset, ind == -1);
  }
  s->nparams = n;
  return 0;
}

/* a query's result becomes a cursor over its rows */
static cur_t *result_cursor(stmt_t *s, sqlite3_stmt *st, int rc)
{
  cur_t *c = new_cur(s->db);
  int i, n = sqlite3_column_count(st);
  c->isquery = 1; c->readonly = 1;
  c->nf = n; c->f = calloc(n + 1, sizeof *c->f);
  for (i = 0; i < n; i++) {
    const char *d = sqlite3_column_decltype(st, i);
    snprintf(c->f[i].name, sizeof c->f[i].name, "%s", sqlite3_column_name(st, i));
    map_type(&c->f[i], d ? d : "", rc == SQLITE_ROW ? sqlite3_column_type(st, i) : SQLITE_TEXT);
  }
  layout(c);
  while (rc == SQLITE_ROW) {
    unsigned char *rec = malloc(c->recsize);
    init_rec(c, rec);
    set_rowid(c, rec, c->nbase + 1);
    for (i = 0; i < n; i++) {
      if (c->f[i].type == fBLOB) {
        if ((*nullp(c, rec, i) = sqlite3_column_type(st, i) == SQLITE_NULL)) continue;
        { blob_t *b = blob_of(c, rec, i + 1, 1);
          b->len = sqlite3_column_bytes(st, i); b->data = malloc(b->len + 1); memcpy(b->data, sqlite3_column_blob(st, i), b->len); b->dirty = 1; }
      } else *nullp(c, rec, i) = (unsigned char)to_record(&c->f[i], sqlite3_column_value(st, i), rec + c->f[i].offset);
    }
    c->base = realloc(c->base, (c->nbase + 1) * sizeof *c->base);
    c->base[c->nbase].rec = rec; c->base[c->nbase].status = 0; c->nbase++;
    rc = sqlite3_step(st);
  }
  refresh(c);
  return c;
}

/* the procedure's first row fills its output parameters in order */
static void fill_outputs(stmt_t *s, sqlite3_stmt *st)
{
  int i, k = 0;
  for (i = 0; i < s->npdesc && k < sqlite3_column_count(st); i++) {
    SPParamDesc *p = &s->pdesc[i];
    fld_t f;
    short ind;
    if (p->eParamType < 2) continue;
    memset(&f, 0, sizeof f);
    f.type = p->uFldType; f.len = p->uLen;
    ind = (short)(to_record(&f, sqlite3_column_value(st, k++), s->prec + p->uOffset) ? -1 : 0);
    memcpy(s->prec + p->uNullOffset, &ind, 2);
  }
}

static u16 run_stmt(stmt_t *s, void **cur)
{
  sqlite3 *db = dbh(s->db);
  const char *tail = s->sql;
  int i, rc, outs = 0;
  if (cur) *cur = NULL;
  if (!s->sql) return fail(E_SQL, "No statement prepared", 0);
  s->rowcount = 0;
  for (i = 0; i < s->npdesc; i++) if (s->pdesc[i].eParamType >= 2) outs = 1;
  while (tail && *tail) {
    sqlite3_stmt *st = NULL;
    if (sqlite3_prepare_v2(db, tail, -1, &st, &tail) != SQLITE_OK) return dbfail(db, E_SQL);
    if (!st) break;
    for (i = 1; i <= sqlite3_bind_parameter_count(st); i++) {
      const char *nm = sqlite3_bind_parameter_name(st, i);
      int n = nm && nm[0] == '?' && isdigit((unsigned char)nm[1]) ? atoi(nm + 1) : i;
      if (n >= 1 && n <= s->nparams && s->par[n - 1].set) bind_par(st, i, &s->par[n - 1]);
    }
    rc = sqlite3_step(st);
    if (rc != SQLITE_ROW && rc != SQLITE_DONE) { u16 r = dbfail(db, E_SQL); sqlite3_finalize(st); return r; }
    if (sqlite3_column_count(st) == 0) s->rowcount += sqlite3_changes(db);
    else if (s->isproc && outs) { if (rc == SQLITE_ROW) fill_outputs(s, st); }
    else if (cur) { if (*cur) DbiCloseCursor(cur); *cur = result_cursor(s, st, rc); }
    sqlite3_finalize(st);
    if (!s->isproc) break;
  }
  return 0;
}

u16 DbiQExec(void *h, void **cur)
{
  stmt_t *s = stmth(h);
  if (!s) return fail(E_INVALIDHNDL, "Invalid statement handle", 0);
  return run_stmt(s, cur);
}

u16 DbiQExecDirect(db_t *d, u32 lang, const char *sql, void **cur)
{
  void *h;
  u16 r;
  if ((r = DbiQAlloc(d, lang, &h))) return r;
  if (!(r = DbiQPrepare(h, sql))) r = DbiQExec(h, cur);
  DbiQFree(&h);
  return r;
}

/* a stored procedure: its SYS_PROCEDURES body, ?N standing for parameter N */
u16 DbiQPrepareProc(db_t *d, const char *name, u16 n, SPParamDesc *descs, unsigned char *rec, void **h)
{
  stmt_t *s;
  char *body;
  u16 r;
  if ((r = DbiQAlloc(d, 0, h))) return r;
  s = *h;
  body = sq_proc_body(dbh(d), name);
  if (!body) { char m[300]; DbiQFree(h); snprintf(m, sizeof m, "Stored procedure not found: %s", name); return fail(E_OBJNOTFOUND, m, 0); }
  s->sql = body; s->isproc = 1;
  s->pdesc = malloc((n + 1) * sizeof *descs); memcpy(s->pdesc, descs, n * sizeof *descs); s->npdesc = n;
  s->prec = rec;
  return 0;
}

u16 DbiQSetProcParams(void *h, u16 n, SPParamDesc *d, unsigned char *rec)
{
  stmt_t *s = stmth(h);
  int i;
  if (!s) return fail(E_INVALIDHNDL, "Invalid statement handle", 0);
  free(s->pdesc);
  s->pdesc = malloc((n + 1) * sizeof *d); memcpy(s->pdesc, d, n * sizeof *d); s->npdesc = n;
  s->prec = rec;
  s->nparams = 0;
  for (i = 0; i < n; i++) {
    int k = d[i].uParamNum ? d[i].uParamNum : i + 1;
    short ind;
    if (k > 128) continue;
    memcpy(&ind, rec + d[i].uNullOffset, 2);
    set_par(&s->par[k - 1], d[i].uFldType, d[i].uSubType, d[i].uLen, rec + d[i].uOffset, ind == -1 || d[i].eParamType == 2);
    if (k > s->nparams) s->nparams = k;
  }
  return 0;
}

/* ---- tables ---- */
u16 DbiCreateTable(db_t *d, int overwrite, CRTblDesc *t)
{
  sqlite3 *db = dbh(d);
  char *sql, buf[64];
  int i, k;
  size_t size = 512 + t->iFldCount * 200;
  u16 r;
  if (!db) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  if (overwrite) { char drop[400]; snprintf(drop, sizeof drop, "DROP TABLE IF EXISTS \"%s\"", t->szTblName); if ((r = exec_sql(db, drop))) return r; }
  sql = malloc(size);
  snprintf(sql, size, "CREATE TABLE \"%s\" (", t->szTblName);
  for (i = 0; i < t->iFldCount; i++) {
    FLDDesc *f = &t->pfldDesc[i];
    int req = 0;
    for (k = 0; k < t->iValChkCount; k++) if (((VCHKDesc *)t->pvchkDesc)[k].iFldNum == i + 1 && ((VCHKDesc *)t->pvchkDesc)[k].bRequired) req = 1;
    sprintf(sql + strlen(sql), "%s\"%s\" %s%s", i ? ", " : "", f->szName, decl_of(f->iFldType, f->iSubType, f->iUnits1, f->iUnits2, buf), req ? " NOT NULL" : "");
  }
  for (i = 0; i < t->iIdxCount; i++)
    if (t->pidxDesc[i].bPrimary) {
      strcat(sql, ", PRIMARY KEY (");
      for (k = 0; k < t->pidxDesc[i].iFldsInKey; k++) sprintf(sql + strlen(sql), "%s\"%s\"", k ? ", " : "", t->pfldDesc[t->pidxDesc[i].aiKeyFld[k] - 1].szName);
      strcat(sql, ")");
    }
  strcat(sql, ")");
  r = exec_sql(db, sql);
  for (i = 0; i < t->iIdxCount && !r; i++) {
    IDXDesc *x = &t->pidxDesc[i];
    if (x->bPrimary) continue;
    snprintf(sql, size, "CREATE %sINDEX \"%s\" ON \"%s\" (", x->bUnique ? "UNIQUE " : "", x->szName, t->szTblName);
    for (k = 0; k < x->iFldsInKey; k++)
      sprintf(sql + strlen(sql), "%s\"%s\"%s%s", k ? ", " : "", t->pfldDesc[x->aiKeyFld[k] - 1].szName, x->bCaseInsensitive ? " COLLATE NOCASE" : "", x->bDescending ? " DESC" : "");
    strcat(sql, ")");
    r = exec_sql(db, sql);
  }
  free(sql);
  return r;
}

/* an index of the table named, or of the cursor's table; the key fields by number */
u16 DbiAddIndex(db_t *d, void *h, const char *table, const char *drv, IDXDesc *x, const char *kv)
{
  cur_t *c = curh(h);
  void *t = NULL;
  char sql[1200];
  int k;
  u16 r;
  (void)kv;
  if (!c) { if ((r = DbiOpenTable(d, table, drv, NULL, NULL, 65535, 1, 0, 0, 0, NULL, &t))) return r; c = t; }
  snprintf(sql, sizeof sql, "CREATE %sINDEX \"%s\" ON \"%s\" (", x->bUnique ? "UNIQUE " : "", x->szName, c->table);
  for (k = 0; k < x->iFldsInKey && x->aiKeyFld[k] >= 1 && x->aiKeyFld[k] <= c->nf; k++)
    sprintf(sql + strlen(sql), "%s\"%s\"%s%s", k ? ", " : "", c->f[x->aiKeyFld[k] - 1].name, x->bCaseInsensitive ? " COLLATE NOCASE" : "", x->bDescending ? " DESC" : "");
  strcat(sql, ")");
  r = exec_sql(dbh(c->db), sql);
  if (!r) table_indexes(c);
  if (t) DbiCloseCursor(&t);
  return r;
}

u16 DbiDeleteIndex(db_t *d, void *h, const char *table, const char *drv, const char *name, const char *tag, u16 id)
{
  cur_t *c = curh(h);
  char sql[400];
  u16 r;
  (void)table; (void)drv; (void)id;
  snprintf(sql, sizeof sql, "DROP INDEX \"%s\"", name && *name ? name : tag ? tag : "");
  r = exec_sql(c ? dbh(c->db) : dbh(d), sql);
  if (!r && c) table_indexes(c);
  return r;
}

u16 DbiTranslateRecordStructure(const char *src, u16 n, FLDDesc *in, const char *dst, char *ld, FLDDesc *out, int creatable)
{
  (void)src; (void)dst; (void)ld; (void)creatable;
  memcpy(out, in, n * sizeof *in);
  return 0;
}

u16 DbiDeleteTable(db_t *d, const char *table, const char *drv)
{
  char sql[400];
  (void)drv;
  snprintf(sql, sizeof sql, "DROP TABLE \"%s\"", table);
  return dbh(d) ? exec_sql(dbh(d), sql) : fail(E_INVALIDHNDL, "Invalid database handle", 0);
}

u16 DbiRenameTable(db_t *d, const char *from, const char *drv, const char *to)
{
  char sql[600];
  (void)drv;
  snprintf(sql, sizeof sql, "ALTER TABLE \"%s\" RENAME TO \"%s\"", from, to);
  return dbh(d) ? exec_sql(dbh(d), sql) : fail(E_INVALIDHNDL, "Invalid database handle", 0);
}

u16 DbiEmptyTable(db_t *d, void *h, const char *table, const char *drv)
{
  char sql[400];
  cur_t *c = curh(h);
  (void)drv;
  snprintf(sql, sizeof sql, "DELETE FROM \"%s\"", c ? c->table : table);
  if (!dbh(d) && !c) return fail(E_INVALIDHNDL, "Invalid database handle", 0);
  { u16 r = exec_sql(c ? dbh(c->db) : dbh(d), sql); if (r) return r; }
  return c ? refresh(c) : 0;
}

/* a batch move's key-violation, problem or changed table in database d: made anew with c's fields for its first row, then rec put in it */
static u16 set_aside(db_t *d, const char *name, int *made, cur_t *c, unsigned char *rec)
{
  sqlite3 *db = dbh(d);
  sqlite3_stmt *st;
  char *sql = malloc(300 + c->nf * 3);
  int i;
  u16 r = 0;
  if (!*made) {
    CRTblDesc t;
    memset(&t, 0, sizeof t);
    snprintf(t.szTblName, sizeof t.szTblName, "%s", name);
    t.iFldCount = (u16)c->nf;
    t.pfldDesc = malloc((c->nf + 1) * sizeof(FLDDesc));
    DbiGetFieldDescs(c, t.pfldDesc);
    r = DbiCreateTable(d, 1, &t);
    free(t.pfldDesc);
    *made = !r;
  }
  sprintf(sql, "INSERT INTO \"%.260s\" VALUES (?", name);
  for (i = 1; i < c->nf; i++) strcat(sql, ", ?");
  strcat(sql, ")");
  if (!r && sqlite3_prepare_v2(db, sql, -1, &st, NULL) != SQLITE_OK) r = dbfail(db, E_SQL);
  free(sql);
  if (r) return r;
  for (i = 0; i < c->nf; i++) {
    blob_t *b = c->f[i].type == fBLOB && !*nullp(c, rec, i) ? blob_of(c, rec, i + 1, 1) : NULL;
    if (!b) bind_record(st, i + 1, &c->f[i], rec + c->f[i].offset, *nullp(c, rec, i));
    else bind_lob(st, i + 1, c->f[i].sub, b->data, b->len);
  }
  if (sqlite3_step(st) != SQLITE_DONE) r = dbfail(db, E_SQL);
  sqlite3_finalize(st);
  return r;
}

/* batch move: append (or update by key, or delete by key) the source's rows from its position on; a row refused for
   its key goes into the key-violation table, one with a value that does not fit its field into the problem table (or
   stops the move), the original of a row changed or deleted into the changed table */
u16 DbiBatchMove(void *sdesc, void *src, void *ddesc, void *dst, u32 mode, u16 nmap, u16 *map, void *iname, void *itag, u16 iid,
                 const char *kv, const char *pr, const char *ch, int *nprob, int *nkeyv, int *nchanged, int abortprob, int abortkeyv,
                 int *nmove, int xlt)
{
  cur_t *s = curh(src), *d = curh(dst);
  unsigned char *rec;
  int moved = 0, i, t, made[3] = { 0, 0, 0 };
  u16 r = 0;
  (void)sdesc; (void)ddesc; (void)iname; (void)itag; (void)iid; (void)xlt;
  *nprob = *nkeyv = *nchanged = 0;
  if (!s || !d) return fail(E_INVALIDHNDL, "Invalid cursor handle", 0);
  rec = malloc(d->recsize);
  for (t = s->pos; t < s->n && t - s->pos < *nmove; t++) {
    unsigned char *sr = s->rows[t].rec;
    int wrote = 1, prob = 0;
    init_rec(d, rec);
    for (i = 0; i < d->nf; i++) {
      int sf = nmap && map ? map[i] : (i < s->nf ? i + 1 : 0);
      fld_t *f = &d->f[i], *g;
      if (sf < 1 || sf > s->nf || *nullp(s, sr, sf - 1)) continue;
      g = &s->f[sf - 1];
      if (f->type == fBLOB || g->type == fBLOB) {
        blob_t *b = g->type == fBLOB && f->type == fBLOB ? blob_of(s, sr, sf, 1) : NULL;
        if (b) { blob_t *nb = blob_of(d, rec, i + 1, 1); nb->data = malloc(b->len + 1); memcpy(nb->data, b->data, b->len); nb->len = b->len; nb->dirty = 1; *nullp(d, rec, i) = 0; }
        continue;
      }
      if (f->type == fZSTRING && g->type == fZSTRING) prob |= snprintf((char *)rec + f->offset, f->len, "%s", (const char *)sr + g->offset) >= f->len;
      else if (f->type == g->type) memcpy(rec + f->offset, sr + g->offset, f->len < g->len ? f->len : g->len);
      else { val_t v; double n; v.d = 0; raw_value(g->type, sr + g->offset, g->len, &v); n = v.t == 2 ? atof(v.s) : v.d;
        if (f->type == fZSTRING) prob |= snprintf((char *)rec + f->offset, f->len, "%g", n) >= f->len;
        else if (f->type == fFLOAT || f->type == fTIMESTAMP) memcpy(rec + f->offset, &n, 8);
        else if (f->type == fINT16 || f->type == fBOOL) { short x = (short)n; memcpy(rec + f->offset, &x, 2); prob |= x != n; }
        else if (f->type == fINT64) { long long x = (long long)n; memcpy(rec + f->offset, &x, 8); prob |= x != n; }
        else { int x = (int)n; memcpy(rec + f->offset, &x, 4); prob |= x != n; } }
      *nullp(d, rec, i) = 0;
    }
    if (prob) { /* a value cut or out of range: the row stays in the source */
      (*nprob)++;
      if (abortprob) { r = fail(E_PROBLEM, "A value does not fit its field", 0); break; }
      if (pr && *pr && (r = set_aside(d->db, pr, &made[1], s, sr))) break;
      continue;
    }
    if (mode >= 1 && mode <= 3) { /* update (subtract: delete) the row with the same key; append update appends one that has none */
      int k;
      for (k = 0; k < d->n; k++) if (d->cur_idx >= 0 && cmp_key(d, d->rows[k].rec, rec, 0, 0) == 0) break;
      if (k < d->n) {
        unsigned char *old = dup_rec(d, d->rows[k].rec);
        for (i = 0; i < d->nf; i++) if (d->f[i].type == fBLOB && !*nullp(d, old, i)) blob_of(d, old, i + 1, 1); /* its blobs, read before the change */
        d->pos = k; d->crack = 0;
        r = mode == 3 ? DbiDeleteRecord(d, NULL) : DbiModifyRecord(d, rec, 0);
        if (!r) { (*nchanged)++; if (ch && *ch) r = set_aside(d->db, ch, &made[2], d, old); }
        free(old);
      }
      else if (mode == 2) r = DbiInsertRecord(d, 0, rec);
      else wrote = 0;
    } else r = DbiInsertRecord(d, 0, rec);
    if (r == E_KEYVIOL) { (*nkeyv)++; if (abortkeyv || (kv && *kv && (r = set_aside(d->db, kv, &made[0], s, sr)))) break; r = 0; }
    else if (r) break;
    else moved += wrote; /* only the rows written count */
  }
  free(rec);
  *nmove = moved;
  return r;
}

/* ---- locales and the rest ---- */
u16 DbiGetLdObj(void *h, void **ld) { (void)h; *ld = NULL; return 0; }
u16 DbiGetLdName(const char *drv, const char *obj, char *name) { (void)drv; (void)obj; strcpy(name, "ascii"); return 0; }
u16 DbiGetLdNameFromDb(void *d, void *name, char *ld) { (void)d; (void)name; ld[0] = 0; return fail(E_NOTSUPPORTED, "No language driver", 0); }
u16 OsLdLoadBySymbName(const char *name, void **ld) { (void)name; *ld = NULL; return fail(E_NOTSUPPORTED, "No language driver", 0); }
u16 OsLdUnloadObj(void **ld) { *ld = NULL; return 0; }
u16 DbiNativeToAnsi(void *ld, void *out, const void *in, int len, int *loss) { (void)ld; memmove(out, in, len); if (loss) *loss = 0; return 0; }
u16 DbiAnsiToNative(void *ld, void *out, const void *in, int len, int *loss) { (void)ld; memmove(out, in, len); if (loss) *loss = 0; return 0; }
u16 DbiSchemaCacheFlush(void *d, const char *t) { (void)d; (void)t; return 0; }
u16 DbiAddPassword(const char *p) { (void)p; return 0; }
u16 DbiDropPassword(const char *p) { (void)p; return 0; }
/* a configuration path is there when it names an alias */
u16 DbiCfgPosition(void *cfg, const char *path)
{
  char name[64];
  (void)cfg;
  return sscanf(path, "\\DATABASES\\%63[^\\]", name) == 1 && find_alias(name) ? 0 : fail(E_OBJNOTFOUND, path, 0);
}

/* \DATABASES\<alias>\DB INFO|DB OPEN: the record's string fields become the alias's parameters, TYPE its driver */
u16 DbiCfgModifyRecord(void *cfg, const char *path, u16 n, FLDDesc *d, unsigned char *rec)
{
  char name[64], params[4096] = "";
  alias_t *a;
  int i;
  (void)cfg;
  if (sscanf(path, "\\DATABASES\\%63[^\\]", name) != 1 || !(a = find_alias(name))) return fail(E_OBJNOTFOUND, path, 0);
  for (i = 0; i < n; i++)
    if (!strcasecmp(d[i].szName, "TYPE")) snprintf(a->driver, sizeof a->driver, "%s", rec + d[i].iOffset);
    else snprintf(params + strlen(params), sizeof params - strlen(params), "%s%s:%s", *params ? ";" : "", d[i].szName, rec + d[i].iOffset);
  free(a->params);
  a->params = sq_strdup(params);
  return 0;
}
u16 DbiCfgDropRecord(void *cfg, const char *path)
{
  char name[64];
  (void)cfg;
  if (sscanf(path, "\\DATABASES\\%63[^\\]", name) == 1) return delete_alias(name);
  return 0;
}
u16 DbiFormFullName(db_t *d, const char *t, const char *drv, char *full) { (void)drv; snprintf(full, 261, "%s", t); (void)d; return 0; }
