#!/usr/bin/env bash
# End-to-end: the tray icon opens the site on a left click and from its menu, not on a right click.
cd "$(dirname "$0")/.."
[ "$1" = x ] || exec xvfb-run -a bash "$0" x
dotnet build -v q -nologo >/dev/null || exit 1
trayer --edge top --align left --widthtype pixel --width 24 --heighttype pixel --height 24 2>/dev/null & tray=$!
trap 'kill $tray' EXIT
pass=0 fail=0
check() { # name, expect (0: URL logged, 1: not), xdotool actions...
  local name=$1 want=$2; shift 2
  MONO_LOG_LEVEL=debug MONO_LOG_MASK=io-layer-process timeout 20 mono bin/Debug/net48/Program.exe >/tmp/tray.log 2>&1 &
  local pid=$! got=1
  sleep 4; xdotool mousemove 12 12 "$@"
  for _ in 1 2 3 4 5 6; do grep -q 'find executable https://pritelor.com' /tmp/tray.log && { got=0; break; }; sleep 1; done
  kill $pid 2>/dev/null; wait $pid 2>/dev/null
  if [ $got = $want ]; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $name"; fi
}
check "left click opens site" 0 click 1
check "menu item opens site" 0 click 3 sleep 1 mousemove 60 24 click 1
check "right click alone does not" 1 click 3 sleep 1 key Escape
echo "$pass passed, $fail failed"
[ $fail = 0 ]
