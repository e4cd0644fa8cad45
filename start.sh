#!/usr/bin/env bash
# Starts the back end: MariaDB with the schema (created when database dbo is missing), the build, the
# service folder run/site, and the host serving the eleven services on http://127.0.0.1:${PORT:-8080}/.
set -euo pipefail
cd "$(dirname "$0")"
bash DorviFen.Server.DataAccess/Sql/start-mariadb.sh
dotnet build DorviFen.slnx -v q -nologo
bash stubs/Host/layout-site.sh run/site
export MONO_IOMAP=all
exec mono run/site/bin/DorviFen.Host.exe run/site "${PORT:-8080}"
