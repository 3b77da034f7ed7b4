/* Stand-in for the interop-only entry points of the SQLite.Interop native library that System.Data.SQLite
   1.0.115.5 binds, written over the system libsqlite3; System.Data.SQLite.dll.config maps them here. */
#include <string.h>
#include <sqlite3.h>

static int len16(const void *p)
{
    const unsigned short *s = p;
    int n = 0;
    if (!s) return 0;
    while (s[n]) n++;
    return n * 2;
}

/* Text getters: the pointer, with its length in bytes through *len. */
#define TEXT8(name, call) const char *name##_interop(sqlite3_stmt *stmt, int i, int *len) \
    { const char *p = call(stmt, i); *len = p ? (int)strlen(p) : 0; return p; }
#define TEXT16(name, call) const void *name##_interop(sqlite3_stmt *stmt, int i, int *len) \
    { const void *p = call(stmt, i); *len = len16(p); return p; }

TEXT8(sqlite3_bind_parameter_name, sqlite3_bind_parameter_name)
TEXT8(sqlite3_column_database_name, sqlite3_column_database_name)
TEXT16(sqlite3_column_database_name16, sqlite3_column_database_name16)
TEXT8(sqlite3_column_decltype, sqlite3_column_decltype)
TEXT16(sqlite3_column_decltype16, sqlite3_column_decltype16)
TEXT8(sqlite3_column_name, sqlite3_column_name)
TEXT16(sqlite3_column_name16, sqlite3_column_name16)
TEXT8(sqlite3_column_origin_name, sqlite3_column_origin_name)
TEXT16(sqlite3_column_origin_name16, sqlite3_column_origin_name16)
TEXT8(sqlite3_column_table_name, sqlite3_column_table_name)
TEXT16(sqlite3_column_table_name16, sqlite3_column_table_name16)

const unsigned char *sqlite3_column_text_interop(sqlite3_stmt *stmt, int i, int *len)
{
    const unsigned char *p = sqlite3_column_text(stmt, i);
    *len = sqlite3_column_bytes(stmt, i);
    return p;
}

const void *sqlite3_column_text16_interop(sqlite3_stmt *stmt, int i, int *len)
{
    const void *p = sqlite3_column_text16(stmt, i);
    *len = sqlite3_column_bytes16(stmt, i);
    return p;
}

const unsigned char *sqlite3_value_text_interop(sqlite3_value *v, int *len)
{
    const unsigned char *p = sqlite3_value_text(v);
    *len = sqlite3_value_bytes(v);
    return p;
}

const void *sqlite3_value_text16_interop(sqlite3_value *v, int *len)
{
    const void *p = sqlite3_value_text16(v);
    *len = sqlite3_value_bytes16(v);
    return p;
}

const char *sqlite3_errmsg_interop(sqlite3 *db, int *len)
{
    const char *p = sqlite3_errmsg(db);
    *len = p ? (int)strlen(p) : 0;
    return p;
}

int sqlite3_prepare_interop(sqlite3 *db, const char *sql, int nbytes, sqlite3_stmt **stmt, const char **tail, int *ntail)
{
    int rc = sqlite3_prepare_v2(db, sql, nbytes, stmt, tail);
    *ntail = *tail ? (int)strlen(*tail) : 0;
    return rc;
}

int sqlite3_table_column_metadata_interop(sqlite3 *db, const char *dbName, const char *table, const char *column,
    const char **dataType, const char **collSeq, int *notNull, int *primaryKey, int *autoInc, int *dtLen, int *csLen)
{
    int rc = sqlite3_table_column_metadata(db, dbName, table, column, dataType, collSeq, notNull, primaryKey, autoInc);
    *dtLen = *dataType ? (int)strlen(*dataType) : 0;
    *csLen = *collSeq ? (int)strlen(*collSeq) : 0;
    return rc;
}

int sqlite3_malloc_size_interop(void *p) { return (int)sqlite3_msize(p); }

const char *interop_libversion(void) { return "1.0.115.5"; }
const char *interop_sourceid(void) { return sqlite3_sourceid(); }
int interop_compileoption_used(const char *name) { return sqlite3_compileoption_used(name); }
const char *interop_compileoption_get(int n) { return sqlite3_compileoption_get(n); }

int sqlite3_close_interop(sqlite3 *db) { return sqlite3_close_v2(db); }
int sqlite3_finalize_interop(sqlite3_stmt *stmt) { return sqlite3_finalize(stmt); }
int sqlite3_reset_interop(sqlite3_stmt *stmt) { return sqlite3_reset(stmt); }
int sqlite3_changes_interop(sqlite3 *db) { return sqlite3_changes(db); }
int sqlite3_backup_finish_interop(sqlite3_backup *b) { return sqlite3_backup_finish(b); }
int sqlite3_blob_close_interop(sqlite3_blob *b) { return sqlite3_blob_close(b); }

int sqlite3_create_function_interop(sqlite3 *db, const char *name, int nArgs, int textRep, void *user,
    void (*func)(sqlite3_context *, int, sqlite3_value **), void (*step)(sqlite3_context *, int, sqlite3_value **),
    void (*final)(sqlite3_context *), int needCollSeq)
{
    (void)needCollSeq;
    return sqlite3_create_function(db, name, nArgs, textRep, user, func, step, final);
}

/* CHARINDEX(needle, haystack [, start]): 1-based character position of needle from start on, 0 when
   absent or empty; the provider writes StartsWith(x) as CHARINDEX(x, column) = 1. */
static void charindex(sqlite3_context *ctx, int argc, sqlite3_value **argv)
{
    const char *needle = (const char *)sqlite3_value_text(argv[0]);
    const char *hay = (const char *)sqlite3_value_text(argv[1]);
    int start = argc > 2 ? sqlite3_value_int(argv[2]) : 1;
    int pos;
    size_t n;

    if (!needle || !hay) { sqlite3_result_null(ctx); return; }
    n = strlen(needle);
    for (pos = 1; n && *hay; pos++)
    {
        if (pos >= start && strncmp(hay, needle, n) == 0) { sqlite3_result_int(ctx, pos); return; }
        do hay++; while ((*hay & 0xC0) == 0x80);
    }
    sqlite3_result_int(ctx, 0);
}

int sqlite3_open_interop(const char *file, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
    int rc = sqlite3_open_v2(file, db, flags, vfs);
    if (rc == SQLITE_OK && extFuncs)
    {
        sqlite3_create_function(*db, "charindex", 2, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, charindex, 0, 0);
        sqlite3_create_function(*db, "charindex", 3, SQLITE_UTF8 | SQLITE_DETERMINISTIC, 0, charindex, 0, 0);
    }
    return rc;
}

int sqlite3_open16_interop(const char *file, const char *vfs, int flags, int extFuncs, sqlite3 **db)
{
    int rc = sqlite3_open_interop(file, vfs, flags, extFuncs, db);
    if (rc == SQLITE_OK) rc = sqlite3_exec(*db, "PRAGMA encoding = \"UTF-16\";", 0, 0, 0);
    return rc;
}

/* sqlite3_config and sqlite3_db_config take variable arguments; the assembly binds one entry for each
   (config_none/int/log, db_config_charptr/int_refint/intptr_two_ints), so these pass the words on. */
int sqlite3_config_none(int op, void *a, void *b) { return sqlite3_config(op, a, b); }
int sqlite3_db_config_charptr(sqlite3 *db, int op, void *a, void *b, void *c) { return sqlite3_db_config(db, op, a, b, c); }
