#!/bin/sh
# Run as root: installs what the stand-in Excel ODBC driver (xls.c) needs, builds it and registers it.
set -e
p="unixodbc unixodbc-dev libsqliteodbc sqlite3"
dpkg -s $p >/dev/null 2>&1 || { apt-get update && apt-get install -y $p; }
d=$(dirname "$(dpkg -L libsqliteodbc | grep 'libsqlite3odbc.so$')")
gcc -shared -fPIC -o /usr/local/lib/libxlsodbc.so "$(dirname "$0")/xls.c" \
   -Wl,--no-as-needed "$d/libsqlite3odbc.so" -Wl,-rpath,"$d"
printf '[Microsoft Excel Driver (*.xls)]\nDriver=/usr/local/lib/libxlsodbc.so\n' | odbcinst -i -d -r
