#!/bin/bash
# Builds every project and runs all tests (xunit console runner under Mono inside xvfb-run), each test class in a
# process of its own. Prints the closing line "N passed, N failed". Starts MariaDB and the cloud stand-in when none answers.
set -e
cd "$(dirname "$0")/.."
dotnet build CalnoVia.slnx -nologo -v:q -clp:ErrorsOnly
bash scripts/mariadb-start.sh
bash scripts/cloud-start.sh
export MONO_ENV_OPTIONS=-O=-inline MONO_IOMAP=all RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
rm -f tests/bin/results-*.xml
CLASSES=$(grep -l -E '\[(Fact|Theory)' tests/*.cs | xargs sed -n -E 's/^public class ([A-Za-z0-9_]+).*/\1/p')
set +e
xvfb-run -a -s "-screen 0 1280x1024x24" bash -c '
  for c in '"$(echo $CLASSES)"'; do
    # Mono 6.8 now and then crashes (SIGSEGV) inside the runner'"'"'s test AppDomain, or hangs unloading it: a class
    # whose process ended, or was stopped after 25 minutes, without writing its results runs again, three times at most.
    for try in 1 2 3; do
      [ -f "tests/bin/results-$c.xml" ] || timeout -k 10 1500 mono "$RUNNER" tests/bin/Debug/Tests.dll -noshadow -parallel none -class "$c" -xml "tests/bin/results-$c.xml"
    done
  done'
set -e
python3 - $CLASSES <<'PY'
import sys, os, xml.etree.ElementTree as ET
passed = failed = 0
for c in sys.argv[1:]:
    f = 'tests/bin/results-%s.xml' % c
    if not os.path.exists(f):
        print('no results for %s (the test process ended abnormally)' % c); failed += 1; continue
    a = ET.parse(f).getroot().find('assembly')
    t, fl, e, s = (int(a.get(k)) for k in ('total', 'failed', 'errors', 'skipped'))
    passed += t - fl - e - s; failed += fl + e
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed else 0)
PY
