#!/bin/bash
# Sets up the database of the SQL classes' example and tests (run as root; safe to run again): the
# machine's PostgreSQL cluster listening on 127.0.0.1 only, the role qtsql with its password and its
# database, and in the system odbc.ini the data sources QtSql (user and password given on connecting)
# and Default (with them, for SQLOpenConnection), on the driver that odbc-postgresql registers.
set -euo pipefail
DB=qtsql
PASSWORD=qtsql
V=$(ls /usr/lib/postgresql | sort -V | tail -1)
pg_lsclusters -h | grep -q "^$V main " || pg_createcluster "$V" main
echo "listen_addresses = '127.0.0.1'" > "/etc/postgresql/$V/main/conf.d/listen-127.0.0.1.conf"
PORT=$(pg_conftool -s "$V" main show port)
pg_sql() { runuser -u postgres -- psql -p "$PORT" -qtAX -v ON_ERROR_STOP=1 "$@"; }
if ! pg_lsclusters -h | grep -q "^$V main .* online"; then
  pg_ctlcluster "$V" main start
elif [ "$(pg_sql -c 'SHOW listen_addresses')" != 127.0.0.1 ]; then
  pg_ctlcluster "$V" main restart
fi
pg_sql -v db="$DB" -v pw="$PASSWORD" <<'SQL'
SELECT format('CREATE ROLE %I LOGIN', :'db') WHERE NOT EXISTS (SELECT FROM pg_roles WHERE rolname = :'db') \gexec
SELECT format('ALTER ROLE %I PASSWORD %L', :'db', :'pw') \gexec
SELECT format('CREATE DATABASE %I OWNER %I', :'db', :'db') WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname = :'db') \gexec
SQL
DSN="Driver=PostgreSQL ANSI
Servername=127.0.0.1
Port=$PORT
Database=$DB
CommLog=0"
touch /etc/odbc.ini
odbcinst -i -s -l -f /dev/stdin <<EOF
[QtSql]
$DSN

[Default]
$DSN
Username=$DB
Password=$PASSWORD
EOF
