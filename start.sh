#!/bin/bash
# Starts the whole site on this machine: MariaDB (fresh database from db/), the SQL Server
# stand-in, the payment gateway stand-in, the mail sink, the Mono FastCGI host and nginx.
# The site answers at http://127.0.0.1:8080/ ; `./start.sh stop` stops it all.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
RUN="${CLASSIC_RUN:-/tmp/classic-run}"
MAIL="$RUN/mail"

stop() {
  for p in "$RUN"/*.pid; do
    [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null || true
  done
  pkill -f "fastcgi-mono-server4.exe.*$ROOT/src" 2>/dev/null || true
  [ -S "$RUN/mysql.sock" ] && mariadb-admin --socket="$RUN/mysql.sock" -uroot shutdown 2>/dev/null || true
  sleep 1
}

wait_port() {
  for i in $(seq 1 120); do
    (echo > /dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
    sleep 0.5
  done
  echo "port $1 did not open" >&2; return 1
}

stop
[ "$1" = stop ] && exit 0
rm -rf "$RUN"; mkdir -p "$RUN" "$MAIL/tmp" "$MAIL/new" "$MAIL/cur"

# build the site and the stand-ins
dotnet build "$ROOT/src/Classic.csproj" -nologo -v q > "$RUN/build.log" || { cat "$RUN/build.log"; exit 1; }
dotnet build "$ROOT/stubs/SqlServer/SqlServer.csproj" -c Release -nologo -v q -o "$RUN/sqlserver" > "$RUN/build-stub.log" || { cat "$RUN/build-stub.log"; exit 1; }

# MariaDB: a fresh data folder, loaded from db/
mariadb-install-db --datadir="$RUN/mysql" --user=root --auth-root-authentication-method=normal > "$RUN/mysql-install.log" 2>&1
mariadbd --datadir="$RUN/mysql" --user=root --socket="$RUN/mysql.sock" --port=3307 --bind-address=127.0.0.1 \
  --pid-file="$RUN/mysqld.pid" --log-error="$RUN/mysql.log" --sql-mode=NO_ENGINE_SUBSTITUTION \
  --lower-case-table-names=1 --character-set-server=utf8mb4 > /dev/null 2>&1 &
wait_port 3307
M="mariadb --socket=$RUN/mysql.sock -uroot"
$M -e "CREATE DATABASE classic; CREATE USER 'classic'@'127.0.0.1' IDENTIFIED BY 'classic'; GRANT ALL ON classic.* TO 'classic'@'127.0.0.1';"
for f in "$ROOT"/db/schema.sql "$ROOT"/db/cls*.sql "$ROOT"/db/seed.sql; do
  [ -f "$f" ] && { $M classic < "$f" || { echo "loading $f failed" >&2; exit 1; }; }
done

# the SQL Server stand-in on 1433
MARIADB_PORT=3307 nohup dotnet "$RUN/sqlserver/SqlServer.dll" > "$RUN/sqlserver.log" 2>&1 &
echo $! > "$RUN/sqlserver.pid"

# the payment gateway stand-in on 8081
nohup /usr/bin/python3 "$ROOT/stubs/Payflow/payflow.py" 8081 > "$RUN/payflow.log" 2>&1 &
echo $! > "$RUN/payflow.pid"

# the mail sink: each message lands in the maildir $RUN/mail
# (Mono sends an HTML body as one long line: let lines be longer than SMTP's 1000 characters)
nohup /usr/bin/python3 -c 'import sys; from aiosmtpd import smtp, main; smtp.SMTP.line_length_limit = 1 << 20; main.main(sys.argv[1:])' \
  -n -l 127.0.0.1:25 -c aiosmtpd.handlers.Mailbox "$MAIL" > "$RUN/smtp.log" 2>&1 &
echo $! > "$RUN/smtp.pid"

# the web host
cd "$ROOT/src"
# a copy of the host beside a config of its own: legacyUnhandledExceptionPolicy keeps it running when a
# finalizer throws (Mono reads the config beside the file it runs, so a copy and not a link)
cp /usr/lib/mono/4.5/fastcgi-mono-server4.exe "$RUN/"
cat > "$RUN/fastcgi-mono-server4.exe.config" <<'EOF'
<?xml version="1.0" encoding="utf-8"?>
<configuration>
  <dllmap dll="fpm_helper" target="libfpm_helper.so"/>
  <runtime><legacyUnhandledExceptionPolicy enabled="1"/></runtime>
</configuration>
EOF
MONO_IOMAP=all nohup mono "$RUN/fastcgi-mono-server4.exe" /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:9000 \
  /logfile="$RUN/fastcgi.log" > "$RUN/fastcgi.out" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
sed "s#@SRC@#$ROOT/src#g; s#@RUN@#$RUN#g" "$ROOT/nginx.conf" > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf" < /dev/null > "$RUN/nginx.out" 2>&1
wait_port 1433; wait_port 8081; wait_port 25; wait_port 9000; wait_port 8080
echo "The site is at http://127.0.0.1:8080/"
