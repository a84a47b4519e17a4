#!/usr/bin/env bash
# Installs PostgreSQL from Debian's packages when it is missing, starts it, creates the role and the
# database that the App.config files name (ixtelin / ixtelin) and applies the schema. Safe to run twice.
set -euo pipefail
cd "$(dirname "$0")/.."

if ! command -v pg_ctlcluster >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi

version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
pg_lsclusters -h | grep -q "^$version main" || pg_createcluster "$version" main
pg_ctlcluster "$version" main status >/dev/null || pg_ctlcluster "$version" main start

as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtAc "$1"; }
[ "$(as_postgres "SELECT 1 FROM pg_roles WHERE rolname = 'ixtelin'")" = 1 ] \
    || as_postgres "CREATE ROLE ixtelin LOGIN PASSWORD 'ixtelin'"
[ "$(as_postgres "SELECT 1 FROM pg_database WHERE datname = 'ixtelin'")" = 1 ] \
    || as_postgres "CREATE DATABASE ixtelin OWNER ixtelin"

PGPASSWORD=ixtelin PGOPTIONS="-c client_min_messages=warning" psql -h localhost -U ixtelin -d ixtelin -v ON_ERROR_STOP=1 -q \
    -f src/IxtelinEntities/Entities/Schema.sql >/dev/null
echo "PostgreSQL $version is running with database ixtelin"
