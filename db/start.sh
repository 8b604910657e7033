#!/bin/bash
# Starts a private MariaDB on 127.0.0.1 (its own data folder, port and socket), loads db/schema.sql
# and db/sample.sql into a new database, and writes [Database] ConnectionString= into PELNERO.INI
# in $PELNERO_HOME.
set -e
HERE="$(cd "$(dirname "$0")" && pwd)"
DATA="${PELNERO_DB_DIR:-/tmp/pelnero-db}"
PORT="${PELNERO_DB_PORT:-3407}"
SOCK="$DATA/mysqld.sock"
: "${PELNERO_HOME:?PELNERO_HOME must name the settings folder}"

if [ -f "$DATA/mysqld.pid" ] && kill -0 "$(cat "$DATA/mysqld.pid")" 2>/dev/null; then
    :
else
    rm -rf "$DATA"; mkdir -p "$DATA"
    mariadb-install-db --no-defaults --user=root --datadir="$DATA/data" >"$DATA/install.log" 2>&1
    mariadbd --no-defaults --user=root --datadir="$DATA/data" --bind-address=127.0.0.1 --port="$PORT" \
        --socket="$SOCK" --pid-file="$DATA/mysqld.pid" --skip-log-bin >"$DATA/server.log" 2>&1 &
    for i in $(seq 1 60); do
        mariadb --no-defaults -uroot --socket="$SOCK" -e "SELECT 1" >/dev/null 2>&1 && break
        sleep 0.5
    done
fi

mariadb --no-defaults -uroot --socket="$SOCK" <<SQL
DROP DATABASE IF EXISTS pelnero;
CREATE DATABASE pelnero;
CREATE USER IF NOT EXISTS 'pelnero'@'127.0.0.1' IDENTIFIED BY 'pelnero';
GRANT ALL ON pelnero.* TO 'pelnero'@'127.0.0.1';
SQL
mariadb --no-defaults -uroot --socket="$SOCK" pelnero < "$HERE/schema.sql"
mariadb --no-defaults -uroot --socket="$SOCK" pelnero < "$HERE/sample.sql"

# The connection string goes into [Database] of PELNERO.INI, and the data folder (pictures, documents)
# into [General] DBPath unless one is set; other lines are kept.
INI="$PELNERO_HOME/PELNERO.INI"
mkdir -p "$PELNERO_HOME"; touch "$INI"
CONN="Server=127.0.0.1;Port=$PORT;Database=pelnero;User ID=pelnero;Password=pelnero;"
python3 - "$INI" "$CONN" "$PELNERO_HOME/Data" <<'PY'
import sys, re, os
path, conn, data = sys.argv[1], sys.argv[2], sys.argv[3]
lines = open(path).read().splitlines()

def set_value(lines, section, key, value, replace):
    out, current, done = [], None, False
    for ln in lines:
        m = re.match(r'\s*\[(.*)\]\s*$', ln)
        if m:
            if current == section.lower() and not done:
                out.append(key + '=' + value); done = True
            current = m.group(1).strip().lower()
        elif current == section.lower() and ln.split('=')[0].strip().lower() == key.lower():
            if not replace:
                done = True
            else:
                continue
        out.append(ln)
    if not done:
        if current != section.lower():
            out.append('[' + section + ']')
        out.append(key + '=' + value)
    return out

lines = set_value(lines, 'Database', 'ConnectionString', conn, True)
lines = set_value(lines, 'General', 'DBPath', data, False)
open(path, 'w').write('\n'.join(lines) + '\n')
dbpath = [l.split('=', 1)[1] for l in lines if l.lower().startswith('dbpath=')][0]
for sub in ('PatPict', 'DocFiles'):
    os.makedirs(os.path.join(dbpath, sub), exist_ok=True)
PY
