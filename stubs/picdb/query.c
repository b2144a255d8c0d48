/* Stand-in for the host's query program miveniaQuery.exe (started by Core.ExecuteQuery and
 * Core.ExecuteQueryReport as  -U user -P password -X -x -A -S "statement" [-1 "value" ... -9 "value"]).
 * $1..$9 (also written $1<Label>) take the values. A picture query "SELECT BildID FROM ... WHERE ..."
 * marks every picture (xbild, its id BildID) for which the statement finds a row; a branch after UNION
 * that selects (user id, picture id, 0) from USER (login, and user: the logged-in login) marks those.
 * Any other statement is a report: its rows go to $HOME/miveniaQueryResults/queryResult.txt, a header
 * line first, the columns apart by two blanks. Uses the data of picdb.c. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <sys/stat.h>
#include <sqlite3.h>

extern sqlite3 *picdb_db;
extern int picdb_user;
int picdb_open(void);
int WebConnectToDB(const char *user, const char *password);

static char *substitute(const char *statement, const char *values[10])
{
	sqlite3_str *s = sqlite3_str_new(NULL);
	const char *p = statement;
	while (*p) {
		if (*p == '$' && p[1] >= '1' && p[1] <= '9') {
			sqlite3_str_appendall(s, values[p[1] - '0'] ? values[p[1] - '0'] : "");
			p += 2;
			if (*p == '<' && strchr(p, '>')) p = strchr(p, '>') + 1;
		} else
			sqlite3_str_append(s, p++, 1);
	}
	return sqlite3_str_finish(s);
}

static int mark(char *statement)
{
	char *branch = statement, *next, *sql;
	int rc = 0;
	sqlite3_exec(picdb_db, "CREATE TEMP VIEW xbild AS SELECT *, id AS BildID FROM bild;"
		"CREATE TEMP TABLE sitzung(login TEXT);"
		"CREATE TEMP VIEW \"USER\" AS SELECT b.id, b.login, s.login AS user FROM benutzer b, sitzung s;", NULL, NULL, NULL);
	sql = sqlite3_mprintf("INSERT INTO sitzung SELECT login FROM benutzer WHERE id=%d", picdb_user);
	sqlite3_exec(picdb_db, sql, NULL, NULL, NULL);
	sqlite3_free(sql);
	while (branch && !rc) {
		if ((next = strcasestr(branch, " UNION "))) { *next = 0; next += 7; }
		while (isspace((unsigned char)*branch)) branch++;
		if (strncasecmp(branch, "SELECT BildID", 13) == 0)
			sql = sqlite3_mprintf("INSERT OR IGNORE INTO tmark(iduser, idbild) SELECT %d, xbild.id FROM xbild WHERE EXISTS (%s)", picdb_user, branch);
		else
			sql = sqlite3_mprintf("INSERT OR IGNORE INTO tmark(iduser, idbild, flag) %s", branch);
		if (sqlite3_exec(picdb_db, sql, NULL, NULL, NULL) != SQLITE_OK) {
			fprintf(stderr, "miveniaQuery: %s: %s\n", sql, sqlite3_errmsg(picdb_db));
			rc = 1;
		}
		sqlite3_free(sql);
		branch = next;
	}
	return rc;
}

static int report(const char *statement)
{
	char path[4096];
	sqlite3_stmt *st;
	FILE *f;
	int i, rc;
	snprintf(path, sizeof path, "%s/miveniaQueryResults", getenv("HOME") ? getenv("HOME") : ".");
	mkdir(path, 0700);
	strncat(path, "/queryResult.txt", sizeof path - strlen(path) - 1);
	if (sqlite3_prepare_v2(picdb_db, statement, -1, &st, NULL) != SQLITE_OK) {
		fprintf(stderr, "miveniaQuery: %s: %s\n", statement, sqlite3_errmsg(picdb_db));
		return 1;
	}
	if (!(f = fopen(path, "w"))) return 1;
	for (i = 0; i < sqlite3_column_count(st); i++) fprintf(f, i ? "  %s" : "%s", sqlite3_column_name(st, i));
	fputc('\n', f);
	while ((rc = sqlite3_step(st)) == SQLITE_ROW) {
		for (i = 0; i < sqlite3_column_count(st); i++)
			fprintf(f, i ? "  %s" : "%s", sqlite3_column_text(st, i) ? (const char *)sqlite3_column_text(st, i) : "");
		fputc('\n', f);
	}
	fclose(f);
	sqlite3_finalize(st);
	return rc == SQLITE_DONE ? 0 : 1;
}

int main(int argc, char **argv)
{
	const char *user = "", *password = "", *statement = NULL, *values[10] = { 0 };
	char *sql;
	int i, rc;
	for (i = 1; i < argc; i++) {
		if (!strcmp(argv[i], "-U") && i + 1 < argc) user = argv[++i];
		else if (!strcmp(argv[i], "-P") && i + 1 < argc) password = argv[++i];
		else if (!strcmp(argv[i], "-S") && i + 1 < argc) statement = argv[++i];
		else if (argv[i][0] == '-' && argv[i][1] >= '1' && argv[i][1] <= '9' && !argv[i][2] && i + 1 < argc) {
			values[argv[i][1] - '0'] = argv[i + 1];
			i++;
		}
	}
	if (!statement) { fprintf(stderr, "miveniaQuery: -S statement missing\n"); return 2; }
	if (WebConnectToDB(user, password) || !picdb_user) { fprintf(stderr, "miveniaQuery: login failed\n"); return 3; }
	sql = substitute(statement, values);
	while (isspace((unsigned char)*sql)) memmove(sql, sql + 1, strlen(sql));
	rc = strncasecmp(sql, "SELECT BildID", 13) == 0 ? mark(sql) : report(sql);
	sqlite3_free(sql);
	return rc;
}
