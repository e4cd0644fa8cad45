#!/usr/bin/env bash
# The test command: builds the solution and the tests, runs them under Mono against MariaDB (database
# dbo, see DorviFen.Server.DataAccess/Sql/start-mariadb.sh) and ends with 'N passed, N failed'.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
export MONO_IOMAP=all
dotnet build DorviFen.slnx -v q -nologo
dotnet build tests/DorviFen.Tests/DorviFen.Tests.csproj -v q -nologo
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner=${packages%/}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
report=$(mktemp)
status=0
mono "$runner" tests/DorviFen.Tests/bin/Debug/DorviFen.Tests.dll -xml "$report" -parallel none -noshadow "$@" || status=$?
python3 - "$report" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find('assembly')
total, failed, skipped = int(a.get('total')), int(a.get('failed')) + int(a.get('errors', 0)), int(a.get('skipped'))
print("%d passed, %d failed, %d skipped" % (total - failed - skipped, failed, skipped))
PY
rm -f "$report"
exit $status
