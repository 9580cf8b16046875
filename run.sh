#!/usr/bin/env bash
# JalvoNix on its stand-ins.
#   ./run.sh start   builds, starts the server stand-in and the phone's text screen
#   ./run.sh test    builds, starts the server stand-in and runs the tests
# The server listens on 127.0.0.1:$SUNUCU_PORT (8383) and writes its certificate to .telefon/sunucu.pem;
# the app's processes trust it through SSL_CERT_FILE. The phone's files stay in .telefon/telefon.
set -euo pipefail
cd "$(dirname "$0")"
export SUNUCU_PORT=${SUNUCU_PORT:-8383}
mkdir -p .telefon
dotnet build tests/JalvoNix.Tests -nologo -v q -tl:off -clp:ErrorsOnly
rm -f .telefon/sunucu.pem
dotnet stubs/Server/bin/Debug/net10.0/Server.dll "$SUNUCU_PORT" .telefon/sunucu.pem > .telefon/sunucu.log 2>&1 &
sunucu=$!
trap 'kill $sunucu 2>/dev/null || true' EXIT
for _ in $(seq 150); do
  (exec 3<>/dev/tcp/127.0.0.1/"$SUNUCU_PORT") 2>/dev/null && break
  kill -0 $sunucu 2>/dev/null || { cat .telefon/sunucu.log; exit 1; }
  sleep 0.2
done
export SSL_CERT_FILE="$PWD/.telefon/sunucu.pem"
case "${1:-start}" in
  start) dotnet stubs/Host/bin/Debug/net10.0/Host.dll .telefon/telefon ;;
  test) dotnet test tests/JalvoNix.Tests --no-build -nologo --logger "console;verbosity=normal" ;;
  *) echo "usage: ./run.sh start|test"; exit 2 ;;
esac
