/* Stand-in for the vendor database engines behind the native driver layers (bdpmsa15, bdpmss15,
   bdpdb215, bdpora15): the tables live in an SQLite database file named as the database.
   This header is the SQLite-backed core the layers share; each layer maps its own entry points,
   type codes and catalogue result sets onto it. */
#ifndef SQLSTUB_H
#define SQLSTUB_H
#include <sqlite3.h>

#define SQ_OK 0
#define SQ_ERR (-1)
#define SQ_NODATA 100
#define SQ_MAXCOLS 256
#define SQ_MAXPARS 128

/* value kinds a layer maps its physical type codes to */
enum { K_STR = 1, K_I16, K_I32, K_I64, K_F32, K_F64, K_DEC, K_TS, K_DATE, K_TIME, K_BYTES,
       K_VBIN, K_LBIN, K_GUID, K_LOB, K_ORADATE, K_ODATE, K_OTIME };

/* the driver's timestamp record (year, month, day, hour, minute, second, milliseconds) */
typedef struct { short year; unsigned short month, day, hour, minute, second; unsigned int fraction; } sq_ts;

typedef struct sq_lob { struct sq_lob *next; void *owner; int id, len; unsigned char *data; } sq_lob;

typedef struct sq_conn {
  sqlite3 *db;
  char err[1024];
  int txn, lobid;
  sq_lob *lobs;
} sq_conn;

typedef struct {
  char name[128], table[128], decl[64];
  int stype, phy, sub, len, prec, scale, nullable;
  void *buf; int buflen; int *ind;
} sq_col;

typedef struct {
  int set, phy, sub, kind, prec, scale, len, dir;
  void *data; int isnull; short *ind;
  sqlite3_value *out;
} sq_par;

typedef struct sq_stmt {
  sq_conn *c;
  char *sql;
  sqlite3_stmt *st;
  int ncols, row, done, changes, isproc, npars, catalog;
  sq_col cols[SQ_MAXCOLS];
  sq_par pars[SQ_MAXPARS];
  int (*kind)(int phy, int sub);        /* the layer's type mapping of parameters */
  int (*colkind)(int phy);              /* and of bound columns, where it differs */
  void (*describe)(struct sq_stmt *s, int i); /* fills phy/sub/len/prec/scale of column i */
} sq_stmt;

int sq_alloc_conn(void **pp);
int sq_connect(sq_conn *c, const char *db, const char *user, const char *pwd);
int sq_disconnect(sq_conn *c);
int sq_free_conn(sq_conn *c);
int sq_transact(sq_conn *c, int begin_commit_rollback); /* 1 begin, 2 commit, 3 rollback */
int sq_alloc_stmt(sq_conn *c, void **pp);
int sq_free_stmt(sq_stmt *s, int drop);
int sq_prepare(sq_stmt *s, const char *sql);
int sq_set_param(sq_stmt *s, int n, int phy, int sub, int prec, int scale, int len, void *data, short *ind, int dir);
int sq_execute(sq_stmt *s, short *ncols);
/* reads each bound parameter's indicator again, for a layer that reads them when the statement runs */
void sq_read_indicators(sq_stmt *s);
int sq_exec_catalog(sq_stmt *s, const char *sql, const char **args, int nargs, short *ncols);
int sq_fetch(sq_stmt *s);
int sq_error(sq_conn *c, sq_stmt *s, char *buf, int size, short *len);
int sq_describe(sq_stmt *s, int col, char *name, int namesz, short *namelen, short *phy, short *sub,
                short *len, short *prec, short *scale, short *nullable, char *table);
int sq_bind_col(sq_stmt *s, int col, int phy, void *buf, int len, void *ind);
/* copies column col (1-based) of the current row in kind form into dest */
int sq_copy(sq_stmt *s, int col, int kind, void *dest, int len, int *ind);
int sq_copy_param(sq_stmt *s, int n, int kind, void *dest, int len, int *ind);
int sq_blob_length(sq_stmt *s, int col, int *len, int *ind);
int sq_lob_read(sq_conn *c, const void *rec, void *dest, int len);
/* the connection option entry point the layers share: of the options, only the isolation (the
   layer's isolation option number) changes what SQLite does */
int sq_set_conn_opt(sq_conn *c, int opt, int val, int isolation);
/* runs a catalogue query with parameters ?1 and ?2 (NULL or empty: no filter) */
int sq_catalog(sq_stmt *s, const char *sql, const char *a, const char *b, short *ncols);
/* the tables of the database: head selects from TABLE_NAME and TABLE_TYPE ('TABLE', 'VIEW',
   'SYSTEM TABLE'), type holds the table kinds as flags 1, 2 and 4 */
int sq_tables(sq_stmt *s, const char *head, const char *table, int type, short *ncols);
/* SQLite's own tables and the stand-in's catalogue tables count as system tables */
#define SQ_SYSNAME(n) "(" n " LIKE 'sqlite%' OR " n " LIKE 'SYS!_%' ESCAPE '!')"
int sq_lob_length(sq_conn *c, const void *rec, int *len);
void sq_seterr(sq_conn *c, const char *msg);
char *sq_strdup(const char *s);
int sq_decl_is(const char *decl, const char *word);
/* writes text t into dest, a field of size bytes, cut on a character boundary and zero-ended; returns its length */
int sq_put_text(void *dest, int size, const char *t);

/* type classes of SQLite declared types, shared by the layers' type mappings */
enum { C_VARCHAR = 1, C_CHAR, C_TEXT, C_BLOB, C_BINARY, C_VARBINARY, C_TINY, C_SMALL, C_INT, C_BIG, C_BIT,
       C_REAL, C_DOUBLE, C_DEC, C_DATE, C_TIME, C_TS, C_GUID };
int sq_class(const char *decl, int stype, int *len, int *prec, int *scale);
/* the day number of a date, 0001-01-01 being day 1 (the BDE's and dbExpress's dates), and back */
long sq_day_number(int y, int m, int d);
void sq_civil_date(long day, int *y, int *m, int *d);
/* dates, times and date-times (milliseconds from day 0) as SQL text */
void sq_day_text(long day, char *out);
void sq_time_text(long ms, char *out);
void sq_stamp_text(double ms, char *out);
char *sq_proc_body(sqlite3 *db, const char *name);
#endif
