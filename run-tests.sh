#!/usr/bin/env bash
# Builds the library, the reader stand-in, the example and the tests, then runs the tests inside a
# network namespace of this run's own, where multicast over loopback works and never leaves the
# machine, with an Xvfb display for UdpConnect's MessageBox. Needs root (ip netns), the .NET SDK,
# mono-devel, xvfb and iproute2.
set -euo pipefail
cd "$(dirname "$0")"

dotnet build tests/uhfreader.Tests.csproj
dotnet build example/Example.csproj

ns="uhfreader-tests-$$"
display=":$(( 90 + $$ % 900 ))"
ip netns add "$ns"
xvfb=""
cleanup() {
  [ -n "$xvfb" ] && kill "$xvfb" 2>/dev/null || true
  ip netns del "$ns" 2>/dev/null || true
}
trap cleanup EXIT
ip netns exec "$ns" ip link set lo up
ip netns exec "$ns" ip route add 224.0.0.0/4 dev lo
ip netns exec "$ns" Xvfb "$display" -nolisten tcp >/dev/null 2>&1 &
xvfb=$!
ip netns exec "$ns" env DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 DISPLAY="$display" dotnet test --no-build tests/uhfreader.Tests.csproj "$@"
