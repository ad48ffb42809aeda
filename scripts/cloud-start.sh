#!/bin/bash
# Starts the school-cloud stand-in (stubs/CloudServer) at the CloudServerUrl of Client/App.config unless one already
# answers there; it reports the version of the client build in Client/bin/Debug and keeps its uploads in .data/cloud.
set -e
cd "$(dirname "$0")/.."
URL=$(sed -n 's/.*key="CloudServerUrl" value="\([^"]*\)".*/\1/p' Client/App.config)
answers() { curl -s -o /dev/null -m 5 "${URL}timetable/cpvc/client/vercheck/ping"; }
if answers; then exit 0; fi
mkdir -p .data/cloud
(setsid mono stubs/CloudServer/bin/Debug/CloudServer.exe Client/bin/Debug .data/cloud > .data/cloud/server.log 2>&1 &)
for i in $(seq 60); do answers && exit 0; sleep 0.5; done
echo "the cloud stand-in did not start (see .data/cloud/server.log)" >&2
exit 1
