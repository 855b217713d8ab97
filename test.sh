#!/bin/bash
# Builds Axls2csv, converts a workbook made with sqlite3 and checks the CSV and the usage error.
stubs/install.sh && dotnet build -o bin src/Axls2csv || exit 1
t=$(mktemp -d); pass=0; fail=0
check() { if [ "$1" = "$2" ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $3: $1"; fi; }
sqlite3 $t/b.xls "CREATE TABLE 'Sheet1\$'(name TEXT, n REAL); CREATE TABLE 'Sheet2\$'(x TEXT);
   INSERT INTO 'Sheet1\$' VALUES('plain',2.5),('a,b',3),('say \"hi\"',NULL),('two'||char(10)||'lines',-1);
   INSERT INTO 'Sheet2\$' VALUES('other');"
check "$(bin/Axls2csv $t/b.xls 'Sheet1$' $t/o.csv)" Ok "prints Ok"
check "$(cat $t/o.csv; echo .)" $'name,n\nplain,2.5\n"a,b",3\n"say ""hi""",\n"two\nlines",-1\n.' "CSV of Sheet1\$"
bin/Axls2csv a b 2>$t/e; check "$?:$(cat $t/e)" '1:Axls2csv <input.xls> <Sheet1$> <output.csv>' usage
echo "$pass passed, $fail failed"; [ $fail = 0 ]
