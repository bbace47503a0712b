#!/usr/bin/env bash
# Starts the example: PostgreSQL with the schema and the sample groups and members, then both
# dialogs on the user's display, or on a new Xvfb server when DISPLAY is not set. The arguments
# are the group IDs to list (none: every group). Run as root.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
bash "$root/scripts/start-db.sh" vmgold
PGPASSWORD=vmgold psql -h localhost -U vmgold -d vmgold -v ON_ERROR_STOP=1 -q -f "$root/examples/MailDemo/Sample.sql" >/dev/null
dotnet build "$root/examples/MailDemo/MailDemo.csproj" -nologo -v q >/dev/null
program=$root/examples/MailDemo/bin/Debug/net48/MailDemo.exe
if [ -n "${DISPLAY:-}" ]; then
	mono "$program" "$@"
else
	xvfb-run -a -s "-screen 0 1280x1024x24" mono "$program" "$@"
fi
