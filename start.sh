#!/usr/bin/env bash
# Starts iTunBack under Mono with its stand-ins: builds when needed, marks iTunes as installed in Mono's registry,
# starts the iTunes stand-in (unless ITUNBACK_NO_ITUNES=1) and watches the devices folder $ITUNBACK_DEVICES
# (default ~/iTunBack-devices, filled with two sample devices on the first start). Uses the current DISPLAY.
set -e
cd "$(dirname "$0")"
out="$PWD/iTunBack/bin/Debug"
[ -f "$out/iTunBack.exe" ] || dotnet build iTunBack.sln -nologo -v q
export ITUNBACK_DEVICES="${ITUNBACK_DEVICES:-$HOME/iTunBack-devices}"
[ -d "$ITUNBACK_DEVICES" ] || bash stubs/WS_TRANSFER/make-sample-devices.sh "$ITUNBACK_DEVICES"
# iTunes counts as installed when HKLM\Software\Apple Inc.\CoreFP LibraryPath names an existing file.
csharp -e "Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"Software\\Apple Inc.\\CoreFP\").SetValue(\"LibraryPath\", \"$out/libWS_TRANSFER.so\");"
if [ "${ITUNBACK_NO_ITUNES:-0}" != 1 ] && ! pgrep -x iTunes >/dev/null; then (cd "$out" && ./iTunes &); fi
export MONO_IOMAP=all TEMP="${TEMP:-/tmp}"
cd "$out"
exec mono iTunBack.exe
