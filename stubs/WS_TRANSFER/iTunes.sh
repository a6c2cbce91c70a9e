#!/bin/sh
# Stand-in for iTunes.exe, the iTunes program that the tip window starts: it runs the iTunes
# stand-in beside it (built from iTunes.c), so the process is named iTunes.
exec "$(dirname "$0")/iTunes" "$@"
