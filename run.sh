#!/usr/bin/env bash
# bash run.sh test:  builds everything and runs all tests under Xvfb.
# bash run.sh start: builds everything, starts the API stand-in and the example Excel host.
# Installs Debian's Mono (with WinForms) and Xvfb first when they are missing.
set -euo pipefail
cd "$(dirname "$0")"

packages="mono-devel libmono-system-windows-forms4.0-cil libmono-microsoft-csharp4.0-cil xvfb xauth"
if ! dpkg -s $packages >/dev/null 2>&1; then
    sudo=$([ "$(id -u)" = 0 ] || echo sudo)
    $sudo apt-get update -qq
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -qq $packages >/dev/null
fi

dotnet build ExcelAddin.slnx -nologo -v quiet

case "${1:-test}" in
    test)
        packages_root="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
        # Mono keeps the user's registry under the home folder: the tests get a temporary one.
        export MONO_REGISTRY_PATH="$(mktemp -d)"
        HOME="$MONO_REGISTRY_PATH" xvfb-run -a mono "$packages_root/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
            tests/ExcelAddin.Tests/bin/Debug/net48/ExcelAddin.Tests.dll -noshadow |
            awk '{ print } match($0, /Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+/) {
                split(substr($0, RSTART, RLENGTH), n, /[^0-9]+/)
                print n[2] - n[3] - n[4] - n[5] " passed, " n[3] + n[4] " failed, " n[5] " skipped" }'
        ;;
    start)
        mono stubs/TellazoApi/bin/Debug/net48/TellazoApi.exe 5080 &
        trap "kill $!" EXIT
        TELLAZO_API_ROOT=http://127.0.0.1:5080 mono examples/ExcelHost/bin/Debug/net48/ExcelHost.exe
        ;;
esac
