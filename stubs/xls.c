/* Stand-in for the Windows-only Microsoft Excel ODBC driver: a workbook is a SQLite file with a
   table a sheet. SQLDriverConnect hands DBQ=<file> on to the SQLite ODBC driver as Database=<file>;
   every other call goes straight to that driver, which this library is linked against. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <sql.h>

SQLRETURN SQLDriverConnect(SQLHDBC dbc, SQLHWND wnd, SQLCHAR *in, SQLSMALLINT inlen,
   SQLCHAR *out, SQLSMALLINT outmax, SQLSMALLINT *outlen, SQLUSMALLINT how)
{
   SQLRETURN (*next)() = dlsym(RTLD_NEXT, "SQLDriverConnect");
   char s[4096], *p = strstr((char *)in, "DBQ=");
   p = p ? p + 4 : "";
   snprintf(s, sizeof s, "Database=%.*s", (int)strcspn(p, ";"), p);
   return next(dbc, wnd, s, SQL_NTS, out, outmax, outlen, how);
}
