#!/bin/bash
# Installs what BuildSQL needs from Debian, starts MariaDB on 127.0.0.1:3306 if no server answers
# there, then builds everything and runs the tests. Settings (with this machine's defaults):
# BUILDSQL_DB_HOST, BUILDSQL_DB_USER, BUILDSQL_DB_PASSWORD, and BUILDSQL_DB_DATA, the data folder.
set -e
cd "$(dirname "$0")"
export BUILDSQL_DB_HOST=${BUILDSQL_DB_HOST:-127.0.0.1}
export BUILDSQL_DB_USER=${BUILDSQL_DB_USER:-buildsql}
export BUILDSQL_DB_PASSWORD=${BUILDSQL_DB_PASSWORD:-buildsql}
data=${BUILDSQL_DB_DATA:-/tmp/buildsql-mariadb}

missing=""
for package in mono-complete mariadb-server odbc-mariadb unixodbc xvfb gcc; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi

# The ODBC driver under the name that Base's connection string asks for.
if ! grep -q '^\[MySQL ODBC 5.1 Driver\]' /etc/odbcinst.ini; then
    printf '\n[MySQL ODBC 5.1 Driver]\nDriver=%s\n' "$(dpkg -L odbc-mariadb | grep 'libmaodbc\.so$' | head -n 1)" >> /etc/odbcinst.ini
fi

if ! mariadb-admin --protocol=tcp -h "$BUILDSQL_DB_HOST" -P 3306 --connect-timeout=2 ping >/dev/null 2>&1; then
    if [ ! -d "$data/mysql" ]; then
        mkdir -p "$data"
        mariadb-install-db --user=root --datadir="$data" --auth-root-authentication-method=socket >/dev/null
    fi
    mariadbd --user=root --datadir="$data" --bind-address=127.0.0.1 --port=3306 --socket="$data/mysqld.sock" \
        --pid-file="$data/mysqld.pid" --log-error="$data/error.log" >/dev/null 2>&1 &
    for i in $(seq 60); do
        mariadb-admin --protocol=tcp -h 127.0.0.1 -P 3306 ping >/dev/null 2>&1 && break
        sleep 1
    done
fi
if [ -S "$data/mysqld.sock" ]; then
    mariadb --socket="$data/mysqld.sock" -u root -e "
        CREATE USER IF NOT EXISTS '$BUILDSQL_DB_USER'@'%' IDENTIFIED BY '$BUILDSQL_DB_PASSWORD';
        CREATE USER IF NOT EXISTS '$BUILDSQL_DB_USER'@'localhost' IDENTIFIED BY '$BUILDSQL_DB_PASSWORD';
        GRANT ALL ON *.* TO '$BUILDSQL_DB_USER'@'%';
        GRANT ALL ON *.* TO '$BUILDSQL_DB_USER'@'localhost';"
fi

dotnet build src/BuildSQL.csproj
# The export tests open Windows Forms dialogs, so they need a display.
if [ -n "$DISPLAY" ]; then
    dotnet test tests/BuildSQL.Tests
else
    xvfb-run -a dotnet test tests/BuildSQL.Tests
fi
