#!/bin/bash
# Builds every project and runs all tests (xunit console runner under Mono inside xvfb-run).
# Prints the closing line "N passed, N failed". Needs MariaDB (scripts/mariadb-start.sh).
set -e
cd "$(dirname "$0")/.."
dotnet build CalnoVia.slnx -nologo -v:q -clp:ErrorsOnly
bash scripts/mariadb-start.sh
export MONO_IOMAP=all
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
set +e
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$RUNNER" tests/bin/Debug/Tests.dll -noshadow -parallel none -xml tests/bin/results.xml
rc=$?
set -e
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse('tests/bin/results.xml').getroot().find('assembly')
t, f, e = int(a.get('total')), int(a.get('failed')), int(a.get('errors'))
print(f"{t - f - e - int(a.get('skipped'))} passed, {f + e} failed")
PY
exit $rc
