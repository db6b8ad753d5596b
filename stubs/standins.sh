#!/usr/bin/env bash
# Runs NorvaTec.Client here, on Linux under Mono, against stand-ins for what it talks to (README):
# the virtual serial cable (socat and the ioctl shim in serial/), the scale stand-in (ScaleSim/),
# the printer (CUPS with cups-pdf as the default printer) and the USB driver installer stand-in
# (UsbDriverSetup/), and Nimbus Sans Narrow for the display's Windows font (fonts.conf). Installs
# what is missing, builds what is needed.
#
#   bash stubs/standins.sh [--two-range]   start the program with the stand-ins; type loads into
#                                          the scale stand-in's console here
#   bash stubs/standins.sh test            build and run the tests
#   bash stubs/standins.sh install         only install the Debian packages
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
out=$root/src/bin/Debug/net48
shim=$root/stubs/serial/bin/libptyshim.so
sim=$root/stubs/ScaleSim/bin/Debug/net48/ScaleSim.exe
port=/dev/ttyUSB0
scale_end=/tmp/norvatec-scale

install() {
    local packages="mono-devel libmono-system-windows-forms4.0-cil libmono-system-management4.0-cil
        libgdiplus xvfb xauth socat gcc libc6-dev cups printer-driver-cups-pdf poppler-utils fonts-urw-base35"
    dpkg -s $packages >/dev/null 2>&1 && return
    local sudo=""
    [ "$(id -u)" = 0 ] || sudo=sudo
    $sudo apt-get update -q
    DEBIAN_FRONTEND=noninteractive $sudo apt-get install -y -q $packages
}

build() {
    dotnet build -nologo -v q "$root/src/NorvaTec.Client.csproj"
    dotnet build -nologo -v q "$root/stubs/ScaleSim/ScaleSim.csproj"
    dotnet build -nologo -v q "$root/stubs/UsbDriverSetup/UsbDriverSetup.csproj"
    mkdir -p "$(dirname "$shim")" "$out/drivers/usb"
    gcc -shared -fPIC -O2 -o "$shim" "$root/stubs/serial/ptyshim.c" -ldl
    cp "$root/stubs/UsbDriverSetup/bin/Debug/net48/FTDI232RL_Setup.exe" "$out/drivers/usb/"
}

# CUPS with the cups-pdf printer as the default printer; tickets land as PDF files in
# /var/spool/cups-pdf/ (per user: ~/PDF or ANONYMOUS).
printer() {
    pgrep -x cupsd >/dev/null || cupsd
    for i in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
    lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd
    lpadmin -d PDF
}

# The settings file that AppSettings reads: `port` names the cable's end, as the FTDI lookup
# needs WMI, which Mono lacks.
settings() {
    local file=${XDG_CONFIG_HOME:-$HOME/.config}/NorvaTec/settings.ini
    mkdir -p "$(dirname "$file")"
    touch "$file"
    sed -i '/^port=/d' "$file"
    echo "port=$1" >> "$file"
}

install
[ "${1:-}" = install ] && exit
build
export FONTCONFIG_FILE=$root/stubs/fonts.conf
if [ "${1:-}" = test ]; then
    printer
    # The tests bring up their own cable (on /dev/ttyUSB9) and scale, and keep their settings apart.
    export XDG_CONFIG_HOME=$(mktemp -d)
    LD_PRELOAD=$shim xvfb-run -a -s "-screen 0 1400x900x24" dotnet test "$root/tests/NorvaTec.Client.Tests/NorvaTec.Client.Tests.csproj"
    exit
fi

printer
settings $port
trap 'kill $(jobs -p) 2>/dev/null' EXIT
socat pty,raw,echo=0,link=$port pty,raw,echo=0,link=$scale_end &
if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:77
    Xvfb $DISPLAY -screen 0 1400x900x24 &
    echo "No display: NorvaTec.Client runs on Xvfb $DISPLAY."
fi
sleep 1
(cd "$out" && LD_PRELOAD=$shim mono NorvaTec.Client.exe) &
mono "$sim" $scale_end "$@"
