#!/bin/bash
# Installs what is missing (Debian packages, npm packages), builds TreeCheck.dll and runs every test.
set -e
cd "$(dirname "$0")"
need=""
command -v mcs >/dev/null || need="$need mono-devel"
command -v fastcgi-mono-server4 >/dev/null || need="$need mono-fastcgi-server4"
command -v nginx >/dev/null || need="$need nginx-light"
command -v npm >/dev/null || need="$need nodejs npm"
[ -x /usr/bin/chromium ] || need="$need chromium"
if [ -n "$need" ]; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends $need
fi
npm ci
dotnet test tests/TreeCheck.Tests
npm test
