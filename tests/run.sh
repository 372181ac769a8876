#!/usr/bin/env bash
# Runs the built Updater.exe under Mono against the stand-in update server: one check per job.
cd "$(dirname "$0")/.." || exit 1
root=$PWD tmp=$(mktemp -d) pids=() passed=0 failed=0
files="PriveNia.Win.exe.config MELNERAUtilities.dll PriveNia.Win.exe BeldeBex.Module.dll PriveNia.Module.Win.dll Model.xafml ModelAssembly.dll ModulesVersionInfo"
dotnet build src -o build >/dev/null && dotnet build stubs/PriveNia.Win -o stubs/release >/dev/null || exit 1
trap 'kill "${pids[@]}" 2>/dev/null; rm -rf "$tmp"' EXIT
serve() { # PORT DIR: the stand-in update server
  python3 -m http.server "$1" --bind 127.0.0.1 --directory "$2" >/dev/null 2>&1 & pids+=($!)
  for i in $(seq 50); do (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return; sleep 0.1; done
}
update() { # DIR URL: run the updater in DIR, a key ready for each pause
  mkdir -p "$1" && (cd "$1" && yes | MONO_IOMAP=all timeout 120 mono "$root/build/Updater.exe" "$2" 2>&1)
}
served() { for f in $files; do cmp -s "stubs/release/$f" "$1/$f" || return 1; done; }
check() { if eval "$2"; then passed=$((passed + 1)); echo "ok: $1"; else failed=$((failed + 1)); echo "FAILED: $1"; fi; }

serve 18765 stubs/release
cp /bin/sleep "$tmp/BeldeBex.v2.Win"
"$tmp/BeldeBex.v2.Win" 300 & app=$!
mkdir "$tmp/app" && echo stale > "$tmp/app/Model.xafml" && echo mine > "$tmp/app/notes.txt"
out=$(update "$tmp/app" http://127.0.0.1:18765/)
kill $app 2>/dev/null; wait $app 2>/dev/null; closed=$?
check "closes the running BeldeBex.v2.Win" '[ $closed = 137 ]'
check "downloads the eight files over the old copies, leaves others" 'served "$tmp/app" && [ "$(cat "$tmp/app/notes.txt")" = mine ]'
check "starts PriveNia.Win.exe in the run's folder" 'grep -qx "PriveNia.Win started in $tmp/app" <<<"$out"'

cp -r stubs/release "$tmp/part" && rm "$tmp/part/Model.xafml" && serve 18766 "$tmp/part"
out=$(update "$tmp/fail" http://127.0.0.1:18766/)
check "reports a failed download and goes on" 'grep -A1 "Bat dau tai file Model.xafml" <<<"$out" | grep -q "Phat sinh loi: .*404" &&
  [ -f "$tmp/fail/ModelAssembly.dll" ] && grep -qx "PriveNia.Win started in $tmp/fail" <<<"$out"'

echo "$passed passed, $failed failed"
[ $failed = 0 ]
