#!/bin/bash
# Starts the client: MariaDB and the cloud stand-in first (each when none answers), then the program from its output folder
# (it reads data\ and mdb\ from there), under xvfb-run when there is no display.
set -e
cd "$(dirname "$0")/.."
bash scripts/mariadb-start.sh
bash scripts/cloud-start.sh
cd Client/bin/Debug
export MONO_IOMAP=all MONO_ENV_OPTIONS=-O=-inline
if [ -n "$DISPLAY" ]; then exec mono CalnoVia.Client.exe "$@"; fi
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono CalnoVia.Client.exe "$@"
