#!/usr/bin/env bash
# Starts the local PostgreSQL that stands in for the application's SQL Server, and makes the
# role vmgold and the database named by the first argument, with src/Schema.sql loaded.
# Run as root.
set -euo pipefail
database=${1:-vmgold}
root=$(cd "$(dirname "$0")/.." && pwd)
version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_ctlcluster "$version" main status >/dev/null 2>&1 || pg_ctlcluster "$version" main start
as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtAc "$1"; }
[ -n "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'vmgold'")" ] || as_postgres "CREATE ROLE vmgold LOGIN PASSWORD 'vmgold'"
[ -n "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = '$database'")" ] || as_postgres "CREATE DATABASE $database OWNER vmgold"
PGPASSWORD=vmgold PGOPTIONS="-c client_min_messages=warning" psql -h localhost -U vmgold -d "$database" -v ON_ERROR_STOP=1 -q -f "$root/src/Schema.sql"
