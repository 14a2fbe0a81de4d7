#!/usr/bin/env bash
# Stand-in for the host program's window: makes the FIFO that HOST_WINDOW_FIFO names (or the first
# argument) and prints each WM_COPYDATA message the program sends to it, one line each: dwData,
# cbData, then the payload. Holding the FIFO open for reading and writing keeps it readable
# between messages.
fifo=${1:-${HOST_WINDOW_FIFO:?set HOST_WINDOW_FIFO or pass the FIFO path}}
[ -p "$fifo" ] || mkfifo "$fifo" || exit 1
trap 'rm -f "$fifo"' EXIT
exec 3<>"$fifo"
while IFS= read -r line <&3; do
  printf '%s\n' "$line"
done
