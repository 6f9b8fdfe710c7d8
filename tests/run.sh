#!/usr/bin/env bash
# Builds APITester, starts the stand-in API and checks what the program prints for its input.
cd "$(dirname "$0")/.." || exit 1
dir=$(mktemp -d)
dotnet build src/APITester -o "$dir/app" -v q || exit 1
python3 stubs/api.py 2>/dev/null & stub=$!
trap 'kill $stub; rm -rf "$dir"' EXIT
until (exec 3<>/dev/tcp/localhost/5000) 2>/dev/null; do sleep 0.2; done
passed=0 failed=0
check() { if [ "$2" = "$3" ]; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1: $2"; fi; }
reply=$(printf '{\n  "name": "test",\n  "value": 1\n}')
out=$(printf 'one\ntwo\nexit\nthree\n' | timeout 20 dotnet "$dir/app/APITester.dll")
check "sample.json's object replied for each line until exit" "$out" "$reply"$'\n'"$reply"$'\n'"$reply"
cp -r "$dir/app" "$dir/empty" && echo '{ "url": "" }' > "$dir/empty/config.json"
out=$(echo exit | dotnet "$dir/empty/APITester.dll")
check "empty url" "$out" "Invalid request URL."
rm "$dir/empty/config.json"
out=$(echo exit | dotnet "$dir/empty/APITester.dll" | grep -c config.json)
check "missing config.json is named" "$out" 1
echo "$passed passed, $failed failed"
[ $failed = 0 ]
