#!/usr/bin/env bash
# Builds the suite and runs the xunit tests under Mono (on an Xvfb display, for the windows); the last
# line is "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
dotnet build RensaTec.slnx -nologo -v q -clp:ErrorsOnly || exit 1
bash tests/dovecot.sh || exit 1
cd tests/bin
rm -rf Setting Log DupDb
# Mono's file dialogs open in the folder they last closed in (~/.mono/mwf_config); when that folder is
# gone they open on the desktop, and refuse a typed path while ~/Desktop does not exist.
mkdir -p "$HOME/Desktop"
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Tests.dll -noshadow -appdomains denied -parallel none | tee /tmp/xunit.out
rc=${PIPESTATUS[0]}
total=$(grep -oP 'Total: \K[0-9]+' /tmp/xunit.out | tail -1)
failed=$(grep -oP 'Failed: \K[0-9]+' /tmp/xunit.out | tail -1)
errors=$(grep -oP 'Errors: \K[0-9]+' /tmp/xunit.out | tail -1)

echo "$(( ${total:-0} - ${failed:-0} )) passed, $(( ${failed:-0} + ${errors:-0} )) failed"
[ -n "$total" ] && [ "$total" -gt 0 ] && exit $rc
exit 1
