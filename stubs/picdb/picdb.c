/* Stand-in for picdb.dll, the native library of the picture-database host program (001 Core.cs,
 * MiveniaImageInformation.cs). Only the entry points the program calls, with the meaning their
 * callers give: strings in as char*, strings out as BSTR-style buffers (a 4-byte length before the
 * text, freed by the caller), 0 for success. The data is kept in an SQLite file: $PICDB_DATABASE,
 * else $HOME/.picdb/picdb.sqlite. The working folder for copied pictures is the host's own setting
 * TempDir under HKCU "Software\VB and VBA Program Settings\PictureDB\picdb", read from Mono's
 * registry folder. Also serves kernel32's LoadLibraryEx (dllmap in com.mivenia.core.dll.config). */
#include <dlfcn.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <time.h>
#include <sys/stat.h>
#include <sqlite3.h>

sqlite3 *picdb_db;
int picdb_user; /* id of the logged-in user, 0 when logged off */
static int in_transaction;
static int ignore_max_list;
#define MAX_LIST 1000

static const char *schema =
	"CREATE TABLE IF NOT EXISTS benutzer(id INTEGER PRIMARY KEY, login TEXT UNIQUE, passwort TEXT);"
	"CREATE TABLE IF NOT EXISTS benutzer_recht(idbenutzer INTEGER, recht TEXT);"
	"CREATE TABLE IF NOT EXISTS person(id INTEGER PRIMARY KEY, vorname TEXT, name TEXT, geschlecht INTEGER DEFAULT 0,"
	" bday INTEGER, bmon INTEGER, byear INTEGER, dday INTEGER, dmon INTEGER, dyear INTEGER);"
	"CREATE TABLE IF NOT EXISTS person_details(idperson INTEGER, attribut TEXT, \"index\" INTEGER, daten TEXT);"
	"CREATE TABLE IF NOT EXISTS person_person(idego INTEGER, idverwandter INTEGER, rolekey TEXT, description TEXT,"
	" consanguine INTEGER, degree INTEGER, step INTEGER, half INTEGER, ex INTEGER);"
	"CREATE TABLE IF NOT EXISTS ereignis(id INTEGER PRIMARY KEY, ereignis TEXT UNIQUE);"
	"CREATE TABLE IF NOT EXISTS person_ereignis(idperson INTEGER, idereignis INTEGER, idort INTEGER, day INTEGER,"
	" mon INTEGER, year INTEGER, \"desc\" TEXT);"
	"CREATE TABLE IF NOT EXISTS person_ort(idperson INTEGER, idort INTEGER, einzug TEXT);"
	"CREATE TABLE IF NOT EXISTS ort(id INTEGER PRIMARY KEY, ort TEXT UNIQUE, idober INTEGER);"
	"CREATE TABLE IF NOT EXISTS ort_details(idort INTEGER, attribut TEXT, \"index\" INTEGER, daten TEXT);"
	"CREATE TABLE IF NOT EXISTS ort_geo(idort INTEGER PRIMARY KEY, center_lat REAL, center_lng REAL, center_alt REAL,"
	" northeast_lat REAL, northeast_lng REAL, southwest_lat REAL, southwest_lng REAL);"
	"CREATE TABLE IF NOT EXISTS schlagwort(id INTEGER PRIMARY KEY, wort TEXT UNIQUE, idober INTEGER);"
	"CREATE TABLE IF NOT EXISTS kategorie(id INTEGER PRIMARY KEY, kat TEXT UNIQUE, idober INTEGER);"
	"CREATE TABLE IF NOT EXISTS synonym(tabelle TEXT, id INTEGER, idsynonym INTEGER);"
	"CREATE TABLE IF NOT EXISTS bild(id INTEGER PRIMARY KEY, datei TEXT, ext TEXT, daten BLOB, text TEXT,"
	" madeday INTEGER, mademon INTEGER, madeyear INTEGER, eingefuegt TEXT);"
	"CREATE TABLE IF NOT EXISTS bild_ort(idbild INTEGER, idort INTEGER);"
	"CREATE TABLE IF NOT EXISTS bild_person(idbild INTEGER, idpers INTEGER);"
	"CREATE TABLE IF NOT EXISTS bild_wort(idbild INTEGER, idwort INTEGER);"
	"CREATE TABLE IF NOT EXISTS bild_kategorie(idbild INTEGER, idkat INTEGER);"
	"CREATE TABLE IF NOT EXISTS bild_geo(idbild INTEGER PRIMARY KEY, lat REAL, lng REAL, alt REAL, dir REAL);"
	"CREATE TABLE IF NOT EXISTS tmark(iduser INTEGER, idbild INTEGER, flag INTEGER DEFAULT 0, PRIMARY KEY(iduser, idbild));";

/* ---- strings out: BSTR layout, the caller frees the old buffer's owner ---- */
static void bset(char **out, const char *value)
{
	size_t n = value ? strlen(value) : 0;
	uint32_t *p;
	if (*out)
		free(*out - 4);
	p = malloc(4 + n + 2);
	p[0] = (uint32_t)n;
	memcpy(p + 1, value ? value : "", n);
	((char *)(p + 1))[n] = ((char *)(p + 1))[n + 1] = 0;
	*out = (char *)(p + 1);
}

/* ---- the SQL dialect of the program's statements ---- */
/* varchar(x) and varchar(x, ISO) give a value as text; ISO turns a stored "dd.mm.yyyy" into "yyyy-mm-dd". */
static void fn_varchar(sqlite3_context *c, int argc, sqlite3_value **v)
{
	const char *t = (const char *)sqlite3_value_text(v[0]);
	int d = 0, m = 0, y = 0;
	if (!t) { sqlite3_result_null(c); return; }
	if (argc > 1 && sqlite3_stricmp((const char *)sqlite3_value_text(v[1]), "ISO") == 0) {
		if (sscanf(t, "%d.%d.%d", &d, &m, &y) == 3) { sqlite3_result_text(c, sqlite3_mprintf("%04d-%02d-%02d", y, m, d), -1, sqlite3_free); return; }
		if (sscanf(t, "%d.%d", &m, &y) == 2) { sqlite3_result_text(c, sqlite3_mprintf("%04d-%02d", y, m), -1, sqlite3_free); return; }
	}
	sqlite3_result_text(c, t, -1, SQLITE_TRANSIENT);
}

static void fn_chr(sqlite3_context *c, int argc, sqlite3_value **v)
{
	char s[2] = { (char)sqlite3_value_int(v[0]), 0 };
	sqlite3_result_text(c, s, 1, SQLITE_TRANSIENT);
}

/* The program's SQL names the column index and the date format ISO bare; SQLite reserves INDEX and
 * would read ISO as a column, so both words are quoted here, outside string literals. */
char *picdb_dialect(const char *sql)
{
	sqlite3_str *s = sqlite3_str_new(picdb_db);
	const char *p = sql;
	while (*p) {
		if (*p == '\'') {
			const char *e = p + 1;
			while (*e && !(*e == '\'' && e[1] != '\'')) e += (*e == '\'' ? 2 : 1);
			if (*e) e++;
			sqlite3_str_append(s, p, (int)(e - p));
			p = e;
		} else if (isalpha((unsigned char)*p) || *p == '_') {
			const char *e = p;
			while (isalnum((unsigned char)*e) || *e == '_') e++;
			if (e - p == 5 && strncasecmp(p, "index", 5) == 0) sqlite3_str_appendall(s, "\"index\"");
			else if (e - p == 3 && strncmp(p, "ISO", 3) == 0) sqlite3_str_appendall(s, "'ISO'");
			else sqlite3_str_append(s, p, (int)(e - p));
			p = e;
		} else
			sqlite3_str_append(s, p++, 1);
	}
	return sqlite3_str_finish(s);
}

/* ---- statements with bound values: types s text, i int, d double, n null ---- */
static sqlite3_stmt *prepv(const char *sql, const char *types, va_list ap)
{
	sqlite3_stmt *st;
	int i;
	if (sqlite3_prepare_v2(picdb_db, sql, -1, &st, NULL) != SQLITE_OK) {
		fprintf(stderr, "picdb: %s: %s\n", sql, sqlite3_errmsg(picdb_db));
		return NULL;
	}
	for (i = 0; types && types[i]; i++) {
		if (types[i] == 's') sqlite3_bind_text(st, i + 1, va_arg(ap, const char *), -1, SQLITE_TRANSIENT);
		else if (types[i] == 'i') sqlite3_bind_int64(st, i + 1, va_arg(ap, sqlite3_int64));
		else if (types[i] == 'd') sqlite3_bind_double(st, i + 1, va_arg(ap, double));
		else sqlite3_bind_null(st, i + 1);
	}
	return st;
}

static sqlite3_stmt *prep(const char *sql, const char *types, ...)
{
	va_list ap;
	sqlite3_stmt *st;
	va_start(ap, types);
	st = prepv(sql, types, ap);
	va_end(ap);
	return st;
}

static int run(const char *sql, const char *types, ...)
{
	va_list ap;
	sqlite3_stmt *st;
	int rc;
	va_start(ap, types);
	st = prepv(sql, types, ap);
	va_end(ap);
	if (!st) return 1;
	rc = sqlite3_step(st);
	sqlite3_finalize(st);
	return rc == SQLITE_DONE || rc == SQLITE_ROW ? 0 : 1;
}

/* First column of the first row as integer; 0 when there is no row. */
static sqlite3_int64 ival(const char *sql, const char *types, ...)
{
	va_list ap;
	sqlite3_stmt *st;
	sqlite3_int64 r = 0;
	va_start(ap, types);
	st = prepv(sql, types, ap);
	va_end(ap);
	if (st && sqlite3_step(st) == SQLITE_ROW) r = sqlite3_column_int64(st, 0);
	sqlite3_finalize(st);
	return r;
}

int picdb_open(void)
{
	char path[4096];
	const char *file = getenv("PICDB_DATABASE");
	if (picdb_db) return 0;
	if (!file || !*file) {
		snprintf(path, sizeof path, "%s/.picdb", getenv("HOME") ? getenv("HOME") : ".");
		mkdir(path, 0700);
		strncat(path, "/picdb.sqlite", sizeof path - strlen(path) - 1);
		file = path;
	}
	if (sqlite3_open(file, &picdb_db) != SQLITE_OK) {
		fprintf(stderr, "picdb: %s: %s\n", file, sqlite3_errmsg(picdb_db));
		sqlite3_close(picdb_db);
		picdb_db = NULL;
		return 1;
	}
	sqlite3_busy_timeout(picdb_db, 10000);
	sqlite3_exec(picdb_db, "PRAGMA journal_mode=WAL", NULL, NULL, NULL);
	sqlite3_create_function(picdb_db, "varchar", 1, SQLITE_UTF8, NULL, fn_varchar, NULL, NULL);
	sqlite3_create_function(picdb_db, "varchar", 2, SQLITE_UTF8, NULL, fn_varchar, NULL, NULL);
	sqlite3_create_function(picdb_db, "chr", 1, SQLITE_UTF8, NULL, fn_chr, NULL, NULL);
	return sqlite3_exec(picdb_db, schema, NULL, NULL, NULL) == SQLITE_OK ? 0 : 1;
}

#define CONNECTED if (!picdb_db || !picdb_user) return 1

/* ---- kernel32 ---- */
void *LoadLibraryEx(const char *fileName, void *file, int flags)
{
	return dlopen(fileName, RTLD_NOW);
}

/* ---- session ---- */
int VBgetPicdbVersion(char **version)
{
	bset(version, "Version  8.700 (Stand-in)");
	return 0;
}

/* Logs the user in against the stand-in's own users; "xxx"/"yyy" is the program's log-off. */
int WebConnectToDB(const char *user, const char *password)
{
	if (picdb_open()) return 1;
	if (in_transaction) { sqlite3_exec(picdb_db, "ROLLBACK", NULL, NULL, NULL); in_transaction = 0; }
	if (strcmp(user, "xxx") == 0 && strcmp(password, "yyy") == 0) { picdb_user = 0; return 0; }
	picdb_user = (int)ival("SELECT id FROM benutzer WHERE login=? AND passwort=?", "ss", user, password);
	return picdb_user ? 0 : 1;
}

int hasCurrentUserRight(const char *recht)
{
	CONNECTED;
	return ival("SELECT COUNT(*) FROM benutzer_recht WHERE idbenutzer=? AND recht=?", "is", (sqlite3_int64)picdb_user, recht) ? 0 : 1;
}

/* Statements of miveniaQuery open a transaction that these end; other calls write at once. */
int commitChanges(void)
{
	CONNECTED;
	if (in_transaction) { in_transaction = 0; return sqlite3_exec(picdb_db, "COMMIT", NULL, NULL, NULL) == SQLITE_OK ? 0 : 1; }
	return 0;
}

int rollbackChanges(void)
{
	CONNECTED;
	if (in_transaction) { in_transaction = 0; return sqlite3_exec(picdb_db, "ROLLBACK", NULL, NULL, NULL) == SQLITE_OK ? 0 : 1; }
	return 0;
}

void ignoreMaxListLen(int ignore) { ignore_max_list = ignore; }

/* The stand-in lists persons by first name. */
int NachNachnamenSortieren(void) { return 0; }

/* ---- keywords, locations, categories: named trees ---- */
typedef struct { const char *table, *column; } domain;
static const domain WORT = { "schlagwort", "wort" }, ORT = { "ort", "ort" }, KAT = { "kategorie", "kat" };

static sqlite3_int64 id_of(const domain *d, const char *name)
{
	char sql[128];
	snprintf(sql, sizeof sql, "SELECT id FROM %s WHERE %s=?", d->table, d->column);
	return ival(sql, "s", name);
}

static sqlite3_int64 insert_named(const domain *d, const char *name)
{
	char sql[128];
	sqlite3_int64 id = id_of(d, name);
	if (id || !*name) return id;
	snprintf(sql, sizeof sql, "INSERT INTO %s(%s) VALUES(?)", d->table, d->column);
	return run(sql, "s", name) ? 0 : sqlite3_last_insert_rowid(picdb_db);
}

static int position(const domain *d, const char *child, const char *parent)
{
	char sql[128];
	sqlite3_int64 c = id_of(d, child), p = id_of(d, parent);
	if (!c || !p || c == p) return 1;
	snprintf(sql, sizeof sql, "UPDATE %s SET idober=? WHERE id=?", d->table);
	return run(sql, "ii", p, c);
}

static int rename_named(const domain *d, const char *old, const char *new)
{
	char sql[128];
	if (!id_of(d, old) || id_of(d, new)) return 1;
	snprintf(sql, sizeof sql, "UPDATE %s SET %s=? WHERE %s=?", d->table, d->column, d->column);
	return run(sql, "ss", new, old);
}

static int connect_named(const domain *d, const char *base, const char *synonym)
{
	sqlite3_int64 b = id_of(d, base), s = id_of(d, synonym);
	if (!b || !s) return 1;
	return run("INSERT INTO synonym(tabelle, id, idsynonym) VALUES(?,?,?)", "sii", d->table, b, s);
}

static int delete_named(const domain *d, const char *name, const char *links)
{
	char sql[512];
	sqlite3_int64 id = id_of(d, name);
	if (!id) return 1;
	snprintf(sql, sizeof sql, "UPDATE %s SET idober=NULL WHERE idober=?", d->table);
	run(sql, "i", id);
	snprintf(sql, sizeof sql, "DELETE FROM synonym WHERE tabelle='%s' AND (id=?1 OR idsynonym=?1)", d->table);
	run(sql, "i", id);
	snprintf(sql, sizeof sql, links, (long long)id);
	sqlite3_exec(picdb_db, sql, NULL, NULL, NULL);
	snprintf(sql, sizeof sql, "DELETE FROM %s WHERE id=?", d->table);
	return run(sql, "i", id);
}

/* Rows of the first column joined with '~'; an over-long list comes back empty unless ignored. */
static int list(char **out, const char *sql, const char *types, const char *a)
{
	sqlite3_stmt *st = prep(sql, types, a);
	sqlite3_str *s = sqlite3_str_new(picdb_db);
	int n = 0;
	char *r;
	if (!st) { sqlite3_free(sqlite3_str_finish(s)); return 1; }
	while (sqlite3_step(st) == SQLITE_ROW) {
		if (n++) sqlite3_str_appendchar(s, 1, '~');
		sqlite3_str_appendall(s, (const char *)sqlite3_column_text(st, 0));
	}
	sqlite3_finalize(st);
	r = sqlite3_str_finish(s);
	bset(out, n > MAX_LIST && !ignore_max_list ? "" : r);
	sqlite3_free(r);
	return 0;
}

static int list_named(const domain *d, char **out, const char *prefix, int top)
{
	char sql[256];
	snprintf(sql, sizeof sql, "SELECT %s FROM %s WHERE %s LIKE ?||'%%' %s ORDER BY %s", d->column, d->table, d->column,
		top ? "AND idober IS NULL" : "", d->column);
	return list(out, sql, "s", prefix ? prefix : "");
}

static int tree_named(const domain *d, char **out, const char *parent)
{
	char sql[256];
	snprintf(sql, sizeof sql, "SELECT c.%s FROM %s c JOIN %s p ON p.id=c.idober WHERE p.%s=? ORDER BY c.%s",
		d->column, d->table, d->table, d->column, d->column);
	return list(out, sql, "s", parent);
}

int insertWort(const char *w) { CONNECTED; return insert_named(&WORT, w) ? 0 : 1; }
int insertOrt(const char *o) { CONNECTED; return insert_named(&ORT, o) ? 0 : 1; }
int insertKategorie(const char *k) { CONNECTED; return insert_named(&KAT, k) ? 0 : 1; }
int changeWort(const char *u, const char *o) { CONNECTED; return position(&WORT, u, o); }
int changeOrt(const char *u, const char *o) { CONNECTED; return position(&ORT, u, o); }
int changeKategorie(const char *u, const char *o) { CONNECTED; return position(&KAT, u, o); }
int RenameKeyword(const char *a, const char *b) { CONNECTED; return rename_named(&WORT, a, b); }
int RenameOrt(const char *a, const char *b) { CONNECTED; return rename_named(&ORT, a, b); }
int RenameKategorie(const char *a, const char *b) { CONNECTED; return rename_named(&KAT, a, b); }
int ConnectSchlagwortSchlagwort(const char *a, const char *b) { CONNECTED; return connect_named(&WORT, a, b); }
int ConnectOrtOrt(const char *a, const char *b) { CONNECTED; return connect_named(&ORT, a, b); }
int ConnectKategorieKategorie(const char *a, const char *b) { CONNECTED; return connect_named(&KAT, a, b); }
int delSchlagwortSilent(const char *w) { CONNECTED; return delete_named(&WORT, w, "DELETE FROM bild_wort WHERE idwort=%lld"); }
int delKategorieSilent(const char *k) { CONNECTED; return delete_named(&KAT, k, "DELETE FROM bild_kategorie WHERE idkat=%lld"); }
int delOrtSilent(const char *o)
{
	CONNECTED;
	return delete_named(&ORT, o, "DELETE FROM bild_ort WHERE idort=%1$lld; DELETE FROM ort_details WHERE idort=%1$lld;"
		" DELETE FROM ort_geo WHERE idort=%1$lld; UPDATE person_ereignis SET idort=0 WHERE idort=%1$lld; DELETE FROM person_ort WHERE idort=%1$lld");
}
int getWortbaum(char **v, const char *p) { CONNECTED; return tree_named(&WORT, v, p); }
int getOrtbaum(char **v, const char *p) { CONNECTED; return tree_named(&ORT, v, p); }
int getKategoriebaum(char **v, const char *p) { CONNECTED; return tree_named(&KAT, v, p); }
int getTopWortList(char **v, const char *p) { CONNECTED; return list_named(&WORT, v, p, 1); }
int getWortList(char **v, const char *p) { CONNECTED; return list_named(&WORT, v, p, 0); }
int getTopOrtList(char **v, const char *p) { CONNECTED; return list_named(&ORT, v, p, 1); }
int getOrtList(char **v, const char *p) { CONNECTED; return list_named(&ORT, v, p, 0); }
int getKategorienList(char **v, const char *p) { CONNECTED; return list_named(&KAT, v, p, 1); }
int getKategorienListFlat(char **v, const char *p) { CONNECTED; return list_named(&KAT, v, p, 0); }

/* ---- persons: named "Vorname,Name" ---- */
static sqlite3_int64 person_id(const char *vorname, const char *name)
{
	return ival("SELECT id FROM person WHERE vorname=? AND name=?", "ss", vorname, name);
}

static sqlite3_int64 person_named(const char *personName)
{
	char buf[1024];
	char *comma;
	snprintf(buf, sizeof buf, "%s", personName);
	if (!(comma = strchr(buf, ','))) return 0;
	*comma = 0;
	return person_id(buf, comma + 1);
}

int insertPerson(const char *vorname, const char *name)
{
	CONNECTED;
	if (!*vorname && !*name) return 1;
	if (person_id(vorname, name)) return 0;
	return run("INSERT INTO person(vorname, name) VALUES(?,?)", "ss", vorname, name);
}

int delPersonSilent(const char *personName)
{
	sqlite3_int64 id;
	CONNECTED;
	if (!(id = person_named(personName))) return 1;
	run("DELETE FROM person_details WHERE idperson=?1", "i", id);
	run("DELETE FROM person_ereignis WHERE idperson=?1", "i", id);
	run("DELETE FROM person_ort WHERE idperson=?1", "i", id);
	run("DELETE FROM person_person WHERE idego=?1 OR idverwandter=?1", "i", id);
	run("DELETE FROM bild_person WHERE idpers=?1", "i", id);
	return run("DELETE FROM person WHERE id=?", "i", id);
}

int RenamePerson(const char *old, const char *new)
{
	char buf[1024];
	char *comma;
	sqlite3_int64 id;
	CONNECTED;
	snprintf(buf, sizeof buf, "%s", new);
	if (!(id = person_named(old)) || person_named(new) || !(comma = strchr(buf, ','))) return 1;
	*comma = 0;
	return run("UPDATE person SET vorname=?, name=? WHERE id=?", "ssi", buf, comma + 1, id);
}

int getPersonList(char **values, const char *prefix)
{
	CONNECTED;
	return list(values, "SELECT vorname||','||name FROM person WHERE vorname LIKE ?||'%' ORDER BY vorname, name", "s", prefix ? prefix : "");
}

/* A database date "dd.mm.yyyy", "mm.yyyy" or "yyyy" into day, month, year (0 where absent). */
static void split_date(const char *date, int *d, int *m, int *y)
{
	*d = *m = *y = 0;
	if (sscanf(date, "%d.%d.%d", d, m, y) == 3) return;
	*d = *m = *y = 0;
	if (sscanf(date, "%d.%d", m, y) == 2) return;
	*m = 0;
	sscanf(date, "%d", y);
}

int updatePerson(const char *vorname, const char *name, int geschlecht, const char *geburt, const char *tod)
{
	int bd, bm, by, dd, dm, dy;
	sqlite3_int64 id;
	CONNECTED;
	if (!(id = person_id(vorname, name))) return 1;
	split_date(geburt, &bd, &bm, &by);
	split_date(tod, &dd, &dm, &dy);
	return run("UPDATE person SET geschlecht=?, bday=NULLIF(?,0), bmon=NULLIF(?,0), byear=NULLIF(?,0), dday=NULLIF(?,0),"
		" dmon=NULLIF(?,0), dyear=NULLIF(?,0) WHERE id=?", "iiiiiiii", (sqlite3_int64)geschlecht, (sqlite3_int64)bd,
		(sqlite3_int64)bm, (sqlite3_int64)by, (sqlite3_int64)dd, (sqlite3_int64)dm, (sqlite3_int64)dy, id);
}

int insertPersonBeziehung(const char *vorEgo, const char *nameEgo, const char *vorVerwandter, const char *nameVerwandter,
	const char *rolle, const char *roleKey, int consanguine, int degree, int step, int half, int ex)
{
	sqlite3_int64 ego, verwandter;
	CONNECTED;
	insertPerson(vorEgo, nameEgo);
	insertPerson(vorVerwandter, nameVerwandter);
	if (!(ego = person_id(vorEgo, nameEgo)) || !(verwandter = person_id(vorVerwandter, nameVerwandter))) return 1;
	return run("INSERT INTO person_person VALUES(?,?,?,?,?,?,?,?,?)", "iissiiiii", ego, verwandter, roleKey, rolle,
		(sqlite3_int64)consanguine, (sqlite3_int64)degree, (sqlite3_int64)step, (sqlite3_int64)half, (sqlite3_int64)ex);
}

int insertPersonEreignis(const char *vorname, const char *name, const char *ereignis, const char *ort, const char *datum,
	const char *beschreibung)
{
	int d, m, y;
	sqlite3_int64 id;
	CONNECTED;
	if (!(id = person_id(vorname, name))) return 1;
	run("INSERT OR IGNORE INTO ereignis(ereignis) VALUES(?)", "s", ereignis);
	split_date(datum ? datum : "", &d, &m, &y);
	return run("INSERT INTO person_ereignis VALUES(?,?,?,?,?,?,?)", "iiiiiis", id,
		ival("SELECT id FROM ereignis WHERE ereignis=?", "s", ereignis), ort && *ort ? insert_named(&ORT, ort) : 0,
		(sqlite3_int64)d, (sqlite3_int64)m, (sqlite3_int64)y, beschreibung ? beschreibung : "");
}

int insertPersonWohnort(const char *vorname, const char *name, const char *ort, const char *datum)
{
	sqlite3_int64 id, idort;
	CONNECTED;
	if (!(id = person_id(vorname, name)) || !(idort = insert_named(&ORT, ort))) return 1;
	return run("INSERT INTO person_ort VALUES(?,?,?)", "iis", id, idort, datum ? datum : "");
}

/* ---- attributes of persons and locations: one value, or a list by index (-1 clears the list) ---- */
static int set_attribute(const char *table, const char *key, sqlite3_int64 id, const char *name, int index, const char *data)
{
	char sql[256];
	if (!id) return 1;
	snprintf(sql, sizeof sql, "DELETE FROM %s WHERE %s=? AND attribut=?%s", table, key, index >= 0 ? " AND \"index\"=?" : "");
	if (run(sql, index >= 0 ? "isi" : "is", id, name, (sqlite3_int64)index)) return 1;
	if (index < 0) return 0;
	snprintf(sql, sizeof sql, "INSERT INTO %s(%s, attribut, \"index\", daten) VALUES(?,?,?,?)", table, key);
	return run(sql, "isis", id, name, (sqlite3_int64)index, data);
}

static int get_attribute(const char *table, const char *key, sqlite3_int64 id, const char *name, char **data)
{
	char sql[256];
	sqlite3_stmt *st;
	if (!id) return 1;
	snprintf(sql, sizeof sql, "SELECT daten FROM %s WHERE %s=? AND attribut=? ORDER BY \"index\"", table, key);
	if (!(st = prep(sql, "is", id, name))) return 1;
	bset(data, sqlite3_step(st) == SQLITE_ROW ? (const char *)sqlite3_column_text(st, 0) : "");
	sqlite3_finalize(st);
	return 0;
}

int insertPersonAttribut(const char *p, const char *a, const char *d)
{
	CONNECTED;
	return set_attribute("person_details", "idperson", person_named(p), a, -1, "") || set_attribute("person_details", "idperson", person_named(p), a, 0, d);
}
int insertPersonAttribute(const char *p, const char *a, int i, const char *d) { CONNECTED; return set_attribute("person_details", "idperson", person_named(p), a, i, d); }
int getPersonAttribut(const char *p, const char *a, char **d) { CONNECTED; return get_attribute("person_details", "idperson", person_named(p), a, d); }
int insertOrtAttribut(const char *o, const char *a, const char *d)
{
	CONNECTED;
	return set_attribute("ort_details", "idort", id_of(&ORT, o), a, -1, "") || set_attribute("ort_details", "idort", id_of(&ORT, o), a, 0, d);
}
int insertOrtAttribute(const char *o, const char *a, int i, const char *d) { CONNECTED; return set_attribute("ort_details", "idort", id_of(&ORT, o), a, i, d); }
int getOrtAttribut(const char *o, const char *a, char **d) { CONNECTED; return get_attribute("ort_details", "idort", id_of(&ORT, o), a, d); }

int addOrtCoord(const char *ort, double lat, double lng, double alt, double neLat, double neLng, double swLat, double swLng)
{
	sqlite3_int64 id;
	CONNECTED;
	if (!(id = id_of(&ORT, ort))) return 1;
	return run("INSERT OR REPLACE INTO ort_geo VALUES(?,?,?,?,?,?,?,?)", "iddddddd", id, lat, lng, alt, neLat, neLng, swLat, swLng);
}

int getLocationCoords(const char *ort, char **lat, char **lng, char **alt, char **neLat, char **neLng, char **swLat, char **swLng)
{
	char **out[] = { lat, lng, alt, neLat, neLng, swLat, swLng };
	sqlite3_stmt *st;
	int i, found;
	CONNECTED;
	st = prep("SELECT g.center_lat, g.center_lng, g.center_alt, g.northeast_lat, g.northeast_lng, g.southwest_lat, g.southwest_lng"
		" FROM ort_geo g JOIN ort o ON o.id=g.idort WHERE o.ort=?", "s", ort);
	if (!st) return 1;
	found = sqlite3_step(st) == SQLITE_ROW;
	for (i = 0; i < 7; i++) bset(out[i], found ? (const char *)sqlite3_column_text(st, i) : "");
	sqlite3_finalize(st);
	return found ? 0 : 1;
}

/* ---- queries ---- */
/* Runs the program's own SQL and writes its rows, one a line, with the closing line "n Sätze". */
int miveniaQueryArbitrary(const char *sql, const char *resultFile, int *count)
{
	sqlite3_stmt *st;
	char *fixed;
	FILE *f;
	int i, rc;
	CONNECTED;
	fixed = picdb_dialect(sql);
	rc = sqlite3_prepare_v2(picdb_db, fixed, -1, &st, NULL);
	sqlite3_free(fixed);
	if (rc != SQLITE_OK) { fprintf(stderr, "picdb: %s\n", sqlite3_errmsg(picdb_db)); return 2; }
	if (!(f = fopen(resultFile, "w"))) { sqlite3_finalize(st); return 3; }
	*count = 0;
	while ((rc = sqlite3_step(st)) == SQLITE_ROW) {
		for (i = 0; i < sqlite3_column_count(st); i++)
			fprintf(f, i ? "  %s" : "%s", sqlite3_column_text(st, i) ? (const char *)sqlite3_column_text(st, i) : "");
		fputc('\n', f);
		++*count;
	}
	fprintf(f, "%d S\xc3\xa4tze\n", *count);
	fclose(f);
	sqlite3_finalize(st);
	return rc == SQLITE_DONE ? 0 : 4;
}

/* A statement of the program (DELETE, UPDATE ...) inside a transaction that commitChanges ends. */
int miveniaQuery(const char *statement, int64_t *countFound)
{
	char *fixed;
	int rc;
	CONNECTED;
	if (!in_transaction) {
		if (sqlite3_exec(picdb_db, "BEGIN IMMEDIATE", NULL, NULL, NULL) != SQLITE_OK) return 1;
		in_transaction = 1;
	}
	fixed = picdb_dialect(statement);
	rc = sqlite3_exec(picdb_db, fixed, NULL, NULL, NULL);
	sqlite3_free(fixed);
	*countFound = sqlite3_changes(picdb_db);
	return rc == SQLITE_OK ? 0 : 1;
}

int clearTempMarks(void)
{
	CONNECTED;
	return run("DELETE FROM tmark WHERE iduser=?", "i", (sqlite3_int64)picdb_user);
}

int getCountTMarked(unsigned *count)
{
	CONNECTED;
	*count = (unsigned)ival("SELECT COUNT(*) FROM tmark WHERE iduser=?", "i", (sqlite3_int64)picdb_user);
	return 0;
}

/* ---- pictures ---- */
/* The working folder: value TempDir of the host's settings key in Mono's registry. */
static int working_folder(char *folder, size_t size)
{
	char path[4096], text[8192], *p, *e;
	FILE *f;
	size_t n;
	snprintf(path, sizeof path, "%s/.mono/registry/CurrentUser/software/vb and vba program settings/picturedb/picdb/values.xml",
		getenv("HOME") ? getenv("HOME") : ".");
	if (!(f = fopen(path, "r"))) return 1;
	n = fread(text, 1, sizeof text - 1, f);
	fclose(f);
	text[n] = 0;
	if (!(p = strstr(text, "name=\"TempDir\"")) || !(p = strchr(p, '>')) || !(e = strstr(++p, "</value>"))) return 1;
	snprintf(folder, size, "%.*s", (int)(e - p), p);
	return 0;
}

/* The picture's id from its working-folder name x<id>.<ext>. */
static sqlite3_int64 picture_id(const char *path)
{
	const char *name = strrchr(path, '/');
	name = name ? name + 1 : path;
	return (name[0] == 'x' || name[0] == 'X') ? strtoll(name + 1, NULL, 10) : 0;
}

static int write_picture(sqlite3_int64 id, const char *path)
{
	sqlite3_stmt *st = prep("SELECT daten FROM bild WHERE id=?", "i", id);
	FILE *f;
	int ok = 0;
	if (st && sqlite3_step(st) == SQLITE_ROW && (f = fopen(path, "wb"))) {
		ok = fwrite(sqlite3_column_blob(st, 0), 1, sqlite3_column_bytes(st, 0), f) == (size_t)sqlite3_column_bytes(st, 0);
		ok = fclose(f) == 0 && ok;
	}
	sqlite3_finalize(st);
	return ok ? 0 : 1;
}

/* Copies the picture named by the path out of the database to that path. */
int getPic(const char *tempFileName, unsigned forceVideoGet)
{
	CONNECTED;
	return write_picture(picture_id(tempFileName), tempFileName);
}

/* Result number call of the marked pictures: copies it to the working folder as x<id>.<ext> with its
 * thumbnail tx<id>; end is 1 once call is past the last result. */
int SelectMarked3(unsigned call, unsigned *end, unsigned *rows, char **path)
{
	char folder[4096], file[4608];
	sqlite3_stmt *st;
	sqlite3_int64 id;
	int rc;
	CONNECTED;
	*rows = (unsigned)ival("SELECT COUNT(*) FROM tmark WHERE iduser=?", "i", (sqlite3_int64)picdb_user);
	st = prep("SELECT b.id, b.ext FROM tmark t JOIN bild b ON b.id=t.idbild WHERE t.iduser=? ORDER BY b.id LIMIT 1 OFFSET ?", "ii",
		(sqlite3_int64)picdb_user, (sqlite3_int64)call);
	if (!st) return 1;
	if (sqlite3_step(st) != SQLITE_ROW) { sqlite3_finalize(st); *end = 1; bset(path, ""); return 0; }
	id = sqlite3_column_int64(st, 0);
	if (working_folder(folder, sizeof folder)) { sqlite3_finalize(st); return 1; }
	snprintf(file, sizeof file, "%s/tx%lld", folder, (long long)id);
	rc = write_picture(id, file);
	snprintf(file, sizeof file, "%s/x%lld%s", folder, (long long)id, sqlite3_column_text(st, 1));
	sqlite3_finalize(st);
	rc = rc || write_picture(id, file);
	*end = 0;
	bset(path, file);
	return rc;
}

/* picdbi "picdb -f "file" -q y [-p "Vorname,Name"] [-o "Ort"] [-d "dd.mm.yyyy"] [-t "text"]": stores the
 * file as a new picture for the person, location and date given. */
int picdbi(const char *command, int *id, int *group)
{
	char *args[16] = { 0 }, buf[8192], *p = buf;
	const char *file = NULL, *person = NULL, *ort = NULL, *datum = "", *text = "", *ext;
	int n = 0, i, d, m, y;
	long size;
	void *data;
	FILE *f;
	sqlite3_int64 pic;
	CONNECTED;
	snprintf(buf, sizeof buf, "%s", command);
	while (*p && n < 16) {
		while (*p == ' ') p++;
		if (!*p) break;
		if (*p == '"') { args[n++] = ++p; while (*p && *p != '"') p++; }
		else { args[n++] = p; while (*p && *p != ' ') p++; }
		if (*p) *p++ = 0;
	}
	for (i = 1; i + 1 < n; i += 2) {
		if (!strcmp(args[i], "-f")) file = args[i + 1];
		else if (!strcmp(args[i], "-p")) person = args[i + 1];
		else if (!strcmp(args[i], "-o")) ort = args[i + 1];
		else if (!strcmp(args[i], "-d")) datum = args[i + 1];
		else if (!strcmp(args[i], "-t")) text = args[i + 1];
	}
	if (!file || !(f = fopen(file, "rb"))) return 1;
	fseek(f, 0, SEEK_END);
	size = ftell(f);
	fseek(f, 0, SEEK_SET);
	data = malloc(size ? size : 1);
	if (fread(data, 1, size, f) != (size_t)size) { fclose(f); free(data); return 1; }
	fclose(f);
	ext = strrchr(file, '.');
	ext = ext && !strchr(ext, '/') ? ext : "";
	split_date(datum, &d, &m, &y);
	{
		char now[32];
		time_t t = time(NULL);
		strftime(now, sizeof now, "%Y-%m-%d %H:%M:%S.000000", localtime(&t));
		sqlite3_stmt *st = prep("INSERT INTO bild(datei, ext, text, madeday, mademon, madeyear, eingefuegt, daten)"
			" VALUES(?,?,?,NULLIF(?,0),NULLIF(?,0),NULLIF(?,0),?,?)", "sssiiis", strrchr(file, '/') ? strrchr(file, '/') + 1 : file,
			ext, text, (sqlite3_int64)d, (sqlite3_int64)m, (sqlite3_int64)y, now);
		if (!st) { free(data); return 1; }
		sqlite3_bind_blob(st, 8, data, (int)size, free);
		i = sqlite3_step(st);
		sqlite3_finalize(st);
		if (i != SQLITE_DONE) return 1;
	}
	pic = sqlite3_last_insert_rowid(picdb_db);
	if (person && person_named(person)) run("INSERT INTO bild_person VALUES(?,?)", "ii", pic, person_named(person));
	if (ort && *ort) run("INSERT INTO bild_ort VALUES(?,?)", "ii", pic, insert_named(&ORT, ort));
	*id = *group = (int)pic;
	return 0;
}

int getIPTCCoords(unsigned id, char **lat, char **lng, char **alt, char **dir)
{
	char **out[] = { lat, lng, alt, dir };
	sqlite3_stmt *st;
	int i, found;
	CONNECTED;
	if (!(st = prep("SELECT lat, lng, alt, dir FROM bild_geo WHERE idbild=?", "i", (sqlite3_int64)id))) return 1;
	found = sqlite3_step(st) == SQLITE_ROW;
	for (i = 0; i < 4; i++) bset(out[i], found ? (const char *)sqlite3_column_text(st, i) : "");
	sqlite3_finalize(st);
	return 0;
}

static void joined(char **out, const char *sql, sqlite3_int64 id, const char *separator)
{
	sqlite3_stmt *st = prep(sql, "i", id);
	sqlite3_str *s = sqlite3_str_new(picdb_db);
	char *r;
	int n = 0;
	while (st && sqlite3_step(st) == SQLITE_ROW) {
		if (n++) sqlite3_str_appendall(s, separator);
		sqlite3_str_appendall(s, (const char *)sqlite3_column_text(st, 0));
	}
	sqlite3_finalize(st);
	r = sqlite3_str_finish(s);
	bset(out, r);
	sqlite3_free(r);
}

/* Everything known of the picture in the working folder named by path; what the stand-in does not
 * keep (camera, IPTC, art data) comes back empty or 0. */
int getPicAttr(const char *path, char **schlagworte, char **kategorien, char **orte, char **personen, char **datmade, char **text,
	char **autor, char **kuenstler, char **kunstTitel, char **kunstDatum, char **einfuegeDatum, unsigned *blitz, unsigned *farbe,
	char **marke, char **modell, char **zeit, char **blende, char **fokus, char **belichtung, char **brennweite, char **extension,
	char **resolution, char **iptcAutor, char **iptcCaption, char **iptcInfos, char **iptcAutorname, char **iptcTitel,
	char **iptcRights, char **iptcSource, char **iptcObjectname, char **iptcCity, char **iptcState, char **iptcCounty,
	char **iptcCode, char **iptcCopyright, char **origfilename, char **iso, unsigned *iptcUrgency, unsigned *bytes, unsigned *id,
	unsigned *src, unsigned *magAlb, unsigned *diaBild, unsigned *mark, unsigned *order, unsigned *countDoubletten,
	unsigned *idWebuser, unsigned *isRaw, unsigned *idGroup, unsigned *isSpecial, unsigned *favorit, unsigned *hasGpsData)
{
	char **empty[] = { autor, kuenstler, kunstTitel, kunstDatum, marke, modell, zeit, blende, fokus, belichtung, brennweite,
		resolution, iptcAutor, iptcCaption, iptcInfos, iptcAutorname, iptcTitel, iptcRights, iptcSource, iptcObjectname, iptcCity,
		iptcState, iptcCounty, iptcCode, iptcCopyright, iso };
	unsigned *zero[] = { blitz, farbe, iptcUrgency, src, magAlb, diaBild, mark, order, countDoubletten, idWebuser, isRaw,
		isSpecial, favorit };
	sqlite3_int64 pic = picture_id(path);
	sqlite3_stmt *st;
	char date[16] = "";
	size_t i;
	CONNECTED;
	if (!(st = prep("SELECT id, datei, ext, text, madeday, mademon, madeyear, eingefuegt, length(daten),"
		" (SELECT COUNT(*) FROM bild_geo WHERE idbild=bild.id) FROM bild WHERE id=?", "i", pic))) return 1;
	if (sqlite3_step(st) != SQLITE_ROW) { sqlite3_finalize(st); return 1; }
	for (i = 0; i < sizeof empty / sizeof *empty; i++) bset(empty[i], "");
	for (i = 0; i < sizeof zero / sizeof *zero; i++) *zero[i] = 0;
	if (sqlite3_column_int(st, 4) && sqlite3_column_int(st, 5) && sqlite3_column_int(st, 6))
		snprintf(date, sizeof date, "%02d.%02d.%04d", sqlite3_column_int(st, 4), sqlite3_column_int(st, 5), sqlite3_column_int(st, 6));
	bset(datmade, date);
	bset(origfilename, (const char *)sqlite3_column_text(st, 1));
	bset(extension, (const char *)sqlite3_column_text(st, 2));
	bset(text, (const char *)sqlite3_column_text(st, 3));
	bset(einfuegeDatum, (const char *)sqlite3_column_text(st, 7));
	*id = *idGroup = (unsigned)pic;
	*bytes = (unsigned)sqlite3_column_int(st, 8);
	*hasGpsData = (unsigned)sqlite3_column_int(st, 9);
	sqlite3_finalize(st);
	joined(schlagworte, "SELECT w.wort FROM bild_wort b JOIN schlagwort w ON w.id=b.idwort WHERE b.idbild=?", pic, ",");
	joined(kategorien, "SELECT k.kat FROM bild_kategorie b JOIN kategorie k ON k.id=b.idkat WHERE b.idbild=?", pic, ",");
	joined(orte, "SELECT o.ort FROM bild_ort b JOIN ort o ON o.id=b.idort WHERE b.idbild=?", pic, ",");
	joined(personen, "SELECT p.vorname||','||p.name FROM bild_person b JOIN person p ON p.id=b.idpers WHERE b.idbild=?", pic, ";");
	return 0;
}
