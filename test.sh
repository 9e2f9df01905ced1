#!/usr/bin/env bash
# Installs what the tests need, sets up the local database, builds and runs the tests.
set -e
cd "$(dirname "$0")"
apt-get update
DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mariadb-server xvfb
bash db.sh
dotnet build tests -o out
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/nunit.consolerunner/3.16.3/tools/nunit3-console.exe" out/RobbenRechner.Tests.dll --noresult
