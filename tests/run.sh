#!/usr/bin/env bash
# Runs the built exe under Mono as a user would; needs `make build` first.
cd "$(dirname "$0")/../out" || exit 1
pass=0 fail=0

check() { # name, expected exit code, expected line, command...
    local name=$1 code=$2 line=$3; shift 3
    local out rc
    out=$("$@" 2>&1); rc=$?
    if [ "$rc" = "$code" ] && grep -qxF "$line" <<<"$out"; then
        pass=$((pass + 1))
    else
        fail=$((fail + 1)); echo "FAIL $name (exit $rc): $out"
    fi
}

check installs 0 "Driver installed successfully!" mono DriverInstallAction32.exe
check reboot 0 "You will need to reboot your computer!" env DIFX_NEED_REBOOT=1 mono DriverInstallAction32.exe
mv USB_Sensor_Gateway.inf USB_Sensor_Gateway.inf.away
check no_inf 2 "Driver installation failed: 2." mono DriverInstallAction32.exe
mv USB_Sensor_Gateway.inf.away USB_Sensor_Gateway.inf

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
