#!/bin/bash
# ./run.sh test   build, load a fresh database, start the stand-ins, run the tests
# ./run.sh start  the same setup, then start the service on http://localhost:8085/
set -e
cd "$(dirname "$0")"
command -v mono >/dev/null && command -v pg_ctlcluster >/dev/null || { apt-get update && apt-get install -y mono-complete postgresql; }
pkill -f 'stubs/(SqlServer|Outside)/bin' || true
# a cluster that is down may have left its socket lock behind, or still be exiting: clear the lock and retry
until su postgres -c "psql -qc \"alter user postgres password 'postgres'\"" 2>/dev/null; do
  [ $((tries += 1)) -le 30 ] || { echo "PostgreSQL did not start" >&2; exit 1; }
  pg_ctlcluster 15 main status >/dev/null 2>&1 || rm -f /var/run/postgresql/.s.PGSQL.5432.lock
  pg_ctlcluster 15 main start 2>/dev/null || sleep 1
done
su postgres -c "dropdb --if-exists shop && createdb shop"
su postgres -c "psql -q -v ON_ERROR_STOP=1 -d shop" < db/schema.sql
for project in stubs/SqlServer stubs/Outside tests; do dotnet build -nologo -v q "$project"; done
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll > /tmp/sqlserver.log 2>&1 &
dotnet stubs/Outside/bin/Debug/net10.0/Outside.dll > /tmp/outside.log 2>&1 &
trap 'pkill -f "stubs/(SqlServer|Outside)/bin" || true' EXIT
until (echo > /dev/tcp/127.0.0.1/1433) 2>/dev/null && (echo > /dev/tcp/127.0.0.1/8086) 2>/dev/null; do sleep 1; done
case "$1" in
  test) packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
        mono "$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow ;;
  start) mono src/bin/Debug/net48/Api.exe ;;
  *) echo "usage: ./run.sh test|start"; exit 2 ;;
esac
