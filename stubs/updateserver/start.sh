#!/bin/bash
# Starts the stand-in for the maker's update server (server.py), offering the given DTXGC.exe as the
# given version: lays out the folder it serves, makes a self-signed certificate for toolsite.example
# and updates.example that Mono trusts (cert-sync --user), maps both names to this machine in
# /etc/hosts, and serves HTTPS on 443 and HTTP on 80 until it is stopped. Needs root.
# Usage: stubs/updateserver/start.sh path/to/DTXGC.exe VERSION
set -e
exe=$(realpath "$1")
version=$2
base=${TMPDIR:-/tmp}/dtxgc-updateserver
www=$base/www

rm -rf "$www"
mkdir -p "$www/dtxgc/GetDTXGCVersion" "$www/dtxgc/GetDTXGCInfo" "$www/dtxgc/Versions"
printf '%s' "$version" > "$www/dtxgc/GetDTXGCVersion/index.html"
printf 'DTXGC %s\r\n(update server stand-in)\r\n' "$version" > "$www/dtxgc/GetDTXGCInfo/index.html"
cp "$exe" "$base/DTXGC.exe"
(cd "$base" && python3 -m zipfile -c "$www/dtxgc/Versions/DTXGC $version.zip" DTXGC.exe)

# The certificate is kept for later starts: Mono's store keeps the first one of a name.
[ -f "$base/cert.pem" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=toolsite.example \
	-addext "subjectAltName=DNS:toolsite.example,DNS:updates.example" \
	-keyout "$base/key.pem" -out "$base/cert.pem" 2>/dev/null
cert-sync --quiet --user "$base/cert.pem"
grep -q "toolsite.example updates.example" /etc/hosts || echo "127.0.0.1 toolsite.example updates.example" >> /etc/hosts

exec python3 "$(dirname "$0")/server.py" "$www" "$base/cert.pem" "$base/key.pem"
